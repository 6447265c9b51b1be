using System.Drawing;
using System.Windows.Forms;

namespace Peltalia
{
    /// <summary>
    /// Asks for a protocol or well name. OK keeps textBox, Cancel drops it, and Paste answers
    /// DialogResult.Yes so the caller pastes well names from the clipboard instead.
    /// </summary>
    public class frmNewProtoName : Form
    {
        public TextBox textBox = new TextBox { Location = new Point(12, 32), Width = 260 };
        public Button btnPaste = new Button { Text = "Paste", Location = new Point(12, 66), DialogResult = DialogResult.Yes };

        public frmNewProtoName()
        {
            Button btnOK = new Button { Text = "OK", Location = new Point(116, 66), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(197, 66), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "Name:", Location = new Point(12, 12), AutoSize = true }, textBox, btnPaste, btnOK, btnCancel });
            Text = "Name";
            ClientSize = new Size(284, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
