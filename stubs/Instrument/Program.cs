// Stand-in for the instrument: not the device, a small HTTP/JSON server that answers the routes
// DeviceLib.HavannaRestAPI calls, from its own state. Runs go in accelerated time (one protocol
// minute per real second). Usage: mono Instrument.exe <address> <serial> <name>
// e.g. mono Instrument.exe 127.0.0.2 SN-1002 "Bench 2" (port 80; 127.0.0.1 is refused by the program).
using DeviceLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Utils;
using DevState = DeviceLib.HavannaRestAPI.DeviceState;
using RunStatus = DeviceLib.HavannaRestAPI.ProtocolStatus;

namespace Instrument
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: Instrument.exe <address> <serial> <name>");
                return;
            }
            Instrument instrument = new Instrument(args[1], args[2]);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://" + args[0] + ":80/");
            listener.Start();
            Console.WriteLine("instrument stand-in " + args[1] + " listening on http://" + args[0] + "/");
            while (true)
            {
                // A client that went away, or a bodyless POST that the listener already answered
                // with 411, must not end the stand-in.
                try { instrument.Handle(listener.GetContext()); }
                catch (Exception ex) when (ex is ObjectDisposedException || ex is HttpListenerException || ex is IOException) { Console.WriteLine(ex.Message); }
            }
        }
    }

    /// <summary>
    /// One run of a protocol or of a temp runner schedule. Times are protocol seconds.
    /// </summary>
    class Run
    {
        public string Id = Guid.NewGuid().ToString();
        public string Json;
        public Protocol Protocol;
        public DateTime Started = DateTime.Now;
        public double Duration;
        public double? StoppedAt;
        public List<KeyValuePair<double, uint>> Steps; // temp runner: start second, centikelvin
        public double Preheat; // real seconds of pre-heating before the protocol time starts

        public double Elapsed => Math.Min(StoppedAt ?? Math.Max(0, (DateTime.Now - Started).TotalSeconds - Preheat) * 60, Duration);
        public bool Done => StoppedAt != null || Elapsed >= Duration;
    }

    class Instrument
    {
        private static readonly string[] FilterPool = { "405 nm", "450 nm", "492 nm", "540 nm", "595 nm", "620 nm", "690 nm" };
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private string mSerial, mName, mSwVersion = "1.4.0";
        private List<string> mFilters;
        private int mEjector = 2; // closed
        private DateTime mBoot = DateTime.Now;
        private TimeSpan mClockOffset;
        private int mOpenClose;
        private Dictionary<string, string> mConfig = new Dictionary<string, string> { { "language", "en" }, { "timezone", "UTC" } };
        private Dictionary<string, KeyValuePair<string, DateTime>> mProtocols = new Dictionary<string, KeyValuePair<string, DateTime>>();
        private List<Run> mRuns = new List<Run>();
        private Run mActive;
        private byte[] mFirmware;
        private DateTime? mUpdateStart;
        private int mUpdates;

        public Instrument(string serial, string name)
        {
            mSerial = serial;
            mName = name;
            // Four filters of the pool, picked by the serial number, so instruments differ.
            mFilters = FilterPool.Skip(serial.Sum(c => c) % 4).Take(4).ToList();
        }

        public void Handle(HttpListenerContext c)
        {
            int code = 200;
            object reply;
            try
            {
                byte[] body;
                using (MemoryStream ms = new MemoryStream())
                {
                    c.Request.InputStream.CopyTo(ms);
                    body = ms.ToArray();
                }
                reply = Route(c.Request.HttpMethod, c.Request.Url.AbsolutePath, body);
                if (reply == null)
                    code = 404;
            }
            catch (InvalidOperationException ex) { code = 409; reply = ex.Message; }
            catch (Exception ex) { code = 400; reply = ex.Message; }

            byte[] data = reply as byte[] ?? Encoding.UTF8.GetBytes(reply as string ?? JsonConvert.SerializeObject(reply ?? "not found"));
            c.Response.StatusCode = code;
            c.Response.ContentType = reply is byte[] ? "application/octet-stream" : "application/json";
            c.Response.ContentLength64 = data.Length;
            c.Response.OutputStream.Write(data, 0, data.Length);
            c.Response.Close();
        }

        /// <summary>
        /// null means 404; a string is sent as it is (JSON), byte[] as octets, others serialized.
        /// </summary>
        private object Route(string method, string path, byte[] body)
        {
            string[] p = path.Trim('/').Split('/');
            if (p[0] != "api" || p.Length < 2)
                return null;
            string id = p.Length > 2 ? p[2] : null;
            string route = method + " " + p[1] + (id == null ? "" : p[1] == "commands" ? "/" + id : "/id");
            string text = Encoding.UTF8.GetString(body);

            switch (route)
            {
                case "GET status": return Status();
                case "GET filters": return new { filters = mFilters.Select((f, i) => new { id = i + 1, name = f }) };
                case "GET statistics": return Statistics();
                case "GET protocols":
                    return new { protocols = mProtocols.Select(kv => new { id = kv.Key, name = new Protocol(kv.Value.Key, "").Name,
                        lastmodified = kv.Value.Value.ToString("yyyy-MM-dd HH:mm:ss"), checksum = MyUtils.CalculateMD5Hash(kv.Value.Key) }) };
                case "GET protocols/id": return mProtocols.ContainsKey(id) ? mProtocols[id].Key : null;
                case "PUT protocols/id":
                    new Protocol(text, ""); // a body that is no protocol is refused (400)
                    mProtocols[id] = new KeyValuePair<string, DateTime>(text, DateTime.Now);
                    return "{}";
                case "GET results":
                    return new { results = mRuns.Select(r => new { id = r.Id, started = r.Started.ToString("yyyy-MM-ddTHH:mm:ss"),
                        checksum = BitConverter.ToString(MD5.Create().ComputeHash(Bsr(r))).Replace("-", ""),
                        protocol = new { id = r.Protocol.UUID, name = r.Protocol.Name } }) };
                case "GET results/id": return mRuns.FirstOrDefault(r => r.Id == id) is Run run ? Bsr(run) : null;
                case "DELETE results/id": return mRuns.RemoveAll(r => r.Id == id) > 0 ? "{}" : null;
                case "PUT datetime": return SetClock(JObject.Parse(text));
                case "POST commands/start": return StartRun((string)JObject.Parse(text)["protocol"], null);
                case "POST commands/preheat": // runPreheat over SSH (stubs/runPreheat)
                    object preheat = StartRun((string)JObject.Parse(text)["protocol"], null);
                    if (preheat != null)
                        mActive.Preheat = 10;
                    return preheat;
                case "POST commands/stop":
                    if (mActive == null || mActive.Done)
                        throw new InvalidOperationException("no run");
                    mActive.StoppedAt = mActive.Elapsed;
                    return "{}";
                case "POST commands/openclose":
                    string action = (string)JObject.Parse(text)["action"];
                    if (action != "open" && action != "close")
                        throw new ArgumentException("action is open or close");
                    mEjector = action == "open" ? 0 : 2;
                    mOpenClose++;
                    return "{}";
                case "POST temprunner": return TempRunner(JObject.Parse(text));
                case "GET configuration":
                    Dictionary<string, string> config = new Dictionary<string, string>(mConfig)
                    {
                        ["name"] = mName, ["serialnumber"] = mSerial, ["swversion"] = mSwVersion,
                        ["datetime"] = (DateTime.Now + mClockOffset).ToString("yyyy-MM-dd HH:mm:ss")
                    };
                    return config;
                case "PUT configuration":
                    JObject entry = JObject.Parse(text);
                    if ((string)entry["key"] == "name")
                        mName = (string)entry["value"];
                    else
                        mConfig[(string)entry["key"]] = (string)entry["value"];
                    return "{}";
                case "POST software":
                    if (body.Length == 0)
                        throw new ArgumentException("empty firmware");
                    mFirmware = body;
                    return "{}";
                case "POST commands/update":
                    if (mFirmware == null || mUpdateStart != null)
                        throw new InvalidOperationException("no firmware uploaded");
                    mUpdateStart = DateTime.Now;
                    return "{}";
            }
            return null;
        }

        private object Status()
        {
            object swupdate = null;
            double updating = mUpdateStart == null ? 0 : (DateTime.Now - mUpdateStart.Value).TotalSeconds;
            string newVersion = "1." + (5 + mUpdates) + ".0";
            // Progress rises 25 per second to 100, stays there two seconds, then the update is done.
            if (mUpdateStart != null && updating >= 6)
            {
                mSwVersion = newVersion;
                mUpdates++;
                mUpdateStart = null;
                mFirmware = null;
            }
            else if (mUpdateStart != null)
            {
                int progress = (int)Math.Min(100, updating * 25);
                swupdate = new { progress, state = progress < 100 ? "installing" : "finished", version = newVersion };
            }

            DevState state = mUpdateStart != null ? DevState.UpdatingSoftware
                : mActive != null && !mActive.Done ? DevState.Running : DevState.Ready;
            object active = mActive == null ? null : new
            {
                protocol = mActive.Protocol.UUID,
                result = mActive.Id,
                started = mActive.Started.ToString("yyyy-MM-ddTHH:mm:ss"),
                remaining = mActive.Done ? 0 : (int)(mActive.Duration - mActive.Elapsed),
                status = (int)(mActive.Done ? RunStatus.Completed : (DateTime.Now - mActive.Started).TotalSeconds < mActive.Preheat - 3 ? RunStatus.Preheating
                    : (DateTime.Now - mActive.Started).TotalSeconds < mActive.Preheat ? RunStatus.Preheating_Ready : RunStatus.Running_normally)
            };
            return new
            {
                info = new { serialnumber = mSerial, name = mName, state = (int)state, ejectorstatus = mEjector, error = 0u, plate = "100-well", swversion = mSwVersion },
                active,
                swupdate
            };
        }

        /// <summary>
        /// Counters grow with uptime, with every measurement taken and every open/close.
        /// </summary>
        private object Statistics()
        {
            long records = 0, cycles = 0;
            foreach (Run r in mRuns)
            {
                int n = Cycles(r, r.Elapsed);
                cycles += n;
                records += (long)n * r.Protocol.Wells.Count * UsedFilters(r.Protocol).Count;
            }
            double uptime = (DateTime.Now - mBoot).TotalSeconds;
            return new
            {
                LampFlashes = 120000 + records * 10,
                MotorFilterSteps = 40000 + cycles * 400,
                MotorXSteps = 900000 + records * 120 + (long)uptime,
                MotorYSteps = 700000 + cycles * 800 + mOpenClose * 2000,
                Uptime = (long)uptime
            };
        }

        private object SetClock(JObject o)
        {
            DateTime now = DateTime.Now;
            DateTime device = now + mClockOffset;
            if (o["date"] != null)
                device = DateTime.ParseExact((string)o["date"], "yyyy-MM-dd", null) + device.TimeOfDay;
            else
                device = device.Date + TimeSpan.ParseExact((string)o["time"], "hh\\:mm\\:ss", null);
            mClockOffset = device - now;
            return "{}";
        }

        private object StartRun(string protocolId, List<KeyValuePair<double, uint>> steps)
        {
            if (protocolId == null || !mProtocols.ContainsKey(protocolId))
                return null;
            if (mActive != null && !mActive.Done)
                throw new InvalidOperationException("a run is going on");
            string json = mProtocols[protocolId].Key;
            Run run = new Run { Json = json, Protocol = new Protocol(json, ""), Steps = steps };
            run.Duration = steps == null ? run.Protocol.Duration.TotalSeconds : steps.Last().Key;
            mRuns.Add(run);
            mActive = run;
            return new { result = run.Id };
        }

        /// <summary>
        /// The schedule names a protocol held here by its name; its steps are centikelvin and seconds.
        /// </summary>
        private object TempRunner(JObject o)
        {
            string name = (string)o["protocol"];
            string id = mProtocols.Keys.FirstOrDefault(k => new Protocol(mProtocols[k].Key, "").Name == name);
            List<KeyValuePair<double, uint>> steps = new List<KeyValuePair<double, uint>>();
            double t = 0;
            foreach (JToken step in (JArray)o["run"])
            {
                steps.Add(new KeyValuePair<double, uint>(t, (uint)step["temperature"]));
                t += (double)step["duration"];
            }
            if (steps.Count == 0)
                throw new ArgumentException("empty schedule");
            steps.Add(new KeyValuePair<double, uint>(t, steps.Last().Value)); // end mark
            return StartRun(id, steps);
        }

        private List<int> UsedFilters(Protocol p)
        {
            // Protocol filters by name or by id, as Result.UsedFilters resolves them.
            return p.Filters.Select(f => mFilters.IndexOf(f.Name) >= 0 ? mFilters.IndexOf(f.Name) + 1
                : int.TryParse(f.Name, out int n) && n >= 1 && n <= mFilters.Count ? n : 0).Where(n => n > 0).ToList();
        }

        private static double Interval(TimeSpan t) => t.TotalSeconds >= 1 ? t.TotalSeconds : 60;

        private static int Cycles(Run r, double elapsed) => r.Protocol.UseMeasurement ? (int)(elapsed / Interval(r.Protocol.MeasurementInterval)) + 1 : 0;

        private static uint Sensor(Protocol.SensorId id, double plate)
        {
            switch (id)
            {
                case Protocol.SensorId.ChamberHumidity: return 45;
                case Protocol.SensorId.AmbientHumidity: return 40;
                case Protocol.SensorId.Plate: break;
                case Protocol.SensorId.Lid: plate += 2; break;
                case Protocol.SensorId.Peltier_1: plate += 0.3; break;
                case Protocol.SensorId.Peltier_2: plate -= 0.3; break;
                case Protocol.SensorId.Chamber: plate -= 0.5; break;
                case Protocol.SensorId.Ambient: plate = 22; break;
                default: plate = 30; break; // heatsinks
            }
            return (uint)Math.Round((plate + 273.15) * 100);
        }

        private double PlateTemperature(Run r, double t)
        {
            if (r.Steps != null)
                return r.Steps.Last(s => s.Key <= t).Value / 100.0 - 273.15;
            double target = r.Protocol.UseTemperature ? r.Protocol.BaseTemperature : 25;
            return target - (target - 25) * Math.Exp(-t / 300);
        }

        /// <summary>
        /// The result file as far as the run has come, in the block format ResultFileParser reads.
        /// </summary>
        private byte[] Bsr(Run r)
        {
            double now = r.Elapsed;
            bool done = r.StoppedAt != null || now >= r.Duration;
            List<KeyValuePair<double, byte[]>> blocks = new List<KeyValuePair<double, byte[]>>();

            byte[] guid = Guid.Parse(r.Id).ToByteArray();
            Array.Reverse(guid, 0, 4);
            Array.Reverse(guid, 4, 2);
            Array.Reverse(guid, 6, 2);
            blocks.Add(Block(0, 0, w =>
            {
                w.Write(Fixed("RESULT", 8));
                w.Write(1u);
                w.Write(guid);
                w.Write(Fixed(mSerial, 32));
                w.Write(Fixed(mSwVersion, 32));
                w.Write(Fixed("", 32));
                w.Write((ulong)(r.Started.ToUniversalTime() - Epoch).TotalSeconds);
                w.Write(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(r.Json)));
                w.Write(Encoding.UTF8.GetBytes(r.Json));
            }));
            blocks.Add(Block(10, 0, w => w.Write(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(
                mFilters.Select((f, i) => new { id = i + 1, allowedamps = 3, allowedrefamps = 3, flashpower = 80, name = f }))))));
            blocks.Add(Block(3, 0, w => w.Write(Encoding.UTF8.GetBytes(r.Steps == null ? "Protocol started" : "Temp runner started"))));

            double log = Interval(r.Protocol.LogInterval);
            for (double t = 0; t <= now; t += log)
            {
                double plate = PlateTemperature(r, t);
                blocks.Add(Block(2, t, w =>
                {
                    foreach (Protocol.SensorId id in Enum.GetValues(typeof(Protocol.SensorId)))
                    {
                        w.Write((ushort)id);
                        w.Write(Sensor(id, plate));
                    }
                }));
            }

            List<int> filters = UsedFilters(r.Protocol);
            double meas = Interval(r.Protocol.MeasurementInterval);
            double tau = Math.Max(r.Duration, 60) / 3;
            for (int k = 0; k < Cycles(r, now); k++)
            {
                double t = k * meas;
                foreach (int f in filters)
                {
                    blocks.Add(Block(1, t, w =>
                    {
                        w.Write((uint)k);
                        w.Write((byte)f);
                        foreach (WellInfo well in r.Protocol.Wells)
                        {
                            // Absorbance rises with time toward a level set by the well and the filter.
                            double od = 0.05 + 0.002 * (well.Number % 10) + (0.3 + 0.1 * (well.Number % 7)) / f * (1 - Math.Exp(-t / tau));
                            w.Write((ushort)well.Number);
                            w.Write((uint)Math.Round(od * 1e6));
                        }
                    }));
                }
            }

            if (done)
            {
                if (r.StoppedAt != null)
                    blocks.Add(Block(3, now, w => w.Write(Encoding.UTF8.GetBytes("Stopped by user"))));
                blocks.Add(Block(5, now, w => w.Write(0)));
            }
            return blocks.OrderBy(b => b.Key).SelectMany(b => b.Value).ToArray();
        }

        /// <summary>
        /// Frame: type (1), seconds since start (4), length of the whole block (4), data, checksum (4).
        /// </summary>
        private static KeyValuePair<double, byte[]> Block(byte type, double time, Action<BinaryWriter> data)
        {
            MemoryStream payload = new MemoryStream();
            using (BinaryWriter w = new BinaryWriter(payload))
                data(w);
            byte[] d = payload.ToArray();
            MemoryStream block = new MemoryStream();
            using (BinaryWriter w = new BinaryWriter(block))
            {
                w.Write(type);
                w.Write((uint)time);
                w.Write((uint)(13 + d.Length));
                w.Write(d);
                w.Write((uint)d.Sum(b => b));
            }
            return new KeyValuePair<double, byte[]>(time, block.ToArray());
        }

        private static byte[] Fixed(string s, int length)
        {
            byte[] b = new byte[length];
            byte[] t = Encoding.UTF8.GetBytes(s);
            Array.Copy(t, b, Math.Min(t.Length, length));
            return b;
        }
    }
}
