using System;
using System.Drawing;
using System.Windows.Forms;
using DeviceLib;

namespace Peltalia
{
    /// <summary>
    /// Picks the order of the protocol list: a click sets SortingModeManager.Mode, which
    /// ProtocolManager.RefreshList sorts by, and closes with OK.
    /// </summary>
    public class frmSortProtos : Form
    {
        public frmSortProtos()
        {
            AddButton("Name A-Z", SortingModeManager.SortingMode.A_Z);
            AddButton("Name Z-A", SortingModeManager.SortingMode.Z_A);
            AddButton("Newest first", SortingModeManager.SortingMode.LATEST_FIRST);
            AddButton("Oldest first", SortingModeManager.SortingMode.OLDEST_FIRST);
            Text = "Sort";
            ClientSize = new Size(130, Controls.Count * 30 + 4);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
        }

        private void AddButton(string text, SortingModeManager.SortingMode mode)
        {
            Button button = new Button { Text = text, Location = new Point(4, Controls.Count * 30 + 4), Width = 122, DialogResult = DialogResult.OK };
            button.Click += (s, e) => Factory.GetInstance().GetSortingModeManager().Mode = mode;
            Controls.Add(button);
        }
    }
}
