using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DeviceLib;
using Utils;
using Xunit;

namespace Peltalia.Tests
{
    /// <summary>
    /// Tests of the library, each through Factory as the program joins the managers.
    /// </summary>
    public class DeviceLibTests
    {
        private static Protocol NewProtocol(string name)
        {
            Protocol p = new Protocol { Name = name };
            WellCategory g1 = new WellCategory(1, "Default", "blanks", WellCategory.DEFAULT_CATEGORY_COLOR);
            WellCategory g2 = new WellCategory(2, "Alt 1", "", 0x00FF00);
            p.WellCategories.AddRange(new[] { g1, g2 });
            p.Wells.Add(new WellInfo(1, g1, "A1"));
            p.Wells.Add(new WellInfo(5, g2, "sample"));
            p.Filters.Add(new FilterItem("405"));
            p.Filters.Add(new FilterItem("600"));
            return p;
        }

        private static object[] Values(Protocol p)
        {
            return new object[] { p.UUID, p.Name, p.UseTemperature, p.BaseTemperature, p.UseAltTemperature, p.AltTemperature,
                p.Preheating, p.UseShaking, p.ShakingTrigger, p.ShakingPattern, p.ShakingSpeed, p.ShakingAmplitude,
                p.ShakingRecoveryTime, p.ShakingDuration, p.ShakingInterval, p.UseMeasurement, p.Duration, p.MeasurementInterval,
                p.LogInterval, string.Join(",", p.Filters.Select(f => f.Name)),
                string.Join(",", p.WellCategories.Select(c => $"{c.Id} {c.Name} {c.Description} {c.Color}")),
                string.Join(",", p.Wells.Select(w => $"{w.Number} {w.Category.Id} {w.Tag}")) };
        }

        private static List<string> Listen(Factory f)
        {
            var events = new List<string>();
            f.GetCommonMessageMediator().MessageReceived += e => events.Add(e.Event.ToString());
            return events;
        }

        [Fact]
        public void SavedProtocolOpensWithEveryValue_KeepsItsFileOnSave_AndDeletes()
        {
            Factory f = TestHome.Fresh();
            ProtocolManager pm = f.GetProtocolManager();
            var events = Listen(f);
            pm.CreateNewProtocol();
            Protocol p = pm.ActiveProtocol;
            Protocol template = NewProtocol("Growth 37");
            p.Name = template.Name; p.Wells = template.Wells; p.WellCategories = template.WellCategories; p.Filters = template.Filters;
            p.Filters.Add(new FilterItem("750"));
            p.RemoveFilter("750");
            p.UseTemperature = p.UseAltTemperature = p.Preheating = p.UseShaking = p.UseMeasurement = true;
            p.BaseTemperature = 37.5; p.AltTemperature = 30.25;
            p.ShakingTrigger = Protocol.ShakeTrigger.TRIGGER_RECURRING; p.ShakingPattern = Protocol.ShakePattern.DOUBLE_ORBITAL;
            p.ShakingSpeed = 75000; p.ShakingAmplitude = 1000;
            p.ShakingRecoveryTime = TimeSpan.FromSeconds(5); p.ShakingDuration = TimeSpan.FromMinutes(1);
            p.ShakingInterval = TimeSpan.FromMinutes(10); p.Duration = new TimeSpan(1, 2, 3, 0);
            p.MeasurementInterval = TimeSpan.FromMinutes(15); p.LogInterval = TimeSpan.FromMinutes(10);
            object[] saved = Values(p);

            pm.SaveProtocol(p);
            Assert.Equal(p.UUID, Assert.Single(pm.Protocols).Id);
            Protocol q = pm.OpenProtocol(p.FilePath);
            Assert.Equal(saved, Values(q));
            Assert.Same(q.WellCategories[1], q.Wells[1].Category);

            string path = p.FilePath;
            q.Name = "Growth 38";
            pm.SaveProtocol(q);
            Assert.Equal(path, q.FilePath);
            Assert.Equal("Growth 38", Assert.Single(pm.Protocols).Name);

            Assert.True(pm.DeleteProtocol(q.UUID));
            Assert.Empty(pm.Protocols);
            Assert.Empty(Directory.GetFiles(f.GetFileManager().ProtocolFolder));
            Assert.Equal(new[] { "EVENT_NEW_PROTOCOL_CREATED", "EVENT_SAVE_PROTOCOL", "EVENT_SAVE_PROTOCOL", "EVENT_DELET_PROTOCOL" }, events);
        }

        [Fact]
        public void ProtocolsSortByTheFourModes()
        {
            Factory f = TestHome.Fresh();
            ProtocolManager pm = f.GetProtocolManager();
            string[] names = { "b", "c", "a" };
            for (int i = 0; i < names.Length; i++)
            {
                Protocol p = NewProtocol(names[i]);
                pm.SaveProtocol(p);
                File.SetLastWriteTime(p.FilePath, DateTime.Now.AddHours(i - 3));
            }
            f.GetDatabaseManager().UpdateLocalProtocols();
            var modes = new[] { (SortingModeManager.SortingMode.A_Z, "abc"), (SortingModeManager.SortingMode.Z_A, "cba"),
                (SortingModeManager.SortingMode.LATEST_FIRST, "acb"), (SortingModeManager.SortingMode.OLDEST_FIRST, "bca") };
            foreach (var (mode, order) in modes)
            {
                f.GetSortingModeManager().Mode = mode;
                Assert.Equal(order, string.Concat(pm.RefreshList().Select(p => p.Name)));
            }
        }

        [Fact]
        public void ResultFileOpensWithAllItsData_AndATruncatedOneKeepsWhatCameBefore()
        {
            TestHome.Fresh();
            Guid id = Guid.NewGuid();
            DateTime start = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            byte[] raw = Bsr.Run(NewProtocol("Kinetics"), id, start);
            Result r = new Result(raw);

            Assert.Equal("Kinetics", r.Name);
            Assert.Equal("sample", r.UsedProtocol.Wells[1].Tag);
            Assert.Equal("SN-100", r.DeviceSerialNumber);
            Assert.Equal(id, r.UUID);
            Assert.Equal(start.ToLocalTime(), r.ProtocolStartTime);
            Assert.Equal(new uint[] { 1, 2 }, r.UsedFilters);
            Assert.Equal(new[] { 0.5, 0.75 }, r.GetWellData(1, 1).Select(d => d.Value));
            Assert.Equal(new[] { 60.0, 120.0 }, r.GetWellData(1, 5).Select(d => d.Time.TotalSeconds));
            Assert.Null(r.GetWellData(2, 5));
            Assert.Equal(25.0, Assert.Single(r.PlateTemperatures).Value, 6);
            Assert.Equal(45.0, Assert.Single(r.ChamberHumidity).Value);
            Assert.Empty(r.LidTemperatures);
            Assert.Equal("shaking", Assert.Single(r.GetLogMessages()).Message);
            Assert.Equal("lamp", Assert.Single(r.GetErrorMessages()).Message);
            Assert.Equal("door", Assert.Single(r.GetWarningMessages()).Message);
            Assert.Equal(start.ToLocalTime().AddSeconds(120), r.LastDataStoringTime);

            // The file ends 20 bytes into the second measurement block (30 bytes), before the error,
            // warning and end blocks (21, 21 and 17 bytes).
            Result cut = new Result(raw.Take(raw.Length - 17 - 21 - 21 - 10).ToArray());
            Assert.Equal(new[] { 0.5 }, cut.GetWellData(1, 1).Select(d => d.Value));
            Assert.Single(cut.GetLogMessages());
            Assert.Empty(cut.GetErrorMessages());
        }

        [Fact]
        public void ResultManagerSavesListsSortedOpensAndArchives()
        {
            Factory f = TestHome.Fresh();
            ResultManager rm = f.GetResultManager();
            var events = Listen(f);
            Guid a = Guid.NewGuid(), b = Guid.NewGuid();
            rm.SaveResultFile(new Result(Bsr.Run(NewProtocol("Run A"), a, new DateTime(2024, 1, 1))));
            rm.SaveResultFile(new Result(Bsr.Run(NewProtocol("Run B"), b, new DateTime(2024, 2, 1))));
            Assert.True(File.Exists(f.GetFileManager().GetResultFilePath("bsc_Run A")));

            rm.sortmode = SortingModeManager.SortingMode.LATEST_FIRST;
            rm.RefreshList();
            Assert.Equal(new[] { "Run B", "Run A" }, rm.Results.Select(x => x.Name));
            rm.sortmode = SortingModeManager.SortingMode.OLDEST_FIRST;
            rm.RefreshList();
            Assert.Equal(new[] { "Run A", "Run B" }, rm.Results.Select(x => x.Name));

            Result opened = rm.OpenResultFile(a.ToString());
            Assert.Equal("Run A", opened.Name);
            Assert.True(File.Exists(opened.FilePath));

            rm.ArchiveResultFile(a.ToString());
            Assert.Equal(new[] { "Run B" }, rm.Results.Select(x => x.Name));
            Assert.True(File.Exists(f.GetFileManager().GetArchiveFilePath("bsc_Run A")));
            Assert.Null(rm.OpenResultFile(a.ToString()));
            Assert.Equal(new[] { "ResultsListUpdated" }, events);

            // A results folder that cannot be written to: no file name comes back.
            string folder = f.GetFileManager().ResultFolder;
            Directory.Delete(folder, true);
            File.WriteAllText(folder, "");
            Assert.Null(rm.SaveResultFile(new Result(Bsr.Run(NewProtocol("Run C"), Guid.NewGuid(), new DateTime(2024, 3, 1)))));
        }

        [Fact]
        public void SavedDevicesComeBackAfterARestartWithTheirFilters_ARemovedOneDoesNot()
        {
            Factory f = TestHome.Fresh();
            DeviceManager dm = f.GetDeviceManager();
            IHwDevice alpha = dm.AddDevice("127.0.0.250", "Alpha", "SN-A");
            alpha.Filters = new List<FilterInfo> { new FilterInfo(1, "405"), new FilterInfo(2, "600") };
            f.GetDatabaseManager().SaveDevice(alpha);
            f.GetDatabaseManager().SaveDevice(dm.AddDevice("127.0.0.251", "Beta", "SN-B"));

            f = TestHome.Restart();
            dm = f.GetDeviceManager();
            Assert.Equal(2, dm.AddKnownDevices());
            IHwDevice a = dm.Devices.Single(d => d.SerialNumber == "SN-A");
            Assert.Equal(("127.0.0.250", "Alpha"), (a.IPAddress, a.Name));
            Assert.Equal(new[] { "1 405", "2 600" }, a.Filters.Select(x => $"{x.Id} {x.Name}"));

            dm.SetActiveDevice("SN-B");
            var events = Listen(f);
            dm.RemoveDevice("127.0.0.251");
            Assert.Null(dm.ActiveDevice);
            Assert.Equal(new[] { "ActiveDeviceClosed" }, events);

            dm = TestHome.Restart().GetDeviceManager();
            dm.AddKnownDevices();
            Assert.Equal(new[] { "SN-A" }, dm.Devices.Select(d => d.SerialNumber));
        }

        [Fact]
        public void SettingsKeepLanguageAndDebugModeAcrossARestart_FirstStartWritesDefaults()
        {
            SettingsManager s = TestHome.Fresh().GetSettingsManager();
            Assert.True(File.Exists(TestHome.Root + "/Peltalia/settings/settings.bss"));
            Assert.Equal(SettingsManager.LanguageType.en_US, s.ActiveLanguage);
            Assert.False(s.DebugMode);
            s.ActiveLanguage = SettingsManager.LanguageType.fi_FI;
            s.DebugMode = true;

            s = TestHome.Restart().GetSettingsManager();
            Assert.Equal(SettingsManager.LanguageType.fi_FI, s.ActiveLanguage);
            Assert.True(s.DebugMode);
        }

        [Fact]
        public async Task InstrumentThatDoesNotAnswerShowsOffline()
        {
            Factory f = TestHome.Fresh();
            IHwDevice dev = f.GetDeviceManager().AddDevice("127.0.0.254", "", "");
            var events = Listen(f);
            dev.UpdateDeviceStatus();
            for (int i = 0; i < 100 && dev.ConnectionStatus == ConnectionStatusEnum.Connecting; i++)
                await Task.Delay(100);
            Assert.Equal(CommonDefs.IsNetworkAvailable() ? ConnectionStatusEnum.NotAvailable : ConnectionStatusEnum.NetworkError, dev.ConnectionStatus);
            Assert.Equal("Offline", dev.StatusTxt);
            Assert.Equal(new[] { "EVENT_DEVICE_STATUS_CHANGED" }, events);
        }

        // Rules and error paths

        [Fact]
        public void SaveAsCopiesWithANewUuidIntoAFileOfItsOwn()
        {
            ProtocolManager pm = TestHome.Fresh().GetProtocolManager();
            Protocol p = NewProtocol("Assay");
            pm.SaveProtocol(p);
            pm.CreateNewProtocol(p, true);
            Protocol copy = pm.ActiveProtocol;
            copy.Wells.Clear();
            pm.SaveProtocol(copy);

            Assert.NotEqual(p.UUID, copy.UUID);
            Assert.EndsWith("bsc_Assay (1).bsp", copy.FilePath);
            Assert.Equal(2, pm.Protocols.Count);
            Assert.Equal(2, pm.OpenProtocol(p.FilePath).Wells.Count);
            Assert.Equal(p.UUID, new Protocol(p, false).UUID);
        }

        [Fact]
        public void UnreadableOrUnknownProtocolsGiveNullAndFalse()
        {
            Factory f = TestHome.Fresh();
            ProtocolManager pm = f.GetProtocolManager();
            string bad = f.GetFileManager().GetProtocolFilePath("bsc_bad");
            File.WriteAllText(bad, "not json");
            Assert.Null(pm.OpenProtocol(bad));
            Assert.Null(pm.OpenProtocol(bad + ".missing"));
            Assert.False(pm.DeleteProtocol(Guid.NewGuid().ToString()));
        }

        [Fact]
        public void LocalizedDescriptionReadsTheResourceTextWithNoCultureSet()
        {
            Assert.Null(DeviceLib.Resources.Resources.Culture);
            Assert.Equal(DeviceLib.Resources.Resources.hub_ejector_status_open_txt,
                         new LocalizedDescriptionAttribute("hub_ejector_status_open_txt", typeof(DeviceLib.Resources.Resources)).Description);
        }

        [Fact]
        public void Md5KeepsTextsApartThatDifferOnlyInNonAsciiLetters()
        {
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", MyUtils.CalculateMD5Hash("abc"));
            Assert.NotEqual(MyUtils.CalculateMD5Hash("Kinetik ä"), MyUtils.CalculateMD5Hash("Kinetik ö"));
        }

        [Fact]
        public void AResultWithoutFilterBlockTakesTheActiveDevicesFilters()
        {
            Factory f = TestHome.Fresh();
            DeviceManager dm = f.GetDeviceManager();
            dm.AddDevice("127.0.0.250", "Alpha", "SN-A").Filters = new List<FilterInfo> { new FilterInfo(3, "600"), new FilterInfo(4, "405") };
            dm.SetActiveDevice("SN-A");
            byte[] raw = Bsr.Header(NewProtocol("Old"), Guid.NewGuid(), "SN-A", DateTime.UtcNow)
                .Concat(Bsr.Measurement(60, 4, (1, 0.5))).ToArray();
            Result r = new Result(raw);
            Assert.Equal(new uint[] { 4, 3 }, r.UsedFilters);
            Assert.Equal(0.5, Assert.Single(r.GetWellData(4, 1)).Value);
        }
    }
}
