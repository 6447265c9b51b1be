using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace DeviceLib
{
    /// <summary>
    /// REST client of one instrument at http://ip/ (JSON). A failed request or a non-2xx answer
    /// gives null or false; a null status makes HwDevice.UpdateDeviceStatus go offline.
    /// </summary>
    public class HavannaRestAPI
    {
        /// <summary>
        /// Running (a protocol runs) is a state HwDevice.UpdateStatus does not list, so it keeps Executing.
        /// </summary>
        public enum DeviceState { Booting, UpdatingMCUs, SelfTesting, ShuttingDown, UpdatingSoftware, GeneratingWellmap, Scanning, Ready, Error, Running }

        public enum ProtocolStatus { Not_running, Preheating, Preheating_Ready, Running_normally, Waiting_to_pause, Paused, Waiting_to_end, Waiting_to_complete, Completed, Ended_Error }

        public class DevStatus
        {
            public DevInfo info;
            public DevActive active;
            public DevSwUpdate swupdate;

            public class DevInfo
            {
                public string serialnumber, name, plate, swversion;
                public int state, ejectorstatus;
                public uint error;
            }

            public class DevActive
            {
                public string protocol, result, started;
                public int remaining, status;
            }

            public class DevSwUpdate
            {
                public int progress;
                public string state, version;
            }
        }

        public class DevStatistics
        {
            public ulong LampFlashes, MotorFilterSteps, MotorXSteps, MotorYSteps, Uptime;
        }

        public class DevFilterInfoTable
        {
            public List<DevFilterInfo> filters;
            public class DevFilterInfo { public int id; public string name; }
        }

        public class DevProtocolInfoTable
        {
            public List<DevProtocolInfo> protocols;
            public class DevProtocolInfo { public string id, name, lastmodified, checksum; }
        }

        public class DevResultInfoTable
        {
            public List<DevResultInfo> results;
            public class DevResultInfo
            {
                public string id, started, checksum;
                public DevResultProtocol protocol;
            }
            public class DevResultProtocol { public string id, name; }
        }

        private HttpClient mClient;

        public HavannaRestAPI(string ip)
        {
            // No proxy: the instrument is on the local network.
            mClient = new HttpClient(new HttpClientHandler { UseProxy = false })
            {
                BaseAddress = new Uri("http://" + ip + "/"),
                Timeout = TimeSpan.FromSeconds(5)
            };
        }

        private async Task<byte[]> GetBytes(string route)
        {
            try
            {
                using (HttpResponseMessage r = await mClient.GetAsync(route))
                    return r.IsSuccessStatusCode ? await r.Content.ReadAsByteArrayAsync() : null;
            }
            catch (Exception) { return null; }
        }

        private async Task<T> GetJson<T>(string route) where T : class
        {
            byte[] data = await GetBytes(route);
            try
            {
                return data == null ? null : JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(data));
            }
            catch (Exception) { return null; }
        }

        private async Task<bool> Send(HttpMethod method, string route, HttpContent content = null)
        {
            try
            {
                using (HttpRequestMessage req = new HttpRequestMessage(method, route) { Content = content })
                using (HttpResponseMessage r = await mClient.SendAsync(req))
                    return r.IsSuccessStatusCode;
            }
            catch (Exception) { return false; }
        }

        private static HttpContent Json(object o)
        {
            return new StringContent(JsonConvert.SerializeObject(o), Encoding.UTF8, "application/json");
        }

        public Task<DevStatus> UpdateDeviceStatus_Async() => GetJson<DevStatus>("api/status");

        public async Task<List<DevFilterInfoTable.DevFilterInfo>> GetFilterList_Async() =>
            (await GetJson<DevFilterInfoTable>("api/filters"))?.filters;

        public Task<DevStatistics> GetStatistics_Async() => GetJson<DevStatistics>("api/statistics");

        public async Task<List<DevProtocolInfoTable.DevProtocolInfo>> GetProtocolList_Async() =>
            (await GetJson<DevProtocolInfoTable>("api/protocols"))?.protocols;

        public async Task<List<DevResultInfoTable.DevResultInfo>> GetResultList_Async() =>
            (await GetJson<DevResultInfoTable>("api/results"))?.results;

        public async Task<Protocol> GetProtocol_Async(string guid)
        {
            byte[] data = await GetBytes("api/protocols/" + guid);
            try
            {
                return data == null ? null : new Protocol(Encoding.UTF8.GetString(data), "");
            }
            catch (Exception) { return null; }
        }

        public Task<bool> PutProtocol_Async(Protocol protocol) =>
            Send(HttpMethod.Put, "api/protocols/" + protocol.UUID,
                new StringContent(protocol.GetJsonExport(), Encoding.UTF8, "application/json"));

        public async Task<Result> GetResult_Async(string guid)
        {
            byte[] data = await GetBytes("api/results/" + guid);
            return data == null ? null : new Result(data);
        }

        public Task<bool> DeleteResult_Async(string guid) => Send(HttpMethod.Delete, "api/results/" + guid);

        /// <summary>
        /// true sends today's date, false the time of day.
        /// </summary>
        public Task<bool> PutRequest_DateTime_Async(bool date) =>
            Send(HttpMethod.Put, "api/datetime", Json(date
                ? new Dictionary<string, string> { { "date", DateTime.Now.ToString("yyyy-MM-dd") } }
                : new Dictionary<string, string> { { "time", DateTime.Now.ToString("HH:mm:ss") } }));

        public Task<bool> PostRequest_temprunner(string schedule) =>
            Send(HttpMethod.Post, "api/temprunner", new StringContent(schedule, Encoding.UTF8, "text/plain"));

        public async Task<List<KeyValuePair<string, string>>> GetConfigurationList_Async() =>
            (await GetJson<Dictionary<string, string>>("api/configuration"))?.ToList();

        public Task<bool> SetConfigurationKeyValue_Async(string key, string value) =>
            Send(HttpMethod.Put, "api/configuration", Json(new { key, value }));

        public Task<bool> CMD_StartProtocol_Async(string guid) =>
            Send(HttpMethod.Post, "api/commands/start", Json(new { protocol = guid }));

        public Task<bool> CMD_StopProtocol_Async() => Send(HttpMethod.Post, "api/commands/stop");

        public Task<bool> CMD_StartUpdate_Async() => Send(HttpMethod.Post, "api/commands/update");

        public Task<bool> CMD_OpenClose_Async(string action) =>
            Send(HttpMethod.Post, "api/commands/openclose", Json(new { action }));

        public async Task<bool> SoftwareUpdate_Async(string path)
        {
            byte[] data;
            try { data = File.ReadAllBytes(path); }
            catch (Exception) { return false; }
            return await Send(HttpMethod.Post, "api/software", new ByteArrayContent(data));
        }

        /// <summary>
        /// 0 open, 1 opening, 2 closed, 3 closing, 4 door open, 5 open too long; other values give "".
        /// </summary>
        public static string EjectorStatus2String(int status)
        {
            switch (status)
            {
                case 0: return Resources.Resources.hub_ejector_status_open_txt;
                case 1: return Resources.Resources.hub_ejector_status_opening_txt;
                case 2: return Resources.Resources.hub_ejector_status_closed_txt;
                case 3: return Resources.Resources.hub_ejector_status_closing_txt;
                case 4: return Resources.Resources.hub_ejector_status_door_open_txt;
                case 5: return Resources.Resources.hub_ejector_status_open_too_long_time_txt;
                default: return "";
            }
        }

        public static string ProtocolStatus2String(ProtocolStatus status)
        {
            switch (status)
            {
                case ProtocolStatus.Not_running: return Resources.Resources.hub_protocol_status_not_running_txt;
                case ProtocolStatus.Preheating: return Resources.Resources.hub_protocol_status_preheating_txt;
                case ProtocolStatus.Preheating_Ready: return Resources.Resources.hub_protocol_status_preheating_ready_txt;
                case ProtocolStatus.Running_normally: return Resources.Resources.hub_protocol_status_running_normally_txt;
                case ProtocolStatus.Waiting_to_pause: return Resources.Resources.hub_protocol_status_waiting_to_pause_txt;
                case ProtocolStatus.Paused: return Resources.Resources.hub_protocol_status_paused_txt;
                case ProtocolStatus.Waiting_to_end: return Resources.Resources.hub_protocol_status_waiting_to_end_txt;
                case ProtocolStatus.Waiting_to_complete: return Resources.Resources.hub_protocol_status_waiting_to_complete_txt;
                case ProtocolStatus.Completed: return Resources.Resources.hub_protocol_status_completed_txt;
                default: return Resources.Resources.hub_protocol_status_ended_error_txt;
            }
        }
    }
}
