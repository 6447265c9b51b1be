using System.Collections.Generic;
using Utils;

namespace DeviceLib
{
    /// <summary>
    /// The known instruments, one HwDevice each, and the one the program works with.
    /// </summary>
    public class DeviceManager : Manager
    {
        private DatabaseManager mDatabaseManager;
        private List<IHwDevice> mDevices = new List<IHwDevice>();

        public override void Initialize()
        {
            base.Initialize();
            mDatabaseManager = Factory.GetInstance().GetDatabaseManager();
            IsInitialized = true;
        }

        public List<IHwDevice> Devices
        {
            get => mDevices;
        }

        public IHwDevice ActiveDevice { get; private set; }

        /// <summary>
        /// Adds every device of the device database not listed yet; returns the number of devices.
        /// </summary>
        public int AddKnownDevices()
        {
            foreach (DatabaseManager.Database.DBDevice d in mDatabaseManager.GetDeviceList())
            {
                if (mDevices.Find(p => p.SerialNumber == d.SN) == null)
                {
                    AddDevice(d.IP, d.Name, d.SN);
                }
            }
            return mDevices.Count;
        }

        /// <summary>
        /// Null when no device has this serial number.
        /// </summary>
        public void SetActiveDevice(string serial)
        {
            ActiveDevice = mDevices.Find(p => p.SerialNumber == serial);
        }

        /// <summary>
        /// The device is listed but not saved; it is saved when it first reports Ready.
        /// </summary>
        public IHwDevice AddDevice(string ip, string name, string serial)
        {
            IHwDevice dev = new HwDevice(ip, name, serial);
            mDevices.Add(dev);
            return dev;
        }

        /// <summary>
        /// Removes the first device at this address from the list and from the database file.
        /// </summary>
        public void RemoveDevice(string ip)
        {
            IHwDevice dev = mDevices.Find(p => p.IPAddress == ip);
            if (dev == null) return;
            mDevices.Remove(dev);
            mDatabaseManager.RemoveDevice(dev.SerialNumber);
            mDatabaseManager.UpdateDatabaseFile();
            if (dev == ActiveDevice)
            {
                ActiveDevice = null;
                Factory.GetInstance().GetCommonMessageMediator().Send(new ApplicationEventArgs(
                    ApplicationEventArgs.EventSrc.DeviceManager, ApplicationEventArgs.EventType.ActiveDeviceClosed));
            }
        }
    }
}
