/*
 * Event handlers of the main form that edit the current protocol, register and poll instruments on
 * the network, and move protocols and results between the active instrument and local storage.
 * Editing handlers write control values into CurrentProtocol and call CanSaveProtocol(true);
 * several of them do so only when their control has focus, so values set by code do not count as
 * user edits. btnSaveProto_Click copies the plate selections and shaking, timing and temperature
 * settings into CurrentProtocol, refuses to save while required items are missing, then saves
 * through mProtocolManager and rebuilds the protocol list. Network handlers switch DeviceTimer off
 * while they talk to a device and afterwards set it back to the state of cbMonitor, so the status
 * poll in DeviceTimer_Tick does not fire during an upload, download or delete. Device results and
 * protocols listed in lbDevResults come from DataTables whose State column holds "1" for entries
 * not yet fetched and "0" once saved locally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Net;
using System.Reflection;
using System.IO;
using System.Collections.ObjectModel;
using DeviceLib;
using static DeviceLib.DatabaseManager.Database;
using System.Text.RegularExpressions;
using System.Globalization;
using ClosedXML.Excel;
using System.Drawing;
using System.Data;
using ControlLibrary1;

namespace Peltalia
{
    public partial class FormMain : Form
    {

        #region FormEvents

        /// <summary>
        /// Wells are rebuilt only when mWellsChanged is set. Each plate is a 10 x 10 grid, and
        /// Count numbers every cell, selected or not, so a well's number is its position: plate 1
        /// row 2 column 3 gives 2*10+3+1 = 24, and plate 2 row 0 column 0 gives 101. WellNames is
        /// read at Count - 1, so it needs an entry for each of the 200 positions. A cell's selected
        /// value is its group number plus one, with 0 meaning unused.
        /// </summary>
        public void btnSaveProto_Click(object sender, EventArgs e)
        {
            // Numbering starts at 1, not 0; WellNames is indexed one lower.
            uint Count = 1;
            if (mWellsChanged)
            {
                // The flag is cleared before validation, so if the save below is refused the
                // rebuilt well list stays in CurrentProtocol and is not rebuilt again on the next
                // attempt unless the plates change.
                mWellsChanged = false;
                CurrentProtocol.Wells.Clear();
                for (uint I = 0; I < 10; I++)
                {
                    for (uint J = 0; J < 10; J++)
                    {
                        if (emptyPlate1.selected[I, J] > 0)
                        {
                            // Selected values 1..6 map to Categories[0..5]; SelectGroup stores
                            // group + 1 in selGroup, which is what the plate writes here.
                            WellCategory Cat = Categories[emptyPlate1.selected[I, J] - 1];
                            bool Found = false;
                            // When the protocol already holds a category with the same Id, that
                            // instance is reused, so each category is added once and every well of
                            // a group shares the same object.
                            foreach (WellCategory Cx in CurrentProtocol.WellCategories)
                            {
                                if (Cx.Id == Cat.Id)
                                {
                                    Found = true;
                                    Cat = Cx;
                                    break;
                                }
                            }
                            if (!Found)
                            {
                                CurrentProtocol.WellCategories.Add(Cat);
                            }
                            WellInfo Wx = new WellInfo(Count, Cat, WellNames[(int)Count - 1]);
                            CurrentProtocol.Wells.Add(Wx);
                        }
                        // Incremented outside the selection test so unselected cells still use up
                        // their number.
                        Count++;
                    }
                }
                // Count is not reset, so the second plate continues at 101 and ends at 200.
                for (uint I = 0; I < 10; I++)
                {
                    for (uint J = 0; J < 10; J++)
                    {
                        if (emptyPlate2.selected[I, J] > 0)
                        {
                            WellCategory Cat = Categories[emptyPlate2.selected[I, J] - 1];
                            bool Found = false;
                            foreach (WellCategory Cx in CurrentProtocol.WellCategories)
                            {
                                if (Cx.Id == Cat.Id)
                                {
                                    Found = true;
                                    Cat = Cx;
                                    break;
                                }
                            }
                            if (!Found)
                            {
                                CurrentProtocol.WellCategories.Add(Cat);
                            }
                            {
                                WellInfo Wx = new WellInfo(Count, Cat, WellNames[(int)Count - 1]);
                                CurrentProtocol.Wells.Add(Wx);
                            }
                        }
                        Count++;
                    }
                }
            }
            // Speed and trigger are taken only when a speed is chosen. The trigger mapping matches
            // cbShakeType_SelectedIndexChanged: index 3 is continuous and disables both duration
            // and interval, any index other than 0..3 becomes recurring and enables the interval.
            if (cbSpeed.SelectedIndex >= 0)
            {
                CurrentProtocol.ShakingSpeed = ShakerParams.GetSpeed(0, cbSpeed.SelectedIndex);
                switch (cbShakeType.SelectedIndex)
                {
                    case 0:
                        CurrentProtocol.ShakingTrigger = Protocol.ShakeTrigger.TRIGGER_BEFORE_ALL_MEASUREMENTS;
                        break;
                    case 1:
                        CurrentProtocol.ShakingTrigger = Protocol.ShakeTrigger.TRIGGER_BEFORE_EACH_MEASUREMENT;
                        break;
                    case 2:
                        CurrentProtocol.ShakingTrigger = Protocol.ShakeTrigger.TRIGGER_BEFORE_EACH_CYCLE;
                        break;
                    case 3:
                        CurrentProtocol.ShakingTrigger = Protocol.ShakeTrigger.CONTINUOUS;
                        hms_ShakeDuration.Enabled = false;
                        hms_ShakeInterval.Enabled = false;
                        break;
                    default:
                        CurrentProtocol.ShakingTrigger = Protocol.ShakeTrigger.TRIGGER_RECURRING;
                        hms_ShakeInterval.Enabled = true;
                        break;
                }
            }
            // Index 0 is linear, 1 orbital, and anything else, including no selection (-1), is
            // stored as double orbital.
            if (cbShakePattern.SelectedIndex == 0)
            {
                CurrentProtocol.ShakingPattern = Protocol.ShakePattern.LINEAR;
            }
            else if (cbShakePattern.SelectedIndex == 1)
            {
                CurrentProtocol.ShakingPattern = Protocol.ShakePattern.ORBITAL;
            }
            else
            {
                CurrentProtocol.ShakingPattern = Protocol.ShakePattern.DOUBLE_ORBITAL;
            }

            //protocol amplitude
            if (cbAmplitude.SelectedIndex > -1)
            {
                CurrentProtocol.ShakingAmplitude = ShakerParams.GetAmplitude(0, cbAmplitude.SelectedIndex);
            }


            // Each span is built from the hour, minute and second spinners of its control; the
            // decimal values are cast to int first.
            CurrentProtocol.ShakingRecoveryTime = new TimeSpan((int)hms_ShakeStopBefore.nudHours.Value, (int)hms_ShakeStopBefore.nudMinute.Value, (int)hms_ShakeStopBefore.nudSeconds.Value);
            CurrentProtocol.ShakingInterval = new TimeSpan((int)hms_ShakeInterval.nudHours.Value, (int)hms_ShakeInterval.nudMinute.Value, (int)hms_ShakeInterval.nudSeconds.Value);
            CurrentProtocol.ShakingDuration = new TimeSpan((int)hms_ShakeDuration.nudHours.Value, (int)hms_ShakeDuration.nudMinute.Value, (int)hms_ShakeDuration.nudSeconds.Value);
            // Duration uses days, hours and minutes; its seconds are fixed at 0.
            CurrentProtocol.Duration = new TimeSpan((int)dhMDuration.nudDays.Value, (int)dhMDuration.nudHours.Value, (int)dhMDuration.nudMinute.Value, 0);
            CurrentProtocol.MeasurementInterval = new TimeSpan((int)dHMS_MeasInt.nudHours.Value, (int)dHMS_MeasInt.nudMinute.Value, (int)dHMS_MeasInt.nudSeconds.Value);

            CurrentProtocol.BaseTemperature = (double)nUDTemp.Value;
            // Temperature use is switched on at every save, whatever was loaded.
            CurrentProtocol.UseTemperature = true;
            // The alternative temperature only has to be positive when it is in use; when
            // UseAltTemperature is false this check passes.
            var altTempOk = !CurrentProtocol.UseAltTemperature ||
                CurrentProtocol.AltTemperature > 0;

            // Each missing item appends one line; any text in msg stops the save after the values
            // above have already been written into CurrentProtocol.
            string msg = "";
            if (CurrentProtocol.Wells.Count == 0)
            {
                msg = " * Wells *\n";
            }
            // With cbEditMultiT checked, zero duration and zero interval are accepted.
            if (!cbEditMultiT.Checked)
            {
                if (CurrentProtocol.Duration.TotalSeconds == 0)
                {
                    msg += " * Measurement Duration *\n";
                }
                if (CurrentProtocol.MeasurementInterval.TotalSeconds == 0)
                {
                    msg += " * Measurement Interval *\n";
                }
            }
            if (CurrentProtocol.Filters.Count == 0)
            {
                msg += " * Filters  *\n";
            }
            if (!altTempOk)
            {
                msg += " * Alt Temperature *\n";
            }
            if (msg.Length > 0)
            {
                MessageBox.Show("NOTE: You cannot use this protocol before you have assigned these:\n" + msg, "Error");
                return;
            }

            //protocol logging interval, for run monitoring
            CurrentProtocol.LogInterval = new TimeSpan(0, LogInterval, 0);


            // LogInterval just above is a count of minutes turned into a TimeSpan.
            CurrentProtocol.UseMeasurement = true;
            mProtocolManager.SaveProtocol(CurrentProtocol);
            UpdateProtocolList();
            // UpdateProtocolList clears CurrentProtocolFile and CurrentProtocol and then points
            // CurrentProtocolFile at entry 0; that entry is flagged as awaiting upload, and
            // SendToDevice clears the flag after uploading.
            CurrentProtocolFile = mProtocolManager.Protocols[0];
            CurrentProtocolFile.Downloading = true;
            mProtocolChanged = false;
            btnCancelEdit_Click(sender, e);

        }

        /// <summary>
        /// Shared by the filter check boxes; each box's Tag is its index into mFilterList. Clicks
        /// on a box without focus are ignored. On checking, the filter is added only if the active
        /// device lists a filter with the same name; if none matches, nothing is added but the
        /// protocol is still marked changed.
        /// </summary>
        private void chkFilter1_Click(object sender, EventArgs e)
        {
            CheckBox filterBox = ((CheckBox)sender);
            if (!filterBox.Focused)
            {
                return;
            }
            // Convert.ToInt32 turns a string Tag such as "2" into 2; a null Tag gives 0.
            int index = Convert.ToInt32(filterBox.Tag);
            string str = mFilterList[index];
            if (!filterBox.Checked)
            {
                CurrentProtocol.RemoveFilter(str);
            }
            else
            {
                foreach (FilterInfo filter in mDeviceManager.ActiveDevice.Filters)
                {
                    if (filter.Name != str)
                    {
                        continue;
                    }
                    CurrentProtocol.Filters.Add(new FilterItem(str));
                    break;
                }
            }
            CanSaveProtocol(true);
        }

        /// <summary>
        /// Shows the RPM for the chosen pattern from a table whose row is the speed index and whose
        /// column is 3 minus the amplitude index, so amplitude index 0 reads column 3 and index 3
        /// reads column 0. A pattern index outside 0..2 leaves the label unchanged.
        /// </summary>
        private void SetRPM()
        {

            switch (cbShakePattern.SelectedIndex)
            {

                case 0:
                    laRPM.Text = string.Format("{0}", LinearRPMS[cbSpeed.SelectedIndex, 3 - cbAmplitude.SelectedIndex]);
                    break;
                case 1:
                    laRPM.Text = string.Format("{0}", OrbitalRPMS[cbSpeed.SelectedIndex, 3 - cbAmplitude.SelectedIndex]);
                    break;
                case 2:
                    laRPM.Text = string.Format("{0}", DoubleOrbitalRPMS[cbSpeed.SelectedIndex, 3 - cbAmplitude.SelectedIndex]);
                    break;
            }
        }

        private void cbShakeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The enable states are set before the focus test so they follow the selection even
            // when it is set by code; only index 3 disables the duration and only index 4 enables
            // the interval.
            hms_ShakeDuration.Enabled = cbShakeType.SelectedIndex != 3;
            hms_ShakeInterval.Enabled = cbShakeType.SelectedIndex == 4;
            if (!cbShakeType.Focused)
            {
                return;
            }
            CanSaveProtocol(true);
            return;
        }

        private void cbShakePattern_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbShakePattern.Focused)
            {
                CanSaveProtocol(true);
            }
            // Runs whether or not the change came from the user, so the label stays current when a
            // protocol is loaded.
            SetRPM();
        }

        private void cbSpeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbSpeed.Focused)
            {
                CanSaveProtocol(true);
            }

            SetRPM();
        }

        private void cbAmplitude_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbAmplitude.Focused)
            {
                CanSaveProtocol(true);
            }

            SetRPM();
        }

        private void nUDTemp_Click(object sender, EventArgs e)
        {
            // Holding Shift while clicking widens the range to 4..86; a plain click sets 15..65.
            // NumericUpDown clamps its value to a new range, so a plain click pulls a value such
            // as 80 back to 65.
            if (Control.ModifierKeys.HasFlag(Keys.Shift))
            {
                nUDTemp.Minimum = 4;
                nUDTemp.Maximum = 86;
            }
            else
            {
                nUDTemp.Minimum = 15;
                nUDTemp.Maximum = 65;
            }
        }

        private void nUDTemp_ValueChanged(object sender, EventArgs e)
        {
            // Only edits made with focus reach BaseTemperature; values set by code are left for
            // btnSaveProto_Click to copy.
            if (!nUDTemp.Focused)
            {
                return;
            }

            CurrentProtocol.BaseTemperature = (double)nUDTemp.Value;
            CanSaveProtocol(true);
            return;
        }

        private void CbPreTemp_Click(object sender, EventArgs e)
        {
            // Unlike the combo box handlers, this has no focus test, so every click marks the
            // protocol changed.
            if (CbPreTemp.Checked)
            {
                CbPreTemp.Text = "ON";
            }
            else
            {
                CbPreTemp.Text = "OFF";
            }

            CurrentProtocol.Preheating = CbPreTemp.Checked;
            CanSaveProtocol(true);
            return;
        }

        void CheckIfShakeDurationIsGood()
        {
            // While shaking is on, a zero recovery time (stored as ShakingRecoveryTime at save) is
            // refused: after the message the seconds field is set to 15.
            if (CbShaking.Checked)
            {
                if (hms_ShakeStopBefore.nudHours.Value == 0 &&
                    hms_ShakeStopBefore.nudMinute.Value == 0 &&
                    hms_ShakeStopBefore.nudSeconds.Value == 0)
                {
                    MessageBox.Show("'Stop shaking before measurements' cannot be equal to 0");
                    hms_ShakeStopBefore.nudSeconds.Value = 15;
                }
            }
        }

        private void CbShaking_Click(object sender, EventArgs e)
        {
            if (CbShaking.Checked)
            {
                CbShaking.Text = "ON";
            }
            else
            {
                CbShaking.Text = "OFF";
            }

            // Every shaking control follows the ON state; duration and interval also follow the
            // trigger index with the same 3 and 4 rule as cbShakeType_SelectedIndexChanged.
            cbAmplitude.Enabled = CbShaking.Checked;
            cbShakePattern.Enabled = CbShaking.Checked;
            cbSpeed.Enabled = CbShaking.Checked;
            cbShakeType.Enabled = CbShaking.Checked;
            laRPM.Enabled = CbShaking.Checked;
            hms_ShakeDuration.Enabled = (CbShaking.Checked && (cbShakeType.SelectedIndex != 3));
            hms_ShakeInterval.Enabled = (CbShaking.Checked && (cbShakeType.SelectedIndex == 4));
            hms_ShakeStopBefore.Enabled = CbShaking.Checked;
            CurrentProtocol.UseShaking = CbShaking.Checked;
            CheckIfShakeDurationIsGood();
            CanSaveProtocol(true);
        }

        private void btnResults_Click(object sender, EventArgs e)
        {
            // ActivePage 3 is the results page here, 4 the devices page and 5 the gas control
            // page. Leaving page 5 runs the gas control handler first; only the Results button
            // gets its active image.
            if (ActivePage != 3)
            {
                if (ActivePage == 5)
                {
                    btnGasCtrl_Click(sender, e);
                }
                ActivePage = 3;
                tabMainControl.SelectedTab = tabRESULTS;
                btnProtocols.BackgroundImage = Properties.Resources.Protocols_Passive_110x80;
                btnNewProto.BackgroundImage = Properties.Resources.NewProtocol_Passive_110x80;
                btnEditProto.BackgroundImage = Properties.Resources.EditProtocol_Passive_110x80;
                btnResults.BackgroundImage = Properties.Resources.Results_Active_110x80;
                btnDevices.BackgroundImage = Properties.Resources.Instrument_Passive_110x80;
                btnGasCtrl.BackgroundImage = Properties.Resources.Gas_Control_Pass_110x80;
            }
            // The list and graphs are refreshed even when the results page was already shown.
            UpdateResultsList();
            formResultGraphs.Show();
            formResultGraphs.ShowResults();
        }


        private void btnDevices_Click(object sender, EventArgs e)
        {
            // Live mode of the graph form is switched off on every visit to this page.
            formResultGraphs.SetLiveMode(false);

            if (ActivePage == 5)
            {
                btnGasCtrl_Click(sender, e);
            }
            if (ActivePage != 4)
            {
                txtB_IpAddress.Text = Local_ip.ToString();

                //Change page color
                btnProtocols.BackgroundImage = Properties.Resources.Protocols_Passive_110x80;
                btnNewProto.BackgroundImage = Properties.Resources.NewProtocol_Passive_110x80;
                btnEditProto.BackgroundImage = Properties.Resources.EditProtocol_Passive_110x80;
                btnResults.BackgroundImage = Properties.Resources.Results_Passive_110x80;
                btnDevices.BackgroundImage = Properties.Resources.Instrument_Active_110x80;
                btnGasCtrl.BackgroundImage = Properties.Resources.Gas_Control_Pass_110x80;

                //Change to the Devices tab
                tabMainControl.SelectedTab = tabDEVICES;
                ActivePage = 4;

                // With no active device the handler returns after switching tabs, so the status
                // timer is not started and cbMonitor is not enabled on this path.
                if (mDeviceManager.ActiveDevice == null)
                {
                    return;
                }


                // The device's protocol list or result list is refreshed, matching which of the
                // two lbDevResults currently shows.
                if (rbShowProtocols.Checked)
                {
                    mDeviceManager.ActiveDevice.UpdateDeviceProtocols();
                }
                else
                {
                    mDeviceManager.ActiveDevice.UpdateDeviceResults();
                }
                DeviceTimer.Enabled = true;

                ListAllDevices(-1);
            }

            if (mDeviceManager.Devices.Count > 0)
            {
                cbMonitor.Enabled = true;
            }

        }

        private void btnAddDevice_Click(object sender, EventArgs e)
        {
            // Re-runs validation, which also sets the ip field that the rest of the method uses.
            CheckIfValidIP();

            if (!ValidDeviceAddress) return;

            DeviceTimer.Enabled = false;

            foreach (IHwDevice dev in mDeviceManager.Devices)
            {
                if ((dev.IPAddress == ip.ToString()) && (MessageBox.Show("A device with this IP already exists. Are you sure you want to add another one?", "Add device", MessageBoxButtons.OKCancel) == DialogResult.Cancel)) return;
            }

            // newdev stays in a field because CopyIQTest reads its serial number later.
            newdev = mDeviceManager.AddDevice(ip.ToString(), "", "");

            //Get device temperature Volume, protocols and results 
            newdev.UpdateDeviceStatus();
            // The status request above is not awaited, so the list is drawn before the new device
            // has answered.
            ListAllDevices(-1);

            DeviceTimer.Enabled = cbMonitor.Checked;

        }

        /// <summary>
        /// Called by NewDeviceDlg, once the first status has given newdev its serial number.
        /// </summary>
        private void CopyIQTest()
        {
            //Copy IQ OQ test protocol
            mFileManager.CreateDirectories(newdev.SerialNumber);

            // The file name is used as the search pattern; the copy from the program's folder is
            // made only when no matching file is in the protocol folder yet, so an existing copy
            // is never replaced.
            if (Directory.GetFiles(this.mFileManager.ProtocolFolder, bsc_IQ_test).Length == 0)
            {
                System.IO.File.Copy(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), bsc_IQ_test), Path.Combine(mFileManager.ProtocolFolder, bsc_IQ_test));
            }
        }




        private void txtB_IpAddress_KeyUp(object sender, KeyEventArgs e)
        {

            // Validation runs on each key release so the button text follows the typing.
            CheckIfValidIP();
        }

        /// <summary>
        /// Sets the ip field, ValidDeviceAddress and the Add button's text and enabled state. The
        /// checks rank as invalid, then equal to the local address, then already registered;
        /// comparisons use ip.ToString(), the same form AddDevice receives. lcl starts true, but
        /// the invalid case is tested first, so it only decides the text once parsing succeeded.
        /// </summary>
        private void CheckIfValidIP()
        {
            bool valid = IPAddress.TryParse(txtB_IpAddress.Text, out ip);

            bool dupl = false;
            bool lcl = true;
            if (valid)
            {
                lcl = ip.ToString() == Local_ip.ToString() ? true : false;

                if (!lcl)
                {
                    foreach (IHwDevice dev in mDeviceManager.Devices)
                    {

                        if (dev.IPAddress == ip.ToString())
                        {
                            dupl = true;
                            break;
                        }

                    }
                }
            }
            if (!valid)
            {
                btnAddDevice.Text = "Invalid IP";
            }
            else if (lcl)
            {
                btnAddDevice.Text = " = local IP";
            }
            else if (dupl)
            {
                btnAddDevice.Text = "Exist already";
            }
            else
            {
                btnAddDevice.Text = "Add";
            }
            // The button is enabled only for a parsed, non-local address that no registered device
            // already uses.
            ValidDeviceAddress = valid && !lcl && !dupl;
            btnAddDevice.Enabled = ValidDeviceAddress;
        }

        /// <summary>
        /// Send a new protocol to the device
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void btnSendToDevice_Click(object sender, EventArgs e)
        {
            // Thin async void wrapper so the button can start the Task-returning SendToDevice.
            await SendToDevice();
        }

        /// <summary>
        /// The send of btnSendToDevice_Click; it ends when the wait box has closed, so a caller
        /// that must wait for the upload (FormMultiTemp's Start) awaits it.
        /// </summary>
        public async Task SendToDevice()
        {
            // Polling is paused for the whole upload. The device's date and time are set before
            // the protocol is uploaded; the wait dialog, created first, is shown modally only once
            // the upload has returned, and the method ends when it closes. The timer is restored
            // even when no device is active.
            DeviceTimer.Enabled = false;
            if (mDeviceManager.ActiveDevice != null)
            {

                frmWait fWait = new frmWait(2);

                await mDeviceManager.ActiveDevice.PutDateTime();

                await mDeviceManager.ActiveDevice.UploadProtocol(CurrentProtocol);
                CurrentProtocolFile.Downloading = false;
                fWait.ShowDialog();

            }
            else
            {
                MessageBox.Show("Device is not ready / not Active");
            }
            DeviceTimer.Enabled = cbMonitor.Checked;
        }

        //check for new results in the instrument and export them 
        private async void ExportNewResults()
        {
            // Fetches every result whose State is "1" from the active device, one at a time. A
            // result that cannot be fetched (null) keeps State "1".
            for (int i = 0; i < mResultManager.NewResultsTable.Rows.Count; i++)
            {
                if (mResultManager.NewResultsTable.Rows[i]["State"].ToString() != "1") continue;

                string id = mResultManager.NewResultsTable.Rows[i]["Id"].ToString();
                Result res = await mDeviceManager.ActiveDevice.GetResult(id);
                if (res == null) continue;
               
                mResultManager.SaveResultFile(res);
                mResultManager.RefreshList();
                // Marked "0" only after the file is saved locally.
                mResultManager.NewResultsTable.Rows[i]["State"] = "0";

                DateTime theTime = DateTime.Now;
                // The German format writes the time as dd.MM.yyyy HH:mm:ss; replacing dots and
                // colons with dashes gives dd-MM-yyyy HH-mm-ss, which Windows allows in file
                // names, so the file becomes "Name (dd-MM-yyyy HH-mm-ss).xlsx".
                CultureInfo cl_de = new CultureInfo("de-DE");
                string dateandtime = theTime.ToString(cl_de);
                dateandtime = dateandtime.Replace(":", "-");
                dateandtime = dateandtime.Replace(".", "-");
                string filename = res.Name + " (" + dateandtime + ").xlsx";

                filename = Path.Combine(ResultsExportDirectory, filename);
                // A result name with ".." segments or a rooted path can resolve outside the export
                // folder; such files are skipped, not written.
                if (!IsInsideFolder(ResultsExportDirectory, filename)) continue;
                Export.ExcelExport(filename, res);

            };
        }
        /// <summary>
        /// Both paths are made absolute and compared case-insensitively. The base gets a trailing
        /// separator first so that a base of C:\Export does not accept C:\Export2\a.xlsx; a null or
        /// empty base means the current directory.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Upload current time + date to the instrument
        /// </summary>
        private async void SendDateTime()
        {
            // Async void, so callers do not wait for the device to confirm the time.
            await mDeviceManager.ActiveDevice.PutDateTime();
        }

        private void DeviceTimer_Tick(object sender, EventArgs e)
        {
            // The timer is off while the tick runs. The time is sent only on the first tick, since
            // onceUpdated is not reset here. Status requests are started for every device without
            // waiting for replies, and the timer restarts only if cbMonitor is checked.
            DeviceTimer.Enabled = false;
            if (!onceUpdated)
            {
                onceUpdated = true;
                SendDateTime();
            }
            foreach (IHwDevice dev in mDeviceManager.Devices)
            {
                dev.UpdateDeviceStatus();
            }
            DeviceTimer.Enabled = cbMonitor.Checked;
        }

        private void cbMonitor_CheckedChanged(object sender, EventArgs e)
        {
            DeviceTimer.Enabled = cbMonitor.Checked;
        }

        //remove protocol from LIMS
        private void btnDelProto_Click(object sender, EventArgs e)
        {
            // Nothing is removed when the user cancels; the list is rebuilt only when the manager
            // reports the deletion succeeded.
            if (MessageBox.Show("Are you sure to delete this protocol?", "Delete", MessageBoxButtons.OKCancel) == DialogResult.Cancel) return;

            if (mProtocolManager.DeleteProtocol(CurrentProtocol.UUID))
            {
                UpdateProtocolList();
            }
        }

        //keep updated the list of protocol in LIms
        private void UpdateProtocolList()
        {
            // Reloads the protocol list and rebuilds the combo box. CurrentProtocol and
            // CurrentProtocolFile are cleared, so after this call the caller owns reloading them;
            // when entries exist, entry 0 is selected and becomes CurrentProtocolFile, and the
            // Edit button is enabled only then.
            mProtocolManager.RefreshList();
            ObservableCollection<ProtocolFileInfo> plist = mProtocolManager.Protocols;

            laProtocolCount.Text = plist.Count.ToString();

            cbxProtocols.Items.Clear();
            CurrentProtocolFile = null;
            CurrentProtocol = null;

            if (plist.Count > 0)
            {
                //insert all the protocol presented
                foreach (ProtocolFileInfo p in plist)
                {
                    string filename = Path.GetFileNameWithoutExtension(mDatabaseManager.GetProtocol(p.Id).Filepath);
                    // The first four characters of the stored file name are dropped before
                    // display; a name shorter than four characters makes Remove throw.
                    filename = filename.Remove(0, 4);
                    cbxProtocols.Items.Add(string.Format("{0} ({1})", filename, p.LastModified));
                }
                cbxProtocols.Enabled = true;
                btnEditProto.Enabled = true;
                cbxProtocols.SelectedIndex = 0;
                CurrentProtocolFile = plist[0];
            }
            else
            {
                cbxProtocols.Enabled = false;
                btnEditProto.Enabled = false;
            }

        }

        private void btnGetStatus_Click(object sender, EventArgs e)
        {
            // Only restarts polling; the status arrives with the next tick.
            DeviceTimer.Enabled = true;
        }

        private void ShowActivateStatus(int devnr, int col)
        {
            // Row 3 carries the selected flags in subitems 1..8. Exactly one column ends as "Yes".
            for (int i = 1; i <= 8; i++)
            {
                listViewDevices.Items[3].SubItems[i].Text = "No";
            }
            listViewDevices.Items[3].SubItems[col].Text = "Yes";

            // The device index and the column are given separately; for devnr 2 only Devices[2]
            // ends up Selected, whatever column is marked.
            mDeviceManager.Devices[devnr].Selected = true;
            for (int i = 0; i < mDeviceManager.Devices.Count; i++)
            {
                if (i != devnr) mDeviceManager.Devices[i].Selected = false;
            }
        }

        private void btnGetDevices_Click(object sender, EventArgs e)
        {
            ListAllDevices(-1);
        }

        //remember the selected mode for each state in the simple mode
        public void AssignGroupName(byte group, string text)
        {
            // group 0..5 picks the radio button to rename. Categories is indexed by group, while a
            // protocol's WellCategory Id is group + 1, the same value the plates store, hence the
            // increment before the search. Only the first category with that Id is renamed; if the
            // protocol has none, only Categories changes.
            switch (group)
            {
                case 0:
                    rbDefault.Text = text;
                    break;
                case 1:
                    rbAlt1.Text = text;
                    break;
                case 2:
                    rbAlt2.Text = text;
                    break;
                case 3:
                    rbAlt3.Text = text;
                    break;
                case 4:
                    rbAlt4.Text = text;
                    break;
                case 5:
                    rbAlt5.Text = text;
                    break;
            }
            Categories[group].Name = text;
            group++;
            foreach (WellCategory wellCategory in CurrentProtocol.WellCategories)
            {
                if (wellCategory.Id != group) continue;
                wellCategory.Name = text;
                break;
            }
            CanSaveProtocol(true);
        }

        private void btnAssignName_Click(object sender, EventArgs e)
        {
            // With no radio button checked, the name goes to the default group 0.
            byte group = 0;
            if (rbDefault.Checked)
            {
                rbDefault.Text = tbGroupName.Text;
            }
            else if (rbAlt1.Checked)
            {
                rbAlt1.Text = tbGroupName.Text;
                group = 1;
            }
            else if (rbAlt2.Checked)
            {
                rbAlt2.Text = tbGroupName.Text;
                group = 2;
            }
            else if (rbAlt3.Checked)
            {
                rbAlt3.Text = tbGroupName.Text;
                group = 3;
            }
            else if (rbAlt4.Checked)
            {
                rbAlt4.Text = tbGroupName.Text;
                group = 4;
            }
            else if (rbAlt5.Checked)
            {
                rbAlt5.Text = tbGroupName.Text;
                group = 5;
            }
            Categories[group].Name = tbGroupName.Text;
            group++;
            foreach (WellCategory wellCategory in CurrentProtocol.WellCategories)
            {
                if (wellCategory.Id != group) continue;
                wellCategory.Name = tbGroupName.Text;
                break;
            }
            CanSaveProtocol(true);
        }

        //select a mode for the simple mode
        private void rbDefault_Click(object sender, EventArgs e)
        {
            // Shared by the group radio buttons; the Tag value is stored unchanged, while
            // SelectGroup stores group + 1, so both plates get the same selGroup whichever path
            // sets it.
            emptyPlate1.selGroup = Convert.ToByte(((RadioButton)sender).Tag);
            emptyPlate2.selGroup = emptyPlate1.selGroup;
            tbGroupName.Text = ((RadioButton)sender).Text;
        }

        //shwo group name identifying it
        public void SelectGroup(byte group, string name)
        {
            // The plates store group + 1 because 0 marks an unassigned cell in btnSaveProto_Click.
            emptyPlate1.selGroup = (byte)(group + 1);
            emptyPlate2.selGroup = emptyPlate1.selGroup;
            tbGroupName.Text = name;
            switch (group)
            {
                case 0:
                    rbDefault.Checked = true;
                    break;
                case 1:
                    rbAlt1.Checked = true;
                    break;
                case 2:
                    rbAlt2.Checked = true;
                    break;
                case 3:
                    rbAlt3.Checked = true;
                    break;
                case 4:
                    rbAlt4.Checked = true;
                    break;
                case 5:
                    rbAlt5.Checked = true;
                    break;
            }
        }

        //assign simple mode 
        private void rbToggleState_Click(object sender, EventArgs e)
        {
            // Both plates always get the same mode.
            emptyPlate1.selMode = 0;
            emptyPlate2.selMode = 0;
        }
        private void rbAssignToGroup_Click(object sender, EventArgs e)
        {
            emptyPlate1.selMode = 1;
            emptyPlate2.selMode = 1;
        }
        //assign a name to a unselected state in the simple mode 
        private void tbGroupName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter applies the typed name as if the Assign button had been pressed.
            if (e.KeyChar == '\r')
            {
                btnAssignName_Click(sender, e);
            }
        }

        private async void btnStart_Click(object sender, EventArgs e)
        {
            IHwDevice dev = mDeviceManager.ActiveDevice;
            // Status is awaited so the running check uses the current state; if it matches the
            // resource text for a protocol running normally, the start is refused.
            await dev.UpdateDeviceStatus();
            if (dev.ExecutionStatus != null && dev.ExecutionStatus.Length > 0 && dev.ExecutionStatus == DeviceLib.Resources.Resources.hub_protocol_status_running_normally_txt)
            {
                MessageBox.Show("Instrument is running. Please wait until finished", "Attention!", MessageBoxButtons.OK);
            }
            else
            {
                //start process, if this selected protocol is "Pre heating" then send a different command
                if (CurrentProtocol.Preheating)
                {
                    FormSFTP con = new FormSFTP();
                    // Only letters, digits and hyphens are kept, so the UUID cannot end the quoted
                    // argument of the command; a null UUID becomes an empty string.
                    string safeUuid = Regex.Replace(CurrentProtocol.UUID ?? "", "[^A-Za-z0-9-]", "");
                    con.ExecuteAction("runPreheat string:'" + safeUuid + "'", dev.IPAddress);
                }
                else
                {
                    dev.StartProtocol(CurrentProtocol.UUID);

                }
                // After a start request the device time is set again, without waiting.
                SendDateTime();
            }
        }

        private void SortDevRes(string order)
        {
            // The view sorts a copy, so the original table can be cleared and refilled in sorted
            // order. Rows are added back by position with State, Name, Date and Id, so the table's
            // columns must be in that order. Sorting the table itself keeps list indexes equal to
            // row indexes, which btnDownload_Click relies on.
            DataView dta = new DataView(mResultManager.NewResultsTable.Copy());
            dta.Sort = order;
            mResultManager.NewResultsTable.Clear();
            foreach (DataRowView row in dta)
            {
                mResultManager.NewResultsTable.Rows.Add(new object[] { row["State"], row["Name"], row["Date"], row["Id"] });
            }
            lbDevResults.Refresh();
        }

        private void SortDevProtocols(string order)
        {
            IHwDevice dev = mDeviceManager.ActiveDevice;
            // Same rewrite as SortDevRes, applied to the active device's protocol table.
            DataView dta = new DataView(dev.MyNewProtocolsTable.Copy());
            dta.Sort = order;
            dev.MyNewProtocolsTable.Clear();
            foreach (DataRowView row in dta)
            {
                dev.MyNewProtocolsTable.Rows.Add(new object[] { row["State"], row["Name"], row["Date"], row["Id"] });
            }
            lbDevResults.Refresh();
        }

        private void rbSortDevResDate_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires when this button is cleared, so a sort runs on unchecking
            // too. The same applies to the other CheckedChanged sort handlers below; rbSortState
            // uses Click instead.
            if (rbShowResults.Checked)
            {
                SortDevRes("Date ASC");
            }
            else
            {
                SortDevProtocols("Date ASC");
            }
        }

        private void rbSortDevResDateDesc_CheckedChanged(object sender, EventArgs e)
        {
            if (rbShowResults.Checked)
            {
                SortDevRes("Date DESC");
            }
            else
            {
                SortDevProtocols("Date DESC");
            }
        }

        private void rbSortDevResName_CheckedChanged(object sender, EventArgs e)
        {
            if (rbShowResults.Checked)
            {
                SortDevRes("Name ASC");
            }
            else
            {
                SortDevProtocols("Name ASC");
            }
        }

        private void rbSortDevResNameDesc_CheckedChanged(object sender, EventArgs e)
        {
            if (rbShowResults.Checked)
            {
                SortDevRes("Name DESC");
            }
            else
            {
                SortDevProtocols("Name DESC");
            }
        }

        private void rbSortState_Click(object sender, EventArgs e)
        {
            if (rbShowResults.Checked)
            {
                SortDevRes("State ASC");
            }
            else
            {
                SortDevProtocols("State ASC");
            }
        }

        private async void btnDownload_Click(object sender, EventArgs e)
        {
            // The list index is used directly as a row index into the table shown.
            int ix = lbDevResults.SelectedIndex;
            if (ix == -1) return; // nothing selected

            if (rbShowProtocols.Checked)
            {
                IHwDevice dev = mDeviceManager.ActiveDevice;

                // Only protocols not yet fetched (State "1") are downloaded; returning here leaves
                // the timer untouched.
                if (dev.MyNewProtocolsTable.Rows[ix]["State"].ToString() != "1") return;

                DeviceTimer.Enabled = false;

                string id = dev.MyNewProtocolsTable.Rows[ix]["Id"].ToString();
                Protocol p = await dev.DownloadProtocol(id);
                if (p != null)
                {
                    mProtocolManager.SaveProtocol(p);

                    mProtocolManager.RefreshList();
                    // The row is marked fetched only when a protocol came back and was saved.
                    dev.MyNewProtocolsTable.Rows[ix]["State"] = "0";
                    UpdateProtocolList();
                }
            }
            else
            {
                // The form's result manager is replaced by the active device's, so later results
                // handlers work on that device's table. This branch has no State test, so a result
                // already fetched can be fetched again.
                mResultManager = mDeviceManager.ActiveDevice.MResultManager;

                DeviceTimer.Enabled = false;

                string id = mResultManager.NewResultsTable.Rows[ix]["Id"].ToString();
                Result res = await mDeviceManager.ActiveDevice.GetResult(id);
                if (res != null)
                {
                    mResultManager.SaveResultFile(res);
                    mResultManager.RefreshList();
                    mResultManager.NewResultsTable.Rows[ix]["State"] = "0";
                    lbDevResults.Refresh();

                    // Export runs only when cbExport is checked and the folder exists; the file is
                    // named after the result with no timestamp.
                    if ((cbExport.Checked) && (Directory.Exists(ResultsExportDirectory)))
                    {
                        string exportFile = Path.Combine(ResultsExportDirectory, res.Name + ".xlsx");
                        if (IsInsideFolder(ResultsExportDirectory, exportFile))
                        {
                            Export.ExcelExport(exportFile, res);
                        }
                    }
                }
            }
            DeviceTimer.Enabled = cbMonitor.Checked;
        }

        private async void btnRemoveResult_Click(object sender, EventArgs e)
        {
            int ix = lbDevResults.SelectedIndex;
            if (ix == -1) return; // nothing selected

            if (rbShowProtocols.Checked)
            {
                IHwDevice dev = mDeviceManager.ActiveDevice;

                if (dev.MyNewProtocolsTable.Rows[ix]["State"].ToString() != "1") return;

                // For device protocols nothing is deleted; the timer is only paused and restored.
                DeviceTimer.Enabled = false;
            }
            else
            {
                mResultManager = mDeviceManager.ActiveDevice.MResultManager;

                string id = mResultManager.NewResultsTable.Rows[ix]["Id"].ToString();

                // Confirmation is asked before the timer is paused, so cancelling leaves polling
                // as it was.
                if (MessageBox.Show("By pressing OK, the selected original result will be deleted **permanently** from the instrument.", "Attention!", MessageBoxButtons.OKCancel) == DialogResult.Cancel) return;

                DeviceTimer.Enabled = false;
                // The list row is removed only when the device reports the file deleted.
                if (await mDeviceManager.ActiveDevice.DeleteResultFile(id))
                {
                    mResultManager.NewResultsTable.Rows.RemoveAt(ix);
                    lbDevResults.Refresh();
                }
            }
            DeviceTimer.Enabled = cbMonitor.Checked;
        }


        private void mnuSortA2Z_Click(object sender, EventArgs e)
        {

            if (tabMainControl.SelectedTab == tabRESULTS)
            {
                // Applies only on the results tab. The list is reloaded so the new sort mode takes
                // effect before the displayed list is rebuilt; the three handlers below work the
                // same way.
                mResultManager.sortmode = SortingModeManager.SortingMode.A_Z;
                mResultManager.RefreshList();
                UpdateResultsList();
            }
        }

        private void mnuSortZ2A_Click(object sender, EventArgs e)
        {
            if (tabMainControl.SelectedTab == tabRESULTS)
            {
                mResultManager.sortmode = SortingModeManager.SortingMode.Z_A;
                mResultManager.RefreshList();
                UpdateResultsList();
            }
        }

        private void mnuSortLatestFirst_Click(object sender, EventArgs e)
        {
            if (tabMainControl.SelectedTab == tabRESULTS)
            {
                mResultManager.sortmode = SortingModeManager.SortingMode.LATEST_FIRST;
                mResultManager.RefreshList();
                UpdateResultsList();
            }

        }

        private void mnuSortOldestFirst_Click(object sender, EventArgs e)
        {
            if (tabMainControl.SelectedTab == tabRESULTS)
            {
                mResultManager.sortmode = SortingModeManager.SortingMode.OLDEST_FIRST;
                mResultManager.RefreshList();
                UpdateResultsList();
            }
        }
        #endregion
    }
}
