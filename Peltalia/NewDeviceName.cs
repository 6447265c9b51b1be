using System.Drawing;
using System.Windows.Forms;

namespace Peltalia
{
    /// <summary>
    /// Shows a new instrument's serial number and filters and asks for its name.
    /// </summary>
    public class NewDeviceName : Form
    {
        public TextBox tbSN = new TextBox { Location = new Point(110, 9), Width = 170 };
        public TextBox tbName = new TextBox { Location = new Point(110, 38), Width = 170 };
        public ListBox lbFilters = new ListBox { Location = new Point(110, 67), Size = new Size(170, 108) };

        public NewDeviceName()
        {
            Button btnOK = new Button { Text = "OK", Location = new Point(124, 185), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(205, 185), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] {
                new Label { Text = "Serial number", Location = new Point(12, 12), AutoSize = true }, tbSN,
                new Label { Text = "Name", Location = new Point(12, 41), AutoSize = true }, tbName,
                new Label { Text = "Filters", Location = new Point(12, 70), AutoSize = true }, lbFilters,
                btnOK, btnCancel });
            Text = "New instrument";
            ClientSize = new Size(292, 220);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ActiveControl = tbName;
        }
    }
}
