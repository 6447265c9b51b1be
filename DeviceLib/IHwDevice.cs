/*
 * Declares the contract a hardware device object offers to the rest of DeviceLib, plus the two
 * status enums it reports. Members cover protocol transfer, result retrieval and deletion, status
 * polling, device configuration, cartridge control and firmware upgrade. Most operations return
 * tasks, so callers await the device instead of blocking. Status, progress and identity are
 * exposed as read-only properties that callers read after the update methods have run.
 */
using System.Collections.Generic;
using Utils;

namespace DeviceLib
{
    /// <summary>
    /// Describes whether the device can be reached over the network, as distinct from what the
    /// device itself is doing.
    /// </summary>
    public enum ConnectionStatusEnum
    {
        Unknown,
        Connecting,
        Available,
        NotAvailable,
        NetworkError,
    }

    /// <summary>
    /// Describes the device's own operating state once it is reachable.
    /// </summary>
    public enum DeviceStatusEnum
    {
        Unknown,
        Connecting,
        Ready,
        Warning,
        Error,
        Executing,
        Waiting,
    }


  

    public interface IHwDevice
    {
        void UpdateDeviceResults();
        void UpdateDeviceProtocols();

        ExecutionStatusEngine ExeStatus { get; }
        void UpdateFilterListFromProtocol(Protocol P);
        System.Data.DataTable MyNewProtocolsTable { get; }

        /// <summary>
        /// Asynchronous; the status properties below are only as fresh as the last completed call.
        /// </summary>
        System.Threading.Tasks.Task UpdateDeviceStatus();

        int NewResults { get; set; }

        ResultManager MResultManager { get; }
        DeviceStatusEnum DeviceStatus { get; }
        ConnectionStatusEnum ConnectionStatus { get; }
        string StatusTxt { get; }

        /// <summary>
        /// The string argument is a protocol identifier; the protocol comes back as the task
        /// result.
        /// </summary>
        System.Threading.Tasks.Task<Protocol> DownloadProtocol(string guid);

        System.Threading.Tasks.Task<bool> UploadProtocol(Protocol protocol);

        System.Threading.Tasks.Task<bool> Start_temp_runner(string schedule);


        System.Threading.Tasks.Task<bool> PutDateTime();

        System.Threading.Tasks.Task<Result> GetResult(string filename);

        System.Threading.Tasks.Task<bool> DeleteResultFile(string guid);
        DevStatistics Statistics { get; }

        /// <summary>
        /// Returns the parameters as name and value pairs in a list.
        /// </summary>
        System.Threading.Tasks.Task<List<KeyValuePair<string, string>>> GetConfigurationParamList();

        string GetConfigurationParamValue(string param);

        void SetConfigurationParamValue(string param, string value);

        System.Threading.Tasks.Task<bool> StartProtocol(string guid);
        System.Threading.Tasks.Task<bool> StopProtocol();


        System.Threading.Tasks.Task<bool> StartSwUpdate();

        /// <summary>
        /// The direction is given as a string, not as a bool or an enum.
        /// </summary>
        System.Threading.Tasks.Task<bool> OpenCloseCartridge(string OpenClose);

        System.Threading.Tasks.Task<bool> UploadFirmwareToDevice(string path);

        DevUpgradeStatus UpgradeStatus { get; }

        string Name { get; set; }
        string IPAddress { get; }
        string SerialNumber { get; }
        string SwVersion { get; }
        List<FilterInfo> Filters { get; set; }
        string SEjectorStatus { get; }
        uint Error { get; }

        string Plate { get; }
        bool ExecutionActive { get; }
        string ExecutionStatus { get; }
        System.DateTime ExecutionStartTime { get; }
        string ActiveProtocolName { get; }
        System.TimeSpan TimeRemaining { get; }
        bool EnableLiveResults { get; set; }
        bool Selected { get; set; }
        int ESELiveUpdateWait { get; set; }
    }



}
