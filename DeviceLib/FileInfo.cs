/*
 * Describes files by id, name and checksum, with changeable flags for selection, an active
 * download and local storage. ProtocolFileInfo adds a last-modified time that can be updated.
 * ResultFileInfo records when a run started, the device serial, and the id, name and checksum of
 * the protocol it used. Id, name and checksum can only be set by the constructor or a subclass.
 */
using System;

namespace DeviceLib
{
    public class FileInfo
    {
        private string mId;
        private string mName;
        private string mChecksum;

        /// <summary>
        /// These flags and mLocal start false and change only through their public setters.
        /// </summary>
        private bool mSelected;
        private bool mDownloading;

        /* TRUE if the file is stored locally */
        private bool mLocal;

        /// <summary>
        /// No argument is checked, so null values are stored as they are.
        /// </summary>
        public FileInfo(string id, string name, string checksum)
        {
            this.Id = id;
            this.Name = name;
            this.Checksum = checksum;
        }

        public string Id
        {
            get { return mId; }
            protected set { mId = value; }
        }

        public string Name
        {
            get { return mName; }
            protected set { mName = value; }
        }

        public string Checksum
        {
            get { return mChecksum; }
            protected set { mChecksum = value; }
        }

        public bool Selected
        {
            get { return mSelected; }
            set
            {
                mSelected = value;
            }
        }

        public bool Downloading
        {
            get { return mDownloading; }
            set { mDownloading = value; }
        }

        public bool Local
        {
            get { return mLocal; }
            set { mLocal = value; }
        }
    }

    public class ProtocolFileInfo : FileInfo
    {
        /// <summary>
        /// Unlike the inherited fields, LastModified has a public setter and can change after
        /// construction.
        /// </summary>
        public ProtocolFileInfo(string id, string name, string checksum, DateTime lastModified) : base(id, name, checksum)
        {
            LastModified = lastModified;
        }

        public DateTime LastModified
        {
            get;
            set;
        }
    }

    public class ResultFileInfo : FileInfo
    {
        private DateTime mStarted;

        private string mDevSerial;

        private string mProtocolId;
        private string mProtocolName;
        private string mProtocolChecksum;

        /// <summary>
        /// The protocol name also becomes the base Name, so Name and ProtocolName start equal. The
        /// result id and checksum fill the base Id and Checksum.
        /// </summary>
        public ResultFileInfo(string id, string checksum,
            DateTime started,
            string devSerial,
            string protocolId, string protocolName, string protocolChecksum)
            : base(id, protocolName, checksum)
        {
            Started = started;
            DeviceSerial = devSerial;

            ProtocolId = protocolId;
            ProtocolName = protocolName;
            ProtocolChecksum = protocolChecksum;
        }

        /// <summary>
        /// These setters are private, so the result fields are fixed once built. The inherited
        /// Selected, Downloading and Local flags stay settable.
        /// </summary>
        public DateTime Started
        {
            get { return mStarted; }
            private set { mStarted = value; }
        }

        public string DeviceSerial
        {
            get { return mDevSerial; }
            private set { mDevSerial = value; }
        }

        public string ProtocolId
        {
            get { return mProtocolId; }
            private set { mProtocolId = value; }
        }

        public string ProtocolName
        {
            get { return mProtocolName; }
            private set { mProtocolName = value; }
        }

        public string ProtocolChecksum
        {
            get { return mProtocolChecksum; }
            private set { mProtocolChecksum = value; }
        }
    }
}
