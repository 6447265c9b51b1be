/*
 * Parses a binary result file held in memory into typed blocks and exposes their content as header
 * metadata, per-sensor time series, per-filter well measurements, log, error and warning messages
 * and filter settings. The constructor walks the buffer block by block: it reads each block's
 * common header through Block, creates the matching subclass and routes it to a per-type field or
 * list. Debug, configuration and wellmap blocks are kept only when DebugMode is on at that moment.
 * After the walk, the constructor makes sure a filter block exists, groups sensor readings into
 * per-sensor DataPoint lists and builds a WellDataManager table indexed by filter and well. The
 * block objects share the one raw byte array and decode their fields from fixed offsets on demand;
 * the public getters return values derived from that single parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.IO;
using static DeviceLib.ResultFileParser;
using Newtonsoft.Json;
using System.Configuration;


namespace DeviceLib
{
    /// <summary>
    /// Parser for the binary result fiile.
    /// </summary>
    public class ResultFileParser
    {
        /// <summary>
        /// The whole file buffer. Every Block created in the constructor keeps a reference to this
        /// same array plus its own start offset and decodes fields from it on demand, so the array
        /// contents are read again whenever a block property is accessed.
        /// </summary>
        private byte[] mRawData;

        /// <summary>
        /// Every block that was instantiated, in file order. Unknown types are not added, and
        /// neither are debug-only blocks skipped while DebugMode is off.
        /// </summary>
        private List<Block> mBlocks = new List<Block>();
        /// <summary>
        /// Set only from a header block, and a later header block replaces an earlier one. If the
        /// file holds none, this stays null and every header-backed property below throws
        /// NullReferenceException.
        /// </summary>
        private HeaderBlock mHeaderBlock;
        private EndBlock mEndBlock;
        /// <summary>
        /// Absorbance blocks in file order; LastDataStoringTime takes the last entry as the newest
        /// measurement time.
        /// </summary>
        private List<MeasurementBlock> mMeasurementBlocks = new List<MeasurementBlock>();
        /// <summary>
        /// Sensor reading blocks in file order, flattened into the per-sensor lists by
        /// CreateSensorDataLists.
        /// </summary>
        private List<SensorReadingBlock> mSRBlocks = new List<SensorReadingBlock>();
        private List<TextLogBlock> mTextBlocks = new List<TextLogBlock>();
        private List<ErrorBlock> mErrorBlocks = new List<ErrorBlock>();
        private List<DebugBlock> mDebugBlocks = new List<DebugBlock>();
        /// <summary>
        /// Filled only when DebugMode is true during parsing; otherwise null, and
        /// GetConfigurationData returns an empty string.
        /// </summary>
        private ConfigurationBlock mConfigurationBlock;
        private List<WarningBlock> mWarningBlocks = new List<WarningBlock>();
        /// <summary>
        /// Filled only when DebugMode is true during parsing; otherwise null, and GetWellmapData
        /// returns an empty string.
        /// </summary>
        private WellmapBlock mWellmapBlock;
        /// <summary>
        /// Never null once the constructor finishes: a parsed filter block is used if the file has
        /// one, otherwise AddMissingFilterBlock installs one built from the active device.
        /// </summary>
        private FilterBlock mFilterBlock;

        /// <summary>
        /// One list per sensor, filled by CreateSensorDataLists. The temperature lists hold values
        /// passed through Protocol.CentK2Value, while the two humidity lists hold the raw reading
        /// as a double. Each DataPoint carries the time of the sensor block it came from.
        /// </summary>
        private List<DataPoint> mTemperature_Plate = new List<DataPoint>();
        private List<DataPoint> mTemperature_Lid = new List<DataPoint>();
        private List<DataPoint> mTemperature_Peltier_1 = new List<DataPoint>();
        private List<DataPoint> mTemperature_Peltier_2 = new List<DataPoint>();
        private List<DataPoint> mTemperature_Heatsink_1 = new List<DataPoint>();
        private List<DataPoint> mTemperature_Heatsink_2 = new List<DataPoint>();
        private List<DataPoint> mTemperature_Chamber = new List<DataPoint>();
        private List<DataPoint> mTemperature_Ambient = new List<DataPoint>();
        private List<DataPoint> mChamberHumidity = new List<DataPoint>();
        private List<DataPoint> mAmbientHumidity = new List<DataPoint>();

        /// <summary>
        /// Eight managers, one per filter id 1 to 8, stored at index id - 1 by
        /// CreateMeasurementDataTable.
        /// </summary>
        private WellDataManager[] mDataTable;

        // type (1) + time (4) + length (4) + checksum (4)
        private const uint MinBlockLength = 13;

        /// <summary>
        /// Immutable pair of an offset from the protocol start and a value; used for both sensor
        /// series and absorbance series.
        /// </summary>
        public class DataPoint
        {
            public DataPoint(TimeSpan time, double value)
            {
                this.Time = time;
                this.Value = value;
            }

            public TimeSpan Time { get; private set; }
            public double Value { get; private set; }
        }

        /// <summary>
        /// Collects absorbance series for one filter, keyed by well number. A well must be
        /// registered with AddWell before AddData can append to it.
        /// </summary>
        public class WellDataManager
        {
            public WellDataManager(int filterId)
            {
                FilterId = filterId;
            }

            public int FilterId { get; private set; }

            private Dictionary<int, List<DataPoint>> mWellData = new Dictionary<int, List<DataPoint>>();

            /// <summary>
            /// Registering is idempotent: a well that is already registered keeps its existing
            /// list, so calling this before each AddData does not discard earlier points.
            /// </summary>
            public void AddWell(int well)
            {
                if (!(mWellData.ContainsKey(well)))
                {
                    mWellData[well] = new List<DataPoint>();
                }
            }

            /// <summary>
            /// Returns the stored list itself, not a copy. An unregistered well makes the
            /// dictionary lookup throw KeyNotFoundException, and the empty catch turns that into a
            /// null result.
            /// </summary>
            public List<DataPoint> GetWellData(uint well)
            {
                List<DataPoint> result = null;

                try
                {
                    result = mWellData[(int)well];
                }
                catch (Exception)
                {
                }

                return result;
            }

            /// <summary>
            /// Throws KeyNotFoundException if the well was not first registered with AddWell.
            /// </summary>
            public void AddData(int well, DataPoint dp)
            {
                mWellData[well].Add(dp);
            }
        }

        /// <summary>
        /// Walks the buffer as a chain of length-prefixed blocks. Each step reads the common header
        /// at index, checks the declared length, builds the typed block and advances index by that
        /// length. Parsing stops silently at the first truncated or malformed block and keeps
        /// everything read before it.
        /// </summary>
        public ResultFileParser(byte[] rawdata)
        {
            mRawData = rawdata;

            uint index = 0;
            while (index < mRawData.Length)
            {
                Block nb = null;

                // Fewer bytes remain than a minimal block needs, so the type and length fields
                // cannot all be read. Example: a 100-byte buffer at index 90 leaves 10 bytes,
                // which is below 13, so the loop ends.
                if ((uint)mRawData.Length - index < MinBlockLength)
                {
                    break;
                }

                // A plain Block is created first only to read Type and Length from the common
                // header; the matching subclass is chosen afterwards.
                Block b = new Block(mRawData, index);

                uint blockLength = b.Length;
                // A length below 13 would make DataLength underflow, and a length of 0 would never
                // advance index. A length past the buffer end would read out of range. Example: at
                // index 50 in a 200-byte buffer, the largest accepted length is 150.
                if (blockLength < MinBlockLength || blockLength > (uint)mRawData.Length - index)
                {
                    break;
                }

                // Header, end, configuration, wellmap and filter blocks overwrite their single
                // field, so a later duplicate replaces an earlier one; the other types append to
                // their lists.
                switch (b.Type)
                {
                    case Block.BlockType.HeaderBlock:
                        nb = new HeaderBlock(mRawData, index);
                        mHeaderBlock = (HeaderBlock)nb;
                        break;
                    case Block.BlockType.MeasurementBlock:
                        nb = new MeasurementBlock(mRawData, index);
                        mMeasurementBlocks.Add((MeasurementBlock)nb);
                        break;
                    case Block.BlockType.SensorReadingsBlock:
                        nb = new SensorReadingBlock(mRawData, index);
                        mSRBlocks.Add((SensorReadingBlock)nb);
                        break;
                    case Block.BlockType.TextLogBlock:
                        nb = new TextLogBlock(mRawData, index);
                        mTextBlocks.Add((TextLogBlock)nb);
                        break;
                    case Block.BlockType.ErrorBlock:
                        nb = new ErrorBlock(mRawData, index);
                        mErrorBlocks.Add((ErrorBlock)nb);
                        break;
                    case Block.BlockType.EndBlock:
                        nb = new EndBlock(mRawData, index);
                        mEndBlock = (EndBlock)nb;
                        break;
                    case Block.BlockType.DebugBlock:
                        // DebugMode is read again for each block. Debug, configuration and wellmap
                        // blocks that are not kept are still stepped over using their length.
                        if (DebugMode)
                        {
                            nb = new DebugBlock(mRawData, index);
                            mDebugBlocks.Add((DebugBlock)nb);
                        }
                        break;
                    case Block.BlockType.ConfigurationBlock:
                        if (DebugMode)
                        {
                            nb = new ConfigurationBlock(mRawData, index);
                            mConfigurationBlock = (ConfigurationBlock)nb;
                        }
                        break;
                    case Block.BlockType.WarningBlock:
                        nb = new WarningBlock(mRawData, index);
                        mWarningBlocks.Add((WarningBlock)nb);
                        break;
                    case Block.BlockType.WellmapBlock:
                        if (DebugMode)
                        {
                            nb = new WellmapBlock(mRawData, index);
                            mWellmapBlock = (WellmapBlock)nb;
                        }
                        break;
                    case Block.BlockType.FilterBlock:
                        nb = new FilterBlock(mRawData, index);
                        mFilterBlock = (FilterBlock)nb;
                        break;
                    // An unlisted type value leaves nb null, so the block is neither stored nor
                    // listed, but its length still advances index.
                    default:
                        break;
                }
                if (nb != null)
                {
                    mBlocks.Add(nb);
                }

                // The length was already checked to be at least 13 and within the buffer, so index
                // strictly increases and never passes the array end.
                index += blockLength;
            }

            // These three steps read the collections the loop filled, so they must run after it;
            // none of them reads another's output.
            AddMissingFilterBlock(); // For older results.
            CreateSensorDataLists();
            CreateMeasurementDataTable();
        }

        /// <summary>
        /// Returns the same array that was passed to the constructor, not a copy.
        /// </summary>
        public byte[] GetRawContent()
        {
            return mRawData;
        }

        /// <summary>
        /// Looked up in the settings manager on every access, so two parsers can see different
        /// values.
        /// </summary>
        public static bool DebugMode
        {
            get { return Factory.GetInstance().GetSettingsManager().DebugMode; }
        }

        /// <summary>
        /// The header block parses its protocol JSON on first access and caches the result.
        /// </summary>
        public Protocol UsedProtocol
        {
            get { return mHeaderBlock.UsedProtocol; }
        }

        public string Name 
        { 
            get { return mHeaderBlock.UsedProtocol.Name; }
        }

        public DateTime ProtocolStartTime
        {
            get { return mHeaderBlock.ProtocolStartTime; }
        }

        /// <summary>
        /// Absolute time of the newest stored data. It is the protocol start plus the newest
        /// absorbance block time. Without absorbance data it uses the newest chamber temperature
        /// time, and with neither it adds 60 seconds. Example: a last measurement block at 1800 s
        /// gives the start plus 30 minutes.
        /// </summary>
        public DateTime LastDataStoringTime
        {
            get
            {
                TimeSpan timestamp = TimeSpan.FromSeconds(60.0);
                if (mMeasurementBlocks.Count > 0)
                    timestamp = mMeasurementBlocks[mMeasurementBlocks.Count - 1].Time;
                else if (mTemperature_Chamber.Count > 0)
                    timestamp = mTemperature_Chamber[mTemperature_Chamber.Count - 1].Time;

                return ProtocolStartTime + timestamp;
            }
        }

        public string DeviceSerialNumber
        {
            get { return mHeaderBlock.DeviceSerialNumber; }
        }

        public Guid UUID
        {
            get { return mHeaderBlock.ResultGUID; }
        }

        public string CassetteSerialNumber
        {
            get { return mHeaderBlock.CassetteSerialNumber; }
        }

        public string DevSoftwareVersion
        {
            get { return mHeaderBlock.SoftwareVersion; }
        }

        /// <summary>
        /// Result files without a filter block get a FilterBlock built from the active device's
        /// filters, so GetFilterConfiguration has a block to read.
        /// </summary>
        private void AddMissingFilterBlock()
        {
            if (mFilterBlock == null)
            {
                mFilterBlock = new FilterBlock();
            }
        }

        /// <summary>
        /// Flattens all sensor blocks into per-sensor series. Each reading gets the time of its
        /// block, so the readings of one block share a timestamp.
        /// </summary>
        private void CreateSensorDataLists()
        {
            foreach (SensorReadingBlock srb in mSRBlocks)
            {
                foreach (SensorReadingBlock.SensorReading sr in srb.SensorReadings)
                {
                    // The raw 16-bit id is cast to the enum; ids with no case here are dropped.
                    switch ((Protocol.SensorId)sr.SensorID)
                    {
                        case Protocol.SensorId.Plate:
                            mTemperature_Plate.Add(new DataPoint(srb.Time, Protocol.CentK2Value(sr.Value)));
                            break;
                        case Protocol.SensorId.Lid:
                            mTemperature_Lid.Add(new DataPoint(srb.Time, Protocol.CentK2Value(sr.Value)));
                            break;
                        case Protocol.SensorId.Peltier_1:
                            mTemperature_Peltier_1.Add(new DataPoint(srb.Time, Protocol.CentK2Value(sr.Value)));
                            break;
                        case Protocol.SensorId.Peltier_2:
                            mTemperature_Peltier_2.Add(new DataPoint(srb.Time, Protocol.CentK2Value(sr.Value)));
                            break;
                        case Protocol.SensorId.Heatsink_1:
                            mTemperature_Heatsink_1.Add(new DataPoint(srb.Time, Protocol.CentK2Value(sr.Value)));
                            break;
                        case Protocol.SensorId.Heatsink_2:
                            mTemperature_Heatsink_2.Add(new DataPoint(srb.Time, Protocol.CentK2Value(sr.Value)));
                            break;
                        case Protocol.SensorId.Chamber:
                            mTemperature_Chamber.Add(new DataPoint(srb.Time, Protocol.CentK2Value(sr.Value)));
                            break;
                        case Protocol.SensorId.Ambient:
                            mTemperature_Ambient.Add(new DataPoint(srb.Time, Protocol.CentK2Value(sr.Value)));
                            break;
                        case Protocol.SensorId.ChamberHumidity:
                            // Humidity readings are stored without conversion.
                            mChamberHumidity.Add(new DataPoint(srb.Time, sr.Value));
                            break;
                        case Protocol.SensorId.AmbientHumidity:
                            mAmbientHumidity.Add(new DataPoint(srb.Time, sr.Value));
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the parser's own list for the sensor, so changes a caller makes show up in later
        /// calls. An id without a case yields a new empty list.
        /// </summary>
        public List<DataPoint> GetSensorValues(Protocol.SensorId sensor)
        {
            List<DataPoint> result = new List<DataPoint>();
            switch (sensor)
            {
                case Protocol.SensorId.Plate:
                    result = mTemperature_Plate;
                    break;
                case Protocol.SensorId.Lid:
                    result = mTemperature_Lid;
                    break;
                case Protocol.SensorId.Peltier_1:
                    result = mTemperature_Peltier_1;
                    break;
                case Protocol.SensorId.Peltier_2:
                    result = mTemperature_Peltier_2;
                    break;
                case Protocol.SensorId.Heatsink_1:
                    result = mTemperature_Heatsink_1;
                    break;
                case Protocol.SensorId.Heatsink_2:
                    result = mTemperature_Heatsink_2;
                    break;
                case Protocol.SensorId.Chamber:
                    result = mTemperature_Chamber;
                    break;
                case Protocol.SensorId.Ambient:
                    result = mTemperature_Ambient;
                    break;
                case Protocol.SensorId.ChamberHumidity:
                    result = mChamberHumidity;
                    break;
                case Protocol.SensorId.AmbientHumidity:
                    result = mAmbientHumidity;
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Builds eight filter tables and distributes every absorbance item into the table for its
        /// block's filter, which gives each well a time series in file order. Items that were
        /// marked invalid arrive with Value 0, because only Value is copied into the DataPoint.
        /// </summary>
        private void CreateMeasurementDataTable()
        {
            mDataTable = new WellDataManager[8];
            for (int i = 0; i < mDataTable.Length; ++i)
            {
                mDataTable[i] = new WellDataManager(i + 1);
            }

            foreach (MeasurementBlock mb in mMeasurementBlocks)
            {
                int filterId = (int)mb.Filter;
                // Filter ids are 1-based. A block with filter 0 or above 8 has no table, so all of
                // its items are ignored.
                if (filterId < 1 || filterId > mDataTable.Length)
                {
                    continue;
                }
                WellDataManager wdm = mDataTable[filterId - 1];
                
                foreach (MeasurementBlock.MeasurementItem mi in mb.Results)
                {
                    // After a well's first item AddWell does nothing, so this pair both registers
                    // new wells and appends to known ones.
                    wdm.AddWell(mi.Well);
                    wdm.AddData(mi.Well, new DataPoint(mb.Time, mi.Value));
                }
            }
        }

        /// <summary>
        /// filter is 1-based and must be 1 to 8; any other value makes the array index go out of
        /// range and throw. An unknown well returns null rather than an empty list.
        /// </summary>
        public List<DataPoint> GetWellData(uint filter, uint well)
        {
            int filterIndex = (int)filter - 1;
            return mDataTable[filterIndex].GetWellData(well);
        }

        /// <summary>
        /// Builds a new list on each call. Messages keep file order, and each carries its block
        /// time, an offset from the protocol start.
        /// </summary>
        public List<LogEntry> GetLogMessages()
        {
            List<LogEntry> logMessages = new List<LogEntry>();

            foreach (TextLogBlock tlb in mTextBlocks)
            {
                logMessages.Add(new LogEntry(tlb.Time, tlb.Text));
            }

            return logMessages;
        }

        /// <summary>
        /// Only the text is returned; the 4-byte error code of each block is left out.
        /// </summary>
        public List<LogEntry> GetErrorMessages()
        {
            List<LogEntry> errorMessages = new List<LogEntry>();

            foreach (ErrorBlock tlb in mErrorBlocks)
            {
                errorMessages.Add(new LogEntry(tlb.Time, tlb.Text));
            }

            return errorMessages;
        }

        /// <summary>
        /// One comma-separated line per debug block. The result is empty when DebugMode was off
        /// during parsing.
        /// </summary>
        public List<string> GetDebugData()
        {
            List<string> debugData = new List<string>();

            foreach (DebugBlock db in mDebugBlocks)
            {
                debugData.Add(db.ToString());
            }

            return debugData;
        }

        /// <summary>
        /// Returns an empty string when there is no configuration block, which includes every parse
        /// done with DebugMode off.
        /// </summary>
        public string GetConfigurationData()
        {
            string result = "";

            if (mConfigurationBlock != null)
            {
                result = mConfigurationBlock.ToString();
            }

            return result;
        }

        /// <summary>
        /// As with errors, the numeric warning code is left out and only time and text are
        /// returned.
        /// </summary>
        public List<LogEntry> GetWarningMessages()
        {
            List<LogEntry> warningMessages = new List<LogEntry>();

            foreach (WarningBlock tlb in mWarningBlocks)
            {
                warningMessages.Add(new LogEntry(tlb.Time, tlb.Text));
            }

            return warningMessages;
        }

        /// <summary>
        /// Returns an empty string when there is no wellmap block, which includes every parse done
        /// with DebugMode off.
        /// </summary>
        public string GetWellmapData()
        {
            string result = "";

            if (mWellmapBlock != null)
            {
                result = mWellmapBlock.ToString();
            }

            return result;
        }

        /// <summary>
        /// The constructor always sets mFilterBlock, so this returns the block's own list; the new
        /// empty list is only a fallback.
        /// </summary>
        public List<FilterObject> GetFilterConfiguration()
        {
            List<FilterObject> result = new List<FilterObject>();

            if (mFilterBlock != null)
            {
                result = mFilterBlock.FilterConfiguration;
            }

            return result;
        }

        /// <summary>
        /// True as soon as one absorbance block was parsed, even one whose filter id was out of
        /// range and left out of the table.
        /// </summary>
        public bool ContainsAbsorbanceData
        {
            get { return mMeasurementBlocks.Count > 0; }
        }

        /// <summary>
        /// Only chamber readings count; a file with other sensor data but no chamber reading
        /// reports false.
        /// </summary>
        public bool ContainsTemperatureData
        {
            get { return mTemperature_Chamber.Count > 0; }
        }

        // **********************************************************************************

        private class Block
        {
            /// <summary>
            /// Values match the type byte at the start of every block. A byte with no listed value
            /// still casts to the enum and falls to the default case in the constructor.
            /// </summary>
            public enum BlockType
            {
                HeaderBlock = 0,        // Header block
                MeasurementBlock = 1,   // Absorbance measurement block
                SensorReadingsBlock = 2,// temperature measurement block
                TextLogBlock = 3,       // log message block
                ErrorBlock = 4,         // Error message block
                EndBlock = 5,           // End block
                DebugBlock = 6,         // Debug Block
                ConfigurationBlock = 7, // Configuration Data
                WarningBlock = 8,       // Warning Block
                WellmapBlock = 9,       // Wellmap Data
                FilterBlock = 10        // Filter Info
            };

            /// <summary>
            /// A shared reference to the whole file buffer, not a copy of this block's bytes.
            /// </summary>
            protected byte[] mData;
            private uint mBaseIndex;

            public Block(byte[] data, uint startIndex)
            {
                mData = data;
                mBaseIndex = startIndex;
            }

            /// <summary>
            /// Leaves mData null and mBaseIndex 0. Only the fallback FilterBlock uses this
            /// constructor, and the header-reading properties throw on such a block.
            /// </summary>
            public Block()
            { }

            // index within the block
            private enum BlockIndex
            {
                /// <summary>
                /// The data area starts right after the length field; the checksum occupies the
                /// block's last four bytes.
                /// </summary>
                TYPE = 0,
                TIME = 1,
                LENGTH = 5,
                DATA = 9,
            }

            /// <summary>
            /// Converts an offset inside the block into an index in the whole buffer.
            /// </summary>
            private uint Block2Table(uint blockIndex)
            {
                return mBaseIndex + blockIndex;
            }

            /// <summary>
            /// Converts an offset counted from the start of the data area. Example: for a block at
            /// 100, data offset 4 maps to 100 + 9 + 4 = 113.
            /// </summary>
            protected uint Data2Table(uint dataIndex)
            {
                return mBaseIndex + (uint)BlockIndex.DATA + dataIndex;
            }

            public BlockType Type
            {
                get
                {
                    uint index = Block2Table((uint)BlockIndex.TYPE);
                    return (BlockType)mData[index];
                }
            }

            /// <summary>
            /// Stored as an unsigned 32-bit count of seconds and read in the machine's byte order
            /// by BitConverter. It is an offset from the protocol start, not an absolute time.
            /// </summary>
            public TimeSpan Time
            {
                get
                {
                    uint index = Block2Table((uint)BlockIndex.TIME);
                    return TimeSpan.FromSeconds(BitConverter.ToUInt32(mData, (int)index));
                }
            }

            /// <summary>
            /// The total block length, including the header and the checksum; the constructor uses
            /// it to step to the next block.
            /// </summary>
            public uint Length
            {
                get
                {
                    uint index = Block2Table((uint)BlockIndex.LENGTH);
                    return BitConverter.ToUInt32(mData, (int)index);
                }
            }

            /// <summary>
            /// Length minus the 9 header bytes and the 4 checksum bytes. Example: a 25-byte block
            /// has 12 data bytes.
            /// </summary>
            public uint DataLength
            {
                get
                {
                    return Length - (uint)BlockIndex.DATA - sizeof(uint);
                }
            }

            /// <summary>
            /// Read from the last four bytes of the block, at Length - 4 from its start.
            /// </summary>
            public uint Checksum
            {
                get
                {
                    uint index = Block2Table(Length - sizeof(uint));
                    return BitConverter.ToUInt32(mData, (int)index);
                }
            }

            public bool CheckSumValid
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// A one-line summary of the common header; subclasses put it before their own details.
            /// </summary>
            public override string ToString()
            {
                return string.Format("[{0}] {1} len={2} checksum={3:X} ({4})", Time, Type, Length, Checksum, CheckSumValid);
            }
        }

        private class HeaderBlock : Block
        {
            public HeaderBlock(byte[] data, uint startIndex) : base(data, startIndex) { }

            private enum DataIndex
            {
                /// <summary>
                /// Data-area layout: an 8-byte tag, a 4-byte version, a 16-byte GUID, three 32-byte
                /// NUL-padded strings, an 8-byte start time, a 32-byte protocol checksum, and then
                /// the protocol JSON filling the rest.
                /// </summary>
                FILE_TAG = 0,
                VERSION = 8,
                RESULT_GUID = 12,
                DEVICE_SERIALNUMBER = 28,
                SOFTWARE_VERSION = 60,
                CASSETTE_SERIAL_NUMBER = 92,
                PROTOCOL_START_TIME = 124,
                PROTOCOL_CHECKSUM = 132,
                PROTOCOL = 164 // length can be calculated from block length
            }

            public string Filetag
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.FILE_TAG);
                    return System.Text.Encoding.UTF8.GetString(mData, (int)index, 8);
                }
            }

            public uint Version
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.VERSION);
                    return BitConverter.ToUInt32(mData, (int)index);
                }
            }

            /// <summary>
            /// The first three GUID fields are read in machine order and then byte-swapped, so on a
            /// little-endian machine they are taken as big-endian. The last eight bytes are copied
            /// as they stand. The swap happens before the Guid constructor, which takes these
            /// fields as numbers.
            /// </summary>
            public Guid ResultGUID
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.RESULT_GUID);
                    byte[] bytes = new byte[16];
                    Array.Copy(mData, index, bytes, 0, bytes.Length);

                    uint p1 = BitConverter.ToUInt32(bytes, 0);
                    ushort p2 = BitConverter.ToUInt16(bytes, 4);
                    ushort p3 = BitConverter.ToUInt16(bytes, 6);
                    byte[] p4 = new byte[8];
                    Array.Copy(mData, index + 8, p4, 0, p4.Length);

                    return new Guid((int)SwapUint32(p1), (short)SwapUint16(p2), (short)SwapUint16(p3), p4);
                }
            }

            /// <summary>
            /// Reverses the byte order. Example: 0x11223344 becomes 0x44332211.
            /// </summary>
            private uint SwapUint32(uint value)
            {
                return ((value & 0x000000FF) << 24) |
                       ((value & 0x0000FF00) << 8) |
                       ((value & 0x00FF0000) >> 8) |
                       ((value & 0xFF000000) >> 24);
            }

            /// <summary>
            /// Example: 0x1234 becomes 0x3412.
            /// </summary>
            private ushort SwapUint16(ushort value)
            {
                return (ushort)(((value & 0x00FF) << 8) | ((value & 0xFF00) >> 8));
            }

            /// <summary>
            /// A fixed 32-byte field; NUL padding is trimmed from both ends, so shorter values come
            /// back without trailing zeros.
            /// </summary>
            public string DeviceSerialNumber
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.DEVICE_SERIALNUMBER);
                    return System.Text.Encoding.UTF8.GetString(mData, (int)index, 32).Trim(new char[] { '\0' });
                }
            }

            public string SoftwareVersion
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.SOFTWARE_VERSION);
                    return System.Text.Encoding.UTF8.GetString(mData, (int)index, 32).Trim(new char[] { '\0' });
                }
            }

            public string CassetteSerialNumber
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.CASSETTE_SERIAL_NUMBER);
                    return System.Text.Encoding.UTF8.GetString(mData, (int)index, 32).Trim(new char[] {'\0'});
                }
            }

            /// <summary>
            /// Reads 8 bytes but keeps only the low 32 bits, taken as seconds after the Unix epoch
            /// in UTC, and then converts to local time. Example: a stored 3600 gives one hour after
            /// the epoch, shown in the local zone.
            /// </summary>
            public DateTime ProtocolStartTime
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.PROTOCOL_START_TIME);
                    UInt32 seconds = (UInt32)BitConverter.ToUInt64(mData, (int)index);
                    DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    dt = dt.AddSeconds(seconds);
                    return dt.ToLocalTime();
                }
            }

            /// <summary>
            /// Returned as 32 hyphen-separated hex pairs produced by BitConverter.ToString.
            /// </summary>
            public string ProtocolChecksum
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.PROTOCOL_CHECKSUM);
                    byte[] data = new byte[32]; // SHA256 hash
                    Array.Copy(mData, index, data, 0, 32);
                    return BitConverter.ToString(data);
                }
            }

            public bool ProtocolCheckSumValid
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Everything after the fixed fields up to the checksum. Example: DataLength 1000 gives
            /// 1000 - 164 = 836 bytes of JSON.
            /// </summary>
            public uint ProtocolLength
            {
                get
                {
                    return DataLength - (uint)DataIndex.PROTOCOL;
                }
            }

            private Protocol mProtocol;

            /// <summary>
            /// Decoded and parsed on first access and cached in mProtocol, so later calls return
            /// the same instance.
            /// </summary>
            public Protocol UsedProtocol
            {
                get
                {
                    if (mProtocol == null)
                    {
                        uint index = Data2Table((uint)DataIndex.PROTOCOL);
                        string json = System.Text.Encoding.UTF8.GetString(mData, (int)index, (int)ProtocolLength);
                        mProtocol = new Protocol(json, "");
                    }

                    return mProtocol;
                }
            }

            public override string ToString()
            {
                string block = base.ToString();
                string data = "  Filetag    = " + Filetag + "\n" +
                              "  Version    = " + string.Format("{0}", Version) + "\n" +
                              "  ResultUUID = " + string.Format("{0}", ResultGUID) + "\n" +
                              "  S/N        = " + DeviceSerialNumber + "\n" +
                              "  SW Version = " + SoftwareVersion + "\n" +
                              "  Start      = " + string.Format("{0}", ProtocolStartTime) + "\n" +
                              "  Checksum   = " + string.Format("{0} ({1})", ProtocolChecksum, ProtocolCheckSumValid);

                string result = block + "\n" + data;
                return result;
            }
        }

        private class MeasurementBlock : Block
        {
            /// <summary>
            /// One absorbance result: a 2-byte well number followed by a 4-byte raw value.
            /// </summary>
            public class MeasurementItem
            {
                public const int MEASUREMENT_PACKET_SIZE = 6;

                /// <summary>
                /// UInt32.MaxValue marks a missing result: IsValid becomes false and Value becomes
                /// 0. Any other raw integer is scaled by 1e-6, so 1,500,000 becomes 1.5.
                /// </summary>
                public MeasurementItem(UInt16 well, UInt32 value)
                {
                    this.Well = well;
                    this.IsValid = value != UInt32.MaxValue;
                    if (value == UInt32.MaxValue)
                    {
                        this.Value = 0;
                    }
                    else
                    {
                        this.Value = value / 1e6;
                    }
                }

                public UInt16 Well { get; private set; }
                public double Value { get; private set; }
                public bool IsValid { get; private set; }
            }

            public MeasurementBlock(byte[] data, uint startIndex) : base(data, startIndex) { }

            /// <summary>
            /// Data-area layout: a 4-byte measurement index, a 1-byte filter id, and then 6-byte
            /// result items up to the end of the data.
            /// </summary>
            private enum DataIndex
            {
                INDEX = 0,
                FILTER = 4,
                RESULTS = 5, // array of MeasurementItem
            }

            public uint Index
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.INDEX);
                    return BitConverter.ToUInt32(mData, (int)index);
                }
            }

            public uint Filter
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.FILTER);
                    return mData[index];
                }
            }

            /// <summary>
            /// Counts whole 6-byte items after the 5-byte prefix; trailing partial bytes are
            /// ignored. Example: DataLength 29 gives (29 - 5) / 6 = 4.
            /// </summary>
            public uint NumberOfResults
            {
                get
                {
                    if (this.DataLength < (uint)DataIndex.RESULTS)
                    {
                        return 0;
                    }
                    return (this.DataLength - (uint)DataIndex.RESULTS) / MeasurementItem.MEASUREMENT_PACKET_SIZE;
                }
            }

            /// <summary>
            /// Decoded anew into a fresh list on each access, so every read repeats the work over
            /// the buffer.
            /// </summary>
            public List<MeasurementItem> Results
            {
                get
                {
                    List<MeasurementItem> result = new List<MeasurementItem>();

                    uint index = Data2Table((uint)DataIndex.RESULTS);

                    for (int i = 0; i < NumberOfResults; ++i)
                    {
                        UInt16 well = BitConverter.ToUInt16(mData, (int)index + 0);
                        UInt32 value = BitConverter.ToUInt32(mData, (int)index + 2);
                        result.Add(new MeasurementItem(well, value));
                        index += MeasurementItem.MEASUREMENT_PACKET_SIZE;
                    }

                    return result;
                }
            }

            public override string ToString()
            {
                List<MeasurementItem> results = Results;

                MeasurementItem firstMItem = results[0];
                MeasurementItem lastMItem = results[(int)this.NumberOfResults - 1];

                string block = base.ToString();
                string data = "  Index      = " + string.Format("{0}", Index) + "\n" +
                              "  Filter     = " + string.Format("{0}", Filter) + "\n" +
                              "  Resuls #   = " + string.Format("{0}", NumberOfResults) + "\n" +
                              "    first : " + string.Format("{0} = {1}", firstMItem.Well, firstMItem.Value) + "\n" +
                              "    last  : " + string.Format("{0} = {1}", lastMItem.Well, lastMItem.Value);

                string result = block + "\n" + data;
                return result;
            }
        };

        private class SensorReadingBlock : Block
        {
            // data format: 6byte sensorid+value
            public class SensorReading
            {
                /// <summary>
                /// Holds the raw 16-bit sensor id and 32-bit value; unit conversion happens later
                /// in CreateSensorDataLists.
                /// </summary>
                public SensorReading(UInt16 sensor, UInt32 value)
                {
                    this.SensorID = sensor;
                    this.Value = value;
                }

                public UInt16 SensorID { get; private set; }
                public UInt32 Value { get; private set; }

                public override string ToString()
                {
                    return string.Format("{0} = {1}", SensorID, Value);
                }
            }

            /// <summary>
            /// Readings start right at the data area, each 6 bytes long: a 2-byte sensor id, then a
            /// 4-byte value.
            /// </summary>
            private enum DataIndex
            {
                SENSOR_READING = 0
            }

            public SensorReadingBlock(byte[] data, uint startIndex) : base(data, startIndex) { }

            /// <summary>
            /// Trailing bytes that do not fill a reading are ignored. Example: DataLength 20 gives
            /// 3 readings, with 2 bytes left over.
            /// </summary>
            public uint NumberOfReadings
            {
                get { return (this.DataLength / 6); }
            }

            /// <summary>
            /// Decoded anew into a fresh list on each access.
            /// </summary>
            public List<SensorReading> SensorReadings
            {
                get
                {
                    List<SensorReading> result = new List<SensorReading>();
                    uint index = Data2Table((uint)DataIndex.SENSOR_READING);

                    for (int i = 0; i < NumberOfReadings; ++i)
                    {
                        UInt16 sensorId = BitConverter.ToUInt16(mData, (int)index + 0);
                        UInt32 value = BitConverter.ToUInt32(mData, (int)index + 2);
                        result.Add(new SensorReading(sensorId, value));
                        index += 6;
                    }

                    return result;
                }
            }

            public override string ToString()
            {
                var results = SensorReadings;
                var firstMItem = results[0];
                var lastMItem = results[(int)NumberOfReadings - 1];

                string block = base.ToString();
                string data = "  Readings # = " + string.Format("{0}", NumberOfReadings) + "\n" +
                              "    first : " + firstMItem.ToString() + "\n" +
                              "    last  : " + lastMItem.ToString();

                string result = block + "\n" + data;
                return result;
            }
        }

        private class TextLogBlock : Block
        {
            /// <summary>
            /// The whole data area is UTF-8 text with no length prefix; its size comes from the
            /// block length.
            /// </summary>
            private enum DataIndex
            {
                TEXT = 0, // text is utf-8
            }

            private uint TextBlockLength
            {
                get
                {
                    return this.DataLength;
                }
            }

            public TextLogBlock(byte[] data, uint startIndex) : base(data, startIndex) { }

            public string Text
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.TEXT);
                    return System.Text.Encoding.UTF8.GetString(mData, (int)index, (int)TextBlockLength);
                }
            }

            public override string ToString()
            {
                string block = base.ToString();
                string data = "  Text   = " + Text;

                string result = block + "\n" + data;
                return result;
            }
        }

        private class ErrorBlock : Block
        {
            /// <summary>
            /// Data area: a 4-byte signed error code, followed by UTF-8 text filling the remaining
            /// DataLength - 4 bytes.
            /// </summary>
            private enum DataIndex
            {
                ERROR = 0, //4 byte
                TEXT = 4, // text is utf-8
            }

            private uint TextBlockLength
            {
                get
                {
                    return this.DataLength - sizeof(Int32);
                }
            }

            public ErrorBlock(byte[] data, uint startIndex) : base(data, startIndex) { }

            public Int32 ErrorCode
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.ERROR);
                    return BitConverter.ToInt32(mData, (int)index);
                }
            }

            public string Text
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.TEXT);
                    return System.Text.Encoding.UTF8.GetString(mData, (int)index, (int)TextBlockLength);
                }
            }

            public override string ToString()
            {
                string block = base.ToString();
                string data = "  Error  = " + string.Format("{0:X}", ErrorCode) + "\n" +
                              "  Text   = " + Text;

                string result = block + "\n" + data;
                return result;
            }

        }

        private class EndBlock : Block
        {
            private enum DataIndex
            {
                /// <summary>
                /// The data area holds only a 4-byte signed code.
                /// </summary>
                ERROR = 0, //4 byte
            }

            public EndBlock(byte[] data, uint startIndex) : base(data, startIndex) { }

            public Int32 ErrorCode
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.ERROR);
                    return BitConverter.ToInt32(mData, (int)index);
                }
            }

            public override string ToString()
            {
                string block = base.ToString();
                string data = "  Error  = " + string.Format("{0:X}", ErrorCode);

                string result = block + "\n" + data;
                return result;
            }
        }

        private class DebugBlock : Block
        {
            /// <summary>
            /// One 20-byte debug record, read from its own copied array so that its offsets start
            /// at zero.
            /// </summary>
            public class DebugResults
            {
                private enum DataIndex
                {
                    /// <summary>
                    /// Record layout: a 2-byte well, a 1-byte amp, a 1-byte ref amp, then four
                    /// 4-byte values for signal, reference and their two offsets.
                    /// </summary>
                    WELL_INDEX = 0,
                    AMP_INDEX = 2,
                    REFAMP_INDEX = 3,
                    SIGNAL_INDEX = 4,
                    REF_INDEX = 8,
                    SIG_OFFSET_INDEX = 12,
                    REF_OFFSET_INDEX = 16
                };

                private byte[] mData;

                public DebugResults(byte[] data)
                {
                    mData = data;
                }

                public override string ToString()
                {
                    // Writes the seven fields, each followed by a comma, so that records can be
                    // joined directly into one line.
                    return string.Format("{0},{1},{2},{3},{4},{5},{6},", Well, Amp, RefAmp, Signal, Reference, SignalOffset, ReferenceOffset);
                }

                public static uint MEASUREMENT_BLOCK_SIZE
                {
                    get { return 20; }
                }

                public UInt16 Well
                {
                    get { return BitConverter.ToUInt16(mData, (int)DataIndex.WELL_INDEX); }
                }

                public byte Amp
                {
                    get { return mData[(int)DataIndex.AMP_INDEX]; }

                }
                public byte RefAmp
                {
                    get { return mData[(int)DataIndex.REFAMP_INDEX]; }

                }
                public UInt32 Signal
                {
                    get { return BitConverter.ToUInt32(mData, (int)DataIndex.SIGNAL_INDEX); }
                }

                public UInt32 Reference
                {
                    get { return BitConverter.ToUInt32(mData, (int)DataIndex.REF_INDEX); }
                }

                public UInt32 SignalOffset
                {
                    get { return BitConverter.ToUInt32(mData, (int)DataIndex.SIG_OFFSET_INDEX); }
                }

                public UInt32 ReferenceOffset
                {
                    get { return BitConverter.ToUInt32(mData, (int)DataIndex.REF_OFFSET_INDEX); }
                }
            }
            
            private enum BlockIndex
            {
                /// <summary>
                /// Data area: a 4-byte measurement index, a 1-byte filter, and then 20-byte
                /// records.
                /// </summary>
                MEASUREMENT_INDEX = 0,
                FILTER_INDEX = 4,
                DATA_INDEX = 5
            }

            private uint MeasurementDataLength
            {
                get
                {
                    // The bytes after the 5-byte prefix.
                    return this.DataLength - (uint)BlockIndex.DATA_INDEX;
                }
            }

            public DebugBlock(byte[] data, uint startIndex)
                : base(data, startIndex) { }

            public uint MeasurementIndex
            {
                get
                {
                    uint index = Data2Table((uint)BlockIndex.MEASUREMENT_INDEX);
                    return BitConverter.ToUInt32(mData, (int)index);
                }
            }

            public uint FilterNumber
            {
                get
                {
                    uint index = Data2Table((uint)BlockIndex.FILTER_INDEX);
                    return mData[index];
                }
            }

            public List<DebugResults> Results
            {
                get
                {
                    List<DebugResults> result = new List<DebugResults>();

                    uint index = Data2Table((uint)BlockIndex.DATA_INDEX);
                    // Only whole 20-byte records are copied out; leftover bytes are ignored.
                    // Example: DataLength 45 leaves 40 bytes, giving 2 records.
                    uint num = MeasurementDataLength / DebugResults.MEASUREMENT_BLOCK_SIZE;
                    for (uint i = 0; i < num; i++)
                    {
                        byte[] data = new byte[DebugResults.MEASUREMENT_BLOCK_SIZE];
                        Array.Copy(mData, (int)index + i * DebugResults.MEASUREMENT_BLOCK_SIZE, data, 0, DebugResults.MEASUREMENT_BLOCK_SIZE);
                        var dr = new DebugResults(data);
                        result.Add(dr);
                    }

                    return result;
                }
            }


            /// <summary>
            /// Produces one CSV line: the block time, the measurement index, the filter, and then
            /// every record's fields, with each value followed by a comma.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                using (StringWriter sw = new StringWriter(sb))
                {
                    sw.Write(Time.ToString() + ",");
                    sw.Write(MeasurementIndex.ToString() + ",");
                    sw.Write(FilterNumber.ToString() + ",");

                    foreach (var r in Results)
                        sw.Write(r.ToString());
                }

                return sb.ToString();
            }
        }
        private class ConfigurationBlock : Block
        {
            private enum DataIndex
            {
                /// <summary>
                /// The whole data area is UTF-8 text.
                /// </summary>
                TEXT = 0, // text is utf-8
            }

            private uint TextBlockLength
            {
                get
                {
                    return this.DataLength;
                }
            }

            public ConfigurationBlock(byte[] data, uint startIndex) : base(data, startIndex) { }

            public string Text
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.TEXT);
                    return System.Text.Encoding.UTF8.GetString(mData, (int)index, (int)TextBlockLength);
                }
            }

            public override string ToString()
            {
                string block = base.ToString();
                string data = "  Text   = " + Text;

                string result = block + "\n" + data;
                return result;
            }
        }

        private class WarningBlock : Block
        {
            private enum DataIndex
            {
                /// <summary>
                /// Same layout as the error block: a 4-byte signed code, then UTF-8 text.
                /// </summary>
                ERROR = 0, //4 byte
                TEXT = 4, // text is utf-8
            }

            private uint TextBlockLength
            {
                get
                {
                    return this.DataLength - sizeof(Int32);
                }
            }

            public WarningBlock(byte[] data, uint startIndex) : base(data, startIndex) { }

            public int WarningCode
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.ERROR);
                    return BitConverter.ToInt32(mData, (int)index);
                }
            }

            public string Text
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.TEXT);
                    return System.Text.Encoding.UTF8.GetString(mData, (int)index, (int)TextBlockLength);
                }
            }

            public override string ToString()
            {
                string block = base.ToString();
                string data = "  Warning = " + string.Format("{0:X}", WarningCode) + "\n" +
                              "  Text    = " + Text;

                string result = block + "\n" + data;
                return result;
            }
        }

        private class WellmapBlock : Block
        {
            private enum DataIndex
            {
                /// <summary>
                /// The whole data area is UTF-8 text.
                /// </summary>
                TEXT = 0, // text is utf-8
            }

            private uint TextBlockLength
            {
                get
                {
                    return this.DataLength;
                }
            }

            public WellmapBlock(byte[] data, uint startIndex) : base(data, startIndex) { }

            public string Text
            {
                get
                {
                    uint index = Data2Table((uint)DataIndex.TEXT);
                    return System.Text.Encoding.UTF8.GetString(mData, (int)index, (int)TextBlockLength);
                }
            }

            public override string ToString()
            {
                string block = base.ToString();
                string data = "  Text   = " + Text;

                string result = block + "\n" + data;
                return result;
            }
        }

        private class FilterBlock : Block
        {
            private enum DataIndex
            {
                /// <summary>
                /// The whole data area is UTF-8 JSON text describing the filters.
                /// </summary>
                TEXT = 0, // text is utf-8
            }

            private uint TextBlockLength
            {
                get
                {
                    return this.DataLength;
                }
            }

            /// <summary>
            /// Expects a JSON array of objects with the JsonFilter keys. Any exception is caught,
            /// including the one from iterating a null result, and the list built so far is
            /// returned. Text that cannot be parsed therefore yields an empty configuration rather
            /// than an error.
            /// </summary>
            private List<FilterObject> ParseFilterConfiguration(string json)
            {
                List<FilterObject> foList = new List<FilterObject>();
                try
                {
                    JsonFilter[] filterList = JsonConvert.DeserializeObject<JsonFilter[]>(json);
                    foreach (var jf in filterList)
                    {
                        var fo = new FilterObject(jf.id, jf.allowedamps, jf.allowedrefamps, jf.flashpower, jf.name);
                        foList.Add(fo);
                    }
                }
                catch (Exception)
                {
                }

                return foList;
            }

            public List<FilterObject> FilterConfiguration { get; private set; }

            public string Text { get; private set; }

            public FilterBlock(byte[] data, uint startIndex) : base(data, startIndex)
            {
                {
                    // Unlike the other block types, this one decodes and parses its text at
                    // construction, so Text and FilterConfiguration are fixed afterwards.
                    uint index = Data2Table((uint)DataIndex.TEXT);
                    this.Text = System.Text.Encoding.UTF8.GetString(mData, (int)index, (int)TextBlockLength);
                }

                this.FilterConfiguration = ParseFilterConfiguration(this.Text);
            }

            // compatible with older results without filter info
            // add dummy filter info
            public FilterBlock()
            {
                // Builds one entry per filter of the active device, with amps and flash power set
                // to 0. With no active device, or one without filters, the configuration stays
                // empty. The base header fields have no buffer behind them.
                var fol = new List<FilterObject>();

                var dm = Factory.GetInstance().GetDeviceManager();
                if (dm.ActiveDevice != null && dm.ActiveDevice.Filters.Count > 0)
                { 
                    foreach ( var fi in dm.ActiveDevice.Filters)
                    {
                        fol.Add(new FilterObject((uint)fi.Id, 0, 0, 0, fi.Name));
                    }

                }

                Text = "";
                FilterConfiguration = fol;
            }

            /// <summary>
            /// Property names match the JSON keys, and deserialization fills them by name.
            /// </summary>
            public class JsonFilter
            {
                public uint id { get; set; }
                public uint allowedamps { get; set; }
                public uint allowedrefamps { get; set; }
                public uint flashpower { get; set; }
                public string name { get; set; }
            }

            public override string ToString()
            {
                string block = base.ToString();
                string data = "  Text   = " + Text;

                string result = block + "\n" + data;
                return result;
            }
        }


        /// <summary>
        /// A timed message; Time is the source block's offset from the protocol start.
        /// </summary>
        public class LogEntry
        {
            public LogEntry(TimeSpan time, string msg)
            {
                this.Time = time;
                this.Message = msg;
            }

            public TimeSpan Time { get; private set; }
            public string Message { get; private set; }
        }

        /// <summary>
        /// Filter settings taken from the filter block JSON or, for files without one, from the
        /// active device with zero for the numeric settings.
        /// </summary>
        public class FilterObject
        {
            public FilterObject(uint id, uint allowedamps, uint allowedrefamps, uint flashpower, string name)
            {
                this.Id = id;
                this.AllowedAmps = allowedamps;
                this.AllowedRefAmps = allowedrefamps;
                this.FlashPower = flashpower;
                this.Name = name;
            }

            public uint Id { get; private set; }
            public uint AllowedAmps { get; private set;}
            public uint AllowedRefAmps { get; private set;}
            public uint FlashPower { get; private set;}
            public string Name { get; private set;}
        }

    }
}
