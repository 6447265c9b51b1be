using System;
using System.Drawing;
using System.Windows.Forms;
using Peltalia.Properties;
using Res = DeviceLib.Resources.Resources;

namespace Peltalia
{
    public partial class FormMain : IMessageFilter
    {
        /// <summary>
        /// Under Mono without a window manager the form does not get the focus back after a modal
        /// dialog, and a NumericUpDown's arrows never take it, so a click would leave the control
        /// unfocused and the handlers that test Focused would drop the change. A left click in
        /// this form focuses the first selectable control from the one under the mouse up.
        /// Mono's NumericUpDown also drops a one-key edit typed after it last lost the focus, so a
        /// click, Tab or Enter first takes the typed text of the focused one as its value.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == 0x201 || (m.Msg == 0x100 && ((Keys)m.WParam == Keys.Tab || (Keys)m.WParam == Keys.Return)))
            {
                Control f = ActiveControl;
                while (!(f is NumericUpDown) && f is ContainerControl cc)
                    f = cc.ActiveControl;
                if (f is NumericUpDown n && decimal.TryParse(n.Text, out decimal d) && d >= n.Minimum && d <= n.Maximum && d != n.Value)
                    n.Value = d;
            }
            Control c = m.Msg == 0x201 ? FromChildHandle(m.HWnd) : null;
            while (c != null && !c.CanSelect)
                c = c.Parent;
            if (c != null && c.FindForm() == this)
                c.Focus();
            return false;
        }

        /// <summary>
        /// Sets the bounds and, when given, the text and Click handler of c, adds it to parent and
        /// returns it.
        /// </summary>
        private static T Put<T>(T c, Control parent, int x, int y, int w, int h, string text = null, EventHandler click = null) where T : Control
        {
            c.SetBounds(x, y, w, h);
            if (text != null)
                c.Text = text;
            if (click != null)
                c.Click += click;
            parent.Controls.Add(c);
            return c;
        }

        /// <summary>
        /// One 110x80 page button of the top bar, its look given by a background image.
        /// </summary>
        private static Button PageButton(Control parent, int x, string text, Image image, EventHandler click)
        {
            Button b = Put(new Button(), parent, x, 5, 110, 80, text, click);
            b.BackgroundImage = image;
            b.BackgroundImageLayout = ImageLayout.Stretch;
            b.TextAlign = ContentAlignment.BottomCenter;
            return b;
        }

        /// <summary>
        /// A 16x16 square of one colour: the result/protocol state icons of imLResults.
        /// </summary>
        private static Bitmap StateIcon(Color color)
        {
            Bitmap b = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(b))
                g.Clear(color);
            return b;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new ToolTip(this.components);
            this.DeviceTimer = new Timer(this.components) { Interval = 5000 };
            this.DeviceTimer.Tick += this.DeviceTimer_Tick;
            this.imLResults = new ImageList(this.components) { ImageSize = new Size(16, 16) };
            // Index is the row State: 0 stored here, 1 new on the instrument, 2 not readable.
            this.imLResults.Images.Add(StateIcon(Color.LightGray));
            this.imLResults.Images.Add(StateIcon(Color.LimeGreen));
            this.imLResults.Images.Add(StateIcon(Color.IndianRed));
            this.cMenuSort1 = new ContextMenuStrip(this.components);
            this.mnuSortA2Z = new ToolStripMenuItem("Name A-Z", null, this.mnuSortA2Z_Click);
            this.mnuSortZ2A = new ToolStripMenuItem("Name Z-A", null, this.mnuSortZ2A_Click);
            this.mnuSortLatestFirst = new ToolStripMenuItem("Latest first", null, this.mnuSortLatestFirst_Click);
            this.mnuSortOldestFirst = new ToolStripMenuItem("Oldest first", null, this.mnuSortOldestFirst_Click);
            this.cMenuSort1.Items.AddRange(new ToolStripItem[] { this.mnuSortA2Z, this.mnuSortZ2A, this.mnuSortLatestFirst, this.mnuSortOldestFirst });
            this.SuspendLayout();

            // Pages: the tabs are hidden by the constructor, the top bar buttons switch them.
            this.tabMainControl = Put(new TabControl(), this, 0, 0, 100, 100);
            this.tabMainControl.Dock = DockStyle.Fill;
            this.tabPROTOCOLS = new TabPage("Protocols");
            this.tabDEVICES = new TabPage("Instrument");
            this.tabRESULTS = new TabPage("Results");
            this.tabGasCtrl = new TabPage("Gas control");
            this.tabMainControl.TabPages.AddRange(new[] { this.tabPROTOCOLS, this.tabDEVICES, this.tabRESULTS, this.tabGasCtrl });
            this.panel1 = Put(new Panel(), this, 0, 0, 1300, 90);
            this.panel1.Dock = DockStyle.Top;
            this.statusStrip1 = Put(new StatusStrip(), this, 0, 0, 1300, 22);

            // Top bar
            this.picBoxInstru = Put(new PictureBox(), this.panel1, 10, 13, 64, 64);
            this.picBoxInstru.BackColor = Color.LightSteelBlue;
            this.picBoxInstru.MouseHover += this.picBoxInstru_MouseHover;
            this.laCurrDevice = Put(new Label(), this.panel1, 84, 35, 200, 20, "");
            this.laCurrDevice.Font = new Font(this.Font, FontStyle.Bold);
            this.btnWorkMode = Put(new Button(), this.panel1, 300, 30, 110, 30, "Work mode", this.btnWorkMode_Click);
            this.btnProtocols = PageButton(this.panel1, 450, "Protocols", Resources.Protocols_Active_110x80, this.BtnProtocols_Click);
            this.btnNewProto = PageButton(this.panel1, 586, "New protocol", Resources.NewProtocol_Passive_110x80, this.BtnNewProto_Click);
            this.btnEditProto = PageButton(this.panel1, 720, "Edit protocol", Resources.EditProtocol_Passive_110x80, this.BtnEditProto_Click);
            this.btnResults = PageButton(this.panel1, 855, "Results", Resources.Results_Passive_110x80, this.btnResults_Click);
            this.btnResults.ContextMenuStrip = this.cMenuSort1;
            this.btnDevices = PageButton(this.panel1, 990, "Instrument", Resources.Instrument_Passive_110x80, this.btnDevices_Click);
            this.btnGasCtrl = PageButton(this.panel1, 1036, "Gas control", Resources.Gas_Control_Pass_110x80, this.btnGasCtrl_Click);
            this.btnGasCtrl.Visible = false;

            // Protocols page: the button row, the settings at the left, the two plates at the right
            this.splitContainer1 = Put(new SplitContainer(), this.tabPROTOCOLS, 0, 40, 1290, 690);
            this.splitContainer1.SplitterDistance = 390;
            this.paProtocolButtons = Put(new Panel(), this.tabPROTOCOLS, 0, 0, 1290, 40);
            this.paProtocolButtons.Dock = DockStyle.Top;
            this.label2 = Put(new Label(), this.paProtocolButtons, 5, 12, 60, 20, "Protocol:");
            this.cbxProtocols = Put(new ComboBox(), this.paProtocolButtons, 65, 8, 330, 24);
            this.cbxProtocols.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxProtocols.SelectedIndexChanged += this.cbxProtocols_SelectedIndexChanged;
            this.laProtocolCount = Put(new Label(), this.paProtocolButtons, 400, 12, 30, 20, "0");
            this.btnSortProts = Put(new Button(), this.paProtocolButtons, 435, 7, 60, 26, "Sort", this.BtnSortProts_Click);
            this.btnSendToDevice = Put(new Button(), this.paProtocolButtons, 505, 7, 110, 26, "Send to device", this.btnSendToDevice_Click);
            this.btnStart = Put(new Button(), this.paProtocolButtons, 620, 7, 70, 26, "Start", this.btnStart_Click);
            this.btnDelProto = Put(new Button(), this.paProtocolButtons, 695, 7, 70, 26, "Delete", this.btnDelProto_Click);
            this.btnExportP = Put(new Button(), this.paProtocolButtons, 770, 7, 70, 26, "Export", this.btnExportP_Click);
            this.btnImportP = Put(new Button(), this.paProtocolButtons, 845, 7, 70, 26, "Import", this.btnImportP_Click);
            this.btnSaveProto = Put(new Button(), this.paProtocolButtons, 920, 7, 70, 26, "Save", this.btnSaveProto_Click);
            this.btnSaveProtocolAs = Put(new Button(), this.paProtocolButtons, 995, 7, 80, 26, "Save as", this.btnSaveProtocolAs_Click);
            this.btnCancelEdit = Put(new Button(), this.paProtocolButtons, 1080, 7, 70, 26, "Cancel", this.btnCancelEdit_Click);
            this.btnSaveProto.Visible = false;
            this.btnSaveProtocolAs.Visible = false;
            this.btnCancelEdit.Visible = false;

            Control left = this.splitContainer1.Panel1;
            this.paFilters = Put(new Panel(), left, 5, 5, 380, 115);
            this.paFilters.BorderStyle = BorderStyle.FixedSingle;
            this.label3 = Put(new Label(), this.paFilters, 5, 5, 100, 18, "Filters");
            CheckBox[] filterBoxes = { this.chkFilter1 = new CheckBox(), this.chkFilter2 = new CheckBox(), this.chkFilter3 = new CheckBox(), this.chkFilter4 = new CheckBox(),
                this.chkFilter5 = new CheckBox(), this.chkFilter6 = new CheckBox(), this.chkFilter7 = new CheckBox(), this.chkFilter8 = new CheckBox() };
            for (int i = 0; i < 8; i++)
                Put(filterBoxes[i], this.paFilters, 10 + i / 4 * 185, 25 + i % 4 * 21, 180, 20, "", this.chkFilter1_Click).Tag = i;

            this.paTemp = Put(new Panel(), left, 5, 125, 380, 90);
            this.paTemp.BorderStyle = BorderStyle.FixedSingle;
            this.label4 = Put(new Label(), this.paTemp, 5, 8, 120, 20, "Temperature (°C)");
            this.nUDTemp = Put(new NumericUpDown(), this.paTemp, 130, 5, 70, 24, null, this.nUDTemp_Click);
            this.nUDTemp.DecimalPlaces = 1;
            this.nUDTemp.Increment = 0.1m;
            this.nUDTemp.Minimum = 15m;
            this.nUDTemp.Maximum = 65m;
            this.nUDTemp.Value = 22m;
            this.nUDTemp.ValueChanged += this.nUDTemp_ValueChanged;
            this.label5 = Put(new Label(), this.paTemp, 5, 36, 120, 20, "Pre-heating");
            this.CbPreTemp = Put(new CheckBox(), this.paTemp, 130, 33, 70, 24, "OFF", this.CbPreTemp_Click);
            this.label29 = Put(new Label(), this.paTemp, 5, 64, 120, 20, "Multi-temperature");
            this.cbEditMultiT = Put(new CheckBox(), this.paTemp, 130, 61, 70, 24, "Edit");
            this.cbEditMultiT.CheckedChanged += this.cbEditMultiT_CheckedChanged;

            this.paShaker = Put(new Panel(), left, 5, 220, 380, 260);
            this.paShaker.BorderStyle = BorderStyle.FixedSingle;
            this.label6 = Put(new Label(), this.paShaker, 5, 8, 120, 20, "Shaking");
            this.CbShaking = Put(new CheckBox(), this.paShaker, 130, 5, 70, 24, "OFF", this.CbShaking_Click);
            foreach (CheckBox onOff in new[] { this.CbPreTemp, this.cbEditMultiT, this.CbShaking })
            {
                onOff.Appearance = Appearance.Button;
                onOff.TextAlign = ContentAlignment.MiddleCenter;
            }
            this.label7 = Put(new Label(), this.paShaker, 5, 36, 120, 20, "Shake type");
            this.cbShakeType = Put(new ComboBox(), this.paShaker, 130, 33, 240, 24);
            this.cbShakeType.Items.AddRange(new object[] { Res.combo_shake_before_txt, Res.combo_shake_before_and_after_txt, Res.combo_shake_after_txt, Res.combo_shake_continuous_txt, Res.combo_shake_interval_txt });
            this.cbShakeType.SelectedIndexChanged += this.cbShakeType_SelectedIndexChanged;
            this.label8 = Put(new Label(), this.paShaker, 5, 64, 120, 20, "Pattern");
            this.cbShakePattern = Put(new ComboBox(), this.paShaker, 130, 61, 240, 24);
            this.cbShakePattern.Items.AddRange(new object[] { Res.combo_shake_pattern_linear_txt, Res.combo_shake_pattern_orbital_txt, Res.combo_shake_pattern_double_orbital_txt });
            this.cbShakePattern.SelectedIndexChanged += this.cbShakePattern_SelectedIndexChanged;
            this.label9 = Put(new Label(), this.paShaker, 5, 92, 120, 20, "Speed");
            this.cbSpeed = Put(new ComboBox(), this.paShaker, 130, 89, 120, 24);
            this.cbSpeed.Items.AddRange(new object[] { Res.combo_shake_speed_slow_txt, Res.combo_shake_speed_normal_txt, Res.combo_shake_speed_fast_txt });
            this.cbSpeed.SelectedIndexChanged += this.cbSpeed_SelectedIndexChanged;
            this.label10 = Put(new Label(), this.paShaker, 5, 120, 120, 20, "Amplitude");
            this.cbAmplitude = Put(new ComboBox(), this.paShaker, 130, 117, 120, 24);
            this.cbAmplitude.Items.AddRange(new object[] { Res.combo_shake_amplitude_low_txt, Res.combo_shake_amplitude_medium_txt, Res.combo_shake_amplitude_high_txt, Res.combo_shake_amplitude_maximum_txt });
            this.cbAmplitude.SelectedIndexChanged += this.cbAmplitude_SelectedIndexChanged;
            foreach (ComboBox combo in new[] { this.cbShakeType, this.cbShakePattern, this.cbSpeed, this.cbAmplitude })
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.label11 = Put(new Label(), this.paShaker, 5, 148, 120, 20, "RPM");
            this.laRPM = Put(new Label(), this.paShaker, 130, 148, 80, 20, "");
            this.label12 = Put(new Label(), this.paShaker, 5, 175, 120, 20, "Shake duration");
            this.hms_ShakeDuration = Put(new ControlLibrary1.HMS_ctrl1(), this.paShaker, 130, 172, 240, 26);
            this.label13 = Put(new Label(), this.paShaker, 5, 203, 120, 20, "Shake interval");
            this.hms_ShakeInterval = Put(new ControlLibrary1.HMS_ctrl1(), this.paShaker, 130, 200, 240, 26);
            this.label14 = Put(new Label(), this.paShaker, 5, 231, 125, 20, "Stop before meas.");
            this.hms_ShakeStopBefore = Put(new ControlLibrary1.HMS_ctrl1(), this.paShaker, 130, 228, 240, 26);

            this.paDurTime = Put(new Panel(), left, 5, 485, 380, 66);
            this.paDurTime.BorderStyle = BorderStyle.FixedSingle;
            this.label15 = Put(new Label(), this.paDurTime, 5, 8, 120, 20, "Duration");
            this.dhMDuration = Put(new ControlLibrary1.DHM_ctrl1(), this.paDurTime, 130, 5, 240, 26);
            this.label16 = Put(new Label(), this.paDurTime, 5, 36, 120, 20, "Meas. interval");
            this.dHMS_MeasInt = Put(new ControlLibrary1.HMS_ctrl1(), this.paDurTime, 130, 33, 240, 26);

            Control right = this.splitContainer1.Panel2;
            this.paPlates = Put(new Panel(), right, 0, 0, 880, 515);
            this.emptyPlate1 = Put(new ControlLibrary1.EmptyPlate(), this.paPlates, 0, 0, 435, 510);
            this.emptyPlate2 = Put(new ControlLibrary1.EmptyPlate(), this.paPlates, 440, 0, 435, 510);
            this.paWellGroups = Put(new Panel(), right, 0, 515, 880, 110);
            this.gbWellGroups = Put(new GroupBox(), this.paWellGroups, 5, 0, 560, 105, "Well groups");
            // Colours as the first six groups of FormGroups; Tag is the 1-based group.
            RadioButton[] groups = { this.rbDefault = new RadioButton(), this.rbAlt1 = new RadioButton(), this.rbAlt2 = new RadioButton(),
                this.rbAlt3 = new RadioButton(), this.rbAlt4 = new RadioButton(), this.rbAlt5 = new RadioButton() };
            Color[] groupColors = { Color.GreenYellow, Color.DarkKhaki, Color.NavajoWhite, Color.Fuchsia, Color.BlueViolet, Color.Cyan };
            for (int i = 0; i < 6; i++)
            {
                Put(groups[i], this.gbWellGroups, 10 + i % 3 * 130, 20 + i / 3 * 26, 125, 22, i == 0 ? "Default" : "Alt " + i, this.rbDefault_Click).Tag = i + 1;
                groups[i].BackColor = groupColors[i];
            }
            this.rbDefault.Checked = true;
            this.tbGroupName = Put(new TextBox(), this.gbWellGroups, 10, 75, 250, 22);
            this.tbGroupName.KeyPress += this.tbGroupName_KeyPress;
            this.btnAssignName = Put(new Button(), this.gbWellGroups, 265, 74, 110, 24, "Assign name", this.btnAssignName_Click);
            this.btnShowAllGroups = Put(new Button(), this.gbWellGroups, 405, 20, 140, 26, "All 50 groups", this.btnShowAllGroups_Click);
            this.groupBox2 = Put(new GroupBox(), this.paWellGroups, 570, 0, 200, 105, "Selection");
            this.rbToggleState = Put(new RadioButton(), this.groupBox2, 10, 22, 180, 22, "Toggle wells", this.rbToggleState_Click);
            this.rbAssignToGroup = Put(new RadioButton(), this.groupBox2, 10, 48, 180, 22, "Assign to group", this.rbAssignToGroup_Click);
            this.rbToggleState.Checked = true;

            // Instrument page: the instruments in eight slots over the status table, the list of
            // known instruments, and the active instrument's results or protocols.
            this.LapTopImage = Put(new PictureBox(), this.tabDEVICES, 22, 52, 40, 30, null, this.LapTopImage_Click);
            this.LapTopImage.BackColor = Color.LightSteelBlue;
            this.pVertLine9 = Put(new Panel(), this.tabDEVICES, 41, 32, 2, 20);
            this.horzLine1 = Put(new Panel(), this.tabDEVICES, 41, 32, 1011, 2);
            RadioButton[] slots = { this.rbDevice1 = new RadioButton(), this.rbDevice2 = new RadioButton(), this.rbDevice3 = new RadioButton(), this.rbDevice4 = new RadioButton(),
                this.rbDevice5 = new RadioButton(), this.rbDevice6 = new RadioButton(), this.rbDevice7 = new RadioButton(), this.rbDevice8 = new RadioButton() };
            PictureBox[] pictures = { this.piDevice1 = new PictureBox(), this.piDevice2 = new PictureBox(), this.piDevice3 = new PictureBox(), this.piDevice4 = new PictureBox(),
                this.piDevice5 = new PictureBox(), this.piDevice6 = new PictureBox(), this.piDevice7 = new PictureBox(), this.piDevice8 = new PictureBox() };
            Panel[] lines = { this.pVertLine1 = new Panel(), this.pVertLine2 = new Panel(), this.pVertLine3 = new Panel(), this.pVertLine4 = new Panel(),
                this.pVertLine5 = new Panel(), this.pVertLine6 = new Panel(), this.pVertLine7 = new Panel(), this.pVertLine8 = new Panel() };
            EventHandler[] slotHandlers = { this.rbDevice1_CheckedChanged, this.rbDevice2_CheckedChanged, this.rbDevice3_CheckedChanged, this.rbDevice4_CheckedChanged,
                this.rbDevice5_CheckedChanged, this.rbDevice6_CheckedChanged, this.rbDevice7_CheckedChanged, this.rbDevice8_CheckedChanged };
            for (int i = 0; i < 8; i++)
            {
                // Slot i stands over table column i + 1.
                int center = 210 + i * 120;
                Put(lines[i], this.tabDEVICES, center - 1, 32, 2, 20).BackColor = Color.DimGray;
                Put(pictures[i], this.tabDEVICES, center - 20, 52, 40, 30).BackColor = Color.LightSteelBlue;
                Put(slots[i], this.tabDEVICES, center - 55, 85, 110, 20, "N/A").Enabled = false;
                slots[i].CheckedChanged += slotHandlers[i];
            }
            this.pVertLine9.BackColor = Color.DimGray;
            this.horzLine1.BackColor = Color.DimGray;
            this.paDeviceList = Put(new Panel(), this.tabDEVICES, 10, 110, 1110, 250);
            this.listViewDevices = Put(new ListView(), this.paDeviceList, 0, 0, 1110, 250);
            this.listViewDevices.Dock = DockStyle.Fill;
            this.listViewDevices.View = View.Details;
            this.listViewDevices.GridLines = true;
            this.listViewDevices.FullRowSelect = true;
            this.listViewDevices.ColumnClick += this.listViewDevices_ColumnClick;
            this.columnHeader8 = new ColumnHeader { Text = "", Width = 140 };
            this.listViewDevices.Columns.Add(this.columnHeader8);
            foreach (ColumnHeader column in new[] { this.device1 = new ColumnHeader(), this.device2 = new ColumnHeader(), this.device3 = new ColumnHeader(), this.device4 = new ColumnHeader(),
                this.device5 = new ColumnHeader(), this.device6 = new ColumnHeader(), this.device7 = new ColumnHeader(), this.device8 = new ColumnHeader() })
            {
                column.Text = "";
                column.Width = 120;
                this.listViewDevices.Columns.Add(column);
            }
            // The ten rows that ShowStatusForOneDevice fills, one subitem per slot.
            foreach (string caption in new[] { "IP address", "Ejector", "Status", "Selected", "Active protocol", "Execution status", "Started", "Remaining", "New results", "Local results" })
            {
                ListViewItem row = new ListViewItem(caption);
                for (int j = 0; j < 8; j++)
                    row.SubItems.Add("");
                this.listViewDevices.Items.Add(row);
            }
            this.cbMonitor = Put(new CheckBox(), this.tabDEVICES, 1130, 110, 120, 24, "Monitor");
            this.cbMonitor.CheckedChanged += this.cbMonitor_CheckedChanged;
            this.btnGetStatus = Put(new Button(), this.tabDEVICES, 1130, 140, 120, 28, "Get status", this.btnGetStatus_Click);

            this.label21 = Put(new Label(), this.tabDEVICES, 10, 378, 80, 20, "IP address:");
            this.txtB_IpAddress = Put(new TextBox(), this.tabDEVICES, 90, 375, 150, 24);
            this.txtB_IpAddress.KeyUp += this.txtB_IpAddress_KeyUp;
            this.btnAddDevice = Put(new Button(), this.tabDEVICES, 245, 374, 95, 26, "Add", this.btnAddDevice_Click);
            this.btnAddOld = Put(new Button(), this.tabDEVICES, 345, 374, 85, 26, "Add old", this.btnAddOld_Click);
            this.chklbDevices = Put(new CheckedListBox(), this.tabDEVICES, 10, 408, 420, 200, null, this.chklbDevices_Click);
            this.chklbDevices.CheckOnClick = true;
            this.chklbDevices.ItemCheck += this.chklbDevices_ItemCheck;
            this.btnDelete = Put(new Button(), this.tabDEVICES, 10, 615, 100, 28, "Remove", this.btnDelete_Click);
            this.btnGetDevices = Put(new Button(), this.tabDEVICES, 115, 615, 100, 28, "Refresh", this.btnGetDevices_Click);
            this.btnFileTransfer = Put(new Button(), this.tabDEVICES, 330, 615, 100, 28, "File transfer", this.btnFileTransfer_Click);

            this.paDevFiles = Put(new Panel(), this.tabDEVICES, 450, 370, 800, 320);
            this.paDevFiles.BorderStyle = BorderStyle.FixedSingle;
            this.rbShowResults = Put(new RadioButton(), this.paDevFiles, 10, 5, 90, 24, "Results", this.rbShowResultsOrProtocols_Click);
            this.rbShowResults.Checked = true;
            this.rbShowProtocols = Put(new RadioButton(), this.paDevFiles, 105, 5, 90, 24, "Protocols", this.rbShowResultsOrProtocols_Click);
            this.txtBxResultDevice = Put(new TextBox(), this.paDevFiles, 10, 32, 400, 24);
            this.txtBxResultDevice.ReadOnly = true;
            this.lbDevResults = Put(new ListBox(), this.paDevFiles, 10, 60, 400, 250);
            this.lbDevResults.DrawMode = DrawMode.OwnerDrawVariable;
            this.lbDevResults.DrawItem += this.DrawItemHandler;
            this.lbDevResults.MeasureItem += this.MeasureItemHandler;
            this.lbDevResults.SelectedIndexChanged += this.lbDevResults_SelectedIndexChanged;
            this.gbSortBy = Put(new GroupBox(), this.paDevFiles, 420, 5, 150, 160, "Sort by");
            this.rbSortDevResDate = Put(new RadioButton(), this.gbSortBy, 10, 20, 130, 22, "Date, oldest first");
            this.rbSortDevResDate.CheckedChanged += this.rbSortDevResDate_CheckedChanged;
            this.rbSortDevResDateDesc = Put(new RadioButton(), this.gbSortBy, 10, 46, 130, 22, "Date, latest first");
            this.rbSortDevResDateDesc.CheckedChanged += this.rbSortDevResDateDesc_CheckedChanged;
            this.rbSortDevResName = Put(new RadioButton(), this.gbSortBy, 10, 72, 130, 22, "Name A-Z");
            this.rbSortDevResName.CheckedChanged += this.rbSortDevResName_CheckedChanged;
            this.rbSortDevResNameDesc = Put(new RadioButton(), this.gbSortBy, 10, 98, 130, 22, "Name Z-A");
            this.rbSortDevResNameDesc.CheckedChanged += this.rbSortDevResNameDesc_CheckedChanged;
            this.rbSortState = Put(new RadioButton(), this.gbSortBy, 10, 124, 130, 22, "State", this.rbSortState_Click);
            this.btnRefreshResList = Put(new Button(), this.paDevFiles, 590, 10, 190, 28, "Refresh list", this.btnRefreshResList_Click);
            this.btnDownload = Put(new Button(), this.paDevFiles, 590, 45, 190, 28, "Download", this.btnDownload_Click);
            this.btnDownLoadAll = Put(new Button(), this.paDevFiles, 590, 80, 190, 28, "Download all new", this.btnDownLoadAll_Click);
            this.btnDownloadBad = Put(new Button(), this.paDevFiles, 590, 115, 190, 28, "Download bad");
            this.btnRemoveResult = Put(new Button(), this.paDevFiles, 590, 150, 190, 28, "Delete on instrument", this.btnRemoveResult_Click);
            this.cbExport = Put(new CheckBox(), this.paDevFiles, 420, 180, 160, 24, "Export to Excel", this.cbExport_Click);
            this.btnFolder = Put(new Button(), this.paDevFiles, 590, 178, 190, 28, "Export folder...", this.btnFolder_Click);

            // FormMain
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(1300, 860);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += this.FormMain_Load;
            this.Shown += this.FormMain_Shown;
            this.FormClosing += this.FormMain_FormClosing;
            Application.AddMessageFilter(this);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
