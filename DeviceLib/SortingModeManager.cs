/*
 * Holds the current result sorting mode, defaulting to newest first and resetting to it on
 * Initialize.
 */
namespace DeviceLib
{
    public class SortingModeManager : Manager
    {
        /// <summary>
        /// Name modes order by name, the other two by start time.
        /// </summary>
        public enum SortingMode { A_Z, Z_A, LATEST_FIRST, OLDEST_FIRST }
        private SortingMode mMode = SortingMode.LATEST_FIRST;

        public SortingModeManager()
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            Mode = SortingMode.LATEST_FIRST;
            IsInitialized = true;
        }

        public SortingMode Mode { get => mMode; set => mMode = value; }
    }
}
