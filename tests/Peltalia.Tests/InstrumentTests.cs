using DeviceLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Utils;
using Xunit;

namespace Peltalia.Tests
{
    /// <summary>
    /// Starts instrument stand-ins (stubs/Instrument) on free 127.0.0.x addresses, port 80.
    /// </summary>
    public sealed class InstrumentFixture : IDisposable
    {
        private readonly List<Process> mProcesses = new List<Process>();
        public readonly string Address = FreeAddress(), Serial = "SN-" + Guid.NewGuid().ToString("N").Substring(0, 6);
        public readonly Factory F = TestHome.Fresh();

        public InstrumentFixture()
        {
            Start(Address, Serial, "Bench A");
        }

        public static string FreeAddress()
        {
            for (int x = 50; x < 250; x++)
            {
                TcpListener l = new TcpListener(IPAddress.Parse("127.0.0." + x), 80);
                try { l.Start(); l.Stop(); return "127.0.0." + x; }
                catch (SocketException) { }
            }
            throw new InvalidOperationException("no free 127.0.0.x:80");
        }

        public Process Start(string address, string serial, string name)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Peltalia.slnx")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            string exe = Directory.GetFiles(Path.Combine(dir, "stubs", "Instrument", "bin"), "Instrument.exe", SearchOption.AllDirectories).First();
            Process p = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {address} {serial} \"{name}\"") { UseShellExecute = false });
            mProcesses.Add(p);
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient(address, 80)) return p; }
                catch (SocketException) { System.Threading.Thread.Sleep(100); }
            }
            throw new TimeoutException("stand-in did not start");
        }

        public void Dispose()
        {
            foreach (Process p in mProcesses.Where(p => !p.HasExited))
                p.Kill();
        }
    }

    /// <summary>
    /// Keeps what is posted to it until the thread that pumps the forms runs it.
    /// </summary>
    public sealed class PumpedContext : System.Threading.SynchronizationContext
    {
        private readonly System.Collections.Concurrent.ConcurrentQueue<(System.Threading.SendOrPostCallback, object)> mPosted =
            new System.Collections.Concurrent.ConcurrentQueue<(System.Threading.SendOrPostCallback, object)>();

        public override void Post(System.Threading.SendOrPostCallback d, object state) => mPosted.Enqueue((d, state));

        public void Run()
        {
            while (mPosted.TryDequeue(out (System.Threading.SendOrPostCallback call, object state) p))
                p.call(p.state);
        }
    }

    public class InstrumentTests : IClassFixture<InstrumentFixture>
    {
        private readonly InstrumentFixture mStub;
        private readonly DeviceManager DM;
        private readonly ProtocolManager PM;

        public InstrumentTests(InstrumentFixture stub)
        {
            mStub = stub;
            DM = stub.F.GetDeviceManager();
            PM = stub.F.GetProtocolManager();
        }

        /// <summary>
        /// Polls as the program's timer does until the condition holds (15 s at most).
        /// </summary>
        private static async Task<bool> Poll(IHwDevice dev, Func<bool> condition)
        {
            for (int i = 0; i < 75; i++)
            {
                dev.UpdateDeviceStatus();
                await Task.Delay(200);
                if (condition())
                    return true;
            }
            return false;
        }

        private async Task<IHwDevice> ReadyDevice()
        {
            IHwDevice dev = DM.Devices.Find(d => d.IPAddress == mStub.Address) ?? DM.AddDevice(mStub.Address, "", "");
            Assert.True(await Poll(dev, () => dev.ConnectionStatus == ConnectionStatusEnum.Available && dev.DeviceStatus == DeviceStatusEnum.Ready));
            mStub.F.GetFileManager().CreateDirectories(dev.SerialNumber);
            DM.SetActiveDevice(dev.SerialNumber);
            return dev;
        }

        /// <summary>
        /// A protocol of `minutes` on three wells and the instrument's first filter, saved and uploaded.
        /// </summary>
        private async Task<Protocol> UploadedProtocol(IHwDevice dev, int minutes)
        {
            Protocol p = new Protocol
            {
                Name = "Run " + Guid.NewGuid().ToString("N").Substring(0, 6), UseMeasurement = true, UseTemperature = true, BaseTemperature = 37,
                Duration = TimeSpan.FromMinutes(minutes), MeasurementInterval = TimeSpan.FromMinutes(1), LogInterval = TimeSpan.FromMinutes(1)
            };
            p.Filters.Add(new FilterItem(dev.Filters[0].Name));
            for (uint w = 1; w <= 3; w++)
                p.Wells.Add(new WellInfo(w, null, "S" + w));
            PM.SaveProtocol(p);
            Assert.True(await dev.UploadProtocol(p));
            return p;
        }

        /// <summary>
        /// Refreshes the device's protocol or result table until the row of id has the state (null: no row).
        /// </summary>
        private static async Task<bool> RowIs(IHwDevice dev, bool results, string id, string state)
        {
            for (int i = 0; i < 50; i++)
            {
                if (results) dev.UpdateDeviceResults(); else dev.UpdateDeviceProtocols();
                await Task.Delay(100);
                DataTable table = results ? dev.MResultManager.NewResultsTable : dev.MyNewProtocolsTable;
                if (table.Rows.Cast<DataRow>().FirstOrDefault(r => r["Id"].ToString() == id)?["State"].ToString() == state)
                    return true;
            }
            return false;
        }

        [Fact]
        public async Task AddedInstrumentIsReadyWithItsDataAndSaved()
        {
            IHwDevice dev = await ReadyDevice();

            Assert.Equal(mStub.Serial, dev.SerialNumber);
            Assert.Equal("Online", dev.StatusTxt);
            Assert.Equal(4, dev.Filters.Count);
            Assert.All(dev.Filters, f => Assert.EndsWith(" nm", f.Name));
            Assert.True(dev.Statistics.LampFlashes > 0 && dev.Statistics.Uptime >= TimeSpan.Zero);
            Assert.Contains(mStub.F.GetDatabaseManager().GetDeviceList(), d => d.SN == mStub.Serial && d.IP == mStub.Address);
        }

        [Fact]
        public async Task UploadedProtocolIsLocalThenNewThenLocalAgain()
        {
            IHwDevice dev = await ReadyDevice();
            Protocol p = await UploadedProtocol(dev, 1);
            Assert.True(await RowIs(dev, false, p.UUID, "0"));

            PM.DeleteProtocol(p.UUID);
            Assert.True(await RowIs(dev, false, p.UUID, "1"));

            Protocol back = await dev.DownloadProtocol(p.UUID);
            Assert.Equal(p.Name, back.Name);
            PM.SaveProtocol(back);
            Assert.True(await RowIs(dev, false, p.UUID, "0"));
        }

        [Fact]
        public async Task RunShowsExecutingWithGrowingLiveResultsAndEndsReady()
        {
            IHwDevice dev = await ReadyDevice();
            Protocol p = await UploadedProtocol(dev, 6);
            List<Result> live = new List<Result>();
            MessageReceivedEventHandler onMessage = e =>
            {
                if (e.Event == ApplicationEventArgs.EventType.RESULT_READ_FROM_DEVICE) lock (live) live.Add((Result)e.Data);
            };
            mStub.F.GetCommonMessageMediator().MessageReceived += onMessage;

            Assert.True(await dev.StartProtocol(p.UUID));
            Assert.True(await Poll(dev, () => dev.DeviceStatus == DeviceStatusEnum.Executing && dev.ActiveProtocolName == p.Name));
            Assert.True(dev.TimeRemaining > TimeSpan.Zero);
            dev.ESELiveUpdateWait = 0;
            dev.EnableLiveResults = true;
            Assert.True(await Poll(dev, () => dev.DeviceStatus == DeviceStatusEnum.Ready));
            mStub.F.GetCommonMessageMediator().MessageReceived -= onMessage;

            Assert.True(live.Count >= 2);
            int Points(Result r) => r.GetWellData(r.UsedFilters[0], 2).Count;
            Assert.True(Points(live.Last()) > Points(live.First()));
            List<ResultFileParser.DataPoint> well2 = live.Last().GetWellData(live.Last().UsedFilters[0], 2);
            Assert.True(well2.Last().Value > well2.First().Value);
        }

        [Fact]
        public async Task LiveResultsSwitchedOnWhileAFinishedRunIsReportedShowTheNextRun()
        {
            IHwDevice dev = await ReadyDevice();
            Protocol p = await UploadedProtocol(dev, 1);
            Assert.True(await dev.StartProtocol(p.UUID));
            Assert.True(await Poll(dev, () => dev.ExeStatus.ProtocolName == p.Name && dev.DeviceStatus == DeviceStatusEnum.Ready));
            string first = dev.ExeStatus.ResultUUID;
            Result shown = null;
            MessageReceivedEventHandler onMessage = e =>
            {
                if (e.Event == ApplicationEventArgs.EventType.RESULT_READ_FROM_DEVICE) shown = (Result)e.Data;
            };
            mStub.F.GetCommonMessageMediator().MessageReceived += onMessage;

            dev.ESELiveUpdateWait = 0;
            dev.EnableLiveResults = true;
            Assert.True(await dev.StartProtocol(p.UUID));
            bool delivered = await Poll(dev, () => shown != null);
            mStub.F.GetCommonMessageMediator().MessageReceived -= onMessage;

            Assert.True(delivered);
            Assert.NotEqual(first, dev.ExeStatus.ResultUUID);
            Assert.Equal(Guid.Parse(dev.ExeStatus.ResultUUID), shown.UUID);
        }

        [Fact]
        public async Task ResultIsNewThenDownloadedThenDeletedOnTheInstrument()
        {
            IHwDevice dev = await ReadyDevice();
            Protocol p = await UploadedProtocol(dev, 1);
            Assert.True(await dev.StartProtocol(p.UUID));
            string id = null;
            Assert.True(await Poll(dev, () => (id = dev.ExeStatus.ResultUUID) != null && dev.ExeStatus.ProtocolName == p.Name
                                             && dev.DeviceStatus == DeviceStatusEnum.Ready));
            Assert.True(await RowIs(dev, true, id, "1"));
            Assert.Equal(dev.MResultManager.NewResultsTable.Rows.Cast<DataRow>().Count(r => r["State"].ToString() != "0"), dev.NewResults);

            // The next run, after live results were switched on and off: the poll that sees its
            // result fetches the finished run's final result.
            dev.EnableLiveResults = true;
            dev.EnableLiveResults = false;
            Assert.True(await dev.StartProtocol(p.UUID));
            Assert.True(await Poll(dev, () => dev.ExeStatus.Active && dev.ExeStatus.ResultUUID != id));
            Assert.Equal(Guid.Parse(id), dev.ExeStatus.ActiveResult?.UUID);

            Result res = await dev.GetResult(id);
            Assert.Equal(mStub.Serial, res.DeviceSerialNumber);
            Assert.Equal(p.UUID, res.UsedProtocol.UUID);
            dev.MResultManager.SaveResultFile(res);
            Assert.True(await RowIs(dev, true, id, "0"));

            Assert.True(await dev.DeleteResultFile(id));
            Assert.True(await RowIs(dev, true, id, null));
        }

        [Fact]
        public async Task DateTimeNameConfigurationAndOpenClose()
        {
            IHwDevice dev = await ReadyDevice();
            Assert.True(await dev.PutDateTime());
            dev.Name = "Renamed bench";
            Assert.True(await Poll(dev, () => dev.Name == "Renamed bench"));
            List<KeyValuePair<string, string>> config = await dev.GetConfigurationParamList();
            Assert.Contains(new KeyValuePair<string, string>("name", "Renamed bench"), config);
            Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), config.Find(kv => kv.Key == "datetime").Value);

            Assert.True(await dev.OpenCloseCartridge("open"));
            Assert.True(await Poll(dev, () => dev.SEjectorStatus == DeviceLib.Resources.Resources.hub_ejector_status_open_txt));
            Assert.True(await dev.OpenCloseCartridge("close"));
            Assert.True(await Poll(dev, () => dev.SEjectorStatus == DeviceLib.Resources.Resources.hub_ejector_status_closed_txt));
            Assert.False(await dev.OpenCloseCartridge("sideways"));
        }

        [Fact]
        public async Task TempRunnerFollowsStepsStopEndsItFirmwareUpdateCompletes()
        {
            IHwDevice dev = await ReadyDevice();
            Protocol p = await UploadedProtocol(dev, 1);
            // As FormMultiTemp builds it: 35 °C for 3 min, then 45 °C for 60 min.
            Assert.True(await dev.Start_temp_runner("{\"protocol\":\"" + p.Name + "\",\"run\":[{\"temperature\":30815,\"duration\":180},{\"temperature\":31815,\"duration\":3600}]}"));
            Assert.True(await Poll(dev, () => dev.DeviceStatus == DeviceStatusEnum.Executing && dev.ActiveProtocolName == p.Name));
            await Task.Delay(4500);
            Assert.True(await dev.StopProtocol());
            Assert.True(await Poll(dev, () => dev.DeviceStatus == DeviceStatusEnum.Ready));
            Result res = await dev.GetResult(dev.ExeStatus.ResultUUID);
            Assert.Equal(35.0, res.PlateTemperatures.First().Value, 1);
            Assert.Equal(45.0, res.PlateTemperatures.Last().Value, 1);
            Assert.Contains(res.GetLogMessages(), m => m.Message == "Stopped by user");

            string firmware = Path.GetTempFileName();
            File.WriteAllBytes(firmware, new byte[] { 1, 2, 3 });
            string oldVersion = dev.SwVersion;
            Assert.True(await dev.UploadFirmwareToDevice(firmware));
            Assert.True(await dev.StartSwUpdate());
            Assert.True(await Poll(dev, () => dev.UpgradeStatus?.Progress == 100 && dev.SwVersion != oldVersion));
        }

        [Fact]
        public async Task OtherInstrumentAtTheSameAddressReplacesTheDevice()
        {
            string address = InstrumentFixture.FreeAddress();
            Process first = mStub.Start(address, "SN-FIRST", "First");
            IHwDevice dev = DM.AddDevice(address, "", "");
            Assert.True(await Poll(dev, () => dev.DeviceStatus == DeviceStatusEnum.Ready));
            first.Kill();
            first.WaitForExit();
            mStub.Start(address, "SN-SECOND", "Second");

            Assert.True(await Poll(dev, () => !DM.Devices.Contains(dev)));
            Assert.DoesNotContain(mStub.F.GetDatabaseManager().GetDeviceList(), d => d.SN == "SN-FIRST");
            IHwDevice next = DM.AddDevice(address, "", "");
            Assert.True(await Poll(next, () => next.DeviceStatus == DeviceStatusEnum.Ready));
            Assert.Equal("SN-SECOND", next.SerialNumber);
            DM.RemoveDevice(address);
        }

        /// <summary>
        /// FormMain's Instrument page with a second instrument listed after the active one:
        /// downloads go to the active instrument's folder, deleting a result keeps the list
        /// drawn, and Start warns from the status it has just read, not from the poll before.
        /// </summary>
        [Fact]
        public async Task MainWindowDownloadsDeletesAndStartsOnTheActiveOfTwoInstruments()
        {
            IHwDevice dev = await ReadyDevice();
            Protocol shortRun = await UploadedProtocol(dev, 1), longRun = await UploadedProtocol(dev, 600);
            for (int i = 0; i < 2; i++)
            {
                Assert.True(await dev.StartProtocol(shortRun.UUID));
                await Task.Delay(1500);
            }
            Assert.True(await Poll(dev, () => dev.ExeStatus.Active && dev.ExecutionStatus == DeviceLib.Resources.Resources.hub_protocol_status_completed_txt));
            string otherIp = InstrumentFixture.FreeAddress();
            mStub.Start(otherIp, "SN-OTHER", "Other");
            IHwDevice other = DM.AddDevice(otherIp, "", "");
            Assert.True(await Poll(other, () => other.DeviceStatus == DeviceStatusEnum.Ready));
            string key = (string)typeof(FormMain).GetField("keyName", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Registry.SetValue(key, "S_" + dev.SerialNumber, 1);
            Registry.SetValue(key, "S_" + other.SerialNumber, 1);
            Registry.SetValue(key, "Active", dev.SerialNumber);

            // As under Application.Run, the form's awaits resume on the thread that runs it; this
            // one pumps (with its own context: Mono's belongs to the thread of the first control).
            PumpedContext ui = new PumpedContext();
            System.Threading.SynchronizationContext outer = System.Threading.SynchronizationContext.Current;
            WindowsFormsSynchronizationContext.AutoInstall = false;
            System.Threading.SynchronizationContext.SetSynchronizationContext(ui);
            void Pump(Func<bool> until) { for (int i = 0; i < 150 && !until(); i++) { ui.Run(); Application.DoEvents(); System.Threading.Thread.Sleep(100); } }
            List<string> shown = new List<string>();
            List<Exception> errors = new List<Exception>(); // what the form's handlers threw
            System.Threading.ThreadExceptionEventHandler onError = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += onError;
            FormMain form = new FormMain();
            try
            {
                using (ProgramTests.BoxCloser(shown, w => w.Modal))
                {
                    void Click(string handler) => typeof(FormMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                    ListBox list = (ListBox)typeof(FormMain).GetField("lbDevResults", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    DataTable table = dev.MResultManager.NewResultsTable;
                    form.Show();
                    Click("btnDevices_Click");
                    Pump(() => table.Rows.Cast<DataRow>().Count(r => r["State"].ToString() == "1") >= 2);

                    string results = Path.Combine(TestHome.Root, "Peltalia", dev.SerialNumber, "results");
                    int files = Directory.GetFiles(results, "*.bsr").Length;
                    list.SelectedIndex = table.Rows.IndexOf(table.Rows.Cast<DataRow>().First(r => r["State"].ToString() == "1"));
                    Click("btnDownload_Click");
                    Pump(() => Directory.GetFiles(results, "*.bsr").Length > files);
                    Assert.Equal(files + 1, Directory.GetFiles(results, "*.bsr").Length);
                    Assert.Empty(Directory.GetFiles(Path.Combine(TestHome.Root, "Peltalia", other.SerialNumber, "results")));

                    list.SelectedIndex = -1; // nothing selected: Download and Delete do nothing
                    Click("btnDownload_Click");
                    Click("btnRemoveResult_Click");
                    Pump(() => true);

                    int rows = list.Items.Count;
                    string deleted = table.Rows[0]["Id"].ToString();
                    list.SelectedIndex = 0;
                    Click("btnRemoveResult_Click");
                    Pump(() => list.Items.Count < rows);
                    Assert.Equal(rows - 1, list.Items.Count);
                    Assert.DoesNotContain(table.Rows.Cast<DataRow>(), r => r["Id"].ToString() == deleted);

                    Task<bool> started = dev.StartProtocol(longRun.UUID);
                    Pump(() => started.IsCompleted);
                    Task poll = dev.UpdateDeviceStatus(); // closes the finished run; its status still reads Completed
                    Pump(() => poll.IsCompleted);
                    Click("btnStart_Click");
                    Pump(() => shown.Count == 2);
                }
            }
            finally
            {
                Task<bool> stopped = dev.StopProtocol();
                Pump(() => stopped.IsCompleted);
                // The program's window lives as long as the program; this one stops hearing the instrument.
                mStub.F.GetCommonMessageMediator().MessageReceived -= (MessageReceivedEventHandler)Delegate.CreateDelegate(typeof(MessageReceivedEventHandler), form,
                    typeof(FormMain).GetMethod("MMsgMediator_MessageReceived", BindingFlags.NonPublic | BindingFlags.Instance));
                form.Dispose();
                Application.ThreadException -= onError;
                WindowsFormsSynchronizationContext.AutoInstall = true;
                System.Threading.SynchronizationContext.SetSynchronizationContext(outer);
                DM.RemoveDevice(otherIp);
            }
            Assert.Empty(errors);
            Assert.Equal(new[] { "Attention!", "Attention!" }, shown); // delete confirmed, then "Instrument is running"
        }

        [Fact]
        public async Task UnknownProtocolOrResultGivesFalseOrNull()
        {
            IHwDevice dev = await ReadyDevice();
            Assert.False(await dev.StartProtocol(Guid.NewGuid().ToString()));
            Assert.Null(await dev.DownloadProtocol(Guid.NewGuid().ToString()));
            Assert.Null(await dev.GetResult(Guid.NewGuid().ToString()));
            Assert.False(await dev.DeleteResultFile(Guid.NewGuid().ToString()));
        }
    }
}
