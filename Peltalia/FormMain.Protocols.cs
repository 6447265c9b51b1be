/*
 * Routes application events to the main form's protocol tab and manages that tab's states: viewing
 * a protocol, creating one, editing it and cancelling an edit. MMsgMediator_MessageReceived pauses
 * DeviceTimer while it handles each event and sets it back from cbMonitor in most branches.
 * OpenCurrentProtocol copies a protocol into the controls with mOpeningProtocol raised, so every
 * message that arrives during loading is dropped. mProtocolChanged and mWellsChanged track unsaved
 * edits and are cleared when a protocol is loaded or the save prompt has been answered. ActivePage
 * records the mode: 0 for the protocol list, 1 after New, 2 while editing; when it is 5,
 * btnGasCtrl_Click is called before the mode changes.
 */
using ControlLibrary1;
using DeviceLib;
using static DeviceLib.DatabaseManager.Database;
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utils;

namespace Peltalia
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Handles one mediator event. Device and result events are handled whatever protocol is
        /// open; the remaining events only mark the open protocol as changed, and are ignored when
        /// CurrentProtocol is null.
        /// </summary>
        private void MMsgMediator_MessageReceived(ApplicationEventArgs e)
        {
            // Raised by OpenCurrentProtocol while it sets control values, so any messages those
            // changes raise are neither treated as user edits nor used to refresh device state.
            if (mOpeningProtocol)
            {
                return;
            }
            // The timer stays off while the event is handled. Branches that set it back use
            // cbMonitor.Checked, so monitoring resumes only if the user has it switched on.
            DeviceTimer.Enabled = false;
            switch (e.Event)
            {
                case ApplicationEventArgs.EventType.ActiveDeviceClosed:
                    {
                        DeviceTimer.Enabled = cbMonitor.Checked;
                        break;
                    }
                case ApplicationEventArgs.EventType.ResultsListUpdated:
                    // Clears fResPlates on FormResultGraphs.RG before monitoring resumes.
                    FormResultGraphs.RG.fResPlates = null;
                    DeviceTimer.Enabled = cbMonitor.Checked;
                    break;
                case ApplicationEventArgs.EventType.EVENT_DEVICE_CONFIGURATION_CHANGED:
                    // Sent after every poll: the table follows (Remaining counts down) while the
                    // result lists, which the user may have sorted, are left as they are.
                    for (int j = 0; j < 8; j++)
                    {
                        // SelDevices has eight slots; a slot holding -1, or an index past the end
                        // of the device list, is skipped. Slot j is shown at position j + 1, so
                        // slot 0 fills position 1.
                        if (SelDevices[j] >= 0 && SelDevices[j] < mDeviceManager.Devices.Count)
                        {
                            ShowStatusForOneDevice(SelDevices[j], j + 1);
                        }
                    }
                    DeviceTimer.Enabled = cbMonitor.Checked;
                    break;
                case ApplicationEventArgs.EventType.EVENT_DEVICE_STATUS_CHANGED:
                    ShowDeviceStatus();
                    // newdev is set outside this file; when it holds a device, NewDeviceDlg names
                    // and saves it and then sets it back to null, so the dialog opens only once
                    // for that device.
                    if (newdev != null)
                    {
                        NewDeviceDlg();
                    }
                    DeviceTimer.Enabled = cbMonitor.Checked;
                    break;
                case ApplicationEventArgs.EventType.RESULT_READ_FROM_DEVICE:
                    {
                        Result result = (Result)e.Data;
                        // Only a non-null result that differs from mLiveResult opens the results
                        // view, so receiving the same result again does not switch the view again.
                        if (result != null && mLiveResult != result)
                        {
                            mLiveResult = result;
                            btnResults_Click(null, null);
                        }
                        break;
                    }
                default:
                    // Without an open protocol these edit events have nothing to mark as changed.
                    // The timer is not set back in that case.
                    if (CurrentProtocol != null)
                    {
                        switch (e.Event)
                        {
                            case ApplicationEventArgs.EventType.SHAKING_DURATION:
                                CanSaveProtocol(protocolChanged: true);
                                break;
                            case ApplicationEventArgs.EventType.ProtocolTemperatureChange:
                                // While cbEditMultiT is checked, a temperature change does not
                                // mark the protocol as changed.
                                if (!cbEditMultiT.Checked)
                                {
                                    CanSaveProtocol(protocolChanged: true);
                                }
                                break;
                            case ApplicationEventArgs.EventType.MEAS_INTERVAL:
                            case ApplicationEventArgs.EventType.MEAS_DURATION:
                                CanSaveProtocol(protocolChanged: true);
                                break;
                            case ApplicationEventArgs.EventType.SHAKING_RECOVERY:
                                // The recovery time is checked against the shake duration before
                                // the protocol is marked as changed.
                                CheckIfShakeDurationIsGood();
                                CanSaveProtocol(protocolChanged: true);
                                break;
                            case ApplicationEventArgs.EventType.SHAKING_INTERVAL:
                                CanSaveProtocol(protocolChanged: true);
                                break;
                            case ApplicationEventArgs.EventType.WellChangedOnEmptyplate:
                                // mWellsChanged records that well assignments differ from what was
                                // loaded; OpenCurrentProtocol sets it back to false.
                                mWellsChanged = true;
                                CanSaveProtocol(protocolChanged: true);
                                break;
                            case ApplicationEventArgs.EventType.WellDoubleClickedOnEmptyplate:
                                {
                                    frmNewProtoName frmNewProtoName = new frmNewProtoName();
                                    // e.Data carries a 1-based well number and WellNames is
                                    // 0-based. Double-clicking well 12 gives wellIndex 11, and the
                                    // search below looks for a protocol well whose Number is 12.
                                    int wellIndex = (int)e.Data - 1;
                                    frmNewProtoName.textBox.Text = WellNames[wellIndex];
                                    frmNewProtoName.btnPaste.Visible = true;
                                    frmNewProtoName.btnPaste.Enabled = Clipboard.ContainsText(TextDataFormat.Text);
                                    // protocolWellIndex is the well's position in CurrentProtocol.Wells,
                                    // or -1 when the protocol has no such well number.
                                    int protocolWellIndex = -1;
                                    for (int i = 0; i < CurrentProtocol.Wells.Count; i++)
                                    {
                                        if (wellIndex + 1 == CurrentProtocol.Wells[i].Number)
                                        {
                                            protocolWellIndex = i;
                                            break;
                                        }
                                    }
                                    // Yes comes from the paste button and goes to PasteWellNames.
                                    // OK keeps the typed name. Any other result leaves WellNames
                                    // unchanged.
                                    DialogResult dialogResult = frmNewProtoName.ShowDialog(this);
                                    if (dialogResult == DialogResult.Yes)
                                    {
                                        PasteWellNames();
                                    }
                                    else if (dialogResult == DialogResult.OK)
                                    {
                                        WellNames[wellIndex] = frmNewProtoName.textBox.Text;
                                        // The name is always stored in WellNames, but the protocol
                                        // is marked as changed only when the well belongs to
                                        // CurrentProtocol.
                                        if (protocolWellIndex > -1)
                                        {
                                            CanSaveProtocol(protocolChanged: true);
                                            mWellsChanged = true;
                                        }
                                    }
                                    break;
                                }
                        }
                        DeviceTimer.Enabled = cbMonitor.Checked;
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the serial number, the current name and the filter names of newdev. It then saves
        /// the device, calls CopyIQTest, clears newdev and relists all devices with no device
        /// selected.
        /// </summary>
        private void NewDeviceDlg()
        {
            NewDeviceName newDeviceName = new NewDeviceName();
            string name = "";
            string serialNumber = "";
            newDeviceName.tbSN.Text = newdev.SerialNumber;
            newDeviceName.tbName.Text = newdev.Name;
            // A device with no filter list still gets the dialog, with an empty filter box.
            if (newdev.Filters != null)
            {
                FilterInfo[] filters = newdev.Filters.ToArray();
                foreach (FilterInfo filterInfo in filters)
                {
                    newDeviceName.lbFilters.Items.Add(filterInfo.Name);
                }
            }
            if (newDeviceName.ShowDialog(this) == DialogResult.OK)
            {
                name = newDeviceName.tbName.Text;
                serialNumber = newDeviceName.tbSN.Text;
                // An OK with a blank name but a serial number uses the serial number as the name.
                // For example, a blank name with serial "A1" saves the device as "A1".
                if (serialNumber != "" && name == "")
                {
                    name = serialNumber;
                }
            }
            // The device is saved whatever the dialog returns. On Cancel, name is still empty, so
            // the device is saved with an empty name.
            newdev.Name = name;
            mDatabaseManager.SaveDevice(newdev);
            CopyIQTest();
            newdev = null;
            ListAllDevices(selDev: -1);
        }

        /// <summary>
        /// Rebuilds mResultFiles from a fresh result list. The graphs form is refreshed on both
        /// paths, so it also updates when there are no results at all.
        /// </summary>
        public void UpdateResultsList()
        {
            mResultFiles.Clear();
            mResultManager.RefreshList();
            ObservableCollection<ResultFileInfo> results = mResultManager.Results;
            // With no stored results and no live result there is nothing to copy, but the graphs
            // form still has to be told that the list is now empty.
            if (results.Count == 0 && mLiveResult == null)
            {
                formResultGraphs.UpdateResultsList();
                return;
            }
            foreach (ResultFileInfo item in results)
            {
                mResultFiles.Add(item);
            }
            formResultGraphs.UpdateResultsList();
        }

        /// <summary>
        /// Loads CurrentProtocol into every protocol control and leaves the tab in view-only mode
        /// with nothing marked as changed. When FromFile is true the protocol is first read from
        /// the database entry of CurrentProtocolFile; otherwise the CurrentProtocol already in
        /// memory is shown.
        /// </summary>
        private void OpenCurrentProtocol(bool FromFile)
        {
            if (FromFile)
            {
                DBProtocolFile protocol = mDatabaseManager.GetProtocol(CurrentProtocolFile.Id);
                CurrentProtocol = mProtocolManager.OpenProtocol(protocol.Filepath);
            }
            // Raised after the file is read and lowered at the very end, so none of the control
            // changes below reach the mediator handler as edits.
            mOpeningProtocol = true;
            // All eight filter boxes are cleared first, so none stay ticked from the protocol
            // shown before.
            for (int i = 0; i < 8; i++)
            {
                switch (i)
                {
                    case 0:
                        chkFilter1.Checked = false;
                        break;
                    case 1:
                        chkFilter2.Checked = false;
                        break;
                    case 2:
                        chkFilter3.Checked = false;
                        break;
                    case 3:
                        chkFilter4.Checked = false;
                        break;
                    case 4:
                        chkFilter5.Checked = false;
                        break;
                    case 5:
                        chkFilter6.Checked = false;
                        break;
                    case 6:
                        chkFilter7.Checked = false;
                        break;
                    case 7:
                        chkFilter8.Checked = false;
                        break;
                }
            }
            for (int j = 0; j < CurrentProtocol.Filters.Count; j++)
            {
                FilterItem filterItem = CurrentProtocol.Filters[j];
                for (int k = 0; k < 8; k++)
                {
                    // mFilterList[k] is the filter name shown by box k + 1. A protocol filter
                    // whose name is not among the first eight entries ticks no box.
                    if (filterItem.Name == mFilterList[k])
                    {
                        switch (k)
                        {
                            case 0:
                                chkFilter1.Checked = true;
                                break;
                            case 1:
                                chkFilter2.Checked = true;
                                break;
                            case 2:
                                chkFilter3.Checked = true;
                                break;
                            case 3:
                                chkFilter4.Checked = true;
                                break;
                            case 4:
                                chkFilter5.Checked = true;
                                break;
                            case 5:
                                chkFilter6.Checked = true;
                                break;
                            case 6:
                                chkFilter7.Checked = true;
                                break;
                            case 7:
                                chkFilter8.Checked = true;
                                break;
                        }
                        // Stops at the first matching name, so a protocol filter ticks at most one
                        // box.
                        break;
                    }
                }
            }
            CbPreTemp.Checked = CurrentProtocol.Preheating;
            if (CbPreTemp.Checked)
            {
                CbPreTemp.Text = "ON";
            }
            else
            {
                CbPreTemp.Text = "OFF";
            }
            // A base temperature of 0 is replaced by 25.0 in the protocol itself, so a protocol
            // that has none opens at 25 °C.
            if (CurrentProtocol.BaseTemperature == 0.0)
            {
                CurrentProtocol.BaseTemperature = 25.0;
            }
            decimal baseTemperature = (decimal)CurrentProtocol.BaseTemperature;
            // When the value is out of range, the limit is moved to 4 or 86 before the value is
            // assigned.
            if (baseTemperature < nUDTemp.Minimum)
            {
                nUDTemp.Minimum = 4m;
            }
            if (baseTemperature > nUDTemp.Maximum)
            {
                nUDTemp.Maximum = 86m;
            }
            nUDTemp.Value = baseTemperature;
            CbShaking.Checked = CurrentProtocol.UseShaking;
            if (CbShaking.Checked)
            {
                CbShaking.Text = "ON";
            }
            else
            {
                CbShaking.Text = "OFF";
            }
            // All four combo boxes are set to 0 first, so each starts from a known index before it
            // is chosen from the protocol.
            cbAmplitude.SelectedIndex = 0;
            cbSpeed.SelectedIndex = 0;
            cbShakeType.SelectedIndex = 0;
            cbShakePattern.SelectedIndex = 0;
            // The first threshold that is not below the amplitude picks the index. An amplitude
            // above GetAmplitude(0, 0) but not above GetAmplitude(0, 1) gives index 1, and
            // anything above GetAmplitude(0, 2) gives index 3.
            if (CurrentProtocol.ShakingAmplitude <= ShakerParams.GetAmplitude(0, 0))
            {
                cbAmplitude.SelectedIndex = 0;
            }
            else if (CurrentProtocol.ShakingAmplitude <= ShakerParams.GetAmplitude(0, 1))
            {
                cbAmplitude.SelectedIndex = 1;
            }
            else if (CurrentProtocol.ShakingAmplitude <= ShakerParams.GetAmplitude(0, 2))
            {
                cbAmplitude.SelectedIndex = 2;
            }
            else
            {
                cbAmplitude.SelectedIndex = 3;
            }
            cbAmplitude.Enabled = CurrentProtocol.UseShaking;
            // The speed uses the same rule with two thresholds, so it maps to index 0, 1 or 2.
            if (CurrentProtocol.ShakingSpeed <= ShakerParams.GetSpeed(0, 0))
            {
                cbSpeed.SelectedIndex = 0;
            }
            else if (CurrentProtocol.ShakingSpeed <= ShakerParams.GetSpeed(0, 1))
            {
                cbSpeed.SelectedIndex = 1;
            }
            else
            {
                cbSpeed.SelectedIndex = 2;
            }
            cbSpeed.Enabled = CurrentProtocol.UseShaking;
            laRPM.Enabled = CurrentProtocol.UseShaking;
            // Combo indices 0 to 3 stand for the four listed triggers. Every other trigger,
            // TRIGGER_RECURRING included, uses index 4, the index that EnableControls links to the
            // shake interval.
            switch (CurrentProtocol.ShakingTrigger)
            {
                case Protocol.ShakeTrigger.TRIGGER_BEFORE_ALL_MEASUREMENTS:
                    cbShakeType.SelectedIndex = 0;
                    break;
                case Protocol.ShakeTrigger.TRIGGER_BEFORE_EACH_MEASUREMENT:
                    cbShakeType.SelectedIndex = 1;
                    break;
                case Protocol.ShakeTrigger.TRIGGER_BEFORE_EACH_CYCLE:
                    cbShakeType.SelectedIndex = 2;
                    break;
                case Protocol.ShakeTrigger.CONTINUOUS:
                    cbShakeType.SelectedIndex = 3;
                    break;
                default:
                    cbShakeType.SelectedIndex = 4;
                    break;
            }
            cbShakeType.Enabled = CurrentProtocol.UseShaking;
            switch (CurrentProtocol.ShakingPattern)
            {
                case Protocol.ShakePattern.LINEAR:
                    cbShakePattern.SelectedIndex = 0;
                    break;
                case Protocol.ShakePattern.ORBITAL:
                    cbShakePattern.SelectedIndex = 1;
                    break;
                default:
                    cbShakePattern.SelectedIndex = 2;
                    break;
            }
            cbShakePattern.Enabled = CurrentProtocol.UseShaking;
            // Only the hours, minutes and seconds parts of the TimeSpan are copied. For example,
            // 0:00:15 shows 0 h, 0 min, 15 s.
            TimeSpan time = CurrentProtocol.ShakingRecoveryTime;
            hms_ShakeStopBefore.nudHours.Value = time.Hours;
            hms_ShakeStopBefore.nudMinute.Value = time.Minutes;
            hms_ShakeStopBefore.nudSeconds.Value = time.Seconds;
            hms_ShakeStopBefore.SetProtocol(CurrentProtocol, ApplicationEventArgs.EventType.SHAKING_RECOVERY);
            // Continuous shaking has no duration or interval, so both fields are shown as zero and
            // the duration field is disabled.
            if (CurrentProtocol.ShakingTrigger != Protocol.ShakeTrigger.CONTINUOUS)
            {
                time = CurrentProtocol.ShakingDuration;
                // A zero shake duration is written back into the protocol as one minute before it
                // is shown.
                if (time == TimeSpan.Zero)
                {
                    CurrentProtocol.ShakingDuration = new TimeSpan(0, 1, 0);
                    time = CurrentProtocol.ShakingDuration;
                }
                hms_ShakeDuration.Enabled = true;
                hms_ShakeDuration.nudHours.Value = time.Hours;
                hms_ShakeDuration.nudMinute.Value = time.Minutes;
                hms_ShakeDuration.nudSeconds.Value = time.Seconds;
                hms_ShakeDuration.SetProtocol(CurrentProtocol, ApplicationEventArgs.EventType.SHAKING_DURATION);
                time = CurrentProtocol.ShakingInterval;
                hms_ShakeInterval.nudHours.Value = time.Hours;
                hms_ShakeInterval.nudMinute.Value = time.Minutes;
                hms_ShakeInterval.nudSeconds.Value = time.Seconds;
                hms_ShakeInterval.SetProtocol(CurrentProtocol, ApplicationEventArgs.EventType.SHAKING_INTERVAL);
            }
            else
            {
                hms_ShakeDuration.nudHours.Value = decimal.Zero;
                hms_ShakeDuration.nudMinute.Value = decimal.Zero;
                hms_ShakeDuration.nudSeconds.Value = decimal.Zero;
                hms_ShakeInterval.nudHours.Value = decimal.Zero;
                hms_ShakeInterval.nudMinute.Value = decimal.Zero;
                hms_ShakeInterval.nudSeconds.Value = decimal.Zero;
                hms_ShakeDuration.Enabled = false;
            }
            // The interval field is editable only for TRIGGER_RECURRING, which is combo index 4
            // above.
            hms_ShakeInterval.Enabled = CurrentProtocol.ShakingTrigger == Protocol.ShakeTrigger.TRIGGER_RECURRING;
            // The run duration is shown as days, hours and minutes; any seconds are not shown.
            time = CurrentProtocol.Duration;
            dhMDuration.nudHours.Value = time.Hours;
            dhMDuration.nudDays.Value = time.Days;
            dhMDuration.nudMinute.Value = time.Minutes;
            dhMDuration.SetProtocol(CurrentProtocol);
            // The measurement interval is shown as hours, minutes and seconds; any days part is
            // not shown.
            time = CurrentProtocol.MeasurementInterval;
            dHMS_MeasInt.nudHours.Value = time.Hours;
            dHMS_MeasInt.nudSeconds.Value = time.Seconds;
            dHMS_MeasInt.nudMinute.Value = time.Minutes;
            dHMS_MeasInt.SetProtocol(CurrentProtocol, ApplicationEventArgs.EventType.MEAS_INTERVAL);
            // Both plate views get the protocol's wells and result data, and both graph plate
            // panels are redrawn.
            emptyPlate1.UpdateWellData(CurrentProtocol);
            emptyPlate2.UpdateWellData(CurrentProtocol);
            emptyPlate1.UpdateResultsData(CurrentProtocol);
            emptyPlate2.UpdateResultsData(CurrentProtocol);
            formResultGraphs.paPlate1.Refresh();
            formResultGraphs.paPlate2.Refresh();
            // Group 1, the Default radio button, is selected on both plates so that new well
            // assignments go to it.
            rbDefault.Checked = true;
            emptyPlate1.selGroup = 1;
            emptyPlate2.selGroup = emptyPlate1.selGroup;
            // Well category Ids 1 to 6 set the labels of the six group buttons, and Id 1 also
            // fills the group-name box. Other Ids are ignored.
            foreach (WellCategory wellCategory in CurrentProtocol.WellCategories)
            {
                switch (wellCategory.Id)
                {
                    case 1:
                        rbDefault.Text = wellCategory.Name;
                        tbGroupName.Text = wellCategory.Name;
                        break;
                    case 2:
                        rbAlt1.Text = wellCategory.Name;
                        break;
                    case 3:
                        rbAlt2.Text = wellCategory.Name;
                        break;
                    case 4:
                        rbAlt3.Text = wellCategory.Name;
                        break;
                    case 5:
                        rbAlt4.Text = wellCategory.Name;
                        break;
                    case 6:
                        rbAlt5.Text = wellCategory.Name;
                        break;
                }
            }
            gbWellGroups.Enabled = false;
            // The controls above may have raised change handlers, so the changed flags are cleared
            // last and the protocol opens unmodified.
            CanSaveProtocol(protocolChanged: false);
            mWellsChanged = false;
            mOpeningProtocol = false;
            // Locks the editors. BtnEditProto_Click unlocks them when editing starts.
            EnableControls(how: false);
        }

        /// <summary>
        /// Creates a protocol named through the name dialog, resets every protocol control to
        /// defaults and starts editing it. Nothing happens when no device is known.
        /// </summary>
        private void BtnNewProto_Click(object sender, EventArgs e)
        {
            if (mDeviceManager.Devices.Count == 0)
            {
                return;
            }
            frmNewProtoName frmNewProtoName = new frmNewProtoName();
            frmNewProtoName.btnPaste.Visible = false;
            // Cancelling the name dialog runs the same path as the cancel-edit button and creates
            // nothing.
            if (frmNewProtoName.ShowDialog(this) == DialogResult.Cancel)
            {
                btnCancelEdit_Click(sender, e);
                return;
            }
            tabMainControl.SelectedTab = tabPROTOCOLS;
            // CurrentProtocol is taken from ActiveProtocol after CreateNewProtocol, so the form
            // works on the protocol object the manager holds.
            mProtocolManager.CreateNewProtocol();
            chkFilter1.Checked = false;
            chkFilter2.Checked = false;
            chkFilter3.Checked = false;
            chkFilter4.Checked = false;
            chkFilter5.Checked = false;
            chkFilter6.Checked = false;
            chkFilter7.Checked = false;
            chkFilter8.Checked = false;
            CurrentProtocol = mProtocolManager.ActiveProtocol;
            CurrentProtocol.Name = frmNewProtoName.textBox.Text;
            emptyPlate1.UnselectAll();
            emptyPlate2.UnselectAll();
            rbDefault.Text = "Default";
            rbAlt1.Text = "Alt 1";
            rbAlt2.Text = "Alt 2";
            rbAlt3.Text = "Alt 3";
            rbAlt4.Text = "Alt 4";
            rbAlt5.Text = "Alt 5";
            Categories[0].Name = "Default";
            // Group labels after the first become "Alt" plus their index, so Categories[3] is
            // named "Alt 3".
            for (int i = 1; i < Categories.Length; i++)
            {
                Categories[i].Name = $"Alt {i}";
            }
            cbAmplitude.SelectedIndex = 0;
            cbSpeed.SelectedIndex = 0;
            cbShakeType.SelectedIndex = 0;
            cbShakePattern.SelectedIndex = 0;
            hms_ShakeDuration.nudHours.Value = decimal.Zero;
            hms_ShakeDuration.nudMinute.Value = decimal.Zero;
            hms_ShakeDuration.nudSeconds.Value = decimal.Zero;
            hms_ShakeInterval.nudHours.Value = decimal.Zero;
            hms_ShakeInterval.nudMinute.Value = decimal.Zero;
            hms_ShakeInterval.nudSeconds.Value = decimal.Zero;
            hms_ShakeStopBefore.nudSeconds.Value = 15m;
            hms_ShakeDuration.Enabled = false;
            hms_ShakeInterval.Enabled = false;
            dhMDuration.nudDays.Value = decimal.Zero;
            dhMDuration.nudHours.Value = decimal.Zero;
            dhMDuration.nudMinute.Value = decimal.Zero;
            dHMS_MeasInt.nudHours.Value = decimal.Zero;
            dHMS_MeasInt.nudMinute.Value = decimal.Zero;
            dHMS_MeasInt.nudSeconds.Value = decimal.Zero;
            CbShaking.Checked = false;
            CbShaking.Text = "OFF";
            CbPreTemp.Checked = false;
            CbPreTemp.Text = "OFF";
            // New protocols start at 22 °C in both the protocol and the temperature box.
            CurrentProtocol.BaseTemperature = 22.0;
            nUDTemp.Value = 22m;
            // Goes into edit mode before the protocol is marked as changed, so the save state
            // shows that the protocol is new.
            BtnEditProto_Click(sender, e);
            CanSaveProtocol(protocolChanged: true);
            btnProtocols.BackgroundImage = Properties.Resources.Protocols_Passive_110x80;
            btnNewProto.BackgroundImage = Properties.Resources.NewProtocol_Active_110x80;
            btnEditProto.BackgroundImage = Properties.Resources.EditProtocol_Passive_110x80;
            btnResults.BackgroundImage = Properties.Resources.Results_Passive_110x80;
            btnDevices.BackgroundImage = Properties.Resources.Instrument_Passive_110x80;
            btnGasCtrl.BackgroundImage = Properties.Resources.Gas_Control_Pass_110x80;
            rbDefault.Checked = true;
            emptyPlate1.selGroup = 1;
            emptyPlate2.selGroup = emptyPlate1.selGroup;
            cbEditMultiT.Checked = false;
            btnExportP.Visible = false;
            btnImportP.Visible = false;
            if (ActivePage == 5)
            {
                btnGasCtrl_Click(sender, e);
            }
            // Set after BtnEditProto_Click, which set ActivePage to 2, so the new-protocol mode
            // ends as 1.
            ActivePage = 1;
            formResultGraphs.SetLiveMode(live: false);
        }

        /// <summary>
        /// Shows the protocol list and its buttons without changing which protocol is open. Nothing
        /// happens when no device is known.
        /// </summary>
        private void BtnProtocols_Click(object sender, EventArgs e)
        {
            if (mDeviceManager.Devices.Count == 0)
            {
                return;
            }
            tabMainControl.SelectedTab = tabPROTOCOLS;
            CanSaveProtocol(protocolChanged: false);
            btnProtocols.BackgroundImage = Properties.Resources.Protocols_Active_110x80;
            btnNewProto.BackgroundImage = Properties.Resources.NewProtocol_Passive_110x80;
            btnEditProto.BackgroundImage = Properties.Resources.EditProtocol_Passive_110x80;
            btnResults.BackgroundImage = Properties.Resources.Results_Passive_110x80;
            btnDevices.BackgroundImage = Properties.Resources.Instrument_Passive_110x80;
            btnDelProto.Enabled = true;
            if (ActivePage == 5)
            {
                btnGasCtrl_Click(sender, e);
            }
            ActivePage = 0;
            formResultGraphs.SetLiveMode(live: false);
        }

        /// <summary>
        /// Unlocks (how = true) or locks the protocol editors. The shaking controls also follow
        /// CbShaking, and the send, delete and start buttons depend only on whether a protocol is
        /// open.
        /// </summary>
        private void EnableControls(bool how)
        {
            nUDTemp.Enabled = how;
            CbPreTemp.Enabled = how;
            CbShaking.Enabled = how;
            // Shaking settings can be edited only while editing is on and shaking is checked. With
            // no protocol, enabled stays equal to how.
            bool enabled = how;
            if (enabled && CurrentProtocol != null)
            {
                enabled = CbShaking.Checked;
            }
            btnSendToDevice.Enabled = CurrentProtocol != null;
            btnDelProto.Enabled = CurrentProtocol != null;
            btnStart.Enabled = CurrentProtocol != null;
            cbShakePattern.Enabled = enabled;
            cbShakeType.Enabled = enabled;
            cbSpeed.Enabled = enabled;
            cbAmplitude.Enabled = enabled;
            laRPM.Enabled = enabled;
            // While cbEditMultiT is checked, duration and measurement interval stay locked.
            dhMDuration.Enabled = how && !cbEditMultiT.Checked;
            dHMS_MeasInt.Enabled = how && !cbEditMultiT.Checked;
            // Index 3 (continuous) has no duration, and only index 4 (recurring) uses an interval.
            hms_ShakeDuration.Enabled = enabled && cbShakeType.SelectedIndex != 3;
            hms_ShakeInterval.Enabled = enabled && cbShakeType.SelectedIndex == 4;
            hms_ShakeStopBefore.Enabled = enabled;
            emptyPlate1.Enabled = how;
            emptyPlate2.Enabled = how;
            // Every filter box is locked first, and a box is unlocked only when the active device
            // has a filter with the same name as its text.
            chkFilter1.Enabled = false;
            chkFilter2.Enabled = false;
            chkFilter3.Enabled = false;
            chkFilter4.Enabled = false;
            chkFilter5.Enabled = false;
            chkFilter6.Enabled = false;
            chkFilter7.Enabled = false;
            chkFilter8.Enabled = false;
            // With no active device no filter can be chosen.
            if (how && mDeviceManager.ActiveDevice?.Filters != null)
            {
                FilterInfo[] filters = mDeviceManager.ActiveDevice.Filters.ToArray();
                foreach (FilterInfo filterInfo in filters)
                {
                    if (filterInfo.Name == chkFilter1.Text)
                    {
                        chkFilter1.Enabled = true;
                    }
                    else if (filterInfo.Name == chkFilter2.Text)
                    {
                        chkFilter2.Enabled = true;
                    }
                    else if (filterInfo.Name == chkFilter3.Text)
                    {
                        chkFilter3.Enabled = true;
                    }
                    else if (filterInfo.Name == chkFilter4.Text)
                    {
                        chkFilter4.Enabled = true;
                    }
                    else if (filterInfo.Name == chkFilter5.Text)
                    {
                        chkFilter5.Enabled = true;
                    }
                    else if (filterInfo.Name == chkFilter6.Text)
                    {
                        chkFilter6.Enabled = true;
                    }
                    else if (filterInfo.Name == chkFilter7.Text)
                    {
                        chkFilter7.Enabled = true;
                    }
                    else if (filterInfo.Name == chkFilter8.Text)
                    {
                        chkFilter8.Enabled = true;
                    }
                }
            }
            gbWellGroups.Enabled = how;
        }

        /// <summary>
        /// Works as a toggle. From any page other than 2 it enters edit mode, loading WellNames
        /// from the protocol and locking navigation. From page 2 it only goes back to page 0 and
        /// swaps the button images. Nothing happens when no protocol is open.
        /// </summary>
        private void BtnEditProto_Click(object sender, EventArgs e)
        {
            if (CurrentProtocol == null)
            {
                return;
            }
            tabMainControl.SelectedTab = tabPROTOCOLS;
            btnNewProto.BackgroundImage = Properties.Resources.NewProtocol_Passive_110x80;
            btnEditProto.BackgroundImage = Properties.Resources.EditProtocol_Active_110x80;
            btnResults.BackgroundImage = Properties.Resources.Results_Passive_110x80;
            btnDevices.BackgroundImage = Properties.Resources.Instrument_Passive_110x80;
            btnGasCtrl.BackgroundImage = Properties.Resources.Gas_Control_Pass_110x80;
            btnCancelEdit.Visible = true;
            btnSendToDevice.Visible = false;
            btnDelProto.Visible = false;
            btnStart.Visible = false;
            formResultGraphs.SetLiveMode(live: false);
            if (ActivePage == 5)
            {
                btnGasCtrl_Click(sender, e);
            }
            if (ActivePage != 2)
            {
                // WellNames holds 200 entries and is cleared in full, so names from a protocol
                // shown earlier do not stay behind.
                for (int i = 0; i < 200; i++)
                {
                    WellNames[i] = "";
                }
                for (int j = 0; j < CurrentProtocol.Wells.Count; j++)
                {
                    // Well Number is 1-based: well 1 fills WellNames[0]. Numbers must stay between
                    // 1 and 200 to fit.
                    WellNames[CurrentProtocol.Wells[j].Number - 1] = CurrentProtocol.Wells[j].Tag;
                }
                btnDevices.Enabled = false;
                btnEditProto.Enabled = false;
                btnProtocols.BackgroundImage = Properties.Resources.Protocols_Passive_110x80;
                btnEditProto.BackgroundImage = Properties.Resources.EditProtocol_Active_110x80;
                btnProtocols.Enabled = false;
                btnNewProto.Enabled = false;
                btnResults.Enabled = false;
                btnResults.BackgroundImage = Properties.Resources.Results_Disabled_110x80;
                // Keeps the save state as it was, so a new protocol marked as changed just before
                // stays marked.
                CanSaveProtocol(mProtocolChanged);
                btnSendToDevice.Enabled = false;
                btnSortProts.Enabled = false;
                cbxProtocols.Enabled = false;
                EnableControls(how: true);
                btnDelProto.Enabled = false;
                // Set after EnableControls because that call disables the interval when shaking is
                // off; here the interval follows only whether trigger index 4 is chosen.
                hms_ShakeInterval.Enabled = cbShakeType.SelectedIndex == 4;
                cbEditMultiT.Checked = false;
                btnExportP.Visible = false;
                btnImportP.Visible = false;
                ActivePage = 2;
            }
            else
            {
                ActivePage = 0;
                btnProtocols.BackgroundImage = Properties.Resources.Protocols_Active_110x80;
                btnEditProto.BackgroundImage = Properties.Resources.EditProtocol_Passive_110x80;
            }
        }

        /// <summary>
        /// Leaves edit mode. If there are unsaved changes the user is asked to save, then
        /// navigation and list controls are restored and the editors are locked.
        /// </summary>
        private void btnCancelEdit_Click(object sender, EventArgs e)
        {
            // Yes saves the protocol. No reloads the selected protocol from its file, discarding
            // the edits; ProtocolHasChangedQ has cleared the flag, so that reload does not ask
            // again.
            if (mProtocolChanged && !ProtocolHasChangedQ())
            {
                cbxProtocols_SelectedIndexChanged(sender, e);
            }
            btnDevices.Enabled = true;
            btnEditProto.Enabled = true;
            btnCancelEdit.Visible = false;
            btnSendToDevice.Visible = true;
            btnStart.Visible = true;
            btnDelProto.Visible = true;
            btnProtocols.Enabled = true;
            btnProtocols.ImageIndex = 0;
            btnNewProto.Enabled = true;
            CanSaveProtocol(mProtocolChanged);
            // Sending needs an active device whose status is not Warning.
            btnSendToDevice.Enabled = mDeviceManager.ActiveDevice != null && mDeviceManager.ActiveDevice.DeviceStatus != DeviceStatusEnum.Warning;
            btnSortProts.Enabled = true;
            if (ActivePage == 5)
            {
                btnGasCtrl_Click(sender, e);
            }
            ActivePage = 0;
            btnProtocols.BackgroundImage = Properties.Resources.Protocols_Active_110x80;
            btnNewProto.BackgroundImage = Properties.Resources.NewProtocol_Passive_110x80;
            btnEditProto.BackgroundImage = Properties.Resources.EditProtocol_Passive_110x80;
            btnResults.BackgroundImage = Properties.Resources.Results_Passive_110x80;
            btnDevices.BackgroundImage = Properties.Resources.Instrument_Passive_110x80;
            cbxProtocols.Enabled = true;
            btnResults.Enabled = true;
            btnDelProto.Enabled = true;
            btnExportP.Visible = true;
            btnImportP.Visible = true;
            EnableControls(how: false);
        }

        /// <summary>
        /// Opens the sort dialog with its top-left corner at the top-left of the sort button on
        /// screen, then rebuilds the protocol list in the order that results.
        /// </summary>
        private void BtnSortProts_Click(object sender, EventArgs e)
        {
            frmSortProtos frmSortProtos = new frmSortProtos();
            Point p = new Point(0, 0);
            p = btnSortProts.PointToScreen(p);
            frmSortProtos.Location = p;
            frmSortProtos.ShowDialog(this);
            UpdateProtocolList();
        }

        /// <summary>
        /// Asks whether to save CurrentProtocol and returns true only when the user chose Yes and
        /// it was saved. Either way the changed flag is cleared.
        /// </summary>
        private bool ProtocolHasChangedQ()
        {
            string text = "Protocol has changed! Save?";
            string caption = "Save?";
            // Cleared before the prompt, so the protocol is no longer marked as changed whatever
            // the user answers.
            mProtocolChanged = false;
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            bool result = MessageBox.Show(text, caption, buttons) == DialogResult.Yes;
            if (result)
            {
                mProtocolManager.SaveProtocol(CurrentProtocol);
            }
            CanSaveProtocol(protocolChanged: false);
            return result;
        }

        /// <summary>
        /// Opens the protocol file chosen in the list from disk, discarding any in-memory edits
        /// unless the user saves them first.
        /// </summary>
        private void cbxProtocols_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The save prompt appears only while the combo box has focus, so selections made by
            // code (as in btnCancelEdit_Click) never ask.
            if (mProtocolChanged && cbxProtocols.Focused)
            {
                ProtocolHasChangedQ();
            }
            ObservableCollection<ProtocolFileInfo> protocols = mProtocolManager.Protocols;
            // An index of -1, or one past the end of the protocol list, clears CurrentProtocolFile
            // but leaves CurrentProtocol as it was.
            if (cbxProtocols.SelectedIndex > -1 && cbxProtocols.SelectedIndex < protocols.Count)
            {
                CurrentProtocolFile = mProtocolManager.Protocols[cbxProtocols.SelectedIndex];
                OpenCurrentProtocol(FromFile: true);
            }
            else
            {
                CurrentProtocolFile = null;
            }
        }

        /// <summary>
        /// At startup, opens the protocol selected in the list, using the first entry when nothing
        /// is selected. It does nothing when there are no protocols or the list box is empty.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            if (mProtocolManager.Protocols.Count == 0)
            {
                return;
            }
            if (cbxProtocols.Items.Count == 0)
            {
                return;
            }
            if (cbxProtocols.SelectedIndex < 0)
            {
                cbxProtocols.SelectedIndex = 0;
            }
            // Reads the protocol through CurrentProtocolFile, so a protocol file must be current
            // by this point.
            OpenCurrentProtocol(FromFile: true);
        }
    }
}
