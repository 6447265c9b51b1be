using System.Collections.Generic;
using System.Collections.ObjectModel;
using Utils;

namespace DeviceLib
{
    /// <summary>
    /// The current instrument's local protocols, read through the FileManager and the
    /// DatabaseManager's protocol cache, and the protocol being edited.
    /// </summary>
    public class ProtocolManager : Manager
    {
        private FileManager mFileManager;
        private CommonMessageMediator mMsgMediator;
        private ObservableCollection<ProtocolFileInfo> mProtocolList = new ObservableCollection<ProtocolFileInfo>();

        public override void Initialize()
        {
            base.Initialize();
            mFileManager = Factory.GetInstance().GetFileManager();
            mMsgMediator = Factory.GetInstance().GetCommonMessageMediator();
            RefreshList();
            IsInitialized = true;
        }

        public ObservableCollection<ProtocolFileInfo> Protocols
        {
            get => mProtocolList;
        }

        public Protocol ActiveProtocol { get; private set; }

        /// <summary>
        /// Refills the same collection, sorted by the SortingModeManager's mode; returns it.
        /// </summary>
        public ObservableCollection<ProtocolFileInfo> RefreshList()
        {
            mProtocolList.Clear();
            List<ProtocolFileInfo> list = mFileManager.GetLocalProtocolFiles();
            switch (Factory.GetInstance().GetSortingModeManager().Mode)
            {
                case SortingModeManager.SortingMode.A_Z:
                    list.Sort((x, y) => x.Name.CompareTo(y.Name));
                    break;
                case SortingModeManager.SortingMode.Z_A:
                    list.Sort((x, y) => y.Name.CompareTo(x.Name));
                    break;
                case SortingModeManager.SortingMode.LATEST_FIRST:
                    list.Sort((x, y) => y.LastModified.CompareTo(x.LastModified));
                    break;
                case SortingModeManager.SortingMode.OLDEST_FIRST:
                    list.Sort((x, y) => x.LastModified.CompareTo(y.LastModified));
                    break;
            }
            foreach (ProtocolFileInfo p in list)
            {
                mProtocolList.Add(p);
            }
            return mProtocolList;
        }

        /// <summary>
        /// A new, unsaved protocol becomes the active one.
        /// </summary>
        public void CreateNewProtocol()
        {
            ActiveProtocol = new Protocol();
            Send(ApplicationEventArgs.EventType.EVENT_NEW_PROTOCOL_CREATED);
        }

        /// <summary>
        /// An unsaved copy of p becomes the active one.
        /// </summary>
        public void CreateNewProtocol(Protocol p, bool newUuid)
        {
            ActiveProtocol = new Protocol(p, newUuid);
            Send(ApplicationEventArgs.EventType.EVENT_NEW_PROTOCOL_CREATED);
        }

        /// <summary>
        /// Null when the file cannot be read; the result becomes the active protocol either way.
        /// </summary>
        public Protocol OpenProtocol(string path)
        {
            ActiveProtocol = mFileManager.OpenProtocolFile(path);
            return ActiveProtocol;
        }

        public void SaveProtocol(Protocol p)
        {
            mFileManager.SaveProtocolFile(p);
            RefreshList();
            Send(ApplicationEventArgs.EventType.EVENT_SAVE_PROTOCOL);
        }

        public bool DeleteProtocol(string uuid)
        {
            bool deleted = mFileManager.DeleteProtocolFile(uuid);
            RefreshList();
            Send(ApplicationEventArgs.EventType.EVENT_DELET_PROTOCOL);
            return deleted;
        }

        private void Send(ApplicationEventArgs.EventType type)
        {
            mMsgMediator.Send(new ApplicationEventArgs(ApplicationEventArgs.EventSrc.SUBJECT_PROTOCOL_EDITOR, type));
        }
    }
}
