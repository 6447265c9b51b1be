using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace Peltalia
{
    /// <summary>
    /// The gas control page: opens the serial port chosen for the gas controller.
    /// </summary>
    public class FormGasCtrl : Form
    {
        private SerialPort mPort;
        public ComboBox cbxPorts;

        public FormGasCtrl()
        {
            PictureBox picture = new PictureBox();
            Label label = new Label();
            cbxPorts = new ComboBox();
            picture.Image = Properties.Resources.Gas_Botle_2_50_;
            picture.SizeMode = PictureBoxSizeMode.AutoSize;
            picture.Location = new System.Drawing.Point(20, 20);
            label.Text = "Serial port:";
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(100, 24);
            cbxPorts.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxPorts.Location = new System.Drawing.Point(180, 20);
            cbxPorts.Width = 200;
            cbxPorts.SelectedIndexChanged += cbxPorts_SelectedIndexChanged;
            FormBorderStyle = FormBorderStyle.None;
            Text = "Gas control";
            Controls.AddRange(new Control[] { picture, label, cbxPorts });
        }

        /// <summary>Selects the port saved by SaveCommPort, or "None".</summary>
        public void SelectPort()
        {
            cbxPorts.SelectedIndex = Math.Max(0, cbxPorts.Items.IndexOf(Microsoft.Win32.Registry.GetValue(FormMain.keyName, "Gas Ctrl Port", "")));
        }

        public void SaveCommPort()
        {
            Microsoft.Win32.Registry.SetValue(FormMain.keyName, "Gas Ctrl Port", cbxPorts.Text);
        }

        public void Disconnect()
        {
            mPort?.Close();
            mPort = null;
        }

        private void cbxPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            Disconnect();
            // Entry 0 is "None".
            if (cbxPorts.SelectedIndex <= 0)
                return;
            mPort = new SerialPort(cbxPorts.Text);
            try
            {
                mPort.Open();
            }
            catch (Exception ex)
            {
                mPort = null;
                MessageBox.Show(ex.Message, "Gas control");
            }
        }
    }
}
