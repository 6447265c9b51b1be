/*
 * Mirrors one networked device, reached over REST at a fixed IP, into local fields and the shared
 * managers from Factory. UpdateDeviceStatus is the polling entry point: it checks the serial
 * number, then refreshes the filters, status and statistics, and marks the connection available;
 * any exception instead drops the device to offline. The ConnectionStatus setter drives
 * DeviceStatus, and the DeviceStatus setter sets StatusTxt and broadcasts a status change over the
 * common message mediator. The result and protocol lists from the device are compared with local
 * lists and written into DataTables with state codes 0, 1 or 2. Command methods pass straight
 * through to the API client.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Utils;
using System.Data;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace DeviceLib
{
    class HwDevice : IHwDevice
    {
        /// <summary>
        /// REST client bound to the IP given to the constructor; every remote call in this class
        /// goes through it.
        /// </summary>
        private HavannaRestAPI mApi;

        /// <summary>
        /// Shared result manager from Factory; this device overwrites its NewResultlist and
        /// NewResultsTable on each update.
        /// </summary>
        public ResultManager MyResultManager;
        private DeviceStatusEnum mDeviceStatus;
        private ConnectionStatusEnum mConnectionStatus;
        private uint mError;
        private string mStatusTxt = "";
        private string mName = "";
        private String mIPAddress = "";
        private String mSerialNumber = "";
        private String mSwVersion = "";
        private String mEjectorStatus = "";
        private String mPlate = "";
        private bool mExecutionActive;
        private String mExecutionStatus;
        private bool mSelected;
        private DateTime mExecutionStartTime = DateTime.Now;
        private String mActiveProtocolName = "N/A";
        /// <summary>
        /// Holds 2 days, 3 hours, 4 minutes and 5 seconds until UpdateStatus copies a value from an
        /// active execution.
        /// </summary>
        private TimeSpan mTimeRemaining = new TimeSpan(2, 3, 4, 5);
        private List<FilterInfo> mFilterList;
        private int mNewResults;

        private DevStatistics mStatistics;
        private DevUpgradeStatus mUpgradeStatus;
        private ExecutionStatusEngine mExeStatus;
        private ProtocolManager mProtocolManager;
        private DatabaseManager mDatabaseManager;

        /// <summary>
        /// Shared mediator from Factory; the device both subscribes to it and sends status,
        /// configuration and reboot events on it.
        /// </summary>
        private CommonMessageMediator mMsgMediator = Factory.GetInstance().GetCommonMessageMediator();
        /// <summary>
        /// Its columns State, Name, Date and Id are added on first use by InitNewProtocolsTable.
        /// </summary>
        public DataTable NewProtocolsTable = new DataTable();
        /// <summary>
        /// Writing this field directly does not reach mExeStatus; the value is copied only by the
        /// property setter, EnableLiveResults or the next UpdateDeviceStatus.
        /// </summary>
        public int mESELiveUpdateWait;


        public ExecutionStatusEngine ExeStatus
        {
            get { return mExeStatus; }
        }

        /// <summary>
        /// The setter forwards the value to the execution status engine at once, rather than
        /// waiting for the next poll.
        /// </summary>
        public int ESELiveUpdateWait
        {
            get
            {
                return mESELiveUpdateWait;
            }

            set
            {
                mESELiveUpdateWait = value;
                mExeStatus.LiveUpdateWait = mESELiveUpdateWait;
            }
        }

        public int NewResults
        {
            get
            {
                return mNewResults;
            }

            set
            {
                mNewResults = value;
            }
        }

        public ResultManager MResultManager
        {
            get
            {
                return MyResultManager;
            }
        }

        /// <summary>
        /// Subscribes to mediator events, selects the device by name in the file manager, and
        /// fetches the shared managers. It assigns the connection state and text without contacting
        /// the device; the first UpdateDeviceStatus call does that.
        /// </summary>
        public HwDevice(string ip, string name = "", string serial = "")
        {
            mApi = new HavannaRestAPI(ip);
            mIPAddress = ip;
            mName = name;
            mSerialNumber = serial;
            mExeStatus = new ExecutionStatusEngine(this);
            // Assigned to the field, not the property, so no DeviceStatus transition or
            // status-changed message happens here; the first real change in UpdateDeviceStatus
            // triggers them.
            mConnectionStatus = ConnectionStatusEnum.Connecting;
            
            mMsgMediator.MessageReceived += MMsgMediator_MessageReceived;
            Factory.GetInstance().GetFileManager().SelectDevice(name);

            MyResultManager = Factory.GetInstance().GetResultManager();

            mDatabaseManager = Factory.GetInstance().GetDatabaseManager();
            // Hands this device to the database manager for its filter list; UpdateFilterList
            // later replaces mFilterList whenever the device reports one.
            mDatabaseManager.GetDeviceFilterList(this);

            mProtocolManager = Factory.GetInstance().GetProtocolManager();

            // Stays "Offline" until a successful poll sets "Online" in UpdateStatus.
            StatusTxt = "Offline";
        }

        /// <summary>
        /// Only protocol-editor events that change the protocol set (save, delete, create, backup
        /// import) cause a refresh; every other source or event type is ignored.
        /// </summary>
        private void MMsgMediator_MessageReceived(ApplicationEventArgs e)
        {
            if (e.Source == ApplicationEventArgs.EventSrc.SUBJECT_PROTOCOL_EDITOR)
            {
                switch (e.Event)
                {
                    case ApplicationEventArgs.EventType.EVENT_SAVE_PROTOCOL:
                    case ApplicationEventArgs.EventType.EVENT_DELET_PROTOCOL:
                    case ApplicationEventArgs.EventType.EVENT_NEW_PROTOCOL_CREATED:
                    case ApplicationEventArgs.EventType.EVENT_BACKUP_IMPORTED:
                        mProtocolManager.RefreshList();
                        MResultManager.RefreshList();
                        break;
                }
            }
        }

        /// <summary>
        /// Being async void, callers cannot await completion or catch its exceptions. When the
        /// device is available, the remote list is stored in the result manager and compared with
        /// local results; otherwise the table is built from local results only.
        /// </summary>
        public async void UpdateDeviceResults()
        {
            if (ConnectionStatus == ConnectionStatusEnum.Available)
            {
                MyResultManager.NewResultlist = await mApi.GetResultList_Async();
                UpdateResultFileList();
            }
            else
            {
                UpdateLocalResultFileList();
            }
        }

        /// <summary>
        /// Same split as UpdateDeviceResults: the remote protocol list when available, otherwise
        /// the local protocol manager's list.
        /// </summary>
        public async void UpdateDeviceProtocols()
        {
            if (ConnectionStatus == ConnectionStatusEnum.Available)
            {
                UpdateProtocolsFileList(await mApi.GetProtocolList_Async());
            }
            else
            {
                UpdateLocalProtocolsFileList();
            }
        }

        /// <summary>
        /// The order is deliberate: the serial check comes first, so a different device answering
        /// on the same IP is removed rather than having its data merged into this one.
        /// </summary>
        public async Task UpdateDeviceStatus()
        {
            try
            {
                // Pushes the current wait value on every poll, so direct writes to
                // mESELiveUpdateWait take effect here.
                mExeStatus.LiveUpdateWait = ESELiveUpdateWait;

                HavannaRestAPI.DevStatus status = await mApi.UpdateDeviceStatus_Async();

                // A device added with an empty serial adopts the first serial it reports.
                if (SerialNumber == "")
                {
                    SerialNumber = status.info.serialnumber;
                }
                else if (status.info.serialnumber != SerialNumber)
                {
                    // On a mismatch the device is dropped from the device manager and none of its
                    // fields are updated.
                    Factory.GetInstance().GetDeviceManager().RemoveDevice(IPAddress);
                    return; //return because this message is from a new device connected with the same IP, soon it will be updated.
                }

                // If any of these three calls throws, control jumps to the catch block, so the
                // connection is not marked Available.
                UpdateFilterList(await mApi.GetFilterList_Async());

                await UpdateStatus(status);

                UpdateStatistics(await mApi.GetStatistics_Async());

                // Only a real change of state runs the setter, and that maps Available to
                // DeviceStatus Ready. On the first successful poll this replaces whatever
                // DeviceStatus UpdateStatus set, for example Executing, until the next poll.
                ConnectionStatus = ConnectionStatusEnum.Available;

                // A configuration-changed message is sent after every successful poll, even when
                // nothing changed.
                mMsgMediator.Send(new ApplicationEventArgs(
                        ApplicationEventArgs.EventSrc.SUBJECT_DEVICE_MANAGER,
                        ApplicationEventArgs.EventType.EVENT_DEVICE_CONFIGURATION_CHANGED));
            }
            catch (Exception )
            {
                // This text can be replaced just below: NotAvailable leads to Warning, which again
                // shows "Offline", while NetworkError leads to Error and its error text. Both
                // happen only if the state actually changes.
                StatusTxt = "Offline";

                if (CommonDefs.IsNetworkAvailable())
                {
                    ConnectionStatus = ConnectionStatusEnum.NotAvailable;
                }
                else
                {
                    ConnectionStatus = ConnectionStatusEnum.NetworkError;
                }
            }
        }

        /// <summary>
        /// The setter acts only on a change. It maps the new state to StatusTxt, saves the device
        /// to the database when it becomes Ready, and then always sends a status-changed message.
        /// </summary>
        public DeviceStatusEnum DeviceStatus
        {
            get
            {
                return mDeviceStatus;
            }

            private set
            {
                if (value != mDeviceStatus)
                {
                    mDeviceStatus = value;

                    switch (mDeviceStatus)
                    {
                        case DeviceStatusEnum.Waiting:
                            StatusTxt = Resources.Resources.hub_device_connection_status_waiting_txt;
                            break;
                        case DeviceStatusEnum.Connecting:
                            StatusTxt = Resources.Resources.hub_device_connection_status_connecting_txt;
                            break;
                        case DeviceStatusEnum.Executing:
                            // Uses ExecutionStatus, which UpdateStatus assigns before it sets
                            // Executing.
                            StatusTxt = this.ExecutionStatus;
                            break;
                        case DeviceStatusEnum.Ready:
                            // Saved on every transition into Ready, not only the first one.
                            Factory.GetInstance().GetDatabaseManager().SaveDevice(this);
                            StatusTxt = Resources.Resources.hub_device_connection_status_available_txt;
                            break;
                        case DeviceStatusEnum.Warning:
                            // Works because the ConnectionStatus setter stores mConnectionStatus
                            // before it assigns DeviceStatus.
                            if (ConnectionStatus == ConnectionStatusEnum.NotAvailable)
                            {
                                StatusTxt = "Offline";
                            }
                            else
                            {
                                StatusTxt = Resources.Resources.hub_device_connection_status_available_txt;
                            }
                            break;
                        case DeviceStatusEnum.Error:
                            StatusTxt = Resources.Resources.hub_device_connection_status_error_txt;
                            break;
                    }

                    mMsgMediator.Send(new ApplicationEventArgs(
                        ApplicationEventArgs.EventSrc.SUBJECT_SELECTED_DEVICE,
                        ApplicationEventArgs.EventType.EVENT_DEVICE_STATUS_CHANGED));
                }
            }
        }

        /// <summary>
        /// The setter acts only on a change, and maps each connection state to one device state
        /// through the DeviceStatus setter.
        /// </summary>
        public ConnectionStatusEnum ConnectionStatus
        {
            get
            {
                return mConnectionStatus;
            }

            private set
            {
                if (value != mConnectionStatus)
                {
                    mConnectionStatus = value;

                    switch (mConnectionStatus)
                    {
                        case ConnectionStatusEnum.Connecting:
                            DeviceStatus = DeviceStatusEnum.Connecting;
                            break;
                        case ConnectionStatusEnum.Available:
                            DeviceStatus = DeviceStatusEnum.Ready;
                            break;
                        case ConnectionStatusEnum.NotAvailable:
                            DeviceStatus = DeviceStatusEnum.Warning;
                            break;
                        case ConnectionStatusEnum.NetworkError:
                            DeviceStatus = DeviceStatusEnum.Error;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A plain setter with no event, so other code learns of text changes only through the
        /// DeviceStatus message or by reading it.
        /// </summary>
        public String StatusTxt {
            get
            {
                return mStatusTxt;
            }

            set
            {
                mStatusTxt = value;
            }
        }


        public async Task<Protocol> DownloadProtocol(String guid)
        {
            return await mApi.GetProtocol_Async(guid);
        }

        public async Task<bool> UploadProtocol(Protocol protocol)
        {
            return await mApi.PutProtocol_Async(protocol);
        }

        public async Task<bool> Start_temp_runner(String schedule)
        {
            return await mApi.PostRequest_temprunner(schedule);
        }
        
        /// <summary>
        /// The second call (false) runs only if the first (true) returns true; the method returns
        /// true whatever either call returns.
        /// </summary>
        public async Task<bool> PutDateTime()
        { 
            if( await mApi.PutRequest_DateTime_Async(true))
                await mApi.PutRequest_DateTime_Async(false);
            return true;
        }

        public async Task<Result> GetResult(String guid)
        {
           return await mApi.GetResult_Async(guid);
        }

        public async Task<bool> DeleteResultFile(string guid)
        {
            return await mApi.DeleteResult_Async(guid);
        }

        public DevStatistics Statistics
        {
            get
            {
                return mStatistics;
            }
            private set { mStatistics = value; }
        }

        
        public async Task<List<KeyValuePair<String,String>>> GetConfigurationParamList()
        {
            return await mApi.GetConfigurationList_Async();
        }

        public string GetConfigurationParamValue(string param)
        {
            return "";
        }

        public void SetConfigurationParamValue(string param, string value)
        {
        }

        public async Task<bool> StartProtocol(String guid)
        {
            return await mApi.CMD_StartProtocol_Async(guid); 
        }

        public async Task<bool> StopProtocol()
        {
            return await mApi.CMD_StopProtocol_Async();
        }

        public async Task<bool> StartSwUpdate()
        {
            return await mApi.CMD_StartUpdate_Async();
        }
        
        public async Task<bool> OpenCloseCartridge(String OpenClose)
        {
            return await mApi.CMD_OpenClose_Async(OpenClose);
        }

        public async Task<bool> UploadFirmwareToDevice(String path)
        {
            return await mApi.SoftwareUpdate_Async(path);
        }

        public DevUpgradeStatus UpgradeStatus
        {
            get { return mUpgradeStatus; }
            private set { mUpgradeStatus = value; }
        }

        /// <summary>
        /// On a change the local name is updated at once and a background task sends it to the
        /// device as the "name" key, without being awaited. Each UpdateStatus call overwrites mName
        /// with the name the device reports.
        /// </summary>
        public String Name
        {
            get { return mName; }
            set
            {
                if (value != mName)
                {
                    mName = value;

                    _ = Task.Run(async () =>
                    {
                        await mApi.SetConfigurationKeyValue_Async("name", value);
                    });
                }
            }
        }

        public String IPAddress
        {
            get { return mIPAddress; }
            private set { mIPAddress = value; }
        }

        public String SerialNumber
        {
            get { return mSerialNumber; }
            private set { mSerialNumber = value; }
        }

        public String SwVersion
        {
            get { return mSwVersion; }
            private set { mSwVersion = value; }
        }

        public List<FilterInfo> Filters
        {
            get { return mFilterList; }
            set { mFilterList = value; }
        }

        public String SEjectorStatus
        {
            get { return mEjectorStatus; }
            private set { mEjectorStatus = value; }
        }

        public uint Error
        {
            get { return mError; }
            private set { mError = value; }
        }

        public String Plate
        {
            get { return mPlate; }
            private set { mPlate = value; }
        }

        public bool ExecutionActive
        {
            get { return mExecutionActive; }
            private set { mExecutionActive = value; }
        }

        public String ExecutionStatus
        {
            get { return mExecutionStatus; }
            private set { mExecutionStatus = value; }
        }

        public DateTime ExecutionStartTime
        {
            get { return mExecutionStartTime; }
            private set { mExecutionStartTime = value; }
        }

        public String ActiveProtocolName
        {
            get { return mActiveProtocolName; }
            private set { mActiveProtocolName = value; }
        }

        public TimeSpan TimeRemaining
        {
            get { return mTimeRemaining; }
            private set { mTimeRemaining = value; }
        }

        /// <summary>
        /// Enabling live results also pushes the current wait value to the engine; disabling does
        /// not touch it.
        /// </summary>
        public bool EnableLiveResults
        {
            get { return mExeStatus.LiveResultsEnabled; }
            set 
            { 
                mExeStatus.LiveResultsEnabled = value;
                if (value)
                    mExeStatus.LiveUpdateWait = mESELiveUpdateWait;
            }
        }

        public bool Selected
        {
            get { return mSelected; }
            set { mSelected = value; }
        }

        /// <summary>
        /// Uptime is read as seconds, so 3600 becomes a one-hour TimeSpan; each counter is cast to
        /// UInt32.
        /// </summary>
        private void UpdateStatistics(HavannaRestAPI.DevStatistics stat)
        {
            TimeSpan UpTime = TimeSpan.FromSeconds((double)stat.Uptime);

            Statistics = new DevStatistics((UInt32)stat.LampFlashes, (UInt32)stat.MotorFilterSteps, (UInt32)stat.MotorXSteps, (UInt32)stat.MotorYSteps, UpTime);
        }


        /// <summary>
        /// Writes the backing fields directly. DeviceStatus may be assigned several times in one
        /// call, and each real change sends a message. Later steps win: a nonzero error overrides
        /// the execution result, and the device-state switch below overrides both, so error 5 with
        /// state Ready ends as Ready.
        /// </summary>
        private async Task<bool> UpdateStatus(HavannaRestAPI.DevStatus status)
        {
            mEjectorStatus = HavannaRestAPI.EjectorStatus2String(status.info.ejectorstatus);
            mError = status.info.error;
            mName = status.info.name;
            mPlate = status.info.plate;
            mSerialNumber = status.info.serialnumber;
            mSwVersion = status.info.swversion;

            // Awaited before Active and the other engine values are read, so they reflect this
            // poll.
            await mExeStatus.UpdateStatus(status.active);
            mExecutionActive = mExeStatus.Active;

            if (mExecutionActive)
            {
                mActiveProtocolName = mExeStatus.ProtocolName;
                mExecutionStartTime = mExeStatus.Started;
                mTimeRemaining = mExeStatus.RemainingTime;
                mExecutionStatus = mExeStatus.Status;

                // An active run whose remaining time is zero or negative shows as Ready rather
                // than Executing.
                if (mTimeRemaining.TotalSeconds > 0)
                {
                    DeviceStatus = DeviceStatusEnum.Executing;
                }
                else
                {
                    DeviceStatus = DeviceStatusEnum.Ready;
                }
            }
            else
            {
                DeviceStatus = DeviceStatusEnum.Ready;
            }


            if(mError!=0)
            {
                DeviceStatus = DeviceStatusEnum.Error;
            }

            // States not listed here leave DeviceStatus as set above.
            switch ((HavannaRestAPI.DeviceState)status.info.state)
            {
                case HavannaRestAPI.DeviceState.Booting:
                case HavannaRestAPI.DeviceState.UpdatingMCUs:
                case HavannaRestAPI.DeviceState.SelfTesting:
                case HavannaRestAPI.DeviceState.ShuttingDown:
                case HavannaRestAPI.DeviceState.UpdatingSoftware:
                case HavannaRestAPI.DeviceState.GeneratingWellmap:
                case HavannaRestAPI.DeviceState.Scanning:
                    DeviceStatus = DeviceStatusEnum.Waiting; 
                    break;
                case HavannaRestAPI.DeviceState.Ready:
                    DeviceStatus = DeviceStatusEnum.Ready;
                    break;
                case HavannaRestAPI.DeviceState.Error:
                    DeviceStatus = DeviceStatusEnum.Error;
                    break;
            }

            // A report that includes swupdate gives a new upgrade status. With no report, an
            // earlier status below 100 is closed out as a synthesized 100. With no earlier status,
            // or one already at 100, nothing changes.
            DevUpgradeStatus newUpgradeStatus = null;

            if (status.swupdate != null)
            {
                newUpgradeStatus = new DevUpgradeStatus((UInt32)status.swupdate.progress, 
                                                                status.swupdate.state,
                                                                status.swupdate.version);
            }
            else
            {
                if( mUpgradeStatus != null)
                {
                    if( mUpgradeStatus.Progress != 100)
                        newUpgradeStatus = new DevUpgradeStatus(100, "", "");
                }
            }

            if (newUpgradeStatus != null)
            {
                mUpgradeStatus = newUpgradeStatus;

                // A reboot message goes out on every poll that leaves progress at 100 or more, so
                // a device that keeps reporting 100 triggers one per poll.
                if (mUpgradeStatus.Progress >= 100)
                {
                    //Do the reset after upgrade
                    mMsgMediator.Send(new ApplicationEventArgs(
                                            ApplicationEventArgs.EventSrc.SUBJECT_DEVICE_MANAGER,
                                            ApplicationEventArgs.EventType.EVENT_START_DEVICE_REBOOT));
                }
            }

            // Assigned last, so it replaces any text set by the DeviceStatus changes above.
            StatusTxt = "Online";
            return true;
        }

        /// <summary>
        /// A null list leaves the current filters in place; otherwise the list is rebuilt from id
        /// and name pairs and the device information is saved.
        /// </summary>
        private void UpdateFilterList(List<HavannaRestAPI.DevFilterInfoTable.DevFilterInfo> list)
        {
            if (list != null)
            {
                List<FilterInfo> TmpFilterList = new List<FilterInfo>();

                foreach (HavannaRestAPI.DevFilterInfoTable.DevFilterInfo item in list)
                {
                    FilterInfo fi = new FilterInfo(item.id, item.name);

                    TmpFilterList.Add(fi);
                }

                mFilterList = TmpFilterList;

                Factory.GetInstance().GetDatabaseManager().UpdateDeviceInformation(this);
            }
        }

        /// <summary>
        /// Ids are assigned from 1 in protocol order, so three filters get 1, 2 and 3; unlike
        /// UpdateFilterList, nothing is saved to the database.
        /// </summary>
        public void UpdateFilterListFromProtocol(Protocol P)
        {
            List<FilterInfo> TmpFilterList = new List<FilterInfo>();

            int index = 1;
            foreach(FilterItem item in P.Filters)
            {
                FilterInfo fi = new FilterInfo(index++, item.Name);

                TmpFilterList.Add(fi);
            }

            mFilterList = TmpFilterList;
        }

        /// <summary>
        /// Every local result gets state 0 and a name such as "ProtocolName (start time)".
        /// </summary>
        private void UpdateLocalResultFileList()
        {
            MyResultManager.RefreshList();

            MyResultManager.NewResultsTable.Clear();

            foreach (ResultFileInfo item in MyResultManager.Results)
            {
                    // Values must match the column order of NewResultsTable: state, display name,
                    // start time, id.
                    MyResultManager.NewResultsTable.Rows.Add(
                        0,
                        string.Format( "{0} ({1})", item.ProtocolName, item.Started.ToString()),
                        item.Started.ToString(),
                        item.Id);
              
            }

            MyResultManager.NewResultsTable.AcceptChanges();
        }

        /// <summary>
        /// A null remote list returns after the local refresh, leaving the table and NewResults
        /// from the previous run. Otherwise rows get state 2 for an empty checksum, 1 for an id not
        /// found locally, and 0 for a known id. NewResults counts states 1 and 2, so one unknown
        /// and one empty-checksum entry give 2.
        /// </summary>
        private void UpdateResultFileList()
        {
            // Refreshed first so the id comparison below uses the current local results.
            MyResultManager.RefreshList();

            if (MyResultManager.NewResultlist == null)
            {
                return;
            }

            NewResults = 0;

            MyResultManager.NewResultsTable.Clear();

            foreach (HavannaRestAPI.DevResultInfoTable.DevResultInfo item in MyResultManager.NewResultlist)
            {
                int stateRes = 0;
                if (item.checksum == "")
                {
                    stateRes = 2;
                }
                else
                {
                    stateRes = 1; //new item
                    foreach (ResultFileInfo myItem in MyResultManager.Results)
                    {
                        if(item.id == myItem.Id)
                        {
                            stateRes = 0; //No action.
                            break;
                        }
                    }
                }

                MyResultManager.NewResultsTable.Rows.Add(
                    stateRes,
                    item.protocol.name + " (" + item.started + ")",
                    item.started.ToString(),
                    item.id);

                if (stateRes > 0)
                    NewResults++;

            }

            MyResultManager.NewResultsTable.AcceptChanges();

        }

        public DataTable MyNewProtocolsTable
        {
            get
            {
                return NewProtocolsTable;
            }
        }

        /// <summary>
        /// Columns are added only on the first call; later calls clear the rows and keep the
        /// columns.
        /// </summary>
        public void InitNewProtocolsTable()
        {
            if (NewProtocolsTable.Columns.Count == 0)
            {
                NewProtocolsTable.Columns.Add("State");
                NewProtocolsTable.Columns.Add("Name");
                NewProtocolsTable.Columns.Add("Date");
                NewProtocolsTable.Columns.Add("Id");
            }
            else
            {
                NewProtocolsTable.Clear();
            }
        }

        private void UpdateLocalProtocolsFileList()
        {
            InitNewProtocolsTable();

            foreach (ProtocolFileInfo item in mProtocolManager.Protocols)
            {
                NewProtocolsTable.Rows.Add(0, item.Name, item.LastModified, item.Id);
            }

            NewProtocolsTable.AcceptChanges();
        }

        /// <summary>
        /// Uses the same state codes as UpdateResultFileList. Because the table is cleared before
        /// the null check, a null list leaves it empty rather than keeping the previous rows.
        /// </summary>
        private void UpdateProtocolsFileList(List<HavannaRestAPI.DevProtocolInfoTable.DevProtocolInfo> list)
        {
            InitNewProtocolsTable();

            if (list == null)
            {
                return;
            }

            var ProtList = mProtocolManager.Protocols;

            foreach (HavannaRestAPI.DevProtocolInfoTable.DevProtocolInfo item in list)
            {
                int stateProt = 0;
                if (item.checksum == "")
                {
                    stateProt = 2;
                }
                else
                {
                    stateProt = 1; //new item
                    foreach (ProtocolFileInfo myItem in ProtList)
                    {
                        if (item.id == myItem.Id)
                        {
                            stateProt = 0; //No action.
                            break;
                        }
                    }
                }
                NewProtocolsTable.Rows.Add(stateProt, item.name, item.lastmodified, item.id);
            }

            NewProtocolsTable.AcceptChanges();

        }

    }
}
