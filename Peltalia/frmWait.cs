using System.Drawing;
using System.Windows.Forms;

namespace Peltalia
{
    /// <summary>
    /// A small "Please wait" box that closes itself after the given number of seconds.
    /// </summary>
    public class frmWait : Form
    {
        private Timer mTimer = new Timer();

        public frmWait(int seconds)
        {
            Controls.Add(new Label { Text = "Please wait...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            ClientSize = new Size(200, 60);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            mTimer.Interval = seconds * 1000;
            mTimer.Tick += (s, e) => { mTimer.Stop(); Close(); };
            Shown += (s, e) => mTimer.Start();
        }
    }
}
