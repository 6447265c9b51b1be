/*
 * Lazily creates a single instance that owns one of each manager plus the message mediator, so all
 * code shares the same objects. The managers are constructed together with the factory, but each
 * getter runs Initialize only when the manager is not yet initialized. A getter is only reached
 * after GetInstance has assigned the instance, so an Initialize can itself call GetInstance and
 * receive this same factory, as DatabaseManager's does. The mediator is handed out without any
 * initialization.
 */
namespace DeviceLib
{
    public class Factory 
    {
        private static Factory mInstance;
        /// <summary>
        /// Public switch that is false unless a caller sets it.
        /// </summary>
        public bool DemoMode = false;
        private DeviceManager mDeviceManager = new DeviceManager();
        private ProtocolManager mProtocolManager = new ProtocolManager();
        private ResultManager mResultManager = new ResultManager();
        private FileManager mFileManager = new FileManager();
        private DatabaseManager mDatabaseManager = new DatabaseManager();
        private SettingsManager mSettingsManager = new SettingsManager();
        private SortingModeManager mSortingModeManager = new SortingModeManager();
        private Utils.CommonMessageMediator mCommonMessageMediator = new Utils.CommonMessageMediator();

        private Factory() { }

        /// <summary>
        /// Creates the instance on the first call and returns the same one on every later call.
        /// </summary>
        public static Factory GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new Factory();
            }
            return mInstance;
        }

        public Utils.CommonMessageMediator GetCommonMessageMediator()
        {
            return mCommonMessageMediator;
        }

        /// <summary>
        /// Each getter relies on the manager's IsInitialized flag, so Initialize runs again on
        /// later calls for as long as a manager leaves that flag false. DatabaseManager sets it in
        /// the middle of its own Initialize.
        /// </summary>
        public DeviceManager GetDeviceManager()
        {
            if (!mDeviceManager.IsInitialized)
            {
                mDeviceManager.Initialize();
            }
            return mDeviceManager;
        }

        public ProtocolManager GetProtocolManager()
        {
            if (!mProtocolManager.IsInitialized)
            {
                mProtocolManager.Initialize();
            }
            return mProtocolManager;
        }

        public ResultManager GetResultManager()
        {
            if (!mResultManager.IsInitialized)
            {
                mResultManager.Initialize();
            }
            return mResultManager;
        }

        public FileManager GetFileManager()
        {
            if (!mFileManager.IsInitialized)
            {
                mFileManager.Initialize();
            }
            return mFileManager;
        }

        public DatabaseManager GetDatabaseManager()
        {
            if (!mDatabaseManager.IsInitialized)
            {
                mDatabaseManager.Initialize();
            }
            return mDatabaseManager;
        }

        public SettingsManager GetSettingsManager()
        {
            if (!mSettingsManager.IsInitialized)
            {
                mSettingsManager.Initialize();
            }
            return mSettingsManager;
        }

        public SortingModeManager GetSortingModeManager()
        {
            if (!mSortingModeManager.IsInitialized)
            {
                mSortingModeManager.Initialize();
            }
            return mSortingModeManager;
        }
    }
}
