/*
 * Keeps an ordered, observable list of locally stored result files and routes archive, save and
 * open requests through the file manager. Every change to the stored files is followed by
 * RefreshList, so the Results collection matches the disk. Opening a result first looks up its
 * file path in the database and only then reads the file. Initialize must run before any other
 * member, because it obtains the file manager those members use.
 */
using static DeviceLib.DatabaseManager.Database;
using static DeviceLib.HavannaRestAPI.DevResultInfoTable;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Utils;

namespace DeviceLib
{
    public class ResultManager : Manager
    {
        private FileManager mFileManager;
        private ObservableCollection<ResultFileInfo> mResultList = new ObservableCollection<ResultFileInfo>();
        /// <summary>
        /// Starts empty with four text columns; nothing in this class adds rows to it.
        /// </summary>
        public DataTable NewResultsTable = new DataTable();
        public List<DevResultInfo> NewResultlist;
        /// <summary>
        /// Never assigned here, so it keeps its default value, A_Z, the first enum member.
        /// </summary>
        public SortingModeManager.SortingMode sortmode;



        public ResultManager()
        {
            NewResultsTable.Columns.Add("State");
            NewResultsTable.Columns.Add("Name");
            NewResultsTable.Columns.Add("Date");
            NewResultsTable.Columns.Add("Id");
        }


        public override void Initialize()
        {
            base.Initialize();

            // Must be set before RefreshList, which reads files through it.
            mFileManager = Factory.GetInstance().GetFileManager();

            RefreshList();

            IsInitialized = true;
        }
        /// <summary>
        /// Application messages are received but ignored.
        /// </summary>
        protected override void MMsgMediator_MessageReceived(ApplicationEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the same collection object instead of replacing it, so bindings held on Results
        /// stay valid. For example, with LATEST_FIRST, files started at 10:00 and 09:00 are listed
        /// with 10:00 first. An unmatched mode keeps the file manager's order.
        /// </summary>
        public void RefreshList()
        {
            mResultList.Clear();
            List<ResultFileInfo> results = mFileManager.GetLocalResultFiles();
            switch (sortmode)
            {
                case SortingModeManager.SortingMode.A_Z:
                    results.Sort((x, y) => x.Name.CompareTo(y.Name));
                    break;
                case SortingModeManager.SortingMode.Z_A:
                    results.Sort((x, y) => y.Name.CompareTo(x.Name));
                    break;
                case SortingModeManager.SortingMode.LATEST_FIRST:
                    results.Sort((x, y) => y.Started.CompareTo(x.Started));
                    break;
                case SortingModeManager.SortingMode.OLDEST_FIRST:
                    results.Sort((x, y) => x.Started.CompareTo(y.Started));
                    break;
            }

            foreach (ResultFileInfo result in results)
            {
                mResultList.Add(result);

            }

        } //End of RefreshList

        public ObservableCollection<ResultFileInfo> Results
        {
            get => mResultList; private set => mResultList = value;
        }

        public bool ArchiveResultFile(string id)
        {
            // Only ids already in the cached list can be archived.
            ResultFileInfo result = mResultList.FirstOrDefault<ResultFileInfo>(p => p.Id == id);
            if (result != null)
            {
                mFileManager.ArchiveResultFile(result.Id);

                RefreshList();
                // Notifies other components that the list changed, only when something was
                // archived.
                Factory.GetInstance().GetCommonMessageMediator().Send(new ApplicationEventArgs(
                    ApplicationEventArgs.EventSrc.RESUTLS, ApplicationEventArgs.EventType.ResultsListUpdated));
            }

            // Returns true whether or not a matching id was found.
            return true;
        }

        public string SaveResultFile(Result r)
        {
            string fileName = mFileManager.SaveResultFile(r);

            // Refreshed so the new file shows up in Results right away.
            RefreshList();

            return fileName;
        }

        /// <summary>
        /// Returns null when the database has no record for the id or when the file cannot be
        /// opened. Otherwise the record's path is copied onto the result.
        /// </summary>
        public Result OpenResultFile(string uuid)
        {
            Result r = null;
            DBResultFile result = Factory.GetInstance().GetDatabaseManager().GetResult(uuid);
            if (result != null)
            {
                r = mFileManager.OpenResultFile(result.Filepath);
                if (r != null)
                {
                    r.FilePath = result.Filepath;
                }
            }

            return r;
        }

    }
}
