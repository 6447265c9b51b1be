/*
 * Holds firmware upgrade state as an object that reports property changes; Finished and Started
 * can be set only from inside the class.
 */
using System;
using System.Net.Http;
using System.ComponentModel;
using System.Net.NetworkInformation;

namespace DeviceLib
{
    class FirmwareUpgradeEngine : INotifyPropertyChanged
    {
        #region Interface to INotifyPropertyChanged and OnPropertyChanged notifications
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Skipped when nothing is subscribed, because invoking a null event delegate would
            // throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        public FirmwareUpgradeEngine(String file)
        {
        }

        public bool Finished { get; private set; }
        public DateTime Started { get; private set; }

        public enum StatusEnum
        {
            Started,
            Stopped
        }


    }
}
