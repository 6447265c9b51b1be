#region Using directives

using DeviceLib;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Utils;

#endregion Using directives

namespace Peltalia {
    public partial class FormMain : Form {
        private readonly FileManager mFileManager = Factory.GetInstance().GetFileManager();
        private readonly CommonMessageMediator mMsgMediator = Factory.GetInstance().GetCommonMessageMediator();
        private readonly DeviceManager mDeviceManager = Factory.GetInstance().GetDeviceManager();
        private readonly DatabaseManager mDatabaseManager = Factory.GetInstance().GetDatabaseManager();
        private ResultManager mResultManager;
        private ProtocolManager mProtocolManager;
        public ProtocolFileInfo CurrentProtocolFile;
        public Protocol CurrentProtocol;
        private readonly string[] mFilterList = new string[8];
        private bool mProtocolChanged;
        private bool mWellsChanged;
        private bool mOpeningProtocol;
        public List<ResultFileInfo> mResultFiles = new List<ResultFileInfo>();
        public static FormMain MainForm;
        public float DPIScaleFactor = 1f;
        public WellCategory[] Categories = new WellCategory[50];
        private readonly string[] WellNames = new string[200];
        private readonly int[] SelDevices = new int[8];
        public string bsc_IQ_test = "bsc_IQ-test.bsp";
        public int LogInterval = 15;
        public int HasGasCtrl = -1;
        private readonly System.Net.IPAddress Local_ip = MyUtils.GetMyIpAddress();
        private System.Net.IPAddress ip = MyUtils.GetMyIpAddress();

        public FormMain() {
            this.InitializeComponent();
            FormMain.MainForm = this;
            Graphics g = this.CreateGraphics();
            try {
                float dpi = g.DpiX;
                this.DPIScaleFactor = dpi / 96f;
            } finally {
                g.Dispose();
            }

            this.mFileManager.CreateDirectories("demo");

            _ = this.mDeviceManager.AddKnownDevices();
            this.listViewWidth = this.listViewDevices.Width;
            this.Text = "Peltalia Version " + Application.ProductVersion;

            string activeDevice = this.ReadSubKeyStringValue(FormMain.subkey, "Active");
            int activeDevIndex = -1;

            if (this.WorkMode == 1 && this.mDeviceManager.Devices.Count > 0) {
                activeDevice = this.mDeviceManager.Devices[0].SerialNumber;
            }

            for (int i = 0; i < 8; i++) {
                this.SelDevices[i] = -1;
            }

            for (int i = 0; i < this.mDeviceManager.Devices.Count; i++) {
                int dev = FormMain.ReadSubKeyIntValue(FormMain.subkey, "S_" + this.mDeviceManager.Devices[i].SerialNumber);
                if (dev > 0) {
                    this.SelDevices[i] = i;
                    if (activeDevice == this.mDeviceManager.Devices[i].SerialNumber) {
                        if (activeDevIndex < 0) {
                            activeDevIndex = i;
                        }

                        this.mDeviceManager.Devices[i].Selected = true;
                    }
                }

                if (i >= 7) {
                    break;
                }
            }

            int par0 = FormMain.ReadSubKeyIntValue(FormMain.subkey, "SHAKE_SPEED_TABLE1_0");
            if (par0 > 0) {
                int par1 = FormMain.ReadSubKeyIntValue(FormMain.subkey, "SHAKE_SPEED_TABLE1_1");
                if (par1 > 0) {
                    int par2 = FormMain.ReadSubKeyIntValue(FormMain.subkey, "SHAKE_SPEED_TABLE1_2");
                    if (par2 > 0) {
                        ShakerParams.SetSHAKE_SPEED_TABLE((uint)par0, (uint)par1, (uint)par2);
                    }
                }
            }
            par0 = FormMain.ReadSubKeyIntValue(FormMain.subkey, "SHAKE_AMP_TABLE1_0");
            if (par0 > 0) {
                int par1 = FormMain.ReadSubKeyIntValue(FormMain.subkey, "SHAKE_AMP_TABLE1_1");
                if (par1 > 0) {
                    int par2 = FormMain.ReadSubKeyIntValue(FormMain.subkey, "SHAKE_AMP_TABLE1_2");
                    if (par2 > 0) {
                        int par3 = FormMain.ReadSubKeyIntValue(FormMain.subkey, "SHAKE_AMP_TABLE1_3");
                        if (par3 > 0) {
                            ShakerParams.SetSHAKE_AMP_TABLE((uint)par0, (uint)par1, (uint)par2, (uint)par3);
                        }
                    }
                }
            }

            this.EnableControls(false);

            this.btnSendToDevice.Enabled = this.mDeviceManager.ActiveDevice != null && this.mDeviceManager.ActiveDevice.DeviceStatus != DeviceStatusEnum.Warning;

            this.mResultManager = Factory.GetInstance().GetResultManager();

            this.mProtocolManager = Factory.GetInstance().GetProtocolManager();
            _ = this.mProtocolManager.RefreshList();

            this.btnGetStatus.Enabled = true;
            this.cbMonitor.Enabled = true;
            this.cbMonitor.Checked = false;

            if (activeDevIndex < 0) {
                activeDevIndex = 0;
            }

            this.formResultGraphs = new FormResultGraphs {
                TopLevel = false
            };
            this.tabRESULTS.Controls.Add(this.formResultGraphs);
            this.formResultGraphs.Visible = true;
            this.formResultGraphs.Dock = DockStyle.Fill;
            this.ListAllDevices(activeDevIndex);
            this.DeviceTimer.Enabled = this.cbMonitor.Checked;

            ObservableCollection<ProtocolFileInfo> protLst = this.mProtocolManager.Protocols;
            this.laProtocolCount.Text = protLst.Count.ToString();
            if (protLst.Count > 0) {
                this.cbxProtocols.Items.Clear();
                foreach (ProtocolFileInfo p in protLst) {
                    string filename = Path.GetFileNameWithoutExtension(this.mDatabaseManager.GetProtocol(p.Id).Filepath);
                    string newName = filename.Remove(0, 4);
                    _ = this.cbxProtocols.Items.Add(string.Format("{0} ({1})", newName, p.LastModified));
                }

                this.cbxProtocols.Enabled = true;
            } else {
                this.cbxProtocols.Enabled = false;
                this.btnEditProto.Enabled = false;
            }
            this.mMsgMediator.MessageReceived += new MessageReceivedEventHandler(this.MMsgMediator_MessageReceived);

            this.emptyPlate1.FirstWell = 1;
            this.emptyPlate1.DPIScaleFactor = this.DPIScaleFactor;
            this.emptyPlate1.paPlate.Width = (int)(this.DPIScaleFactor * 384f);
            this.emptyPlate1.paPlate.Height = (int)(this.DPIScaleFactor * 470f);

            this.emptyPlate2.DPIScaleFactor = this.DPIScaleFactor;
            this.emptyPlate2.FirstWell = 101;
            this.emptyPlate2.paPlate.Width = (int)(this.DPIScaleFactor * 384f);
            this.emptyPlate2.paPlate.Height = (int)(this.DPIScaleFactor * 470f);

            for (int i = 0; i < this.listViewDevices.Columns.Count; i++) {
                this.listViewDevices.Columns[i].Width = (int)(this.DPIScaleFactor * this.listViewDevices.Columns[i].Width);
            }
            this.device2.Width = (int)(this.DPIScaleFactor * 120f);
            this.device3.Width = this.device2.Width;
            this.device4.Width = this.device2.Width;
            this.device5.Width = this.device2.Width;
            this.device6.Width = this.device2.Width;
            this.device7.Width = this.device2.Width;
            this.device8.Width = this.device2.Width;

            this.tabMainControl.ItemSize = new Size(0, 1);
            this.tabMainControl.SizeMode = TabSizeMode.Fixed;

            this.emptyPlate1.groupColors[1] = this.rbDefault.BackColor;
            this.emptyPlate2.groupColors[1] = this.rbDefault.BackColor;

            FormGroups groupsForm = new FormGroups();
            this.Categories[0] = new WellCategory(WellCategory.DEFAULT_CATEGORY_ID, "Default", "", (uint)this.rbDefault.BackColor.ToArgb());
            for (int i = 1; i < this.Categories.Length; i++) {
                this.Categories[i] = new WellCategory((uint)(i + 1), $"Alt {i}", "", (uint)groupsForm.rbGroups[i].BackColor.ToArgb());
                this.emptyPlate1.groupColors[i + 1] = groupsForm.rbGroups[i].BackColor;
                this.emptyPlate2.groupColors[i + 1] = groupsForm.rbGroups[i].BackColor;
            }

            this.lbDevResults.DisplayMember = "Name";
            this.lbDevResults.ValueMember = "Id";
            this.lbDevResults.DataSource = this.mResultManager.NewResultsTable;

            this.ShowDeviceStatus();

            this.ResultsExportDirectory = this.ReadSubKeyStringValue(FormMain.subkey, "Export folder");
            if (this.ResultsExportDirectory == "") {
                this.ResultsExportDirectory = this.mFileManager.ExportFolder;
            }

            this.GetCommPorts();
            if (this.CommPorts != null && this.CommPorts.Length > 0) {
                this.HasGasCtrl = FormMain.ReadSubKeyIntValue(FormMain.subkey, "Has Gas Ctrl");
                if (this.HasGasCtrl == 1) {
                    this.SetGasCtrlButtons();
                }
            }
        }

        public void SetMainButtons(bool enabled) {
            this.btnEditProto.Enabled = enabled;
            this.btnDevices.Enabled = enabled;
            this.btnNewProto.Enabled = enabled;
            this.btnResults.Enabled = enabled;
            this.btnGasCtrl.Enabled = enabled;
            this.btnWorkMode.Enabled = enabled;
        }

        private void GetCommPorts() {
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM")) {
                if (key != null) {
                    var subKeys = key.GetValueNames();
                    if (subKeys != null && subKeys.Length > 0) {
                        this.CommPorts = new string[subKeys.Length];
                        for (int i = 0; i < subKeys.Length; i++) {
                            var portInf = key.GetValue(subKeys[i]);
                            this.CommPorts[i] = portInf.ToString();
                        }
                    }
                    key.Close();
                }
            }
        }

        private void SetGasCtrlButtons() {
            this.btnGasCtrl.Visible = true;
            this.btnProtocols.Left = (int)(this.DPIScaleFactor * 407f);
            this.btnNewProto.Left = (int)(this.DPIScaleFactor * 533f);
            this.btnEditProto.Left = (int)(this.DPIScaleFactor * 660f);
            this.btnResults.Left = (int)(this.DPIScaleFactor * 786f);
            this.btnDevices.Left = (int)(this.DPIScaleFactor * 910f);
        }

        public void VirtualLiveMode(bool state) {
            this.VirtualLiveModeStatus = state;
        }

        public void SetGasCtrlOnOff(bool state) {
            if (state) {
                this.HasGasCtrl = 1;
                this.SetGasCtrlButtons();
            } else {
                this.HasGasCtrl = 0;
                this.btnGasCtrl.Visible = false;
                this.btnProtocols.Left = (int)(this.DPIScaleFactor * 450f);
                this.btnNewProto.Left = (int)(this.DPIScaleFactor * 586f);
                this.btnEditProto.Left = (int)(this.DPIScaleFactor * 720f);
                this.btnResults.Left = (int)(this.DPIScaleFactor * 855f);
                this.btnDevices.Left = (int)(this.DPIScaleFactor * 990f);
            }
            Microsoft.Win32.Registry.SetValue(FormMain.keyName, "Has Gas Ctrl", this.HasGasCtrl);
        }

        // Reading registry for subkeyname and keytype.
        private static int ReadSubKeyIntValue(string subKey, string key) {
            int value = -1;
            using (var registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subKey)) {
                if (registryKey != null) {
                    var kpInfo = registryKey.GetValue(key);
                    if (kpInfo != null) {
                        value = (int)kpInfo;
                    }
                    registryKey.Close();
                }
            }
            return value;
        }

        public string ReadSubKeyStringValue(string subKey, string key) {
            string value = "";
            using (var registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subKey)) {
                if (registryKey != null) {
                    var kpInfo = registryKey.GetValue(key);
                    if (kpInfo != null) {
                        value = (string)kpInfo;
                    }
                    registryKey.Close();
                }
            }
            return value;
        }

        private void DrawItemHandler(object sender, DrawItemEventArgs e) {
            DataTable dt = (DataTable)this.lbDevResults.DataSource;
            if (dt.Rows.Count == 0) {
                return;
            }
            Rectangle itemRectangle = new Rectangle(e.Bounds.X + 1,
                                                    e.Bounds.Y + 1,
                                                    e.Bounds.Width - 5,
                                                    e.Bounds.Height - 3);
            e.DrawBackground();

            itemRectangle.X += 22;
            Font font = new Font("Arial", 9f);

            DataRow dataRow = ((DataRowView)this.lbDevResults.Items[e.Index]).Row;

            string s1 = dataRow["Name"].ToString();
            string s2 = dataRow["Date"].ToString();

            if (this.rbShowResults.Checked) {
                e.Graphics.DrawString(s1, font, Brushes.Black, itemRectangle);
            } else {
                e.Graphics.DrawString(s1 + " (" + s2 + ")", font, Brushes.Black, itemRectangle);
            }
            e.DrawFocusRectangle();

            Image states;
            string state = dataRow["State"].ToString();
            if (state == "0") {
                states = this.imLResults.Images[0];
            } else if (state == "1") {
                states = this.imLResults.Images[1];
            } else {
                states = this.imLResults.Images[2];
            }

            SizeF bitmapSize = states.PhysicalDimension;
            e.Graphics.DrawImage(states, e.Bounds.X + 5, ((e.Bounds.Bottom + e.Bounds.Top) / 2) - (bitmapSize.Height / 2));
        }

        private void MeasureItemHandler(object sender, MeasureItemEventArgs e) {
            e.ItemHeight = (int)(18f * this.DPIScaleFactor);
        }

        public void ListAllDevices(int selDev) {
            this.rbDevice1.Text = "N/A";
            this.rbDevice1.Checked = false;
            this.rbDevice1.Enabled = false;
            this.rbDevice2.Text = "N/A";
            this.rbDevice2.Checked = false;
            this.rbDevice2.Enabled = false;
            this.rbDevice3.Text = "N/A";
            this.rbDevice3.Checked = false;
            this.rbDevice3.Enabled = false;
            this.rbDevice4.Text = "N/A";
            this.rbDevice4.Checked = false;
            this.rbDevice4.Enabled = false;
            this.rbDevice5.Text = "N/A";
            this.rbDevice5.Checked = false;
            this.rbDevice5.Enabled = false;
            this.rbDevice6.Text = "N/A";
            this.rbDevice6.Checked = false;
            this.rbDevice6.Enabled = false;
            this.rbDevice7.Text = "N/A";
            this.rbDevice7.Checked = false;
            this.rbDevice7.Enabled = false;
            this.rbDevice8.Text = "N/A";
            this.rbDevice8.Checked = false;
            this.rbDevice8.Enabled = false;
            this.btnGetStatus.Enabled = false;
            this.cbMonitor.Enabled = false;
            this.cbMonitor.Checked = false;
            this.btnSendToDevice.Enabled = false;
            this.chklbDevices.Items.Clear();

            if (this.mDeviceManager.Devices.Count == 0) {
                return;
            }

            this.DeviceTimer.Enabled = false;
            int i = 0;

            for (int j = 1; j < 9; j++) {
                this.listViewDevices.Columns[j].Text = "";
                for (int k = 0; k < 10; k++) {
                    this.listViewDevices.Items[k].SubItems[j].Text = "";
                }
            }
            this.SelDevices[0] = 0;
            foreach (IHwDevice device in this.mDeviceManager.Devices) {
                this.mFileManager.CreateDirectories(device.SerialNumber);
                _ = this.chklbDevices.Items.Add(device.SerialNumber + " Name=" + device.Name + " (" + device.IPAddress + ")");

                for (int j = 0; j < 8; j++) {
                    RadioButton rb;

                    if (this.SelDevices[j] != i) {
                        continue;
                    }

                    this.chklbDevices.SetItemChecked(i, true);
                    if (selDev == j) {
                        device.Selected = true;
                    }

                    switch (j) {
                        case 0: {
                                rb = this.rbDevice1;
                            }
                            break;
                        case 1: {
                                rb = this.rbDevice2;
                            }
                            break;
                        case 2: {
                                rb = this.rbDevice3;
                            }
                            break;
                        case 3: {
                                rb = this.rbDevice4;
                            }
                            break;
                        case 4: {
                                rb = this.rbDevice5;
                            }
                            break;
                        case 5: {
                                rb = this.rbDevice6;
                            }
                            break;
                        case 6: {
                                rb = this.rbDevice7;
                            }
                            break;
                        default: {
                                rb = this.rbDevice8;
                            }
                            break;
                    }

                    rb.Text = device.SerialNumber;
                    rb.Enabled = true;
                    this.listViewDevices.Columns[j + 1].Text = device.Name;

                    if (!device.Selected) {
                        break;
                    }

                    rb.Checked = true;
                    selDev = i;

                    break;
                }
                i++;
            }
            // CreateDirectories pointed the folders at each listed device in turn; they follow the
            // active device again.
            if (this.mDeviceManager.ActiveDevice != null) {
                this.mFileManager.SelectDevice(this.mDeviceManager.ActiveDevice.SerialNumber);
            }

            this.cbMonitor.Enabled = true;
            this.cbMonitor.Checked = false;
            this.btnGetStatus.Enabled = true;
            this.btnSendToDevice.Enabled = this.mDeviceManager.ActiveDevice != null && this.mDeviceManager.ActiveDevice.DeviceStatus != DeviceStatusEnum.Warning;
        }

        private void ShowDeviceStatus() {
            if (this.mDeviceManager.ActiveDevice == null) {
                return;
            }

            string selected = this.mDeviceManager.ActiveDevice.SerialNumber;
            for (int i = 0; i < this.mDeviceManager.Devices.Count; i++) {
                int diNo = -1;

                for (int j = 0; j < 8; j++) {
                    if (this.SelDevices[j] == i) {
                        diNo = j;
                        break;
                    }
                }

                if (diNo == -1) {
                    continue;
                }

                diNo += 1;
                this.ShowStatusForOneDevice(i, diNo);
            }
            this.mFileManager.SelectDevice(selected);
            this.mDatabaseManager.UpdateLocalResults();
            this.mDeviceManager.ActiveDevice.UpdateDeviceResults();
            if (this.cbExport.Checked && Directory.Exists(this.ResultsExportDirectory)) {
                this.ExportNewResults();
            }
        }

        private void CanSaveProtocol(bool protocolChanged) {
            this.mProtocolChanged = protocolChanged;
            this.btnSaveProto.Visible = protocolChanged;
            this.btnSaveProtocolAs.Visible = protocolChanged;
        }


        private const int lastCategory = 49;
        private IHwDevice newdev;
        private int listViewWidth;
        private int WorkMode;
        private const string userRoot = "HKEY_CURRENT_USER";
        private const string subkey = "Peltalia";
        internal const string keyName = userRoot + @"\" + subkey;
        public Result mLiveResult;
        private string ResultsExportDirectory;
        private int ActivePage;
        public FormResultGraphs formResultGraphs;
        public bool VirtualLiveModeStatus;
        private string[] CommPorts;
        private bool ValidDeviceAddress;
        private bool onceUpdated;
        private FormMultiTemp fm;
        private FormGasCtrl fgc;
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Button btnProtocols;
        private Button btnNewProto;
        private Button btnDevices;
        private Button btnResults;
        private Button btnEditProto;
        private Panel paProtocolButtons;
        private Button btnSendToDevice;
        private Button btnSortProts;
        private Label label2;
        private ComboBox cbxProtocols;
        private SplitContainer splitContainer1;
        private Panel paDurTime;
        private Panel paShaker;
        private Panel paTemp;
        private Label label3;
        private ComboBox cbShakeType;
        private Label label5;
        private CheckBox CbShaking;
        private Label label4;
        private NumericUpDown nUDTemp;
        private CheckBox CbPreTemp;
        private Label label6;
        private TabControl tabMainControl;
        private TabPage tabPROTOCOLS;
        private ImageList imageList1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private TabPage tabDEVICES;
        private ComboBox cbSpeed;
        private Label label8;
        private ComboBox cbShakePattern;
        private Label label7;
        private ToolTip toolTip1;
        private Label label11;
        private Label label10;
        private ComboBox cbAmplitude;
        private Label label9;
        private Label label14;
        private Label label15;
        private Label label13;
        private Label label12;
        private ContextMenuStrip cMenuSort1;
        private ToolStripMenuItem mnuSortA2Z;
        private Button btnCancelEdit;
        private ToolStripMenuItem mnuSortZ2A;
        private CheckBox chkFilter8;
        private CheckBox chkFilter7;
        private CheckBox chkFilter6;
        private CheckBox chkFilter5;
        private CheckBox chkFilter4;
        private CheckBox chkFilter3;
        private CheckBox chkFilter2;
        private CheckBox chkFilter1;
        private ControlLibrary1.DHM_ctrl1 dhMDuration;
        private PictureBox pictureBox4;
        private Label laProtocolCount;
        private Label label18;
        private Label label17;
        private ControlLibrary1.HMS_ctrl1 dHMS_MeasInt;
        private Panel paFilters;
        private Panel paWellGroups;
        private Panel paPlates;
        private GroupBox groupBox2;
        private RadioButton rbAssignToGroup;
        private RadioButton rbToggleState;
        private CheckBox chkShowGroupOnly;
        private Label label19;
        private ControlLibrary1.HMS_ctrl1 hms_ShakeStopBefore;
        private Label label16;
        private ControlLibrary1.HMS_ctrl1 hms_ShakeDuration;
        private ControlLibrary1.HMS_ctrl1 hms_ShakeInterval;
        private ImageList imLFilters;
        private Button btnAddDevice;
        private TextBox txtB_IpAddress;
        private Label label21;
        private System.Windows.Forms.Timer DeviceTimer;
        private CheckBox cbMonitor;
        private Button btnGetStatus;
        private Button btnGetDevices;
        private PictureBox LapTopImage;
        private PictureBox piDevice1;
        private Panel pVertLine9;
        private Panel pVertLine8;
        private Panel pVertLine3;
        private Panel pVertLine1;
        private Panel horzLine1;
        private Panel panel8;
        private PictureBox pictureBox10;
        private PictureBox pictureBox9;
        private Button btnDelProto;
        private PictureBox piDevice4;
        private PictureBox piDevice3;
        private PictureBox piDevice2;
        private Panel panel15;
        private RadioButton rbDevice4;
        private RadioButton rbDevice3;
        private RadioButton rbDevice2;
        private RadioButton rbDevice1;
        private TextBox tbGroupName;
        private Button btnStart;
        private Button btnRefreshResList;
        private ListBox lbDevResults;
        private ImageList imLResults;
        private RadioButton rbSortDevResDate;
        private RadioButton rbSortDevResName;
        private TextBox txtBxResultDevice;
        private Button btnRemoveResult;
        private Button btnDownload;
        private GroupBox gbSortBy;
        private Label label20;
        private PictureBox pictureBox11;
        private RadioButton rbSortDevResDateDesc;
        private RadioButton rbSortDevResNameDesc;
        private ToolStripMenuItem mnuSortLatestFirst;
        private ToolStripMenuItem mnuSortOldestFirst;
        private RadioButton rbSortState;
        private Panel pVertLine6;
        private Panel pVertLine5;
        private Panel pVertLine2;
        private PictureBox piDevice6;
        private PictureBox piDevice5;
        private RadioButton rbDevice6;
        private RadioButton rbDevice5;
        private ListView listViewDevices;
        private ColumnHeader columnHeader8;
        private StatusStrip statusStrip1;
        private Panel paDeviceList;
        private Panel panel17;
        private ColumnHeader device1;
        private ColumnHeader device2;
        private ColumnHeader device3;
        private ColumnHeader device4;
        private ColumnHeader device5;
        private PictureBox piDevice7;
        private Panel pVertLine4;
        private ColumnHeader device6;
        private ColumnHeader device7;
        private ColumnHeader device8;
        private PictureBox piDevice8;
        private RadioButton rbDevice8;
        private RadioButton rbDevice7;
        private Panel pVertLine7;
        private Panel paDevFiles;
        private RadioButton rbShowResults;
        private RadioButton rbShowProtocols;
        private Label laCurrDevice;
        private PictureBox picBoxInstru;
        private CheckedListBox chklbDevices;
        private Button btnDelete;
        private Button btnAddOld;
        private Button btnWorkMode;
        private PictureBox pictureBox5;
        private PictureBox pictureBox1;
        private Button btnSaveProtocolAs;
        private Label label22;
        private Label label23;
        public Button btnShowAllGroups;
        public Button btnAssignName;
        public GroupBox gbWellGroups;
        public RadioButton rbAlt5;
        public RadioButton rbAlt4;
        public RadioButton rbAlt3;
        public RadioButton rbAlt2;
        public RadioButton rbAlt1;
        public RadioButton rbDefault;
        private Button btnFileTransfer;
        private Button btnDownloadBad;
        private Label label26;
        private PictureBox pictureBox6;
        private Label label27;
        private Label laRPM;
        private Button btnDownLoadAll;
        private Label label28;
        private CheckBox cbEditMultiT;
        private Panel paMTEdit;
        private Label label29;
        private Button btnSaveProto;
        private Button btnExportP;
        private Button btnImportP;
        private CheckBox cbExport;
        private Button btnFolder;
        private Button btnGasCtrl;
        public ControlLibrary1.EmptyPlate emptyPlate1;
        public ControlLibrary1.EmptyPlate emptyPlate2;
        private TabPage tabRESULTS;
        private TabPage tabGasCtrl;
    }
}
