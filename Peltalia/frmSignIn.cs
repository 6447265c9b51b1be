using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DeviceLib;

namespace Peltalia
{
    /// <summary>
    /// The work mode dialog: live mode and gas control switches, and saving the active
    /// instrument's configuration to a file.
    /// </summary>
    public class frmSignIn : Form
    {
        public IHwDevice myDevice;
        public CheckBox ckb_Live_Mode;
        public CheckBox cbAllowGasCtrl;
        private readonly Button btnSave;

        public frmSignIn()
        {
            ckb_Live_Mode = new CheckBox { Text = "Live mode", AutoSize = true, Location = new System.Drawing.Point(20, 20) };
            cbAllowGasCtrl = new CheckBox { Text = "Allow gas control", AutoSize = true, Location = new System.Drawing.Point(20, 50),
                                            Checked = FormMain.MainForm.HasGasCtrl == 1 };
            btnSave = new Button { Text = "Save configuration...", AutoSize = true, Location = new System.Drawing.Point(20, 85) };
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(20, 130) };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(110, 130) };
            btnSave.Click += btnSave_Click;
            btnOK.Click += btnOK_Click;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Text = "Work mode";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(240, 175);
            Controls.AddRange(new Control[] { ckb_Live_Mode, cbAllowGasCtrl, btnSave, btnOK, btnCancel });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            btnSave.Enabled = myDevice != null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            FormMain.MainForm.VirtualLiveMode(ckb_Live_Mode.Checked);
            FormMain.MainForm.SetGasCtrlOnOff(cbAllowGasCtrl.Checked);
        }

        /// <summary>Writes the instrument's configuration as key=value lines.</summary>
        private async void btnSave_Click(object sender, EventArgs e)
        {
            var list = await myDevice.GetConfigurationParamList();
            if (list == null)
            {
                MessageBox.Show("The instrument did not send its configuration.", "Work mode");
                return;
            }
            string path = FormMain.MainForm.GetConfigPath();
            if (path != "")
                File.WriteAllLines(path, list.Select(kv => kv.Key + "=" + kv.Value));
        }
    }
}
