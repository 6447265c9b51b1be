/*
 * Shows fifty group radio buttons in a window that stays on top, and keeps FormMain.MainForm in
 * step with them. A click on any button parses its Tag into sel_Group, puts the button's text in
 * tbGroupName, and passes both to the main form's SelectGroup. The assign button then renames the
 * button at sel_Group and sends the new name through AssignGroupName. Button labels are filled
 * twice: first from the main form's own buttons in the constructor, then from its Categories when
 * the window is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Peltalia
{
    public class FormGroups : Form
    {
        /// <summary>
        /// Index order is the group number: rbDefault is 0 and rbAltN is N. This must match each
        /// Tag minus one and the index into FormMain.MainForm.Categories.
        /// </summary>
        public List<RadioButton> rbGroups = new List<RadioButton>();
        /// <summary>
        /// Index of the selected group, shared by the click handler, SelectGroup and
        /// btnAssignName_Click; a rename always applies to the button at this index.
        /// </summary>
        private byte sel_Group;

        public FormGroups()
        {
            // InitializeComponent must run before the Add calls, because the button fields are
            // null until it creates them. The order of the Add calls fixes the group numbers.
            InitializeComponent();
            rbGroups.Add(rbDefault);
            rbGroups.Add(rbAlt1);
            rbGroups.Add(rbAlt2);
            rbGroups.Add(rbAlt3);
            rbGroups.Add(rbAlt4);
            rbGroups.Add(rbAlt5);
            rbGroups.Add(rbAlt6);
            rbGroups.Add(rbAlt7);
            rbGroups.Add(rbAlt8);
            rbGroups.Add(rbAlt9);
            rbGroups.Add(rbAlt10);
            rbGroups.Add(rbAlt11);
            rbGroups.Add(rbAlt12);
            rbGroups.Add(rbAlt13);
            rbGroups.Add(rbAlt14);
            rbGroups.Add(rbAlt15);
            rbGroups.Add(rbAlt16);
            rbGroups.Add(rbAlt17);
            rbGroups.Add(rbAlt18);
            rbGroups.Add(rbAlt19);
            rbGroups.Add(rbAlt20);
            rbGroups.Add(rbAlt21);
            rbGroups.Add(rbAlt22);
            rbGroups.Add(rbAlt23);
            rbGroups.Add(rbAlt24);
            rbGroups.Add(rbAlt25);
            rbGroups.Add(rbAlt26);
            rbGroups.Add(rbAlt27);
            rbGroups.Add(rbAlt28);
            rbGroups.Add(rbAlt29);
            rbGroups.Add(rbAlt30);
            rbGroups.Add(rbAlt31);
            rbGroups.Add(rbAlt32);
            rbGroups.Add(rbAlt33);
            rbGroups.Add(rbAlt34);
            rbGroups.Add(rbAlt35);
            rbGroups.Add(rbAlt36);
            rbGroups.Add(rbAlt37);
            rbGroups.Add(rbAlt38);
            rbGroups.Add(rbAlt39);
            rbGroups.Add(rbAlt40);
            rbGroups.Add(rbAlt41);
            rbGroups.Add(rbAlt42);
            rbGroups.Add(rbAlt43);
            rbGroups.Add(rbAlt44);
            rbGroups.Add(rbAlt45);
            rbGroups.Add(rbAlt46);
            rbGroups.Add(rbAlt47);
            rbGroups.Add(rbAlt48);
            rbGroups.Add(rbAlt49);

            // Matches rbDefault being checked in InitializeComponent, so the selection and the UI
            // agree before any click.
            sel_Group = 0;

            // Only rbDefault through rbAlt5 copy their text from the main form here. The other
            // buttons keep their designer text, such as "Alt 12", until FormGroups_Shown
            // overwrites every label from Categories.
            rbDefault.Text = FormMain.MainForm.rbDefault.Text;
            rbAlt1.Text = FormMain.MainForm.rbAlt1.Text;
            rbAlt2.Text = FormMain.MainForm.rbAlt2.Text;
            rbAlt3.Text = FormMain.MainForm.rbAlt3.Text;
            rbAlt4.Text = FormMain.MainForm.rbAlt4.Text;
            rbAlt5.Text = FormMain.MainForm.rbAlt5.Text;
        }

        public void SelectGroup(byte g)
        {
            // A byte can never be negative, so only the upper bound matters here. Values of 50 or
            // more are ignored without any change.
            if (g >= 0 && g < 50)
            {
                // Unlike the click handler, this method does not call
                // FormMain.MainForm.SelectGroup itself. It does load the name box, so a following
                // assign renames this group.
                sel_Group = g;
                rbGroups[sel_Group].Checked = true;
                tbGroupName.Text = rbGroups[sel_Group].Text;
            }
        }

        private void rbDefault_Click(object sender, EventArgs e)
        {
            // Tags run from "1" to "50" and are one more than the list index, so subtracting 1
            // gives the group number. For example, rbAlt35 has Tag "36", which gives group 35. A
            // Tag of "0" would wrap the byte to 255 and break the list lookup.
            sel_Group = (byte)(Convert.ToByte((sender as RadioButton).Tag) - 1);
            tbGroupName.Text = (sender as RadioButton).Text;
            // The main form gets the index and the button's current text. For rbAlt35 that is 35
            // and whatever label the button shows at that moment.
            FormMain.MainForm.SelectGroup(sel_Group, tbGroupName.Text);
        }

        private void btnAssignName_Click(object sender, EventArgs e)
        {
            // The name is not checked, so an empty or repeated name is stored as typed, both here
            // and on the main form.
            string gname = tbGroupName.Text;
            // Renaming the button here keeps it in step with tbGroupName, so a later click on it
            // puts the new name back in the box.
            rbGroups[sel_Group].Text = gname;
            FormMain.MainForm.AssignGroupName(sel_Group, gname);
        }

        private void FormGroups_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing returns the main form to group 0 and sets gbWellGroups back to enabled.
            FormMain.MainForm.SelectGroup(0, rbGroups[0].Text);
            FormMain.MainForm.gbWellGroups.Enabled = true;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Cancel returns before Close, so the window stays open. Enter also reaches this
            // handler because btnClose is the AcceptButton.
            if (MessageBox.Show(
                "NOTE: You must keep this window open in order to use any of these groups! Press OK to close or Cancel to keep open.", "Warning", MessageBoxButtons.OKCancel) == DialogResult.Cancel) return;
            // Close raises FormClosed, whose handler sends the main form back to group 0.
            Close();
        }

        private void FormGroups_Shown(object sender, EventArgs e)
        {
            for (int g = 0; g < rbGroups.Count; g++)
            {
                // Shown runs after the constructor, so these category names replace the texts
                // copied from the main form there. Categories needs at least as many entries as
                // rbGroups.
                rbGroups[g].Text = FormMain.MainForm.Categories[g].Name;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so this branch does not run and
            // only base.Dispose does work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies one button's colour, position, tag and text, and wires its Click. The size is
        /// fixed at 80 by 19, and columns step by 86 pixels from x 3 to x 777, so ten buttons fit
        /// on a row. The rows sit at y 12, 37, 62, 87 and 112, apart from two buttons at y 60. A
        /// false tabStop leaves TabStop at its default.
        /// </summary>
        private void SetupGroupButton(RadioButton rb, string name, Color color, int x, int y, int tabIndex, bool tabStop, string tag, string text)
        {
            rb.BackColor = color;
            rb.Location = new Point(x, y);
            rb.Name = name;
            rb.Size = new Size(80, 19);
            rb.TabIndex = tabIndex;
            if (tabStop)
                rb.TabStop = true;
            rb.Tag = tag;
            rb.Text = text;
            rb.UseVisualStyleBackColor = false;
            // All fifty buttons share this one handler, which finds the group from the Tag rather
            // than from the sender's name.
            rb.Click += new EventHandler(this.rbDefault_Click);
        }

        /// <summary>
        /// Builds every control between SuspendLayout and ResumeLayout, so layout runs once at the
        /// end. rbDefault is checked before its setup call, which matches sel_Group starting at 0.
        /// The Shown and FormClosed handlers are attached here, so they are in place before the
        /// form is displayed.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbAlt35 = new RadioButton();
            this.rbAlt34 = new RadioButton();
            this.rbAlt33 = new RadioButton();
            this.rbAlt32 = new RadioButton();
            this.rbAlt31 = new RadioButton();
            this.rbAlt30 = new RadioButton();
            this.rbAlt29 = new RadioButton();
            this.rbAlt28 = new RadioButton();
            this.rbAlt27 = new RadioButton();
            this.rbAlt26 = new RadioButton();
            this.rbAlt25 = new RadioButton();
            this.rbAlt24 = new RadioButton();
            this.rbAlt23 = new RadioButton();
            this.rbAlt22 = new RadioButton();
            this.rbAlt21 = new RadioButton();
            this.rbAlt20 = new RadioButton();
            this.rbAlt19 = new RadioButton();
            this.rbAlt18 = new RadioButton();
            this.rbAlt17 = new RadioButton();
            this.rbAlt16 = new RadioButton();
            this.rbAlt15 = new RadioButton();
            this.rbAlt14 = new RadioButton();
            this.rbAlt13 = new RadioButton();
            this.rbAlt12 = new RadioButton();
            this.rbAlt11 = new RadioButton();
            this.rbAlt10 = new RadioButton();
            this.rbAlt9 = new RadioButton();
            this.rbAlt8 = new RadioButton();
            this.rbAlt7 = new RadioButton();
            this.rbAlt6 = new RadioButton();
            this.rbAlt5 = new RadioButton();
            this.rbAlt4 = new RadioButton();
            this.rbAlt3 = new RadioButton();
            this.rbAlt2 = new RadioButton();
            this.rbAlt1 = new RadioButton();
            this.rbDefault = new RadioButton();
            this.rbAlt39 = new RadioButton();
            this.rbAlt38 = new RadioButton();
            this.rbAlt37 = new RadioButton();
            this.rbAlt36 = new RadioButton();
            this.rbAlt49 = new RadioButton();
            this.rbAlt48 = new RadioButton();
            this.rbAlt47 = new RadioButton();
            this.rbAlt46 = new RadioButton();
            this.rbAlt45 = new RadioButton();
            this.rbAlt44 = new RadioButton();
            this.rbAlt43 = new RadioButton();
            this.rbAlt42 = new RadioButton();
            this.rbAlt41 = new RadioButton();
            this.rbAlt40 = new RadioButton();
            this.btnClose = new Button();
            this.tbGroupName = new TextBox();
            this.btnAssignName = new Button();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // group radio buttons
            // 
            SetupGroupButton(this.rbAlt35, "rbAlt35", Color.Tan, 433, 87, 33, true, "36", "Alt 35");
            SetupGroupButton(this.rbAlt34, "rbAlt34", Color.PaleGoldenrod, 347, 87, 32, true, "35", "Alt 34");
            SetupGroupButton(this.rbAlt33, "rbAlt33", Color.Chartreuse, 261, 87, 31, true, "34", "Alt 33");
            SetupGroupButton(this.rbAlt32, "rbAlt32", Color.Tomato, 175, 87, 30, true, "33", "Alt 32");
            SetupGroupButton(this.rbAlt31, "rbAlt31", Color.Teal, 89, 87, 29, true, "32", "Alt 31");
            SetupGroupButton(this.rbAlt30, "rbAlt30", Color.Plum, 3, 87, 28, true, "31", "Alt 30");
            SetupGroupButton(this.rbAlt29, "rbAlt29", Color.Tan, 777, 62, 27, true, "30", "Alt 29");
            SetupGroupButton(this.rbAlt28, "rbAlt28", Color.Chocolate, 691, 62, 26, true, "29", "Alt 28");
            SetupGroupButton(this.rbAlt27, "rbAlt27", Color.DarkKhaki, 605, 62, 25, true, "28", "Alt 27");
            SetupGroupButton(this.rbAlt26, "rbAlt26", Color.Tomato, 519, 62, 24, true, "27", "Alt 26");
            SetupGroupButton(this.rbAlt25, "rbAlt25", Color.Teal, 433, 62, 23, true, "26", "Alt 25");
            SetupGroupButton(this.rbAlt24, "rbAlt24", Color.Plum, 347, 62, 22, true, "25", "Alt 24");
            SetupGroupButton(this.rbAlt23, "rbAlt23", Color.MistyRose, 261, 60, 21, true, "24", "Alt 23");
            SetupGroupButton(this.rbAlt22, "rbAlt22", Color.SandyBrown, 175, 60, 20, true, "23", "Alt 22");
            SetupGroupButton(this.rbAlt21, "rbAlt21", Color.YellowGreen, 89, 62, 19, true, "22", "Alt 21");
            SetupGroupButton(this.rbAlt20, "rbAlt20", Color.Tomato, 3, 62, 18, true, "21", "Alt 20");
            SetupGroupButton(this.rbAlt19, "rbAlt19", Color.LightSlateGray, 777, 37, 17, true, "20", "Alt 19");
            SetupGroupButton(this.rbAlt18, "rbAlt18", Color.MediumSlateBlue, 691, 37, 11, true, "19", "Alt 18");
            SetupGroupButton(this.rbAlt17, "rbAlt17", Color.PaleTurquoise, 605, 37, 10, true, "18", "Alt 17");
            SetupGroupButton(this.rbAlt16, "rbAlt16", Color.Cyan, 519, 37, 16, false, "17", "Alt 16");
            SetupGroupButton(this.rbAlt15, "rbAlt15", Color.DarkOrchid, 433, 37, 15, false, "16", "Alt 15");
            SetupGroupButton(this.rbAlt14, "rbAlt14", Color.HotPink, 347, 37, 14, false, "15", "Alt 14");
            SetupGroupButton(this.rbAlt13, "rbAlt13", Color.NavajoWhite, 261, 37, 13, false, "14", "Alt 13");
            SetupGroupButton(this.rbAlt12, "rbAlt12", Color.DarkKhaki, 175, 37, 12, false, "13", "Alt 12");
            SetupGroupButton(this.rbAlt11, "rbAlt11", Color.SaddleBrown, 89, 37, 9, true, "12", "Alt 11");
            SetupGroupButton(this.rbAlt10, "rbAlt10", Color.DarkSeaGreen, 3, 37, 8, true, "11", "Alt 10");
            SetupGroupButton(this.rbAlt9, "rbAlt9", Color.Tomato, 777, 12, 7, true, "10", "Alt 9");
            SetupGroupButton(this.rbAlt8, "rbAlt8", Color.Teal, 691, 12, 6, true, "9", "Alt 8");
            SetupGroupButton(this.rbAlt7, "rbAlt7", Color.Plum, 605, 12, 1, true, "8", "Alt 7");
            SetupGroupButton(this.rbAlt6, "rbAlt6", Color.PaleTurquoise, 519, 12, 0, true, "7", "Alt 6");
            SetupGroupButton(this.rbAlt5, "rbAlt5", Color.Cyan, 433, 12, 5, false, "6", "Alt 5");
            SetupGroupButton(this.rbAlt4, "rbAlt4", Color.BlueViolet, 347, 12, 4, false, "5", "Alt 4");
            SetupGroupButton(this.rbAlt3, "rbAlt3", Color.Fuchsia, 261, 12, 3, false, "4", "Alt 3");
            SetupGroupButton(this.rbAlt2, "rbAlt2", Color.NavajoWhite, 175, 12, 2, false, "3", "Alt 2");
            SetupGroupButton(this.rbAlt1, "rbAlt1", Color.DarkKhaki, 89, 12, 1, false, "2", "Alt 1");
            this.rbDefault.Checked = true;
            SetupGroupButton(this.rbDefault, "rbDefault", Color.GreenYellow, 3, 12, 0, true, "1", "Default");
            SetupGroupButton(this.rbAlt39, "rbAlt39", Color.Lime, 777, 87, 37, true, "40", "Alt 39");
            SetupGroupButton(this.rbAlt38, "rbAlt38", Color.PeachPuff, 691, 87, 36, true, "39", "Alt 38");
            SetupGroupButton(this.rbAlt37, "rbAlt37", Color.YellowGreen, 605, 87, 35, true, "38", "Alt 37");
            SetupGroupButton(this.rbAlt36, "rbAlt36", Color.Chocolate, 519, 87, 34, true, "37", "Alt 36");
            SetupGroupButton(this.rbAlt49, "rbAlt49", Color.LightSalmon, 777, 112, 47, true, "50", "Alt 49");
            SetupGroupButton(this.rbAlt48, "rbAlt48", Color.SkyBlue, 691, 112, 46, true, "49", "Alt 48");
            SetupGroupButton(this.rbAlt47, "rbAlt47", Color.DarkGreen, 605, 112, 45, true, "48", "Alt 47");
            SetupGroupButton(this.rbAlt46, "rbAlt46", Color.Tomato, 519, 112, 44, true, "47", "Alt 46");
            SetupGroupButton(this.rbAlt45, "rbAlt45", Color.Orchid, 433, 112, 43, true, "46", "Alt 45");
            SetupGroupButton(this.rbAlt44, "rbAlt44", Color.DarkKhaki, 347, 112, 42, true, "45", "Alt 44");
            SetupGroupButton(this.rbAlt43, "rbAlt43", Color.SteelBlue, 261, 112, 41, true, "44", "Alt 43");
            SetupGroupButton(this.rbAlt42, "rbAlt42", Color.DarkRed, 175, 112, 40, true, "43", "Alt 42");
            SetupGroupButton(this.rbAlt41, "rbAlt41", Color.DimGray, 89, 112, 39, true, "42", "Alt 41");
            SetupGroupButton(this.rbAlt40, "rbAlt40", Color.MediumSlateBlue, 3, 112, 38, true, "41", "Alt 40");
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(394, 199);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 48;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // tbGroupName
            // 
            this.tbGroupName.Font = new Font("Calibri", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tbGroupName.Location = new Point(243, 172);
            this.tbGroupName.Name = "tbGroupName";
            this.tbGroupName.Size = new Size(187, 21);
            this.tbGroupName.TabIndex = 50;
            this.tbGroupName.WordWrap = false;
            // 
            // btnAssignName
            // 
            this.btnAssignName.Location = new Point(443, 172);
            this.btnAssignName.Name = "btnAssignName";
            this.btnAssignName.Size = new Size(145, 22);
            this.btnAssignName.TabIndex = 49;
            this.btnAssignName.Text = "Assign name to group";
            this.btnAssignName.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnAssignName.UseVisualStyleBackColor = true;
            this.btnAssignName.Click += new EventHandler(this.btnAssignName_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(192, 146);
            this.label1.Name = "label1";
            this.label1.Size = new Size(441, 13);
            this.label1.TabIndex = 51;
            this.label1.Text = "NOTE: You must keep this window open in order to use any of these groups!";
            // 
            // FormGroups
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(867, 244);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbGroupName);
            this.Controls.Add(this.btnAssignName);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.rbAlt49);
            this.Controls.Add(this.rbAlt48);
            this.Controls.Add(this.rbAlt47);
            this.Controls.Add(this.rbAlt46);
            this.Controls.Add(this.rbAlt45);
            this.Controls.Add(this.rbAlt44);
            this.Controls.Add(this.rbAlt43);
            this.Controls.Add(this.rbAlt42);
            this.Controls.Add(this.rbAlt41);
            this.Controls.Add(this.rbAlt40);
            this.Controls.Add(this.rbAlt39);
            this.Controls.Add(this.rbAlt38);
            this.Controls.Add(this.rbAlt37);
            this.Controls.Add(this.rbAlt36);
            this.Controls.Add(this.rbAlt35);
            this.Controls.Add(this.rbAlt34);
            this.Controls.Add(this.rbDefault);
            this.Controls.Add(this.rbAlt33);
            this.Controls.Add(this.rbAlt1);
            this.Controls.Add(this.rbAlt32);
            this.Controls.Add(this.rbAlt2);
            this.Controls.Add(this.rbAlt31);
            this.Controls.Add(this.rbAlt3);
            this.Controls.Add(this.rbAlt30);
            this.Controls.Add(this.rbAlt4);
            this.Controls.Add(this.rbAlt29);
            this.Controls.Add(this.rbAlt5);
            this.Controls.Add(this.rbAlt28);
            this.Controls.Add(this.rbAlt6);
            this.Controls.Add(this.rbAlt27);
            this.Controls.Add(this.rbAlt8);
            this.Controls.Add(this.rbAlt26);
            this.Controls.Add(this.rbAlt9);
            this.Controls.Add(this.rbAlt25);
            this.Controls.Add(this.rbAlt10);
            this.Controls.Add(this.rbAlt24);
            this.Controls.Add(this.rbAlt11);
            this.Controls.Add(this.rbAlt23);
            this.Controls.Add(this.rbAlt12);
            this.Controls.Add(this.rbAlt22);
            this.Controls.Add(this.rbAlt13);
            this.Controls.Add(this.rbAlt21);
            this.Controls.Add(this.rbAlt14);
            this.Controls.Add(this.rbAlt7);
            this.Controls.Add(this.rbAlt20);
            this.Controls.Add(this.rbAlt15);
            this.Controls.Add(this.rbAlt19);
            this.Controls.Add(this.rbAlt16);
            this.Controls.Add(this.rbAlt18);
            this.Controls.Add(this.rbAlt17);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FormGroups";
            this.Text = "Groups";
            this.TopMost = true;
            this.FormClosed += new FormClosedEventHandler(this.FormGroups_FormClosed);
            this.Shown += new EventHandler(this.FormGroups_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Stays null, because nothing shown here creates a container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private RadioButton rbAlt35;
        private RadioButton rbAlt34;
        private RadioButton rbAlt33;
        private RadioButton rbAlt32;
        private RadioButton rbAlt31;
        private RadioButton rbAlt30;
        private RadioButton rbAlt29;
        private RadioButton rbAlt28;
        private RadioButton rbAlt27;
        private RadioButton rbAlt26;
        private RadioButton rbAlt25;
        private RadioButton rbAlt24;
        private RadioButton rbAlt23;
        private RadioButton rbAlt22;
        private RadioButton rbAlt21;
        private RadioButton rbAlt20;
        private RadioButton rbAlt19;
        private RadioButton rbAlt18;
        private RadioButton rbAlt17;
        private RadioButton rbAlt16;
        private RadioButton rbAlt15;
        private RadioButton rbAlt14;
        private RadioButton rbAlt13;
        private RadioButton rbAlt12;
        private RadioButton rbAlt11;
        private RadioButton rbAlt10;
        private RadioButton rbAlt9;
        private RadioButton rbAlt8;
        private RadioButton rbAlt7;
        private RadioButton rbAlt6;
        private RadioButton rbAlt5;
        private RadioButton rbAlt4;
        private RadioButton rbAlt3;
        private RadioButton rbAlt2;
        private RadioButton rbAlt1;
        private RadioButton rbDefault;
        private RadioButton rbAlt39;
        private RadioButton rbAlt38;
        private RadioButton rbAlt37;
        private RadioButton rbAlt36;
        private RadioButton rbAlt49;
        private RadioButton rbAlt48;
        private RadioButton rbAlt47;
        private RadioButton rbAlt46;
        private RadioButton rbAlt45;
        private RadioButton rbAlt44;
        private RadioButton rbAlt43;
        private RadioButton rbAlt42;
        private RadioButton rbAlt41;
        private RadioButton rbAlt40;
        private Button btnClose;
        /// <summary>
        /// Holds the name of the clicked group and the text that btnAssignName_Click stores.
        /// Besides sel_Group, it is the only link between the click handler and the assign handler.
        /// </summary>
        private TextBox tbGroupName;
        private Button btnAssignName;
        private Label label1;
    }
}
