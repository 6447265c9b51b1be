/*
 * Handles the device side of the main window: a checked list of known instruments, eight
 * radio-button slots that show up to eight of them side by side in a list view, and the results or
 * protocols list for the active one. SelDevices ties each slot (0 to 7) to an index into
 * mDeviceManager.Devices, with -1 meaning the slot is empty. Checking a device in chklbDevices
 * claims the first free slot, and unchecking it frees the slot. Checking a slot's radio button
 * runs ActivateDevice, which points the managers at that device, stores it in the registry,
 * rebinds lbDevResults and rebuilds the filter check boxes. The rbShowProtocols toggle decides
 * whether lbDevResults shows the device's protocol table or the new-results table, and the
 * selection and download handlers read the State column of whichever is bound.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using DeviceLib;
using ControlLibrary1;
using ClosedXML.Utils;

namespace Peltalia
{
	public partial class FormMain : Form
	{
		/// <summary>
		/// Sets the buttons from the State column of the selected row: "1" enables btnDownload, "2"
		/// enables btnDownloadBad, and any selected row enables btnRemoveResult. For example, a row
		/// whose State is "2" leaves btnDownload disabled and enables btnDownloadBad.
		/// </summary>
		private void lbDevResults_SelectedIndexChanged(object sender, EventArgs e)
		{
			int idx = lbDevResults.SelectedIndex;
			if (idx == -1)
				return;

			// The cast relies on the list being bound to a DataTable, which ActivateDevice and
			// rbShowResultsOrProtocols_Click do by binding either the protocols table or the
			// new-results table.
			DataTable table = (DataTable)lbDevResults.DataSource;

			btnRemoveResult.Enabled = false;
			if (table.Rows.Count == 0)
			{
				return;
			}

			btnDownload.Enabled = table.Rows[idx]["State"].ToString() == "1";
			btnRemoveResult.Enabled = true;
			btnDownloadBad.Enabled = table.Rows[idx]["State"].ToString() == "2";
		}

		/// <summary>
		/// Only refreshes the data for the mode currently shown; lbDevResults is not rebound here.
		/// </summary>
		private void btnRefreshResList_Click(object sender, EventArgs e)
		{
			if (rbShowProtocols.Checked == true)
			{
				mDeviceManager.ActiveDevice.UpdateDeviceProtocols();
				return;
			}

			mDeviceManager.ActiveDevice.UpdateDeviceResults();
        }

        /// <summary>
        /// Clicking the header of column n (1 to 8) checks radio button n, whose CheckedChanged
        /// handler then activates the device in that slot; column 0 is not a device slot.
        /// </summary>
        private void listViewDevices_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// if selected here something other than on a moduls
			if (e.Column == 0)
				return;

			switch (e.Column)
			{
				case 1:
					rbDevice1.Checked = true;
					break;
				case 2:
					rbDevice2.Checked = true;
					break;
				case 3:
					rbDevice3.Checked = true;
					break;
				case 4:
					rbDevice4.Checked = true;
					break;
				case 5:
					rbDevice5.Checked = true;
					break;
				case 6:
					rbDevice6.Checked = true;
					break;
				case 7:
					rbDevice7.Checked = true;
					break;
				case 8:
					rbDevice8.Checked = true;
					break;
			}
		}
		
		/// <summary>
		/// Makes the device at index devnr in mDeviceManager.Devices the active one and rebuilds
		/// everything that depends on it. The file and device managers are switched first, so the
		/// status and result updates and the result manager fetched afterwards belong to this
		/// device. The serial number is written to the registry value "Active" under keyName.
		/// </summary>
		private void ActivateDevice(int devnr)
		{
			IHwDevice dev = mDeviceManager.Devices[devnr];

			mFileManager.SelectDevice(dev.SerialNumber);
			mDeviceManager.SetActiveDevice(dev.SerialNumber);
			if (rbShowProtocols.Checked == true)
			{
				txtBxResultDevice.Text = "Protocols for " + dev.SerialNumber;
			}
			else
			{
				txtBxResultDevice.Text = "Results for " + dev.SerialNumber;
			}
			mDeviceManager.ActiveDevice.Selected = true;
			mDeviceManager.ActiveDevice.UpdateDeviceStatus();
			mDeviceManager.ActiveDevice.UpdateDeviceResults();
			mDatabaseManager.UpdateDatabaseBasedOnPCFolders();

			// mResultManager is replaced by the device's own result manager, so later handlers
			// such as rbShowResultsOrProtocols_Click and the download loop work on this device's
			// results.
			mResultManager = mDeviceManager.ActiveDevice.MResultManager;
			
			mResultManager.RefreshList();

			// The protocol manager comes from the shared factory rather than from the device, and
			// is refreshed so UpdateProtocolList below sees current data.
			mProtocolManager = Factory.GetInstance().GetProtocolManager();
			mProtocolManager.RefreshList();

			Microsoft.Win32.Registry.SetValue(keyName, "Active", mDeviceManager.ActiveDevice.SerialNumber);

			// The list is bound to the protocol table or the new-results table by mode, and the
			// first row, if any, is selected, which raises lbDevResults_SelectedIndexChanged and
			// sets the download buttons.
			if (rbShowProtocols.Checked == true)
			{
				mDeviceManager.ActiveDevice.UpdateDeviceProtocols();
				txtBxResultDevice.Text = "Protocols for " + dev.SerialNumber;
				lbDevResults.DataSource = dev.MyNewProtocolsTable;
			}
			else
			{
				mDeviceManager.ActiveDevice.UpdateDeviceResults();
				txtBxResultDevice.Text = "Results for " + dev.SerialNumber;
				lbDevResults.DataSource = mResultManager.NewResultsTable;
			}
			lbDevResults.Refresh();
			if (lbDevResults.Items.Count > 0)
			{
				lbDevResults.SelectedIndex = 0;
			}
			// All eight filter check boxes and the matching mFilterList entries are cleared and
			// unchecked before this device's filters are applied, so a device with fewer filters
			// does not show names left from the previous one.
			chkFilter1.Text = "";
			mFilterList[0] = "";
			chkFilter1.Checked = false;
			chkFilter2.Text = "";
			mFilterList[1] = "";
			chkFilter2.Checked = false;
			chkFilter3.Text = "";
			mFilterList[2] = "";
			chkFilter3.Checked = false;
			chkFilter4.Text = "";
			mFilterList[3] = "";
			chkFilter4.Checked = false;
			chkFilter5.Text = "";
			mFilterList[4] = "";
			chkFilter5.Checked = false;
			chkFilter6.Text = "";
			mFilterList[5] = "";
			chkFilter6.Checked = false;
			chkFilter7.Text = "";
			mFilterList[6] = "";
			chkFilter7.Checked = false;
			chkFilter8.Text = "";
			mFilterList[7] = "";
			chkFilter8.Checked = false;

			// update filter info
			if (mDeviceManager.ActiveDevice.Filters != null)
			{
				// Each filter's Id (1 to 8) picks the check box and the mFilterList slot Id - 1;
				// filters with other Ids are ignored. For example a filter with Id 3 sets
				// chkFilter3.Text and mFilterList[2] to its Name.
				foreach (FilterInfo oneFilter in mDeviceManager.ActiveDevice.Filters)
				{
					switch (oneFilter.Id)
					{
						case 1:
							chkFilter1.Text = oneFilter.Name;
							mFilterList[0] = oneFilter.Name;
							chkFilter1.Enabled = true;
							break;
						case 2:
							chkFilter2.Text = oneFilter.Name;
							mFilterList[1] = oneFilter.Name;
							chkFilter2.Enabled = true;
							break;
						case 3:
							chkFilter3.Text = oneFilter.Name;
							mFilterList[2] = oneFilter.Name;
							chkFilter3.Enabled = true;
							break;
						case 4:
							chkFilter4.Text = oneFilter.Name;
							mFilterList[3] = oneFilter.Name;
							chkFilter4.Enabled = true;
							break;
						case 5:
							chkFilter5.Text = oneFilter.Name;
							mFilterList[4] = oneFilter.Name;
							chkFilter5.Enabled = true;
							break;
						case 6:
							chkFilter6.Text = oneFilter.Name;
							mFilterList[5] = oneFilter.Name;
							chkFilter6.Enabled = true;
							break;
						case 7:
							chkFilter7.Text = oneFilter.Name;
							mFilterList[6] = oneFilter.Name;
							chkFilter7.Enabled = true;
							break;
						case 8:
							chkFilter8.Text = oneFilter.Name;
							mFilterList[7] = oneFilter.Name;
							chkFilter8.Enabled = true;
							break;
					}
				}
			}
			// The lists are rebuilt only after the filters are set, and the heading text is
			// written once more at the end.
			UpdateResultsList();
			UpdateProtocolList();
			laCurrDevice.Text = dev.SerialNumber;

			if (rbShowProtocols.Checked == true)
			{
				txtBxResultDevice.Text = "Protocols for " + dev.SerialNumber;
			}
			else
			{
				txtBxResultDevice.Text = "Results for " + dev.SerialNumber;
			}
		}

		/// <summary>
		/// Acts only when the button has become checked, since the button being unchecked in the
		/// same group also raises CheckedChanged; dev is the slot's SelDevices entry, and -1 means
		/// the slot is empty.
		/// </summary>
		private void SetCheckedState(int dev, bool ischecked, int col)
		{
			if (dev < 0)
				return;
			if (ischecked == true)
			{
				ShowActivateStatus(dev, col);
				ActivateDevice(dev);
				ShowStatusForOneDevice(dev, col);
			}
		}

		/// <summary>
		/// Each of the eight handlers passes its slot's SelDevices entry (slot n uses index n - 1)
		/// and list view column n.
		/// </summary>
		private void rbDevice1_CheckedChanged(object sender, EventArgs e)
		{
			SetCheckedState(SelDevices[0], rbDevice1.Checked, 1);
		}

		private void rbDevice2_CheckedChanged(object sender, EventArgs e)
		{
			SetCheckedState(SelDevices[1], rbDevice2.Checked, 2);
		}

		private void rbDevice3_CheckedChanged(object sender, EventArgs e)
		{
			SetCheckedState(SelDevices[2], rbDevice3.Checked, 3);
		}

		private void rbDevice4_CheckedChanged(object sender, EventArgs e)
		{
			SetCheckedState(SelDevices[3], rbDevice4.Checked, 4);
		}

		private void rbDevice5_CheckedChanged(object sender, EventArgs e)
		{
			SetCheckedState(SelDevices[4], rbDevice5.Checked, 5);
		}

		private void rbDevice6_CheckedChanged(object sender, EventArgs e)
		{
			SetCheckedState(SelDevices[5], rbDevice6.Checked, 6);
		}

		private void rbDevice7_CheckedChanged(object sender, EventArgs e)
		{
			SetCheckedState(SelDevices[6], rbDevice7.Checked, 7);
		}

		private void rbDevice8_CheckedChanged(object sender, EventArgs e)
		{
			SetCheckedState(SelDevices[7], rbDevice8.Checked, 8);
		}

		/// <summary>
		/// Switches lbDevResults between the active device's protocol table and the result
		/// manager's new-results table; export is offered only in results mode. It uses
		/// mResultManager as last set by ActivateDevice or the download handler.
		/// </summary>
		private void rbShowResultsOrProtocols_Click(object sender, EventArgs e)
		{
			IHwDevice dev = mDeviceManager.ActiveDevice;
			if (rbShowProtocols.Checked == true)
			{
				mDeviceManager.ActiveDevice.UpdateDeviceProtocols();
				txtBxResultDevice.Text = "Protocols for " + dev.SerialNumber;
				lbDevResults.DataSource = dev.MyNewProtocolsTable;
				cbExport.Enabled = false;
			}
			else
			{
				mDeviceManager.ActiveDevice.UpdateDeviceResults();
				txtBxResultDevice.Text = "Results for " + dev.SerialNumber;
				lbDevResults.DataSource = mResultManager.NewResultsTable;
				cbExport.Enabled = true;
			}
			lbDevResults.Refresh();
			if (lbDevResults.Items.Count > 0)
				lbDevResults.SelectedIndex = 0;
		}

		/// <summary>
		/// Fills list view column col with device ix, one row per field: 0 IP address, 1 ejector
		/// status, 2 status text, 3 selected Yes/No, 4 active protocol, 5 to 7 execution status,
		/// start and remaining time, 8 new results, 9 stored result count. Local results are
		/// reloaded and the device's result list refreshed first, so row 9 shows the current count.
		/// </summary>
		private void ShowStatusForOneDevice(int ix, int col)
		{
			IHwDevice dev = mDeviceManager.Devices[ix];
			mDatabaseManager.UpdateLocalResults();
            dev.MResultManager.RefreshList();
			listViewDevices.Columns[col].Text = dev.Name;
			listViewDevices.Items[0].SubItems[col].Text = dev.IPAddress;
			listViewDevices.Items[1].SubItems[col].Text = dev.SEjectorStatus;
			listViewDevices.Items[2].SubItems[col].Text = dev.StatusTxt;
			string sel = "No";
			if (dev.Selected == true)
				sel = "Yes";
			listViewDevices.Items[3].SubItems[col].Text = sel;
			listViewDevices.Items[4].SubItems[col].Text = dev.ActiveProtocolName;
			// Rows 5 to 7 are written only when an execution status exists; otherwise they keep
			// their earlier text.
			if ((dev.ExecutionStatus != null) && (dev.ExecutionStatus.Length != 0))
			{
				listViewDevices.Items[5].SubItems[col].Text = dev.ExecutionStatus;
				// Day, month, then the hour without a leading zero, using the culture's date
				// separator for "/".
				listViewDevices.Items[6].SubItems[col].Text = dev.ExecutionStartTime.ToString("dd/MM H:mm:ss");
				listViewDevices.Items[7].SubItems[col].Text = dev.TimeRemaining.ToString();
			}
			// New results are shown only when the device is Ready; in any other state the cell
			// reads N/A.
			string str = "N/A";
			if (dev.DeviceStatus == DeviceStatusEnum.Ready)
			{
				str = string.Format("{0}", dev.NewResults);
			}

			listViewDevices.Items[8].SubItems[col].Text = str;
			// Zero stored results shows "None" rather than 0.
			if (dev.MResultManager.Results.Count > 0)
			{
				str = string.Format("{0}", dev.MResultManager.Results.Count);
			}
			else
			{
				str = "None";
			}
			listViewDevices.Items[9].SubItems[col].Text = str;
		}
		
		/// <summary>
		/// Puts device ix into slot col (1 to 8) if that slot is free: labels the radio button with
		/// the serial, enables it, records the slot in SelDevices, sets registry value "S_" plus
		/// the serial to 1 and fills the column. Returns false when the slot is taken or ix is past
		/// the end of the device list, so callers can try the next slot.
		/// </summary>
		private bool CanSelectDevice(RadioButton RB, int ix, int col)
		{
			if (SelDevices[col - 1] == -1)
			{
				if (ix >= mDeviceManager.Devices.Count)
					return false;
			   
				RB.Text = mDeviceManager.Devices[ix].SerialNumber;
				Microsoft.Win32.Registry.SetValue(keyName, "S_" + mDeviceManager.Devices[ix].SerialNumber, 1);
				RB.Enabled = true;
				SelDevices[col - 1] = ix;
				ShowStatusForOneDevice(ix, col);

				return true;
			}
			return false;
		}

		/// <summary>
		/// Reacts to a device being checked or unchecked in chklbDevices, using SelectedIndex
		/// rather than e.Index. ItemCheck fires before the state changes, so e.NewValue gives the
		/// coming state. A device that already has a slot is removed from it on uncheck and left
		/// alone on check. A device without a slot gets the first free slot from 1 to 8, and none
		/// if all eight are taken.
		/// </summary>
		private void chklbDevices_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			RadioButton rb = null;
			int selix = chklbDevices.SelectedIndex;
			if (selix < 0)
				return;
			int rbix = -1;
			bool newCheck = e.NewValue == CheckState.Checked;
			// Finds which slot, if any, holds the selected device; the first match wins.
			if (SelDevices[0] == selix)
			{
				rb = rbDevice1;
				rbix = 0;
			}
			else if (SelDevices[1] == selix)
			{
				rb = rbDevice2;
				rbix = 1;
			}
			else if (SelDevices[2] == selix)
			{
				rb = rbDevice3;
				rbix = 2;
			}
			else if (SelDevices[3] == selix)
			{
				rb = rbDevice4;
				rbix = 3;
			}
			else if (SelDevices[4] == selix)
			{
				rb = rbDevice5;
				rbix = 4;
			}
			else if (SelDevices[5] == selix)
			{
				rb = rbDevice6;
				rbix = 5;
			}
			else if (SelDevices[6] == selix)
			{
				rb = rbDevice7;
				rbix = 6;
			}
			else if (SelDevices[7] == selix)
			{
				rb = rbDevice8;
				rbix = 7;
			}
			if ((rb != null) && (rbix >= 0))
			{
				if (newCheck == false)
				{
					rb.Text = "N/A";
					rb.Enabled = false;
					SelDevices[rbix] = -1;
					int col = rbix + 1;
					listViewDevices.Columns[col].Text = "";
					// Ten rows, matching the ten rows ShowStatusForOneDevice writes.
					for (int j = 0; j < 10; j++)
					{
						listViewDevices.Items[j].SubItems[col].Text = "";
					}
					if (selix < mDeviceManager.Devices.Count)
						Microsoft.Win32.Registry.SetValue(keyName, "S_" + mDeviceManager.Devices[selix].SerialNumber, 0);
				}
			}
			else if (newCheck == true)
			{
				if (CanSelectDevice(rbDevice1, selix, 1))
					return;
				if (CanSelectDevice(rbDevice2, selix, 2))
					return;
				if (CanSelectDevice(rbDevice3, selix, 3))
					return;
				if (CanSelectDevice(rbDevice4, selix, 4))
					return;
				if (CanSelectDevice(rbDevice5, selix, 5))
					return;
				if (CanSelectDevice(rbDevice6, selix, 6))
					return;
				if (CanSelectDevice(rbDevice7, selix, 7))
					return;
				CanSelectDevice(rbDevice8, selix, 8);
			}
		}

		/// <summary>
		/// Removes the selected device by its IP address and from the checked list, then rebuilds
		/// SelDevices from the checked items in list order, filling slots from 0. For example, with
		/// items 0 and 2 checked after removal, SelDevices becomes 0, 2, then -1 for the rest. Item
		/// 0 is then checked and activated, the database file updated and the devices listed again.
		/// </summary>
		private void btnDelete_Click(object sender, EventArgs e)
		{
			int selix = chklbDevices.SelectedIndex;
			if (selix < 0)
				return;
			// The device index is taken to be the checked list index, so both lists must stay in
			// the same order.
			mDeviceManager.RemoveDevice(mDeviceManager.Devices[selix].IPAddress);
			chklbDevices.Items.RemoveAt(selix);
			if (chklbDevices.Items.Count > 0)
			{
				for (int i = 0; i < 8; i++)
				{
					SelDevices[i] = -1;
				}
				selix = 0;
				for (int i = 0; i < chklbDevices.Items.Count; i++)
				{
					if (chklbDevices.GetItemChecked(i))
					{
						SelDevices[selix] = i;
						selix++;
					}
				}
				chklbDevices.SetItemChecked(0, true);
				ActivateDevice(0);
				mDatabaseManager.UpdateDatabaseFile();
				ListAllDevices(-1);
			}
		}

		/// <summary>
		/// Adds a device from a saved .bsr result file: the file's device serial becomes both name
		/// and serial, the user confirms if a device with that serial already exists, and the
		/// filter list is taken from the result's protocol before the device is saved to the
		/// database.
		/// </summary>
		private void btnAddOld_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();

			dlg.Filter = "Result files(*.bsr)|*.bsr|All files (*.*)|*.*";
			dlg.FilterIndex = 1;

			if (dlg.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			string path = dlg.FileName;
			Result res = mFileManager.OpenResultFile(path);

			if (res == null)
			{
				return;
			}

			string newName = res.DeviceSerialNumber;

			foreach (IHwDevice oneDev in mDeviceManager.Devices)
			{
				if (oneDev.SerialNumber == newName)
				{
					if (MessageBox.Show("A device with this name already exists. Are you sure you want to add another one?", "Add device", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
					{
						return;
					}
				}
			}

			Protocol proto = res.UsedProtocol;

			Random rnd = new Random();
			// Devices added from a result file get the OldDeviceIpPrefix setting (App.config) and a
			// random last octet 0 to 254.
			// The serial number from the file is used as both name and serial.
			string ipaddr = System.Configuration.ConfigurationManager.AppSettings["OldDeviceIpPrefix"] + rnd.Next(255).ToString();
			IHwDevice newDevice = mDeviceManager.AddDevice(ipaddr, newName, newName);
			newDevice.UpdateFilterListFromProtocol(proto);
			mDatabaseManager.SaveDevice(newDevice);
			ListAllDevices(-1);
		}

		/// <summary>
		/// Asks where to save a config file, suggesting config.ini; returns an empty string when
		/// the dialog is cancelled, so callers must check for it.
		/// </summary>
		public string GetConfigPath()
		{
			string configFileName = "config.ini";
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "Config files (*.ini)|*.ini|All files (*.*)|*.*";
			dlg.FileName = configFileName;
			if (dlg.ShowDialog() != DialogResult.OK)
			{
				return "";
			}
			return dlg.FileName;
		}

		/// <summary>
		/// Opens the sign-in dialog modally for the active device with the virtual live mode flag;
		/// gas control is unticked when no serial ports were found.
		/// </summary>
		private void btnWorkMode_Click(object sender, EventArgs e)
		{
			frmSignIn dlg = new frmSignIn();
			dlg.myDevice = mDeviceManager.ActiveDevice;
			dlg.ckb_Live_Mode.Checked = VirtualLiveModeStatus;
			if ((CommPorts == null )|| (CommPorts.Length == 0))
			    dlg.cbAllowGasCtrl.Checked = false;
			dlg.ShowDialog(this);
		}

		/// <summary>
		/// Saves the current protocol under a new name; on cancel the edit is abandoned through
		/// btnCancelEdit_Click. Otherwise a new protocol is created from CurrentProtocol, becomes
		/// CurrentProtocol, takes the typed name and is saved through btnSaveProto_Click.
		/// </summary>
		private void btnSaveProtocolAs_Click(object sender, EventArgs e)
		{
			frmNewProtoName dlg = new frmNewProtoName();

			dlg.btnPaste.Visible = false;
			if (dlg.ShowDialog(this) == DialogResult.Cancel)
			{
				btnCancelEdit_Click(sender, e);
				return;
			}

			tabMainControl.SelectedTab = tabPROTOCOLS;
			mProtocolManager.CreateNewProtocol(CurrentProtocol, true);
			CurrentProtocol = mProtocolManager.ActiveProtocol;
			CurrentProtocol.Name = dlg.textBox.Text;
			btnSaveProto_Click(sender, e);
			UpdateProtocolList();
		}

		/// <summary>
		/// Turns live results on or off for the active device. mLiveResult is dropped, and if live
		/// results were on, the results list is updated before the flag changes. Turning on copies
		/// the wait time from the graphs form and forces monitoring on, keeping the earlier
		/// cbMonitor state in cbMonitorChecked; turning off unticks monitoring only if it was
		/// unticked before.
		/// </summary>
		public void LiveMode_OnOff(bool On)
		{
			mLiveResult = null;
			if (mDeviceManager.ActiveDevice.EnableLiveResults)
				UpdateResultsList();
			mDeviceManager.ActiveDevice.EnableLiveResults = On;
			if (On)
			{
				mDeviceManager.ActiveDevice.ESELiveUpdateWait = (int)formResultGraphs.numUDDeviceTime.Value;
				cbMonitorChecked = cbMonitor.Checked;
				cbMonitor.Checked = true;
			}
			else
			{
				if(!cbMonitorChecked)
					cbMonitor.Checked = false;
			}
		}
		/// <summary>
		/// Keeps the active device's live update wait in step with the graphs form's numeric box;
		/// the decimal value is cast to int.
		/// </summary>
		public void numUDDeviceTime_ValueChanged()
		{
			mDeviceManager.ActiveDevice.ESELiveUpdateWait = (int)formResultGraphs.numUDDeviceTime.Value;
		}

        /// <summary>
        /// Opens the groups window non-modally, preselecting one below emptyPlate1.selGroup as a
        /// byte (selGroup 3 selects 2), and disables the well group box.
        /// </summary>
        private void btnShowAllGroups_Click(object sender, EventArgs e)
        {
            FormGroups frmG = new FormGroups();
			frmG.SelectGroup( (byte)(emptyPlate1.selGroup-1) );
			gbWellGroups.Enabled = false;
			frmG.Show();
        }

        private void btnFileTransfer_Click(object sender, EventArgs e)
        {
            FormSFTP frm = new FormSFTP();
            frm.ShowDialog();
        }

        /// <summary>
        /// The file transfer window opens from this image only while Shift is held.
        /// </summary>
        private void LapTopImage_Click(object sender, EventArgs e)
        {
            if (ModifierKeys.HasFlag(Keys.Shift))
            {
                FormSFTP frm = new FormSFTP();
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Downloads everything pending for the active device in the current mode. The device timer
        /// is off during the loop so it does not fire while downloads are awaited, and afterwards
        /// follows cbMonitor. Protocol rows with State "2" are skipped and results download only
        /// when State is "1"; each success is saved and its row set to "0", while a null download
        /// leaves the row unchanged.
        /// </summary>
        private async void btnDownLoadAll_Click(object sender, EventArgs e)
		{
			if (rbShowProtocols.Checked == true)
			{
				IHwDevice myDevice = mDeviceManager.ActiveDevice;
				DeviceTimer.Enabled = false;
				for (int i = 0; i < myDevice.MyNewProtocolsTable.Rows.Count; i++)
				{
					if (myDevice.MyNewProtocolsTable.Rows[i]["State"].ToString() == "2")
						continue;
					string protocolId = myDevice.MyNewProtocolsTable.Rows[i]["Id"].ToString();
					Protocol newProtocol = await myDevice.DownloadProtocol(protocolId);
					if (newProtocol != null)
					{
						mProtocolManager.SaveProtocol(newProtocol);
						mProtocolManager.RefreshList();
						myDevice.MyNewProtocolsTable.Rows[i]["State"] = "0";                        
					}
				}
				UpdateProtocolList();
			}
			else
			{
				mResultManager = mDeviceManager.ActiveDevice.MResultManager;
				DeviceTimer.Enabled = false;
				for (int i = 0; i < mResultManager.NewResultsTable.Rows.Count; i++)
				{
					if (mResultManager.NewResultsTable.Rows[i]["State"].ToString() != "1")
						continue;
					string resultId = mResultManager.NewResultsTable.Rows[i]["Id"].ToString();
					Result newResult = await mDeviceManager.ActiveDevice.GetResult(resultId);
					if (newResult != null)
					{
						mResultManager.SaveResultFile(newResult);
						mResultManager.RefreshList();
						mResultManager.NewResultsTable.Rows[i]["State"] = "0";
						// With export ticked and the folder present, each downloaded result is
						// also written as its name plus .xlsx in ResultsExportDirectory.
						if (cbExport.Checked && Directory.Exists(ResultsExportDirectory))
						{
							Export.ExcelExport(Path.Combine(ResultsExportDirectory, newResult.Name + ".xlsx"), newResult);
						}
					}
				}
				lbDevResults.Refresh();
			}
			DeviceTimer.Enabled = cbMonitor.Checked;
		}
		/// <summary>
		/// Shows the multi-temperature editor in place of the plate views; the protocol needs a
		/// file path, so an unsaved one is refused. The editor is created once as a child control
		/// of paPlates and reused. While editing, duration, measurement interval and Start are
		/// disabled; leaving re-enables only Start.
		/// </summary>
		private void cbEditMultiT_CheckedChanged(object sender, EventArgs e)
		{
			if (CurrentProtocol == null)
				return;
			if (CurrentProtocol.FilePath == "")
			{
				MessageBox.Show("Protocol must be saved!");
				return;
			}
			emptyPlate1.Visible = !cbEditMultiT.Checked;
			emptyPlate2.Visible = !cbEditMultiT.Checked;
			paWellGroups.Visible = !cbEditMultiT.Checked;
			if (cbEditMultiT.Checked)
			{
				cbEditMultiT.Text = "Exit";
				dhMDuration.Enabled = false;
				dHMS_MeasInt.Enabled = false;
				btnStart.Enabled = false;
				if (fm == null)
				{
					fm = new FormMultiTemp();
					fm.TopLevel = false;
					paPlates.Controls.Add(fm);
				}
				fm.MultiTempInit();
				fm.Show();
			}
			else
			{
				cbEditMultiT.Text = "Edit";
				fm.Hide();
				btnStart.Enabled = true;
			}
		}

		/// <summary>
		/// With no active device the serial part of the tooltip is empty and the state reads Not
		/// active.
		/// </summary>
		private void picBoxInstru_MouseHover(object sender, EventArgs e)
		{
			string actTxt = " - Not active";
			if ((mDeviceManager.ActiveDevice != null) && (mDeviceManager.ActiveDevice.ExecutionActive))
				actTxt = " - Active";

			toolTip1.SetToolTip(picBoxInstru, "Serial number = " + mDeviceManager.ActiveDevice?.SerialNumber + actTxt);
		}

		/// <summary>
		/// Copies a chosen .bsp file into the current protocol's folder without overwriting, then
		/// reloads local protocols, the protocol list and the device's protocols; CurrentProtocol
		/// supplies only the folder.
		/// </summary>
		private void btnImportP_Click(object sender, EventArgs e)
		{
			if (CurrentProtocol == null)
				return;
			OpenFileDialog dlg = new OpenFileDialog();

			dlg.Filter = "Protocol files(*.bsp)|*.bsp|All files (*.*)|*.*";
			dlg.FilterIndex = 1;

			if (dlg.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			string path = dlg.FileName;

			// The target keeps the file's own name: C:\a\x.bsp with the current protocol in D:\p
			// gives D:\p\x.bsp.
			string newPath = Path.Combine(Path.GetDirectoryName(CurrentProtocol.FilePath), Path.GetFileName(path));

			if (File.Exists(newPath))
			{
				MessageBox.Show("File exists. Cannot overwrite");
				return;
			}

			try
			{
				File.Copy(path, newPath);
			}
			catch (System.Exception excpt)
			{
				MessageBox.Show("Can't copy the file: " + path + "\n" + excpt.ToString());
				return;
			}

			// The reload runs only when the copied file is present at the target.
			if (File.Exists(newPath))
			{
				mDatabaseManager.UpdateLocalProtocols();
				UpdateProtocolList();
				mDeviceManager.ActiveDevice.UpdateDeviceProtocols();
			}
		}

		/// <summary>
		/// Copies the current protocol's file into a folder the user picks, refusing to overwrite a
		/// file of the same name; a copy error is shown and ends the handler.
		/// </summary>
		private void btnExportP_Click(object sender, EventArgs e)
		{
			if (CurrentProtocol == null)
				return;

			FolderBrowserDialog FBD = new FolderBrowserDialog();

			FBD.Description = "Select the folder where you want to save current protocol";
			FBD.ShowNewFolderButton = false;

			if (FBD.ShowDialog() != DialogResult.OK)
				return;

			string path = Path.GetFileName(CurrentProtocol.FilePath);
			path = Path.Combine(FBD.SelectedPath, path);

			if (File.Exists(path))
			{
				MessageBox.Show("File exists. Cannot overwrite");
				return;
			}
			try
			{
				File.Copy(CurrentProtocol.FilePath, path);
			}
			catch (System.Exception excpt)
			{
				MessageBox.Show("Can't save file: " + path + "\n" + excpt.ToString());
				return;
			}

			if (File.Exists(path))
			{
				MessageBox.Show("File saved!");
			}
		}

		/// <summary>
		/// Picks the results export folder, starting at the current one if it exists, and stores it
		/// in the registry value "Export folder" under keyName; Cancel keeps the old folder.
		/// </summary>
		private void btnFolder_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog FBD = new FolderBrowserDialog();

			FBD.Description = "Select the directory that you want to use as the default for Results exports";
			FBD.ShowNewFolderButton = false;
			if (Directory.Exists(ResultsExportDirectory))
			{
				FBD.SelectedPath = ResultsExportDirectory;
			}

			if (FBD.ShowDialog() == DialogResult.Cancel)
				return;

			ResultsExportDirectory = FBD.SelectedPath;

			Microsoft.Win32.Registry.SetValue(keyName, "Export folder", ResultsExportDirectory, Microsoft.Win32.RegistryValueKind.String);
		}

		/// <summary>
		/// Ticking export without an existing folder opens the folder dialog, and export is
		/// unticked again if there is still no valid folder.
		/// </summary>
		private void cbExport_Click(object sender, EventArgs e)
		{
			if (cbExport.Checked == false)
				return;
			if (Directory.Exists(ResultsExportDirectory) == false)
			{
				btnFolder_Click(sender, e);
				if (Directory.Exists(ResultsExportDirectory) == false)
				{
					cbExport.Checked = false;
					return;
				}
			}
		}
		/// <summary>
		/// Toggles the gas control page, tracked in ActivePage: below 5 opens it, otherwise the
		/// port is saved and the protocols page shown through BtnProtocols_Click. Live mode on the
		/// graphs form is switched off either way.
		/// </summary>
		private void btnGasCtrl_Click(object sender, EventArgs e)
		{
			formResultGraphs.SetLiveMode(false);
			if (ActivePage < 5)
			{
				ActivePage = 5;
				btnGasCtrl.BackgroundImage = Peltalia.Properties.Resources.Gas_Control_Act_110x80;
				btnProtocols.BackgroundImage = Peltalia.Properties.Resources.Protocols_Passive_110x80;
				btnNewProto.BackgroundImage = Peltalia.Properties.Resources.NewProtocol_Passive_110x80;					
				btnEditProto.BackgroundImage = Peltalia.Properties.Resources.EditProtocol_Passive_110x80;					
				btnResults.BackgroundImage = Peltalia.Properties.Resources.Results_Passive_110x80;					
				btnDevices.BackgroundImage = Peltalia.Properties.Resources.Instrument_Passive_110x80;

				cbEditMultiT.Enabled = false;
				tabMainControl.SelectedTab = tabGasCtrl;

				// The gas control form is built once and kept in fgc; its port list starts with
				// "None" followed by each serial port, and with no ports "None" is selected and a
				// notice shown.
				if (fgc == null)
				{
					fgc = new FormGasCtrl();

					fgc.TopLevel = false;
					fgc.cbxPorts.Items.Add("None");

					if(CommPorts != null && CommPorts.Length > 0)
					{
						for (int i = 0; i < CommPorts.Length; ++i)
						{
							fgc.cbxPorts.Items.Add(CommPorts[i]);
						}
						fgc.SelectPort();
					}
					else
					{
						// CommPorts is null or empty
						fgc.cbxPorts.SelectedIndex = 0;
						MessageBox.Show("This system has no serial port connected. You can only view the controller page.", 
							"Gas control");
					}

					tabGasCtrl.Controls.Add(fgc);
					fgc.Dock = DockStyle.Fill;
				}
				fgc.Show();
			}
			else
			{
				ActivePage = 0;
				fgc.SaveCommPort();
				btnGasCtrl.BackgroundImage = Peltalia.Properties.Resources.Gas_Control_Pass_110x80;
				btnProtocols.BackgroundImage = Peltalia.Properties.Resources.Protocols_Active_110x80;					
				btnProtocols.Enabled = true;
				btnNewProto.Enabled = true;
				btnEditProto.Enabled = true;
				btnResults.Enabled = true;
				btnDevices.Enabled = true;
				cbEditMultiT.Enabled = true;
				BtnProtocols_Click(sender, e);
			}
		}
		/// <summary>
		/// Clicking an already checked device that holds a slot checks that slot's radio button and
		/// activates the device; unchecked items and items without a slot are ignored.
		/// </summary>
		private void chklbDevices_Click(object sender, EventArgs e)
		{
			int selix = chklbDevices.SelectedIndex;
			if (selix < 0)
				return;
			if (chklbDevices.GetItemChecked(selix) == false) 
				return;
			RadioButton rb = null;
			int rbix = -1;
			if (SelDevices[0] == selix)
			{
				rb = rbDevice1;
				rbix = 0;
			}
			else if (SelDevices[1] == selix)
			{
				rb = rbDevice2;
				rbix = 1;
			}
			else if (SelDevices[2] == selix)
			{
				rb = rbDevice3;
				rbix = 2;
			}
			else if (SelDevices[3] == selix)
			{
				rb = rbDevice4;
				rbix = 3;
			}
			else if (SelDevices[4] == selix)
			{
				rb = rbDevice5;
				rbix = 4;
			}
			else if (SelDevices[5] == selix)
			{
				rb = rbDevice6;
				rbix = 5;
			}
			else if (SelDevices[6] == selix)
			{
				rb = rbDevice7;
				rbix = 6;
			}
			else if (SelDevices[7] == selix)
			{
				rb = rbDevice8;
				rbix = 7;
			}
			if (rb == null)
				return;

			// If the button was already checked no CheckedChanged is raised, so the calls below
			// make sure the device is activated and its column refreshed.
			rb.Checked = true;
			ShowActivateStatus(selix, rbix + 1);
			ActivateDevice(selix);
			ShowStatusForOneDevice(selix, rbix + 1);

		}

		/// <summary>
		/// Disconnects the gas control form, if it was ever created, as the window closes.
		/// </summary>
		private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(fgc != null)
				fgc.Disconnect();
		}

		/// <summary>
		/// Nothing happens without an active device.
		/// </summary>
		private void btnOpen_Click(object sender, EventArgs e)
		{
			mDeviceManager.ActiveDevice?.OpenCloseCartridge("open");
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			mDeviceManager.ActiveDevice?.OpenCloseCartridge("close");
		}

		/// <summary>
		/// Fills WellNames from clipboard text, one name per line, after turning Windows line
		/// endings into single newlines. At most 200 names are copied from index 0, and later
		/// entries keep their old values. For example "A\r\nB" gives WellNames[0] = "A" and
		/// WellNames[1] = "B"; a trailing newline adds an empty name.
		/// </summary>
		public void PasteWellNames()
		{
			if (Clipboard.ContainsText(TextDataFormat.Text))
			{
				string[] nameLst = Clipboard.GetText(TextDataFormat.Text).Replace("\r\n", "\n").Split('\n');
				if (nameLst.Length < 1)
					return;
				int num = nameLst.Length;
				if (num > 200) num = 200;
				for (int i = 0; i < num; ++i)
				{
					WellNames[i] = nameLst[i];
				}
				CanSaveProtocol(true);
				MessageBox.Show(string.Format("{0} names pasted", num), "Paste names from Clipboard");
			}
		}

		/// <summary>
		/// On first showing, warns when there are no devices, or else when there are no protocols;
		/// at most one message is shown.
		/// </summary>
		private void FormMain_Shown(object sender, EventArgs e)
		{
			string str = "";
			if(mDeviceManager.Devices.Count == 0)
			{
				str = "There are no instruments available. Please go to 'Instrument' page and add one.";
			}
			else if(mProtocolManager.Protocols.Count == 0)
			{
				str = "There are no protocols available for the selected instrument.";
			}
			if(str != "")
			{
				MessageBox.Show(str, "Warning", MessageBoxButtons.OK);
			}
		}


		/// <summary>
		/// The components container is disposed only when disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
