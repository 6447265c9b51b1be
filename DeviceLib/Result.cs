using System;
using System.Collections.Generic;

namespace DeviceLib
{
    public class Result
    {
        private ResultFileParser mParser;
        private string mFilePath = "";

        // create an empty result file
        public Result()
        {
        }

        // create a result file object from raw data
        public Result(byte[] rawdata)
        {
            // The outcome is discarded: if parsing throws, the object stays empty and IsValid is
            // false, so callers of this constructor must check IsValid.
            ImportRawData(rawdata);
        }

        // return if object contains valid data
        public bool IsValid
        {
            get
            {
                // Only a successful ImportRawData sets mParser, so this is true exactly when some
                // raw data parsed without throwing.
                return mParser != null;
            }
        }

        // return wheter result file contains absobance data or not
        public bool ContainsAbsorbanceData
        {
            get
            {
                return IsValid ? mParser.ContainsAbsorbanceData : false;
            }
        }

        public bool ContainsTemperatureData
        {
            get
            {
                return IsValid ? mParser.ContainsTemperatureData : false;
            }
        }

        // return protocol used in the assay 
        public Protocol UsedProtocol
        {
            get
            {
                // Unlike the guarded properties, this and the other plain pass-throughs to mParser
                // throw NullReferenceException when IsValid is false.
                return mParser.UsedProtocol;
            }
        }

        // returns the used filters
        public List<uint> UsedFilters
        {
            get
            {
                // Filters named in the protocol but not found in the file's filter configuration
                // are skipped, so the list can be shorter than the protocol's filter list and is
                // empty when none match.
                List<uint> usedFilters = new List<uint>();
                foreach (var v in mParser.UsedProtocol.Filters)
                {
                    // Resolution goes through the string overload, so a protocol filter name that
                    // is a number also matches a filter by its id.
                    ResultFileParser.FilterObject fileFilter = GetFilterObject(v.Name);
                    if (fileFilter != null)
                    {
                        usedFilters.Add(fileFilter.Id);
                    }
                }
                return usedFilters;
            }
        }

        // read a byte buffer containing raw result data into this object
        public bool ImportRawData(byte[] rawdata)
        {
            bool retVal = false;
            // The parser is built into a local first so that a failing parse leaves any previously
            // imported data in place instead of clearing it; the return value is the only sign of
            // failure, since the exception is swallowed.
            try
            {
                ResultFileParser newparser = new ResultFileParser(rawdata);
                mParser = newparser;
                retVal = true;
            }
            catch (Exception) { }

            return retVal;
        }

        // export the result file's data into a byte buffer
        public byte[] GetRawContent()
        {
            byte[] retVal = null;
            // Returns null rather than an empty buffer when no data is loaded.
            if (IsValid)
            {
                retVal = mParser.GetRawContent();
            }
            return retVal;
        }

        // return the name inside the result file
        public string Name
        {
            get
            {
                // Null when no data is loaded, which differs from FilePath, whose default is an
                // empty string.
                string retVal = null;
                if (IsValid)
                {
                    retVal = mParser.Name;
                }
                return retVal;
            }
        }

        // get file path
        public string FilePath
        {
            get
            {
                return mFilePath;
            }
            set
            {
                // FilePath is only stored here and is never read or written by the import or
                // export of raw data.
                if (value != mFilePath)
                {
                    mFilePath = value;
                }
            }
        }

        // return the protocol start timestamp
        public DateTime ProtocolStartTime
        {
            get
            {
                return mParser.ProtocolStartTime;
            }
        }

        // return the time the last data was stored
        public DateTime LastDataStoringTime
        {
            get
            {
                return mParser.LastDataStoringTime;
            }
        }

        // return the serial number of the device
        public string DeviceSerialNumber
        {
            get
            {
                return mParser.DeviceSerialNumber;
            }
        }

        // return the uuid of the device's cpu
        public Guid UUID
        {
            get
            {
                return mParser.UUID;
            }
        }

        // return the serial number of the assay cassette
        public string CassetteSerialNumber
        {
            get
            {
                return mParser.CassetteSerialNumber;
            }
        }

        // return the software version of the device when the assay was performed
        public string DevSoftwareVersion
        {
            get
            {
                return mParser.DevSoftwareVersion;
            }
        }
        
        // get the plate temperature data
        public List<ResultFileParser.DataPoint> PlateTemperatures
        {
            get
            {
                // Each sensor property issues a fresh query to the parser, so callers reading the
                // same series repeatedly should keep the returned list.
                return mParser.GetSensorValues(Protocol.SensorId.Plate);
            }
        }

        // get the lid temperature data
        public List<ResultFileParser.DataPoint> LidTemperatures
        {
            get
            {
                return mParser.GetSensorValues(Protocol.SensorId.Lid);
            }
        }

        // get the peltier carrier 1 temperature data
        public List<ResultFileParser.DataPoint> Peltier1Temperatures
        {
            get
            {
                return mParser.GetSensorValues(Protocol.SensorId.Peltier_1);
            }
        }

        // get the peltier carrier 2 temperature data
        public List<ResultFileParser.DataPoint> Peltier2Temperatures
        {
            get
            {
                return mParser.GetSensorValues(Protocol.SensorId.Peltier_2);
            }
        }

        // get the heatsink carrier 1 temperature data
        public List<ResultFileParser.DataPoint> Heatsink1Temperatures
        {
            get
            {
                return mParser.GetSensorValues(Protocol.SensorId.Heatsink_1);
            }
        }

        // get the heatsink carrier 2 temperature data
        public List<ResultFileParser.DataPoint> Heatsink2Temperatures
        {
            get
            {
                return mParser.GetSensorValues(Protocol.SensorId.Heatsink_2);
            }
        }

        // get the chamber air temperature data
        public List<ResultFileParser.DataPoint> ChamberTemperatures
        {
            get
            {
                return mParser.GetSensorValues(Protocol.SensorId.Chamber);
            }
        }

        // get the ambient temperature data
        public List<ResultFileParser.DataPoint> AmbientTemperatures
        {
            get
            {
                return mParser.GetSensorValues(Protocol.SensorId.Ambient);
            }
        }

        // get the chamber humidity data
        public List<ResultFileParser.DataPoint> ChamberHumidity
        {
            get
            {
                return mParser.GetSensorValues(Protocol.SensorId.ChamberHumidity);
            }
        }

        // get the ambient humidity data
        public List<ResultFileParser.DataPoint> AmbientHumidity
        {
            get
            {
                return mParser.GetSensorValues(Protocol.SensorId.AmbientHumidity);
            }
        }

        // return absorbance data for a well in a filter
        public List<ResultFileParser.DataPoint> GetWellData(uint filter, uint well)
        {
            // The filter argument is passed unchanged; a name can be turned into it with
            // GetFilterObject(name).Id.
            return mParser.GetWellData(filter, well);
        }

        // return all log messages
        public List<ResultFileParser.LogEntry> GetLogMessages()
        {
            return mParser.GetLogMessages();
        }

        // return all error messages
        public List<ResultFileParser.LogEntry> GetErrorMessages()
        {
            return mParser.GetErrorMessages();
        }

        // return all debug messages
        public List<string> GetDebugData()
        {
            return mParser.GetDebugData();
        }

        // return the device configuration data as a string
        public string GetConfigurationData()
        {
            return mParser.GetConfigurationData();
        }

        // return all warning messages
        public List<ResultFileParser.LogEntry> GetWarningMessages()
        {
            return mParser.GetWarningMessages();
        }

        // return the device wellmap as string
        public string GetWellmapData()
        {
            return mParser.GetWellmapData();
        }

        // return a list of all available filters
        public List<ResultFileParser.FilterObject> GetFilterConfiguration()
        {
            return mParser.GetFilterConfiguration();
        }

        // return a particular filter object by its name
        // Since the user cannot address channels by index, we cover also
        // the case that the given name is a channel's index in string format
        public ResultFileParser.FilterObject GetFilterObject(string name)
        {
            List<ResultFileParser.FilterObject> filters = mParser.GetFilterConfiguration();
            // An exact name match wins over the numeric fallback, so a filter literally named "2"
            // is returned before the filter whose id is 2; the comparison is ordinal and
            // case-sensitive.
            int index = filters.FindIndex(p => p.Name == name);
            if (index >= 0)
            {
                return filters[index];
            }
            else
            {
                uint val;
                // The id fallback only runs when no name matches and the text parses as an
                // unsigned integer; for example "3" finds the filter with Id 3, while "-1" or
                // "ch3" return null.
                if (uint.TryParse(name, out val))
                {
                    index = filters.FindIndex(p => p.Id == val);
                    if (index >=0)
                    {
                        return filters[index];
                    }
                }
            }
            // Null means neither a name nor an id matched; callers such as UsedFilters rely on
            // this instead of an exception.
            return null;
        }

        // return a particular filter object by its index
        public ResultFileParser.FilterObject GetFilterObject(uint index)
        {
            List<ResultFileParser.FilterObject> filters = mParser.GetFilterConfiguration();
            // Despite the parameter name, this matches on the filter's Id rather than its position
            // in the list; with duplicate ids the first one in the configuration is returned.
            int itemIndex = filters.FindIndex(p => p.Id == index);
            if (itemIndex >= 0)
            {
                return filters[itemIndex];
            }
            return null;
        }
    }
}
