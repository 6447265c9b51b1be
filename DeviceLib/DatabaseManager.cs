/*
 * Keeps an in-memory catalog of known devices, protocol files and result files on the local
 * machine. Initialize loads the device list through the FileManager and then rescans the local
 * protocol and result folders. Devices are written back to the database file when they change.
 * Protocols and results live only in the two dictionaries, keyed by file checksum and rebuilt from
 * the folders on each rescan. Lookups by UUID scan the dictionary values, and the list getters
 * return copies.
 */
using DeviceLib.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace DeviceLib
{
    public class DatabaseManager : Manager
    {
        /// <summary>
        /// The state that is read from and written to the database file; its only field is the
        /// device list.
        /// </summary>
        private Database mDatabase;
        private FileManager mFileManager;
        /// <summary>
        /// Keyed by file checksum, not by UUID, so two files with identical content share one entry
        /// and UUID lookups have to scan the values.
        /// </summary>
        public Dictionary<string, Database.DBProtocolFile> mProtocols = new Dictionary<string, Database.DBProtocolFile>();
        public Dictionary<string, Database.DBResultFile> mResults = new Dictionary<string, Database.DBResultFile>();

        public DatabaseManager()
        {
        }

        /// <summary>
        /// Order matters: the FileManager is needed to read the file, and the folder scan needs
        /// both it and mDatabase. When the reader returns null, the manager starts from an empty
        /// device list.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            mFileManager = Factory.GetInstance().GetFileManager();

            // Read device database from file
            Database db = mFileManager.ReadDatabaseFromFile();
            if (db == null)
            {
                // create empty database
                db = new Database();
            }
            mDatabase = db;
            IsInitialized = true;

            // walk through the protocols and results files and update the DB
            UpdateDatabaseBasedOnPCFolders();
        }

        /// <summary>
        /// Rebuilds both checksum dictionaries from the files currently found in the local folders.
        /// </summary>
        public void UpdateDatabaseBasedOnPCFolders()
        {
            UpdateLocalProtocols();
            UpdateLocalResults();
        }

        /// <summary>
        /// Copies IP, name and filter list from the live device into the stored record and reports
        /// whether anything differed, so callers can skip an unneeded write. Filters are compared
        /// by position on Id and Name. For example, device [(1,A),(2,B)] against stored
        /// [(1,A),(2,C)] differs at index 1, so the whole stored list is replaced and true is
        /// returned. A null device filter list leaves the stored filters untouched.
        /// </summary>
        private bool CopyDeviceInfo(IHwDevice dev, Database.DBDevice dbdev)
        {
            bool change = false;
            if (dbdev.IP != dev.IPAddress)
            {
                dbdev.IP = dev.IPAddress;
                change = true;
            }
            if (dbdev.Name != dev.Name)
            {
                dbdev.Name = dev.Name;
                change = true;
            }
            if (dev.Filters != null)
            {
                bool diffList = false;
                // A null stored list or a different count counts as different without comparing
                // any items.
                if (dbdev.Filters != null && dev.Filters.Count == dbdev.Filters.Count)
                {
                    for (int i = 0; i < dev.Filters.Count; i++)
                    {
                        if (dev.Filters[i].Id != dbdev.Filters[i].Id ||
                            dev.Filters[i].Name != dbdev.Filters[i].Name)
                        {
                            diffList = true;
                            break;
                        }
                    }
                }
                else
                {
                    diffList = true;
                }
                if (diffList)
                {
                    // copy list
                    dbdev.Filters = new List<Database.DBFilter>();
                    foreach (FilterInfo item in dev.Filters)
                    {
                        dbdev.Filters.Add(new Database.DBFilter(item.Id, item.Name));
                    }
                    change = true;
                }
            }
            return change;
        }

        /// <summary>
        /// Matches by serial number: an unknown device is added as a new record and a known one is
        /// updated. The file is written only when something was added or changed.
        /// </summary>
        public void SaveDevice(IHwDevice dev)
        {
            bool change = false;
            Database.DBDevice dbdev = mDatabase.mDevices.Find(p => p.SN == dev.SerialNumber);
            if (dbdev == null)
            {
                mDatabase.mDevices.Add( new Database.DBDevice(dev));
                change = true;
            }
            else
            {
                change = CopyDeviceInfo(dev, dbdev);
            }
            if (change) mFileManager.WriteDatabaseToFile(mDatabase);
        }

        /// <summary>
        /// Every record with this serial number is removed, but only in memory; the change reaches
        /// the file on the next write, such as UpdateDatabaseFile or a SaveDevice that changes
        /// something.
        /// </summary>
        public void RemoveDevice(string sn)
        {
            // Remove the device from the internal database
            mDatabase.mDevices.RemoveAll(p => p.SN == sn);
        }

        /// <summary>
        /// Unlike SaveDevice, this ignores unknown devices and writes the file whenever the device
        /// is found, whether or not anything changed.
        /// </summary>
        public void UpdateDeviceInformation(IHwDevice dev)
        {
            Database.DBDevice dbdev = mDatabase.mDevices.Find(p => p.SN == dev.SerialNumber);

            if (dbdev != null)
            {
                CopyDeviceInfo(dev, dbdev);
                mFileManager.WriteDatabaseToFile(mDatabase);
            }
        }

        /// <summary>
        /// Works in the opposite direction: replaces the device's filter list with new FilterInfo
        /// objects built from the stored record. When the device is unknown or has no stored
        /// filters, dev.Filters is left unchanged.
        /// </summary>
        public void GetDeviceFilterList(IHwDevice dev)
        {
            Database.DBDevice dbdev = mDatabase.mDevices.Find(p => p.SN == dev.SerialNumber);

            if (dbdev != null)
            {
                if (dbdev.Filters != null)
                {
                    dev.Filters = new List<FilterInfo>();
                    foreach (Database.DBFilter f in dbdev.Filters)
                    {
                        FilterInfo fi = new FilterInfo(f.Id, f.Name);
                        dev.Filters.Add(fi);
                    }
                }
            }
        }

        public void UpdateDatabaseFile()
        {
            mFileManager.WriteDatabaseToFile(mDatabase);
        }

        //////
        // Copy the device list from database
        //
        public List<Database.DBDevice> GetDeviceList()
        {
            // The list itself is new, but it holds the same DBDevice objects as the database, so
            // changing an item changes the stored record.
            List<Database.DBDevice> devlist = new List<Database.DBDevice>();
            devlist.AddRange(mDatabase.mDevices);
            return devlist;
        }

        //////
        // Get the name of the device
        //
        public string GetDeviceName(string sn)
        {
            // Returns an empty string when no device has this serial number.
            string devname = "";
            foreach (Database.DBDevice dev in GetDeviceList())
            {
                if (dev.SN == sn)
                {
                    // Found device
                    devname = dev.Name;
                    break;
                }
            }
            return devname;
        }

        //////
        // Update protocol
        //
        public void UpdateProtocol(Database.DBProtocolFile pfile)
        {
            // Re-reads the file at pfile.Filepath, so a changed file is stored under its new
            // checksum key. RemoveProtocol uses First, which throws when no cached protocol has
            // this UUID.
            RemoveProtocol(pfile.UUID);
            AddProtocol(pfile.Filepath);
        }

        //////
        // Adds a new protocol to the manager
        //
        public void AddProtocol(string path)
        {
            // Nothing is added when the file does not exist.
            Database.DBProtocolFile pfile = CreateProtocolDatabaseItem(path);
            if (pfile != null) AddProtocol(pfile);
        }

        /// <summary>
        /// When the checksum is already present, the existing entry is kept and the new one is
        /// dropped.
        /// </summary>
        private void AddProtocol(Database.DBProtocolFile pfile)
        {
            // Test whether we already have the protocol in the store
            if (!mProtocols.ContainsKey(pfile.Checksum))
            {
                // Safe entry to dictionary
                mProtocols[pfile.Checksum] = pfile;
            }
        }

        /// <summary>
        /// Builds a cache entry from the file's last write time and checksum, plus the UUID and
        /// name read by opening the protocol. Returns null when the path does not exist.
        /// </summary>
        private Database.DBProtocolFile CreateProtocolDatabaseItem(string path)
        {
            Database.DBProtocolFile pfile = null;
            if (System.IO.File.Exists(path))
            {
                DateTime lastwrite = System.IO.File.GetLastWriteTime(path);
                string checksum = FileManager.GetMyChecksum(path);
                Protocol p = mFileManager.OpenProtocolFile(path);
                pfile = new Database.DBProtocolFile(p.UUID, path, checksum, lastwrite, p.Name);
            }
            return pfile;
        }

        //////
        // Removes a protocol with the given UUID from the cache
        //
        public void RemoveProtocol(string uuid)
        {
            KeyValuePair<string, Database.DBProtocolFile> item;
            // First throws InvalidOperationException when no entry matches, and nothing here
            // catches it.
            item = mProtocols.First(p => p.Value.UUID == uuid);
            RemoveProtocol(item.Value);
        }

        private void RemoveProtocol(Database.DBProtocolFile pfile)
        {
            // Test whether we hav the protocol in the store
            if (mProtocols.ContainsKey(pfile.Checksum))
            {
                // Remove protocol
                mProtocols.Remove(pfile.Checksum);
            }
        }

        //////
        // Update the local protocol database
        //
        public void UpdateLocalProtocols()
        {
            // A null path list returns before Clear, so the previous cache stays. Otherwise the
            // cache is rebuilt from scratch and paths whose files are missing are skipped.
            string[] paths = mFileManager.GetLocalProtocolPaths();
            if (paths == null) return;
            mProtocols.Clear();
            foreach (string path in paths)
            {
                Database.DBProtocolFile pfile = CreateProtocolDatabaseItem(path);
                if (pfile != null) AddProtocol(pfile);
            }
        }

        public bool isProtocolPresent(string uuid)
        {
            return GetProtocol(uuid) != null;
        }

        //////
        // Returns the protocol for a given UUID
        //
        public Database.DBProtocolFile GetProtocol(string uuid)
        {
            Database.DBProtocolFile pfile = null;
            try
            {
                // Checking with Any before calling First makes an unknown UUID yield null instead
                // of an exception. The catch turns any other exception into null as well.
                if (mProtocols.Any(p => p.Value.UUID == uuid))
                {
                    pfile = mProtocols.First(p => p.Value.UUID == uuid).Value;
                }
            }
            catch(Exception)
            {
                // Ignore - just return null
            }
            return pfile;
        }

        //////
        // Copy list of known protocols and return it
        //
        public List<Database.DBProtocolFile> GetProtocolList()
        {
            List<Database.DBProtocolFile> plist = new List<Database.DBProtocolFile>();
            foreach (var item in mProtocols)
            {
                // Each entry is duplicated through the copy constructor, so callers cannot change
                // the cache through the returned list.
                plist.Add(new Database.DBProtocolFile(item.Value));
            }
            return plist;
        }

        //////
        // Add a new result to the cache
        //
        public string AddResult(string path)
        {
            // Returns the result's UUID, or null when the file does not exist. The UUID is also
            // returned when an entry with the same checksum was already cached and kept.
            string uuid = null;
            Database.DBResultFile rfile = CreateResultDatabaseItem(path);
            if (rfile != null)
            {
                AddResult(rfile);
                uuid = rfile.UUID;
            }
            return uuid;
        }

        /// <summary>
        /// Keeps the first entry for a checksum, like the protocol version of this method.
        /// </summary>
        private void AddResult(Database.DBResultFile rfile)
        {
            // Test whether we already have the result in the store
            if (!mResults.ContainsKey(rfile.Checksum))
            {
                // Safe entry to dictionary
                mResults[rfile.Checksum] = rfile;
            }
        }

        private Database.DBResultFile CreateResultDatabaseItem(string path)
        {
            Database.DBResultFile rfile = null;
            if (System.IO.File.Exists(path))
            {
                DateTime lastwrite = System.IO.File.GetLastWriteTime(path);
                string checksum = FileManager.GetMyChecksum(path);
                Result r = mFileManager.OpenResultFile(path);
                // The result UUID is stored as a string and the result's Name goes into
                // ProtocolName. The protocol UUID is taken from the protocol the result used.
                rfile = new Database.DBResultFile(r.UUID.ToString(), path, checksum, lastwrite, r.ProtocolStartTime,
                    r.DeviceSerialNumber, r.Name, r.UsedProtocol.UUID);
            }
            return rfile;
        }

        //////
        // Removes a result with the given UUID from the cache
        //
        public void RemoveResult(string uuid)
        {
            // Unlike RemoveProtocol, an unknown UUID is ignored here because the exception from
            // First is caught.
            try
            {
                KeyValuePair<string, Database.DBResultFile> item;
                item = mResults.First(p => p.Value.UUID == uuid);
                RemoveResult(item.Value);
            }
            catch (Exception)
            {
                // Ignore
            }
        }

        private void RemoveResult(Database.DBResultFile rfile)
        {
            // Test whether we hav the file in the store
            if (mResults.ContainsKey(rfile.Checksum))
            {
                // Remove result
                mResults.Remove(rfile.Checksum);
            }
        }

        //////
        // Update the local results database
        //
        public void UpdateLocalResults()
        {
            string[] paths = mFileManager.GetLocalResultPaths();

            // Clears before the null check, so a null path list leaves the results cache empty,
            // unlike UpdateLocalProtocols.
            mResults.Clear();
            if (paths == null) return;
            foreach (string path in paths)
            {
                Database.DBResultFile rfile = CreateResultDatabaseItem(path);
                // Uses direct assignment, so with duplicate checksums the last file wins, whereas
                // AddResult keeps the first.
                if (rfile != null) mResults[rfile.Checksum] = rfile;
            }
        }

        public bool isResultPresent(string uuid)
        {
            return GetResult(uuid) != null;
        }

        //////
        // Returns the result for a given UUID
        //
        public Database.DBResultFile GetResult(string uuid)
        {
            Database.DBResultFile rfile = null;
            try
            {
                if (mResults.Any(p => p.Value.UUID == uuid))
                {
                    rfile = mResults.First(p => p.Value.UUID == uuid).Value;
                }
            }
            catch (Exception)
            {
                // Ignore - just return null
            }
            return rfile;
        }

        //////
        // Copy list of known results and return it
        //
        public List<Database.DBResultFile> GetResultList()
        {
            // Returns detached copies, the same way GetProtocolList does.
            List<Database.DBResultFile> rlist = new List<Database.DBResultFile>();
            foreach (var item in mResults)
            {
                rlist.Add(new Database.DBResultFile(item.Value));
            }
            return rlist;
        }

        /// <summary>
        /// Serialized shape of the database file; its only field is the device list.
        /// </summary>
        [Serializable]
        public class Database
        {
            public List<DBDevice> mDevices = new List<DBDevice>();

            [Serializable]
            public class DBFilter
            {
                public DBFilter() { }
                public DBFilter(int id, string name)
                {
                    Id = id;
                    Name = name;
                }

                public int Id { get; set; }
                public string Name { get; set; }
            };

            [Serializable]
            public class DBDevice
            {
                public DBDevice()
                {
                    SN = "";
                    Name = "";
                    IP = "";
                }

                public DBDevice(DBDevice obj)
                {
                    SN = obj.SN;
                    Name = obj.Name;
                    IP = obj.IP;
                }

                /// <summary>
                /// Snapshot of a live device; Filters is always a non-null list here, and empty
                /// when the device reports none.
                /// </summary>
                public DBDevice(IHwDevice dev)
                {
                    SN = dev.SerialNumber;
                    Name = dev.Name;
                    IP = dev.IPAddress;
                    Filters = new List<DBFilter>();
                    if (dev.Filters == null) return;
                    foreach(FilterInfo fi in dev.Filters)
                    {
                        DBFilter filt = new DBFilter(fi.Id, fi.Name);
                        Filters.Add(filt);
                    }
                }

                public string SN { get; set; }
                public string Name { get; set; }
                public string IP { get; set; }
                public List<DBFilter> Filters { get; set; }
            };

            [Serializable]
            public class DBFile
            {
                public DBFile()
                {
                    UUID = "";
                    Filepath = "";
                    Checksum = "";
                    // An entry built with this constructor gets the current time as its
                    // last-modified value.
                    LastModified = DateTime.Now;
                }

                public DBFile(DBFile obj)
                {
                    UUID = obj.UUID;
                    Filepath = obj.Filepath;
                    Checksum = obj.Checksum;
                    LastModified = obj.LastModified;
                }

                public DBFile(string uuid, string filepath, string checksum, DateTime lastModified)
                {
                    UUID = uuid;
                    Filepath = filepath;
                    Checksum = checksum;
                    LastModified = lastModified;
                }

                // UUID stored in the file
                public string UUID { get; set; }

                // Filepath on the local machine
                public string Filepath { get; set; }

                // Checksum of the file
                public string Checksum { get; set; }

                // Last write time
                public DateTime LastModified { get; set; }
            }

            [Serializable]
            public class DBResultFile : DBFile
            {
                public DBResultFile()
                {
                }

                public DBResultFile(DBResultFile obj) : base(obj)
                {
                    Started = obj.Started;
                    DeviceSerialNumber = obj.DeviceSerialNumber;
                    ProtocolName = obj.ProtocolName;
                    ProtocolUUID = obj.ProtocolUUID;
                }

                public DBResultFile(string uuid, string filepath, string checksum, DateTime lastModified,
                    DateTime started, string devSerial, string pName, string pUUID) : base(uuid, filepath, checksum, lastModified)
                {
                    Started = started;
                    DeviceSerialNumber = devSerial;
                    ProtocolName = pName;
                    ProtocolUUID = pUUID;
                }

                // Time of run
                public DateTime Started { get; set; }

                // device serial number
                public string DeviceSerialNumber { get; set; }

                // protocol name
                public string ProtocolName { get; set; }

                // protocol uuid
                public string ProtocolUUID { get; set; }
            }

            [Serializable]
            public class DBProtocolFile : DBFile
            {
                public DBProtocolFile()
                {
                }

                public DBProtocolFile(DBProtocolFile obj) : base(obj)
                {
                    ProtocolName = obj.ProtocolName;
                }

                public DBProtocolFile(string uuid, string filepath, string checksum, DateTime lastModified,
                    string protocolName) : base(uuid, filepath, checksum, lastModified)
                {
                    ProtocolName = protocolName;
                }

                // Name as stored in the protocol
                public string ProtocolName { get; set; }
            }
        };
    }
}
