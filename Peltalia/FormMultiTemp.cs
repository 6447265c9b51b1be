/*
 * Edits a schedule of up to ten temperature steps, each a duration and a temperature, stores it as
 * a two-column CSV file and starts it on the active device. MultiTempInit must run first: it takes
 * the active protocol, derives the CSV name and folder from it, loads any existing schedule and
 * selects the log interval. The shared count, driven by numLoops, decides how many rows are
 * enabled and how many are written on save, and ReadFileData resets it from the number of lines it
 * parsed. Start sends the lines of the saved file, not the values on screen, as a JSON run list,
 * and offers to save first if the file is missing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ControlLibrary1;
using static Peltalia.FormMain;

namespace Peltalia
{
    public partial class FormMultiTemp : Form
    {
        /// <summary>
        /// Folder of the schedule file, kept with a trailing backslash so that fpath +
        /// tbFileName.Text forms the full path.
        /// </summary>
        private String fpath;
        /// <summary>
        /// Protocol that was active when MultiTempInit ran; it stays null if none was active, and
        /// btnStart_Click then does nothing.
        /// </summary>
        private DeviceLib.Protocol aProtocol;

        public FormMultiTemp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call this before the form is used. With no active protocol it returns at once and leaves
        /// the file name, folder, rows and combo box untouched.
        /// </summary>
        public void MultiTempInit()
        {
            this.aProtocol = DeviceLib.Factory.GetInstance().GetProtocolManager().ActiveProtocol;
            if (aProtocol == null)
                return;
            this.tbFileName.Text = aProtocol.Name + ".csv";
            // The schedule is looked for next to the protocol file and named after the protocol:
            // protocol "Cycle" in folder D gives D\Cycle.csv.
            this.fpath = Path.GetDirectoryName(aProtocol.FilePath) + "\\";
            ReadFileData();
            // The guard is off while SelectedIndex is set here, so
            // cbSensorLog_SelectedIndexChanged does not show its prompt.
            this.Check_cbSensorLog = false;
            // An interval of 15 minutes maps to index 0 and 10 maps to index 1. Any other
            // interval, not only 5, maps to index 2.
            if (aProtocol.LogInterval.TotalMinutes == 15)
                this.cbSensorLog.SelectedIndex = 0;
            else if (aProtocol.LogInterval.TotalMinutes == 10)
                this.cbSensorLog.SelectedIndex = 1;
            else this.cbSensorLog.SelectedIndex = 2;
            this.Check_cbSensorLog = true;
        }

        /// <summary>
        /// Converts degrees Celsius to hundredths of a kelvin: 25 gives (25 + 273.15) * 100 =
        /// 29815.
        /// </summary>
        public UInt32 Value2CentK(decimal T)
        {
            return (UInt32)Math.Round((T + 27315 / 100M) * 100);
        }

        private void WriteData(StreamWriter writer, DHM_ctrl1 time, decimal temp)
        {
            // The duration is stored as seconds: 1 day, 2 hours and 30 minutes gives 95400,
            // written as the line "29815, 95400" for 25 degrees.
            var ts1 = new TimeSpan((int)time.nudDays.Value, (int)time.nudHours.Value, (int)time.nudMinute.Value, 0);
            writer.WriteLine($"{Value2CentK(temp)}, {ts1.TotalSeconds}");
        }

        /// <summary>
        /// The path chosen in the dialog becomes the new file name and folder before writing, so
        /// Start and Open then use it. The file is overwritten with the first count rows, in row
        /// order.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.FileName = tbFileName.Text;
            saveFileDialog1.DefaultExt = ".csv";
            saveFileDialog1.Filter = "My temp files (*.csv)|*.csv|All files (*.*)|*.*";
            saveFileDialog1.InitialDirectory = this.fpath;
            if (DialogResult.OK != saveFileDialog1.ShowDialog())
                return;
            this.tbFileName.Text = Path.GetFileName(saveFileDialog1.FileName);
            this.fpath = Path.GetDirectoryName(saveFileDialog1.FileName) + "\\";
            using (var writer = new StreamWriter(saveFileDialog1.FileName))
            {
                WriteData(writer, this.dhM_ctrl11, this.nUDTemp1.Value);
                // Each nested test adds one more row, so count 3 writes rows 1 to 3 and stops. Row
                // 1 is always written.
                if (count > 1)
                {
                    WriteData(writer, this.dhM_ctrl12, this.nUDTemp2.Value);
                    if (count > 2)
                    {
                        WriteData(writer, this.dhM_ctrl13, this.nUDTemp3.Value);
                        if (count > 3)
                        {
                            WriteData(writer, this.dhM_ctrl14, this.nUDTemp4.Value);
                            if (count > 4)
                            {
                                WriteData(writer, this.dhM_ctrl15, this.nUDTemp5.Value);
                                if (count > 5)
                                {
                                    WriteData(writer, this.dhM_ctrl16, this.nUDTemp6.Value);
                                    if (count > 6)
                                    {
                                        WriteData(writer, this.dhM_ctrl17, this.nUDTemp7.Value);
                                        if (count > 7)
                                        {
                                            WriteData(writer, this.dhM_ctrl18, this.nUDTemp8.Value);
                                            if (count > 8)
                                            {
                                                WriteData(writer, this.dhM_ctrl19, this.nUDTemp9.Value);
                                                if (count > 9)
                                                    WriteData(writer, this.dhM_ctrl110, this.nUDTemp10.Value);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-enables rows 2 to 10; row 1 is never disabled. Callers then disable the rows above
        /// count.
        /// </summary>
        private void ResetState()
        {
            dhM_ctrl110.Enabled = true;
            nUDTemp10.Enabled = true;
            dhM_ctrl19.Enabled = true;
            nUDTemp9.Enabled = true;
            dhM_ctrl18.Enabled = true;
            nUDTemp8.Enabled = true;
            dhM_ctrl17.Enabled = true;
            nUDTemp7.Enabled = true;
            dhM_ctrl16.Enabled = true;
            nUDTemp6.Enabled = true;
            dhM_ctrl15.Enabled = true;
            nUDTemp5.Enabled = true;
            dhM_ctrl14.Enabled = true;
            nUDTemp4.Enabled = true;
            dhM_ctrl13.Enabled = true;
            nUDTemp3.Enabled = true;
            dhM_ctrl12.Enabled = true;
            nUDTemp2.Enabled = true;
        }

        /// <summary>
        /// Number of schedule rows in use. It starts at 10, matching the default of numLoops.
        /// </summary>
        int count = 10;

        /// <summary>
        /// Example with count 3: ResetState enables every row, then the nested tests disable rows
        /// 10 down to 4, leaving rows 1 to 3 editable.
        /// </summary>
        private void numLoops_ValueChanged(object sender, EventArgs e)
        {
            this.count = (int)numLoops.Value;
            ResetState();

            if (count < 10)
            {
                dhM_ctrl110.Enabled = false;
                nUDTemp10.Enabled = false;
                if (count < 9)
                {
                    dhM_ctrl19.Enabled = false;
                    nUDTemp9.Enabled = false;
                    if (count < 8)
                    {
                        dhM_ctrl18.Enabled = false;
                        nUDTemp8.Enabled = false;
                        if (count < 7)
                        {
                            dhM_ctrl17.Enabled = false;
                            nUDTemp7.Enabled = false;
                            if (count < 6)
                            {
                                dhM_ctrl16.Enabled = false;
                                nUDTemp6.Enabled = false;
                                if (count < 5)
                                {
                                    dhM_ctrl15.Enabled = false;
                                    nUDTemp5.Enabled = false;
                                    if (count < 4)
                                    {
                                        dhM_ctrl14.Enabled = false;
                                        nUDTemp4.Enabled = false;
                                        if (count < 3)
                                        {
                                            dhM_ctrl13.Enabled = false;
                                            nUDTemp3.Enabled = false;
                                            if (count < 2)
                                            {
                                                dhM_ctrl12.Enabled = false;
                                                nUDTemp2.Enabled = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads one "centikelvin, seconds" line into a row and counts it in numItems. It returns
        /// false at end of file, on a line without exactly one comma, or on a first field that is
        /// not an integer, and in those cases the row is left unchanged.
        /// </summary>
        private bool ReadData(StreamReader reader, DHM_ctrl1 time, NumericUpDown temp)
        {
            if (reader.EndOfStream)
                return false;
            String line = reader.ReadLine();
            if(line == null)
                return false;
            string[] tok = line.Split(',');
            if (tok.Length != 2)
                return false;
            TimeSpan ts;
            int ivalue = 0;
            if (!Int32.TryParse(tok[0], out ivalue))
                return false;
            // This is the inverse of Value2CentK: 29815 / 100 - 273.15 = 25. A temperature outside
            // the control's current Minimum..Maximum, which the NumericUpDown setter rejects, ends
            // the read like a malformed line.
            decimal value = ivalue / 100M - 27315 / 100M;
            if (value < temp.Minimum || value > temp.Maximum)
                return false;
            temp.Value = value;
            // A duration that does not parse leaves ivalue at 0, so the row gets zero time instead
            // of ending the read. Int32.TryParse accepts the space that WriteData puts after the
            // comma.
            Int32.TryParse(tok[1], out ivalue);
            // The seconds are split into days, hours and minutes, and leftover seconds are
            // dropped: 95400 gives 1 day, 2 hours and 30 minutes.
            ts = TimeSpan.FromSeconds(ivalue);
            time.nudDays.Value = ts.Days;
            time.nudHours.Value = ts.Hours;
            time.nudMinute.Value = ts.Minutes;
            numItems++;
            return true;
        }
        /// <summary>
        /// Number of lines ReadData accepted during the current ReadFileData call.
        /// </summary>
        private int numItems = 0;
        /// <summary>
        /// Loads rows in order until ReadData rejects a line, so one bad line cuts off every line
        /// after it. Rows past the last line read keep their earlier values. If the file does not
        /// exist, nothing is read and numLoops and count stay as they were.
        /// </summary>
        private void ReadFileData()
        {
            ResetState();
            if (!File.Exists(fpath + tbFileName.Text))
                return;
            numItems = 0;
            using (var reader = new StreamReader(fpath + tbFileName.Text))
            {
                if (ReadData(reader, dhM_ctrl11, nUDTemp1))
                {
                    if (ReadData(reader, dhM_ctrl12, nUDTemp2))
                    {
                        if (ReadData(reader, dhM_ctrl13, nUDTemp3))
                        {
                            if (ReadData(reader, dhM_ctrl14, nUDTemp4))
                            {
                                if (ReadData(reader, dhM_ctrl15, nUDTemp5))
                                {
                                    if (ReadData(reader, dhM_ctrl16, nUDTemp6))
                                    {
                                        if (ReadData(reader, dhM_ctrl17, nUDTemp7))
                                        {
                                            if (ReadData(reader, dhM_ctrl18, nUDTemp8))
                                            {
                                                if (ReadData(reader, dhM_ctrl19, nUDTemp9))
                                                    ReadData(reader, dhM_ctrl110, nUDTemp10);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Setting numLoops raises ValueChanged, which sets count and enables the rows.
            // ValueChanged does not fire if the value is unchanged, so count is also set directly.
            // With no line read, numLoops keeps its minimum of 1: step 1 is always written.
            numLoops.Value = Math.Max(numItems, 1);
            count = numItems;
        }




        /// <summary>
        /// The selected file replaces the file name and folder, then its rows are loaded. Cancel
        /// leaves everything unchanged.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.FileName = tbFileName.Text;
            openFileDialog1.DefaultExt = ".csv";
            openFileDialog1.Filter = "My temp files (*.csv)|*.csv|All files (*.*)|*.*";
            openFileDialog1.InitialDirectory = this.fpath;
            if (DialogResult.OK != openFileDialog1.ShowDialog())
                return;
            this.tbFileName.Text = Path.GetFileName(openFileDialog1.FileName);
            this.fpath = Path.GetDirectoryName(openFileDialog1.FileName) + "\\";
            ReadFileData();
        }


        private void FormMultiTemp_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Needs an active protocol and a saved schedule file. The run is built from the file, so
        /// edits on screen that were not saved are not sent.
        /// </summary>
        private async void btnStart_Click(object sender, EventArgs e)
        {
            if (this.aProtocol == null)
                return;
            string csvPath = this.fpath + this.tbFileName.Text;
            if (!File.Exists(csvPath))
            {
                if (MessageBox.Show("The schedule must be saved at first. Save now?", "Run multi-temp",
                                    MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    return;
                // If the user cancels the save dialog, the file still does not exist and the start
                // is abandoned.
                this.btnSave_Click(sender, e);
                csvPath = this.fpath + this.tbFileName.Text;
                if (!File.Exists(csvPath))
                    return;
            }

            // Downloading on the main form's protocol file is treated as a protocol that changed
            // and was not yet sent. The send is awaited, so it finishes before the run is started.
            if (FormMain.MainForm.CurrentProtocolFile.Downloading)
            {
                if (MessageBox.Show("The protocol has changed and must be sent to the device " +
                                "at first. Send now?", "Run multi-temp",
                                MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    return;
                await FormMain.MainForm.SendToDevice();
            }

            // Backslashes are doubled before quotes are escaped, so the name forms a valid JSON
            // string. In the other order, the backslash added for each quote would be doubled as
            // well.
            string protocolName = (this.aProtocol.Name ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"");
            // The result looks like
            // {"protocol":"P","run":[{"temperature":29815,"duration":3600},{"temperature":30815,"duration":600}]}.
            string instr = "{\"protocol\":\"" + protocolName + "\",\"run\":[";
            using (var reader = new StreamReader(csvPath))
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    if (line == null)
                        break;
                    string[] tok = line.Split(',');
                    // Reading stops at the first line without exactly one comma. The lines read
                    // before it are still sent.
                    if (tok.Length != 2)
                        break;
                    // Both fields are copied as text without validation. Only the duration is
                    // trimmed of the space that WriteData writes after the comma.
                    instr += "{\"temperature\":" + tok[0] + ",\"duration\":" + tok[1].Trim() + "},";
                }

            // Drops the comma after the last entry. With no entries the list is just [].
            instr = instr.TrimEnd(',') + "]}";

            // A confirmation is shown only when the device call returns true; a false result shows
            // nothing.
            if (await DeviceLib.Factory.GetInstance().GetDeviceManager().ActiveDevice.Start_temp_runner(instr))
                MessageBox.Show("temprunner started");
        }

        /// <summary>
        /// Shared Click handler of all ten temperature controls. Holding Shift while clicking
        /// widens the range to 4 to 86, and a plain click sets 15 to 65. NumericUpDown pulls Value
        /// into the new range, so a plain click on a field at 4 moves it to 15. ReadData checks
        /// against whichever range was set last.
        /// </summary>
        private void nUDTemp1_Click(object sender, EventArgs e)
        {
            NumericUpDown nUD = (NumericUpDown)sender;

            if ((Control.ModifierKeys).HasFlag(Keys.Shift))
            {
                nUD.Minimum = 4;    // 4 °C
                nUD.Maximum = 86;   // 86 °C
            }
            else
            {
                nUD.Minimum = 15; // 15 °C
                nUD.Maximum = 65; // 65 °C
            }
        }

        /// <summary>
        /// Guard that is false while code sets cbSensorLog.SelectedIndex, so only changes made by
        /// the user bring up the prompt.
        /// </summary>
        private bool Check_cbSensorLog;

        /// <summary>
        /// Cancel restores the selection from the protocol's interval, with the guard off so the
        /// prompt does not appear again. OK sets the main form's interval from the index (0 gives
        /// 15, 1 gives 10, any other gives 5), then saves the protocol and sends it to the device,
        /// in that order.
        /// </summary>
        private void cbSensorLog_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.Check_cbSensorLog)
                return;
            if (MessageBox.Show("The protocol will change and must be saved and sent to the device " +
                                "at first. Save and send now?", "Run multi-temp",
                                MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                this.Check_cbSensorLog = false;
                if (aProtocol.LogInterval.TotalMinutes == 15)
                    this.cbSensorLog.SelectedIndex = 0;
                else if (aProtocol.LogInterval.TotalMinutes == 10)
                    this.cbSensorLog.SelectedIndex = 1;
                else this.cbSensorLog.SelectedIndex = 2;
                this.Check_cbSensorLog = true;
                return;
            }
            if (cbSensorLog.SelectedIndex == 0)
                FormMain.MainForm.LogInterval = 15;
            else if (cbSensorLog.SelectedIndex == 1)
                FormMain.MainForm.LogInterval = 10;
            else FormMain.MainForm.LogInterval = 5;
            FormMain.MainForm.btnSaveProto_Click(sender, e);
            FormMain.MainForm.btnSendToDevice_Click(sender, e);
        }
    }
}
