using System;
using System.Configuration;
using System.Windows.Forms;
using DeviceLib;
using Renci.SshNet;

namespace Peltalia
{
    /// <summary>
    /// The command page: runs a command on the active instrument over SSH and shows its output.
    /// </summary>
    public class FormSFTP : Form
    {
        private readonly TextBox tbCommand;
        private readonly TextBox tbOutput;
        private readonly string mIp = Factory.GetInstance().GetDeviceManager().ActiveDevice?.IPAddress;

        public FormSFTP()
        {
            Label label = new Label { AutoSize = true, Location = new System.Drawing.Point(10, 12),
                                      Text = mIp == null ? "No active instrument" : "Instrument " + mIp };
            tbCommand = new TextBox { Location = new System.Drawing.Point(10, 40), Width = 480 };
            Button btnRun = new Button { Text = "Run", Location = new System.Drawing.Point(500, 38), Enabled = mIp != null };
            tbOutput = new TextBox { Location = new System.Drawing.Point(10, 75), Size = new System.Drawing.Size(565, 280),
                                     Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false,
                                     Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f) };
            btnRun.Click += (s, e) => tbOutput.Text = ExecuteAction(tbCommand.Text, mIp)?.Replace("\n", Environment.NewLine);
            AcceptButton = btnRun;
            Text = "Instrument command";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(585, 365);
            Controls.AddRange(new Control[] { label, tbCommand, btnRun, tbOutput });
        }

        /// <summary>
        /// Runs command on the instrument at ip with the user and password of the settings
        /// (SshUser, SshPassword). Returns its output, or null after showing the error.
        /// </summary>
        public string ExecuteAction(string command, string ip)
        {
            try
            {
                using (SshClient client = new SshClient(ip, ConfigurationManager.AppSettings["SshUser"], ConfigurationManager.AppSettings["SshPassword"]))
                {
                    client.Connect();
                    SshCommand cmd = client.RunCommand(command);
                    return cmd.Result + cmd.Error + "(exit status " + cmd.ExitStatus + ")";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Instrument command " + ip);
                return null;
            }
        }
    }
}
