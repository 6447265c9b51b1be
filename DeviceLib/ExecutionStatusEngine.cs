/*
 * Tracks the run currently executing on one device, based on the status the device reports.
 * UpdateStatus is called on each status poll. The first report of a run records its protocol,
 * result and start time. Later reports for the same result refresh the remaining time and status
 * and, when live results are on, periodically download the partial result and announce it through
 * the message mediator. A report with a different result closes the tracked run and fetches its
 * final result, and the next call then starts tracking the new run.
 */
using System;
using System.Threading.Tasks;
using Utils;

namespace DeviceLib
{
    public class ExecutionStatusEngine
    {
        private IHwDevice mDevice;
        /// <summary>
        /// Resolved through the factory when the engine is constructed, which initializes those
        /// managers if they are not yet initialized.
        /// </summary>
        private CommonMessageMediator mMsgMediator = Factory.GetInstance().GetCommonMessageMediator();
        private ProtocolManager mProtocolManager = Factory.GetInstance().GetProtocolManager();
        private DatabaseManager mDatabaseManager = Factory.GetInstance().GetDatabaseManager();
        private bool mActive;
        private bool mLiveResultsEnabled;
        private DateTime mLastResultUpdate;
        /// <summary>
        /// Lid-temperature and data-point counts of the last announced result, used to tell whether
        /// a new download contains new data.
        /// </summary>
        private int mTempCount;
        private int mDataCount;

        /// <summary>
        /// With the default value of 0, almost every poll after the first download triggers another
        /// download.
        /// </summary>
        public int LiveUpdateWait;  // the time in minutes to trigger update of live results

        public ExecutionStatusEngine(IHwDevice device)
        {
            mDevice = device;
        }

        /// <summary>
        /// A null status changes nothing and just returns the current Active value.
        /// </summary>
        public async Task<bool> UpdateStatus(HavannaRestAPI.DevStatus.DevActive active)
        {
            // act upon changed status
            if (active != null)
            {
                if (!Active)
                {
                    // set active run data
                    Active = true;
                    ProtocolUUID = active.protocol;
                    // The name comes from the local cache when the protocol is known. Otherwise
                    // the protocol is downloaded and saved, so a later run of the same protocol
                    // finds it locally.
                    DatabaseManager.Database.DBProtocolFile dbProt = mDatabaseManager.GetProtocol(ProtocolUUID);
                    if (dbProt == null)
                    {
                        // download protocol to get name
                        Protocol prot = await mDevice.DownloadProtocol(ProtocolUUID);
                        mProtocolManager.SaveProtocol(prot);
                        ProtocolName = prot.Name;
                    }
                    else
                    {
                        ProtocolName = dbProt.ProtocolName;
                    }
                    ResultUUID = active.result;
                    mLastResultUpdate = DateTime.Now;
                    // A start string that cannot be parsed leaves Started at default(DateTime).
                    Started = DateTime.TryParse(active.started, out DateTime date) ? date : default(DateTime);
                }

                if (ResultUUID == active.result)
                {
                    // update lid temp and run status time
                    RemainingTime = TimeSpan.FromSeconds(active.remaining);
                    Status = HavannaRestAPI.ProtocolStatus2String(
                        (HavannaRestAPI.ProtocolStatus)active.status);
                    if (LiveResultsEnabled)
                    {
                        TimeSpan sinceUpdate = DateTime.Now.Subtract(mLastResultUpdate);
                        // Downloads when nothing is held yet or when the wait has passed. For
                        // example, with LiveUpdateWait set to 5 and the last download 6 minutes
                        // ago, 6 > 5, so it downloads.
                        if (ActiveResult == null || sinceUpdate.TotalMinutes > LiveUpdateWait)
                        {
                            // Download new result data
                            mLastResultUpdate = DateTime.Now;
                            Result res = await mDevice.GetResult(ResultUUID);
                            // Notify the results tab about the new result when new data
                            // has been logged
                            int lt = res.LidTemperatures.Count;
                            // Uses the first used filter and the first well to measure data
                            // growth, so the result must have at least one of each.
                            int td = res.GetWellData(res.UsedFilters[0], res.UsedProtocol.Wells[0].Number).Count;
                            // Announces only when the data grew or nothing was held, so repeated
                            // downloads with the same counts send no message.
                            if (ActiveResult == null || lt != mTempCount || td != mDataCount)
                            {
                                ActiveResult = res;
                                mTempCount = lt;
                                mDataCount = td;
                                mMsgMediator.Send(new ApplicationEventArgs(ApplicationEventArgs.EventSrc.RESUTLS,
                                    ApplicationEventArgs.EventType.RESULT_READ_FROM_DEVICE, res));
                            }
                        }
                    }
                }
                else
                {
                    // set inactive and see if we have results yet. Live results switched on but
                    // not yet shown were meant for this new run, so they stay on.
                    bool live = LiveResultsEnabled && ActiveResult == null;
                    // Saved first because setting Active to false resets ResultUUID and turns live
                    // results off, which also clears ActiveResult.
                    string finished = ResultUUID; // Active = false clears it
                    Active = false;
                    if (ActiveResult == null)
                    {
                        // Fetches the finished run's result only when none is held.
                        ActiveResult = await mDevice.GetResult(finished);
                    }
                    LiveResultsEnabled = live;
                }
            }
            return Active;
        }

        public bool Active
        {
            get { return mActive; }
            private set
            {
                // Resetting all run data on deactivation means the next non-null status is treated
                // as a new run.
                if (mActive != value)
                {
                    mActive = value;
                    if (!value)
                    {
                        ProtocolUUID = "";
                        ProtocolName = "";
                        RemainingTime = default(TimeSpan);
                        ResultUUID = "";
                        Started = default(DateTime);
                        Status = "";
                        LiveResultsEnabled = false;
                    }
                }
            }
        }
        public bool LiveResultsEnabled
        {
            get { return mLiveResultsEnabled; }
            set
            {
                // Any actual toggle drops the held result, so the next live poll downloads
                // immediately.
                if (mLiveResultsEnabled != value)
                {
                    mLiveResultsEnabled = value;
                    ActiveResult = null;
                }
            }
        }
        public string ProtocolUUID { get; private set; }
        public string ProtocolName { get; private set; } 
        public TimeSpan RemainingTime { get; private set; }
        public string ResultUUID { get; private set; }
        public Result ActiveResult { get; private set; } 
        public DateTime Started { get; private set; }
        public string Status { get; private set; }
    }
}
