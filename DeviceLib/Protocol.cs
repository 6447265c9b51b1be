using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace DeviceLib
{
    /// <summary>
    /// An assay protocol. Stored as JSON (.bsp files, the instrument's protocol API and the header
    /// of result files); times are whole seconds, enums their numbers, wells name their category
    /// by id.
    /// </summary>
    public class Protocol
    {
        public enum ShakeTrigger { TRIGGER_BEFORE_ALL_MEASUREMENTS, TRIGGER_BEFORE_EACH_MEASUREMENT, TRIGGER_BEFORE_EACH_CYCLE, CONTINUOUS, TRIGGER_RECURRING }
        public enum ShakePattern { LINEAR, ORBITAL, DOUBLE_ORBITAL }
        public enum SensorId { Plate, Lid, Peltier_1, Peltier_2, Heatsink_1, Heatsink_2, Chamber, Ambient, ChamberHumidity, AmbientHumidity }

        public string UUID;
        public string Name = "";
        public string FilePath = "";
        public bool UseTemperature, UseAltTemperature, Preheating, UseShaking, UseMeasurement;
        public double BaseTemperature, AltTemperature;
        public ShakeTrigger ShakingTrigger;
        public ShakePattern ShakingPattern;
        public uint ShakingSpeed, ShakingAmplitude;
        public TimeSpan ShakingRecoveryTime, ShakingDuration, ShakingInterval, Duration, MeasurementInterval, LogInterval;
        public List<FilterItem> Filters = new List<FilterItem>();
        public List<WellCategory> WellCategories = new List<WellCategory>();
        public ObservableCollection<WellInfo> Wells = new ObservableCollection<WellInfo>();

        public Protocol()
        {
            UUID = Guid.NewGuid().ToString();
        }

        public Protocol(string json, string path)
        {
            JObject o = JObject.Parse(json);
            UUID = (string)o["id"];
            Name = (string)o["name"];
            FilePath = path;
            UseTemperature = o.Value<bool>("usetemperature");
            BaseTemperature = o.Value<double>("basetemperature");
            UseAltTemperature = o.Value<bool>("usealttemperature");
            AltTemperature = o.Value<double>("alttemperature");
            Preheating = o.Value<bool>("preheating");
            UseShaking = o.Value<bool>("useshaking");
            ShakingTrigger = (ShakeTrigger)o.Value<int>("shakingtrigger");
            ShakingPattern = (ShakePattern)o.Value<int>("shakingpattern");
            ShakingSpeed = o.Value<uint>("shakingspeed");
            ShakingAmplitude = o.Value<uint>("shakingamplitude");
            ShakingRecoveryTime = Seconds(o, "shakingrecoverytime");
            ShakingDuration = Seconds(o, "shakingduration");
            ShakingInterval = Seconds(o, "shakinginterval");
            UseMeasurement = o.Value<bool>("usemeasurement");
            Duration = Seconds(o, "duration");
            MeasurementInterval = Seconds(o, "measurementinterval");
            LogInterval = Seconds(o, "loginterval");
            foreach (JToken f in o["filters"] ?? new JArray())
                Filters.Add(new FilterItem((string)f));
            foreach (JToken c in o["categories"] ?? new JArray())
                WellCategories.Add(new WellCategory((uint)c["id"], (string)c["name"], (string)c["description"], (uint)c["color"]));
            foreach (JToken w in o["wells"] ?? new JArray())
                Wells.Add(new WellInfo((uint)w["number"], WellCategories.Find(c => c.Id == (uint?)w["category"]), (string)w["tag"]));
        }

        /// <summary>
        /// A deep copy through the JSON form; newUuid gives the copy its own identity.
        /// </summary>
        public Protocol(Protocol other, bool newUuid) : this(other.GetJsonExport(), other.FilePath)
        {
            if (newUuid) UUID = Guid.NewGuid().ToString();
        }

        private static TimeSpan Seconds(JObject o, string key)
        {
            return TimeSpan.FromSeconds(o.Value<double>(key));
        }

        public string GetJsonExport()
        {
            JObject o = new JObject
            {
                ["id"] = UUID,
                ["name"] = Name,
                ["usetemperature"] = UseTemperature,
                ["basetemperature"] = BaseTemperature,
                ["usealttemperature"] = UseAltTemperature,
                ["alttemperature"] = AltTemperature,
                ["preheating"] = Preheating,
                ["useshaking"] = UseShaking,
                ["shakingtrigger"] = (int)ShakingTrigger,
                ["shakingpattern"] = (int)ShakingPattern,
                ["shakingspeed"] = ShakingSpeed,
                ["shakingamplitude"] = ShakingAmplitude,
                ["shakingrecoverytime"] = ShakingRecoveryTime.TotalSeconds,
                ["shakingduration"] = ShakingDuration.TotalSeconds,
                ["shakinginterval"] = ShakingInterval.TotalSeconds,
                ["usemeasurement"] = UseMeasurement,
                ["duration"] = Duration.TotalSeconds,
                ["measurementinterval"] = MeasurementInterval.TotalSeconds,
                ["loginterval"] = LogInterval.TotalSeconds,
                ["filters"] = new JArray(Filters.Select(f => f.Name)),
                ["categories"] = new JArray(WellCategories.Select(c => new JObject
                {
                    ["id"] = c.Id, ["name"] = c.Name, ["description"] = c.Description, ["color"] = c.Color
                })),
                ["wells"] = new JArray(Wells.Select(w => new JObject
                {
                    ["number"] = w.Number, ["category"] = w.Category?.Id, ["tag"] = w.Tag
                })),
            };
            return o.ToString();
        }

        public void RemoveFilter(string name)
        {
            Filters.RemoveAll(f => f.Name == name);
        }

        /// <summary>
        /// Hundredths of a kelvin to °C, the inverse of FormMultiTemp.Value2CentK: 29815 gives 25.
        /// </summary>
        public static double CentK2Value(uint centiKelvin)
        {
            return (centiKelvin - 27315.0) / 100.0;
        }
    }
}
