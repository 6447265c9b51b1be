using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClosedXML.Excel;
using ControlLibrary1;
using DeviceLib;
using Xunit;

namespace Peltalia.Tests
{
    /// <summary>
    /// Tests of Peltalia's own forms that run without a user (.ci/test gives them an Xvfb display).
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// A result of two cycles on filters 1 "405" and 2 "600", wells 1 (default name, no group)
        /// and 5 ("sample", group "Alt 1"), saved and opened again by ResultManager as the Results page does.
        /// </summary>
        private static Result OpenedResult(Factory f)
        {
            Protocol p = new Protocol { Name = "Export run" };
            WellCategory g = new WellCategory(2, "Alt 1", "", 0x00FF00);
            p.WellCategories.Add(g);
            p.Wells.Add(new WellInfo(1, null, "Well-1"));
            p.Wells.Add(new WellInfo(5, g, "sample"));
            p.Filters.AddRange(new[] { new FilterItem("405"), new FilterItem("600") });
            Guid id = Guid.NewGuid();
            byte[] raw = new[]
            {
                Bsr.Header(p, id, "SN-X", new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc)),
                Bsr.Text(10, 0, "[{\"id\":1,\"name\":\"405\"},{\"id\":2,\"name\":\"600\"}]"),
                Bsr.Sensors(30, (Protocol.SensorId.Plate, 31065)),
                Bsr.Measurement(60, 1, (1, 0.1234), (5, 1.25)), Bsr.Measurement(60, 2, (1, 0.2), (5, 2.5)),
                Bsr.Measurement(120, 1, (1, 0.75), (5, 1.5)), Bsr.Measurement(120, 2, (1, 0.3), (5, 3.5)),
                Bsr.Block(5, 150, new byte[4]),
            }.SelectMany(b => b).ToArray();
            f.GetResultManager().SaveResultFile(new Result(raw));
            return f.GetResultManager().OpenResultFile(id.ToString());
        }

        /// <summary>
        /// Every 200 ms answers OK to the open forms that <paramref name="which"/> picks (the message
        /// boxes a test's call shows) and records their titles in <paramref name="shown"/>.
        /// </summary>
        internal static System.Windows.Forms.Timer BoxCloser(List<string> shown, Func<Form, bool> which)
        {
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(which).ToList())
                {
                    shown.Add(box.Text);
                    box.DialogResult = DialogResult.OK;
                }
            };
            closer.Start();
            return closer;
        }

        [Fact]
        public void ExportsAsCsvBsmAndExcelHoldTheWellsValues()
        {
            Result r = OpenedResult(TestHome.Fresh());
            string dir = Path.Combine(TestHome.Root, "export");
            Directory.CreateDirectory(dir);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fi-FI"); // a decimal comma must not split a field
            try
            {
                Export.MakeCSVExport(new SaveFileDialog { FileName = dir + "/r.csv" }, r);
                Export.MakeBSMExport(new SaveFileDialog { FileName = dir + "/r.bsm" }, r);
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
            List<string> shown = new List<string>();
            Directory.CreateDirectory(dir + "/taken.xlsx"); // a folder where the file should go
            using (BoxCloser(shown, w => w.Modal))
            {
                Export.MakeExcelExport(new SaveFileDialog { FileName = dir + "/r.xlsx" }, r);
                Export.MakeExcelExport(new SaveFileDialog { FileName = dir + "/taken.xlsx" }, r);
                Export.ExcelExport(dir + "/taken.xlsx", r);
            }
            Assert.Equal(new[] { "Excel export", "Excel export" }, shown); // the two that could not be saved

            Assert.Equal(new[] { "Filter: 1", "Time,Well-1,sample(5),", "00:01:00,0.123,1.25,", "00:02:00,0.75,1.5,", "",
                                 "Filter: 2", "Time,Well-1,sample(5),", "00:01:00,0.2,2.5,", "00:02:00,0.3,3.5,", "" },
                         File.ReadAllLines(dir + "/r.csv"));

            // 200 well names, 201 lines per filter and cycle, start and end.
            string[] bsm = File.ReadAllLines(dir + "/r.bsm");
            Assert.Equal(200 + 2 * 2 * 201 + 2, bsm.Length);
            Assert.Equal(new[] { "D,0,Well-1", "D,1", "D,4,sample" }, new[] { bsm[0], bsm[1], bsm[4] });
            Assert.Matches(@"^A,1,0,-1,[\d.]+,0$", bsm[200]);
            Assert.Matches(@"^A,1,0,0,[\d.]+,0\.123$", bsm[201]);
            DateTime At(string line) => DateTime.FromOADate(double.Parse(line.Split(',')[4], CultureInfo.InvariantCulture));
            Assert.Equal(r.ProtocolStartTime.AddSeconds(60), At(bsm[201]), TimeSpan.FromSeconds(1)); // cycle 0, well 1
            Assert.Equal(r.ProtocolStartTime.AddSeconds(120), At(bsm[200 + 201]), TimeSpan.FromSeconds(1)); // cycle 1's line
            Assert.Matches(@"^A,1,0,1,[\d.]+,0$", bsm[202]);
            Assert.Matches(@"^A,2,1,4,[\d.]+,3\.5$", bsm[200 + 3 * 201 + 5]);
            Assert.EndsWith(" (00 00:02:00) : Measurement Completed", bsm.Last());

            using (XLWorkbook book = new XLWorkbook(dir + "/r.xlsx"))
            {
                Assert.Equal(new[] { "Info", "405", "600", "Sensors" }, book.Worksheets.Select(s => s.Name));
                IXLWorksheet info = book.Worksheet("Info");
                string Info(string key) => info.Column(1).CellsUsed().First(c => c.GetString() == key).CellRight().GetString();
                Assert.Equal(("<unknown>", "SN-X", "Export run"), (Info("Device Name"), Info("Device S/N"), Info("Protocol Name")));
                IXLWorksheet f1 = book.Worksheet("405"), f2 = book.Worksheet("600");
                Assert.Equal(new[] { "Well-1", "sample(5)", "Default", "Alt 1" },
                             new[] { f1.Cell(1, 2), f1.Cell(1, 3), f1.Cell(2, 2), f1.Cell(2, 3) }.Select(c => c.GetString()));
                Assert.Equal(new[] { 0.123, 1.25, 0.75, 1.5, 3.5 },
                             new[] { f1.Cell(3, 2), f1.Cell(3, 3), f1.Cell(4, 2), f1.Cell(4, 3), f2.Cell(4, 3) }.Select(c => c.GetDouble()));
                Assert.Equal(("Plate", 37.5), (book.Worksheet("Sensors").Cell(1, 2).GetString(), book.Worksheet("Sensors").Cell(2, 2).GetDouble()));
            }
        }

        [Fact]
        public void ShippedIQTestOpensAsAProtocol_AndOldInstrumentsGetLoopbackAddresses()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Peltalia.exe"); // its build output, not xunit's shadow copy
            Protocol p = TestHome.Fresh().GetProtocolManager().OpenProtocol(Path.Combine(Path.GetDirectoryName(exe), "bsc_IQ-test.bsp"));
            Assert.Equal("IQ-test", p.Name);
            Assert.NotEmpty(p.Wells);
            Assert.NotEmpty(p.Filters);

            // btnAddOld_Click appends a last octet 0..254 to the setting.
            string prefix = ConfigurationManager.OpenExeConfiguration(exe).AppSettings.Settings["OldDeviceIpPrefix"].Value;
            Assert.All(new[] { "0", "254" }, octet => Assert.True(IPAddress.IsLoopback(IPAddress.Parse(prefix + octet))));
        }

        [Fact]
        public void ProtocolSavedInTheMainWindowReopensWithEveryValueItHad()
        {
            ProtocolManager pm = TestHome.Fresh().GetProtocolManager();
            pm.CreateNewProtocol();
            Protocol p = pm.ActiveProtocol;
            p.Name = "Shake";
            p.UseShaking = true;
            p.Wells.Add(new WellInfo(1, null, "Well-1"));
            p.Filters.Add(new FilterItem("405"));
            p.Duration = TimeSpan.FromHours(2);
            p.MeasurementInterval = TimeSpan.FromMinutes(5);
            pm.SaveProtocol(p);
            List<string> shown = new List<string>();
            using (BoxCloser(shown, w => w.Modal))
            using (FormMain form = new FormMain())
            {
                ComboBox Combo(string name) => (ComboBox)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                form.Show(); // Load opens the only protocol; Shown warns that no instrument is known
                foreach ((int type, int pattern) in new[] { (4, 1), (1, 2) })
                {
                    Combo("cbShakeType").SelectedIndex = type;
                    Combo("cbShakePattern").SelectedIndex = pattern;
                    form.btnSaveProto_Click(null, EventArgs.Empty); // saves, then opens the file again
                    Assert.Equal((type, pattern), (Combo("cbShakeType").SelectedIndex, Combo("cbShakePattern").SelectedIndex));
                    string saved = File.ReadAllText(form.CurrentProtocol.FilePath);
                    Protocol reopened = pm.OpenProtocol(form.CurrentProtocol.FilePath);
                    Assert.Equal(((Protocol.ShakeTrigger)type, (Protocol.ShakePattern)pattern), (reopened.ShakingTrigger, reopened.ShakingPattern));
                    form.btnSaveProto_Click(null, EventArgs.Empty); // nothing changed: the same file
                    Assert.Equal(saved, File.ReadAllText(form.CurrentProtocol.FilePath));
                }
                typeof(FormMain).GetMethod("BtnEditProto_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.True(((NumericUpDown)typeof(FormMain).GetField("nUDTemp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Enabled);
            }
            Assert.Equal("Warning", Assert.Single(shown));
        }

        [Fact]
        public void MultiTempScheduleOpensWithItsStepsUpToTheFirstMalformedLine()
        {
            ProtocolManager pm = TestHome.Fresh().GetProtocolManager();
            pm.CreateNewProtocol();
            Protocol p = pm.ActiveProtocol;
            p.Name = "Steps";
            p.LogInterval = TimeSpan.FromMinutes(10);
            pm.SaveProtocol(p);
            using (FormMultiTemp form = new FormMultiTemp())
            {
                // As btnSave_Click writes it, beside the protocol and named after it: °C as
                // hundredths of a kelvin, then seconds (1 d 2 h 3 min).
                string csv = Path.GetDirectoryName(p.FilePath) + "\\Steps.csv";
                File.WriteAllLines(csv,
                                   new[] { form.Value2CentK(37.5m) + ", 93780", form.Value2CentK(4m) + ", 60", "30000", "31000, 60" });
                form.MultiTempInit();

                T Find<T>(string name) => (T)(object)form.Controls.Find(name, true).Single();
                DHM_ctrl1 step1 = Find<DHM_ctrl1>("dhM_ctrl11");
                Assert.Equal(2, Find<NumericUpDown>("numLoops").Value);
                Assert.Equal(new[] { 37.5m, 4m, 1, 2, 3 }, new[] { Find<NumericUpDown>("nUDTemp1").Value, Find<NumericUpDown>("nUDTemp2").Value,
                                                                  step1.nudDays.Value, step1.nudHours.Value, step1.nudMinute.Value });
                Assert.False(Find<NumericUpDown>("nUDTemp3").Enabled);
                Assert.Equal(1, Find<ComboBox>("cbSensorLog").SelectedIndex);
                Assert.Equal(37.5, Protocol.CentK2Value(form.Value2CentK(37.5m)));

                // A first field that is no number, or a temperature the control does not take, ends the read.
                File.WriteAllLines(csv, new[] { "abc, 60" });
                form.MultiTempInit();
                Assert.Equal(1, Find<NumericUpDown>("numLoops").Value);
                File.WriteAllLines(csv, new[] { form.Value2CentK(20m) + ", 60", "40000, 60" });
                form.MultiTempInit();
                Assert.Equal((1m, 20m), (Find<NumericUpDown>("numLoops").Value, Find<NumericUpDown>("nUDTemp1").Value));
            }
        }

        [Fact]
        public void ResultsPlateDrawsAHiddenWellOfAGroupAbove50()
        {
            Protocol p = new Protocol();
            p.Wells.Add(new WellInfo(1, new WellCategory(51, "Extra", "", 0xFF0000), "x"));
            using (EmptyPlate plate = new EmptyPlate { FirstWell = 1 })
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(400, 400))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            {
                plate.UpdateResultsData(p);
                plate.ChangeGroup(-51); // as the Results page hides a group
                plate.paPlate_PaintX(1f, new PaintEventArgs(g, new System.Drawing.Rectangle(0, 0, 400, 400)));
            }
        }

        [Fact]
        public void CommandOnAnInstrumentWithoutSshShowsTheErrorAndReturns()
        {
            TestHome.Fresh();
            string ip = InstrumentFixture.FreeAddress();
            List<string> shown = new List<string>();
            using (FormSFTP form = new FormSFTP())
            using (BoxCloser(shown, w => w != form))
            {
                Assert.Null(form.ExecuteAction("uptime", ip));
            }
            Assert.Equal("Instrument command " + ip, Assert.Single(shown));
        }
    }
}
