/*
 * Maps device data to files under a per-user folder and keeps those files in step with the
 * database held by the factory's database manager. Every device folder path is rebuilt from the
 * base folder and CurrentDeviceName on each read, so CreateDirectories or SelectDevice redirects
 * all later opens, saves and listings to that device. Saves clean the name, find a free path and
 * write the file before registering it in the database. Deletes and archives look the entry up
 * first and drop it only after the file operation succeeds. The database and settings are XML
 * files in a settings folder shared by all devices. Most operations report failure by returning
 * null or false rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Linq;

namespace DeviceLib
{
    public class FileManager : Manager
    {
        private string mBaseFolder;
        /// <summary>
        /// Both defaults sit under the user's Personal folder, so the settings folder is a child of
        /// the default base folder.
        /// </summary>
        private readonly string mDefaultBaseFolder = Environment.GetFolderPath(
            Environment.SpecialFolder.Personal) + "\\Peltalia";
        private readonly string mUserSettingsFolder = Environment.GetFolderPath(
            Environment.SpecialFolder.Personal) + "\\Peltalia\\settings";

        /// <summary>
        /// Every folder property reads this name, so "demo" is where files go until
        /// CreateDirectories or SelectDevice changes it.
        /// </summary>
        public string CurrentDeviceName = "demo";

        public FileManager()
        {
            BaseFolder = mDefaultBaseFolder;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Directory.CreateDirectory does nothing when the folder already exists, so calling
            // Initialize again leaves existing files untouched.
            Directory.CreateDirectory(BaseFolder);
            Directory.CreateDirectory(mUserSettingsFolder);
            // Creates the subfolders for the device selected at this point, which is "demo" unless
            // SelectDevice was called earlier.
            CreateDirectories(CurrentDeviceName);
            IsInitialized = true;
        }

        /// <summary>
        /// Switches the current device and then creates its six subfolders. With base
        /// "C:\Docs\Peltalia" and device "X1", the protocol folder is
        /// "C:\Docs\Peltalia\X1\protocols".
        /// </summary>
        public void CreateDirectories(string DeviceName)
        {
            CurrentDeviceName = DeviceName;
            Directory.CreateDirectory(ProtocolFolder);
            Directory.CreateDirectory(ResultFolder);
            Directory.CreateDirectory(ExportFolder);
            Directory.CreateDirectory(ArchiveFolder);
            Directory.CreateDirectory(LogFolder);
            Directory.CreateDirectory(BinaryFolder);
        }

        /// <summary>
        /// Unlike CreateDirectories, this only switches the name, so the device's folders must
        /// already exist before files are written there.
        /// </summary>
        public void SelectDevice(string DeviceName)
        {
            CurrentDeviceName = DeviceName;
        }

        public string BaseFolder
        {
            get { return mBaseFolder; }
            private set { mBaseFolder = value; }
        }

        public string ProtocolFolder
        {
            get { return BaseFolder + "\\" + CurrentDeviceName + "\\protocols"; }
        }

        public string ResultFolder
        {
            get { return BaseFolder + "\\" + CurrentDeviceName + "\\results"; }
        }

        public string ExportFolder
        {
            get { return BaseFolder + "\\" + CurrentDeviceName + "\\export"; }
        }

        public string ArchiveFolder
        {
            // The archive lies inside the results folder, so GetLocalResultPaths, which lists only
            // the top level, leaves archived files out.
            get { return BaseFolder + "\\" + CurrentDeviceName + "\\results\\archive"; }
        }

        public string LogFolder
        {
            get { return BaseFolder + "\\" + CurrentDeviceName + "\\log"; }
        }

        public string BinaryFolder
        {
            get { return BaseFolder + "\\" + CurrentDeviceName + "\\bin"; }
        }

        public static string ProtocolFileExtension { get { return ".bsp"; } }
        public static string ResultFileExtension { get { return ".bsr"; } }
        public static string ExportFileExtension { get { return ".csv"; } }
        public static string FirmwareUpgradeFileExtension { get { return ".tar"; } }

        public string GetProtocolFilePath(string name)
        {
            return Path.Combine(ProtocolFolder, name + ProtocolFileExtension);
        }

        public string GetResultFilePath(string name)
        {
            return Path.Combine(ResultFolder, name + ResultFileExtension);
        }

        public string GetExportFilePath(string name)
        {
            return Path.Combine(ExportFolder, name + ExportFileExtension);
        }

        public string GetArchiveFilePath(string name)
        {
            return Path.Combine(ArchiveFolder, name + ResultFileExtension);
        }

        /// <summary>
        /// Binary files are named with the result extension, ".bsr", not an extension of their own.
        /// </summary>
        public string GetBinaryFilePath(string name)
        {
            return Path.Combine(BinaryFolder, name + ResultFileExtension);
        }

        // ##################################################################################
        // private functions goes here

        private enum FileType
        {
            ProtocolFile = 0, ResultFile = 1, ArchiveFile = 2
        }

        /// <summary>
        /// Each character that Path.GetInvalidFileNameChars reports is replaced by '_'. The loop
        /// restarts the search one past the last hit, and indices in name and sb match because both
        /// have the same length. On Windows "a/b:c" becomes "bsc_a_b_c". The cut to 100 characters
        /// counts the "bsc_" prefix.
        /// </summary>
        private string ModifyFilename(string name)
        {
            int i = -1;
            StringBuilder sb = new StringBuilder(name);
            do
            {
                i = name.IndexOfAny(Path.GetInvalidFileNameChars(), ++i);
                if (i >= 0) sb[i] = '_';

            } while (i >= 0);
            name = "bsc_" + sb.ToString();
            if (name.Length > 100) name = name.Substring(0, 100);
            return name;
        }

        /// <summary>
        /// Avoid overwriting existing files
        /// </summary>
        private string GetAvailablePathName(string pathProposal)
        {
            // Tries the proposed name first, then "name (1)", "name (2)" and so on. If
            // "C:\p\run.bsr" and "C:\p\run (1).bsr" exist, the result is "C:\p\run (2).bsr". The
            // check and the later write are separate steps, so nothing reserves the chosen path in
            // between.
            string path = null;
            string extension = Path.GetExtension(pathProposal);
            string filename = Path.GetFileNameWithoutExtension(pathProposal);
            string directory = Path.GetDirectoryName(pathProposal);

            string fname = filename;
            int i = 1;
            do 
            {
                path = directory + "\\" + fname + extension;
                fname = string.Format("{0} ({1})", filename, i++);

            } while (File.Exists(path));

            return path;
        }

        private string GetDatabaseFilePath()
        {
            return mUserSettingsFolder + "\\mydatabase.bdb";
        }

        private string GetSettingsFilePath()
        {
            return mUserSettingsFolder + "\\settings.bss";
        }

        /// <summary>
        /// creates a SHA256 checksum computed from the file located at filepath. 
        /// </summary>
        private static string GetSHA256Checksum(string filepath)
        {
            using (FileStream fs = File.OpenRead(filepath))
            {
                SHA256Managed sha256 = new SHA256Managed();
                // The hash is 32 bytes, which becomes 64 uppercase hex characters once
                // BitConverter's dashes are removed.
                return BitConverter.ToString(sha256.ComputeHash(fs)).Replace("-", string.Empty);
            }
        }

        /// <summary>
        /// creates a truncated SHA256 checksum computed from the file located at filepath. 
        /// </summary>
        public static string GetMyChecksum(string filepath)
        {
            // Keeps the first 56 of the 64 hex characters, which covers the first 28 bytes of the
            // hash.
            return FileManager.GetSHA256Checksum(filepath).Substring(0, 56);
        }

        // ###########################
        // protocol file

        public Protocol OpenProtocolFile(string pathName)
        {
            // Returns null when the file is missing or when reading or parsing throws, so callers
            // cannot tell the two cases apart.
            Protocol p = null;
            if (File.Exists(pathName))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(pathName))
                    {
                        p = new Protocol(sr.ReadToEnd(), pathName);
                    }
                }
                catch (Exception) { }
            }
            return p;
        }

        public string SaveProtocolFile(Protocol p)
        {
            // The UUID decides the save mode. A protocol already in the database is rewritten at
            // its stored path, and any other protocol gets a new unique name in the current
            // device's protocol folder.
            DatabaseManager.Database.DBProtocolFile dbp = Factory.GetInstance().GetDatabaseManager().GetProtocol(p.UUID);
            bool previouslyExported = (dbp != null);

            if (previouslyExported)
            {
                // overwrite existing file
                p.FilePath = dbp.Filepath;
            }
            else
            {
                string pathproposal = ProtocolFolder + "\\" + ModifyFilename(p.Name) + ProtocolFileExtension;
                p.FilePath = GetAvailablePathName(pathproposal);
            }
            // Write errors are not caught here and propagate before the database is touched, so a
            // failed write never adds or updates an entry.
            using (StreamWriter sw = new StreamWriter(p.FilePath))
            {
                sw.Write(p.GetJsonExport());
            }
            if (previouslyExported)
            {
                Factory.GetInstance().GetDatabaseManager().UpdateProtocol(dbp);
            }
            else
            {
                Factory.GetInstance().GetDatabaseManager().AddProtocol(p.FilePath);
            }
            // Returns the bare file name without its extension, whereas SaveResultFile returns the
            // name with ".bsr".
            return Path.GetFileNameWithoutExtension(p.FilePath);
        }// SaveProtocolFile



        public bool DeleteProtocolFile(string uuid)
        {
            bool deleted = false;
            DatabaseManager.Database.DBProtocolFile dbp = Factory.GetInstance().GetDatabaseManager().GetProtocol(uuid);
            // An unknown UUID returns false. A known UUID whose file is already gone also returns
            // false and leaves its database entry in place.
            if (dbp == null)
                return deleted;

            string path = dbp.Filepath;
            if (File.Exists(path))
            {
                // The protocol is read before deletion because the database entry is removed by
                // the UUID stored in the file. A file that cannot be parsed is removed under the
                // UUID it was found by.
                Protocol p = OpenProtocolFile(path);
                try
                {
                    File.Delete(path);
                    Factory.GetInstance().GetDatabaseManager().RemoveProtocol(p?.UUID ?? uuid);
                    deleted = true;
                }
                catch (Exception) { }
            }
            return deleted;
        }

        public string CopyProtocolFile(string pathName)
        {
            string newPath = null;
            // A file that cannot be opened or parsed yields null, and save errors are also turned
            // into null.
            Protocol p = OpenProtocolFile(pathName);
            if (p != null)
            {
                Protocol p2 = new Protocol(p, true);
                // SaveProtocolFile replaces this path with either the database's stored path or a
                // new name built from the protocol's name, so this value does not decide where the
                // copy lands.
                p2.FilePath = GetAvailablePathName(pathName);
                try
                {
                    newPath = SaveProtocolFile(p2);
                }
                catch (Exception) { }
            }
            return newPath;
        }

        /// <summary>
        /// Built entirely from database entries, so files on disk without an entry are not listed.
        /// Each entry is marked Local.
        /// </summary>
        public List<ProtocolFileInfo> GetLocalProtocolFiles()
        {
            List<ProtocolFileInfo> list = new List<ProtocolFileInfo>();
            List<DatabaseManager.Database.DBProtocolFile> protocols = Factory.GetInstance().GetDatabaseManager().GetProtocolList();

            foreach (DatabaseManager.Database.DBProtocolFile pdb in protocols)
            {
                ProtocolFileInfo info = new ProtocolFileInfo(pdb.UUID, pdb.ProtocolName, pdb.Checksum, pdb.LastModified);
                info.Local = true;
                list.Add(info);
            }
            return list;
        }

        public string[] GetLocalProtocolPaths()
        {
            try
            {
                // Returns null on any exception, for example when the device's protocol folder
                // does not exist.
                return Directory.GetFiles(ProtocolFolder, "*" + ProtocolFileExtension);
            }
            catch
            {
                return null;
            }
        }

        // ###########################
        // result file

        public Result OpenResultFile(string pathName)
        {
            Result r = null;
            if (File.Exists(pathName))
            {
                try
                {
                    r = new Result(File.ReadAllBytes(pathName));
                }
                catch (Exception) { }
            }
            return r;
        }

        /// <summary>
        /// Saves result file to result folder, registers the file in database and returns its filename.
        /// Returns null, on failed operation.
        /// </summary>
        public string SaveResultFile(Result r)
        {
            // The name goes through ModifyFilename and GetAvailablePathName, so an existing result
            // is never overwritten. A result named "Run 1" is first tried as "bsc_Run 1.bsr".
            string pathProposal = ResultFolder + "\\" + ModifyFilename(r.Name) + ResultFileExtension;
            string path = GetAvailablePathName(pathProposal);
            byte[] raw = r.GetRawContent();

            try // write result binary file to storage
            {
                File.WriteAllBytes(path, raw);
                // When AddResult throws, null is returned even though the file has already been
                // written.
                Factory.GetInstance().GetDatabaseManager().AddResult(path);
            }
            catch (Exception) { return null; }
            return Path.GetFileName(path);
        }

        /// <summary>
        /// Moves result file to archive folder.
        /// </summary>
        /// <param name="id"></param>
        /// <returns>Returns archive file name. Returns null, if failed operation.</returns>
        public string ArchiveResultFile(string id)
        {
            string archivedFilename = null;
            DatabaseManager.Database.DBResultFile r = Factory.GetInstance().GetDatabaseManager().GetResult(id);
            if (r != null)
            {
                string path = r.Filepath;
                // "archive" goes into the results folder the file lies in, whatever "results" the
                // base folder or the file name holds.
                int folder = path.LastIndexOf("results", path.LastIndexOfAny(new[] { '\\', '/' })) + 7;
                string archivePath = path.Substring(0, folder) + "\\archive" + path.Substring(folder);
                string availablePath = GetAvailablePathName(archivePath);
                try
                {
                    File.Move(path, availablePath);
                    archivedFilename = Path.GetFileName(availablePath);
                    // The entry is removed only after the move succeeds. A failed move keeps the
                    // entry and returns null.
                    Factory.GetInstance().GetDatabaseManager().RemoveResult(id);
                }
                catch (Exception) { }
            }
            return archivedFilename;
        }

        public List<ResultFileInfo> GetLocalResultFiles()
        {
            List<ResultFileInfo> list = new List<ResultFileInfo>();
            List<DatabaseManager.Database.DBResultFile> resultFiles = Factory.GetInstance().GetDatabaseManager().GetResultList();

            foreach (DatabaseManager.Database.DBResultFile pdb in resultFiles)
            {
                ResultFileInfo info = new ResultFileInfo(pdb.UUID, pdb.Checksum,
                        pdb.Started, pdb.DeviceSerialNumber, pdb.ProtocolUUID, pdb.ProtocolName, pdb.Checksum);
                info.Local = true;
                list.Add(info);
            }
            return list;
        }

        public string[] GetLocalResultPaths()
        {
            // A missing folder gives null, but other directory errors are not caught and propagate
            // to the caller.
            if (!Directory.Exists(ResultFolder)) 
            {
                return null;
            }
            return Directory.GetFiles(ResultFolder, "*" + ResultFileExtension);
        }

        // ########################
        // database

        public DatabaseManager.Database ReadDatabaseFromFile()
        {
            // FileMode.Open requires the file to exist, so a first run without a database file, or
            // an XML parse error, returns null.
            DatabaseManager.Database db = null;
            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(DatabaseManager.Database));
                using (FileStream fs = new FileStream(GetDatabaseFilePath(), FileMode.Open))
                {
                    db = (DatabaseManager.Database)ser.Deserialize(fs);
                }
            }
            catch (Exception) { }
            return db;
        }

        public bool WriteDatabaseToFile(DatabaseManager.Database db)
        {
            bool writeComplete = false;
            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(DatabaseManager.Database));
                // StreamWriter creates the file or truncates an existing one, so each write
                // replaces the whole database file.
                using (StreamWriter sw = new StreamWriter(GetDatabaseFilePath()))
                {
                    ser.Serialize(sw, db);
                }
                writeComplete = true;
            }
            catch (Exception) { }
            return writeComplete;
        }

        // ########################
        // settings

        public SettingsManager.Settings ReadSettingsFromFile()
        {
            // Reads the same way as ReadDatabaseFromFile: null when the file is missing or cannot
            // be deserialized.
            SettingsManager.Settings settings = null;
            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(SettingsManager.Settings));
                using (FileStream fs = new FileStream(GetSettingsFilePath(), FileMode.Open))
                {
                    settings = (SettingsManager.Settings)ser.Deserialize(fs);
                }
            }
            catch (Exception) { }
            return settings;
        }

        /// <summary>
        /// Returns false instead of throwing on any serialization or I/O error.
        /// </summary>
        public bool WriteSettingsToFile(SettingsManager.Settings settings)
        {
            bool writeComplete = false;
            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(SettingsManager.Settings));
                using (StreamWriter sw = new StreamWriter(GetSettingsFilePath()))
                {
                    ser.Serialize(sw, settings);
                }
                writeComplete = true;
            }
            catch (Exception) { }
            return writeComplete;
        }
    }
}
