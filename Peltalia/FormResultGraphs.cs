using DeviceLib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataPoint = DeviceLib.ResultFileParser.DataPoint;

namespace Peltalia
{
    /// <summary>
    /// The results page. The plates are painted by FormMain's emptyPlate1/2 through their
    /// results-view members, which also hold each well's shown/hidden state; mShown mirrors it
    /// for the curves.
    /// </summary>
    public partial class FormResultGraphs : Form
    {
        public static FormResultGraphs RG;
        /// <summary>
        /// The result on the plates and graphs; FormMain clears it on ResultsListUpdated.
        /// </summary>
        public Result fResPlates;
        private ResultFileInfo mShownFile;
        private readonly ResultManager mResultManager = Factory.GetInstance().GetResultManager();
        private readonly bool[] mShown = new bool[201];
        private readonly List<short> mGroupIds = new List<short>();
        private bool mFilling;
        private const float PlateSize = 0.78f;

        public FormResultGraphs()
        {
            InitializeComponent();
            RG = this;
            UpdateView();
        }

        private static FormMain Main => FormMain.MainForm;

        private static short GroupOf(WellInfo w) => w.Category != null ? (short)w.Category.Id : (short)WellCategory.DEFAULT_CATEGORY_ID;

        public void UpdateResultsList()
        {
            mFilling = true;
            lbResults.Items.Clear();
            if (Main.mLiveResult != null)
                lbResults.Items.Add("Live: " + Main.mLiveResult.Name);
            foreach (ResultFileInfo f in Main.mResultFiles)
                lbResults.Items.Add(f.Name + "  (" + f.Started.ToString("g") + ")");
            mFilling = false;
            SelectShown();
            cbLive.Enabled = numUDDeviceTime.Enabled = Factory.GetInstance().GetDeviceManager().ActiveDevice != null;
        }

        /// <summary>
        /// Shows a new live result, keeping the wells shown while it is the same run; otherwise
        /// shows the current result again, since opening a protocol repaints the shared plates.
        /// </summary>
        public void ShowResults()
        {
            if (Main.mLiveResult != null)
            {
                bool sameRun = fResPlates != null && mShownFile == null;
                mShownFile = null;
                ShowResult(Main.mLiveResult, sameRun);
            }
            else if (fResPlates != null)
            {
                ShowResult(fResPlates, true);
            }
            SelectShown();
        }

        public void SetLiveMode(bool live)
        {
            cbLive.Checked = live;
        }

        private void SelectShown()
        {
            int i = -1;
            if (mShownFile != null)
            {
                int k = Main.mResultFiles.FindIndex(f => f.Id == mShownFile.Id);
                if (k >= 0)
                    i = k + (Main.mLiveResult != null ? 1 : 0);
            }
            else if (fResPlates != null && fResPlates == Main.mLiveResult)
            {
                i = 0;
            }
            mFilling = true;
            lbResults.SelectedIndex = i;
            mFilling = false;
        }

        private void lbResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mFilling || lbResults.SelectedIndex < 0)
                return;
            int i = lbResults.SelectedIndex - (Main.mLiveResult != null ? 1 : 0);
            if (i < 0)
            {
                mShownFile = null;
                ShowResult(Main.mLiveResult, false);
                return;
            }
            mShownFile = Main.mResultFiles[i];
            ShowResult(mResultManager.OpenResultFile(mShownFile.Id), false);
        }

        /// <summary>
        /// With keepShown the wells hidden before stay hidden (UnselectAllX, then SelectOne for
        /// each shown well); otherwise every well of the result is shown.
        /// </summary>
        private void ShowResult(Result r, bool keepShown)
        {
            fResPlates = r != null && r.IsValid ? r : null;
            string filter = cbFilter.Text;
            mFilling = true;
            cbFilter.Items.Clear();
            clbGroups.Items.Clear();
            mGroupIds.Clear();
            if (fResPlates != null)
            {
                Protocol p = fResPlates.UsedProtocol;
                Main.emptyPlate1.UpdateResultsData(p);
                Main.emptyPlate2.UpdateResultsData(p);
                if (keepShown)
                {
                    Main.emptyPlate1.UnselectAllX();
                    Main.emptyPlate2.UnselectAllX();
                    foreach (WellInfo w in p.Wells.Where(w => mShown[w.Number]))
                    {
                        if (w.Number > 100)
                            Main.emptyPlate2.SelectOne(w.Number - 100);
                        else
                            Main.emptyPlate1.SelectOne(w.Number);
                    }
                }
                else
                {
                    Array.Clear(mShown, 0, mShown.Length);
                    foreach (WellInfo w in p.Wells)
                        mShown[w.Number] = true;
                }
                foreach (uint f in fResPlates.UsedFilters)
                    cbFilter.Items.Add(fResPlates.GetFilterObject(f).Name);
                if (cbFilter.Items.Count > 0)
                    cbFilter.SelectedIndex = Math.Max(0, cbFilter.Items.IndexOf(filter));
                foreach (WellInfo w in p.Wells)
                {
                    short g = GroupOf(w);
                    if (mGroupIds.Contains(g))
                        continue;
                    mGroupIds.Add(g);
                    string name = w.Category != null && w.Category.Name != "" ? w.Category.Name : "Default";
                    clbGroups.Items.Add(name, p.Wells.Any(x => GroupOf(x) == g && mShown[x.Number]));
                }
            }
            mFilling = false;
            UpdateView();
        }

        private void UpdateView()
        {
            btnCSV.Enabled = btnBSM.Enabled = btnExcel.Enabled = fResPlates != null;
            btnArchive.Enabled = fResPlates != null && mShownFile != null;
            clbGroups.Invalidate();
            paPlate1.Invalidate();
            paPlate2.Invalidate();
            paGraph.Invalidate();
            paTemp.Invalidate();
        }

        private void paPlate_Paint(object sender, PaintEventArgs e)
        {
            if (fResPlates != null)
                (sender == paPlate2 ? Main.emptyPlate2 : Main.emptyPlate1).paPlate_PaintX(PlateSize, e);
        }

        private void paPlate_MouseClick(object sender, MouseEventArgs e)
        {
            if (fResPlates == null)
                return;
            Panel pa = (Panel)sender;
            int n = (pa == paPlate2 ? Main.emptyPlate2 : Main.emptyPlate1).paPlate_MouseClickX(PlateSize, e, pa);
            if (n == 0)
                return;
            mShown[Math.Abs(n) + (pa == paPlate2 ? 100 : 0)] = n > 0;
            paGraph.Invalidate();
        }

        private void btnAllNone_Click(object sender, EventArgs e)
        {
            bool all = sender == btnAll;
            if (all)
            {
                Main.emptyPlate1.SelectAllX();
                Main.emptyPlate2.SelectAllX();
            }
            else
            {
                Main.emptyPlate1.UnselectAllX();
                Main.emptyPlate2.UnselectAllX();
            }
            if (fResPlates != null)
                foreach (WellInfo w in fResPlates.UsedProtocol.Wells)
                    mShown[w.Number] = all;
            mFilling = true;
            for (int i = 0; i < clbGroups.Items.Count; i++)
                clbGroups.SetItemChecked(i, all);
            mFilling = false;
            UpdateView();
        }

        private void clbGroups_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (mFilling)
                return;
            short g = mGroupIds[e.Index];
            bool on = e.NewValue == CheckState.Checked;
            Main.emptyPlate1.ChangeGroup(on ? g : (short)-g);
            Main.emptyPlate2.ChangeGroup(on ? g : (short)-g);
            foreach (WellInfo w in fResPlates.UsedProtocol.Wells.Where(w => GroupOf(w) == g))
                mShown[w.Number] = on;
            UpdateView();
        }

        private void cbFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            paGraph.Invalidate();
        }

        private void paChart_Resize(object sender, EventArgs e)
        {
            ((Control)sender).Invalidate();
        }

        private void paGraph_Paint(object sender, PaintEventArgs e)
        {
            var series = new List<(string, Color, List<DataPoint>)>();
            if (fResPlates != null && cbFilter.SelectedIndex >= 0)
            {
                uint filter = fResPlates.UsedFilters[cbFilter.SelectedIndex];
                foreach (WellInfo w in fResPlates.UsedProtocol.Wells.Where(w => mShown[w.Number]))
                    series.Add((null, Main.emptyPlate1.groupColors[GroupOf(w) > 50 ? 1 : GroupOf(w)], fResPlates.GetWellData(filter, w.Number)));
            }
            DrawChart(e.Graphics, paGraph.ClientRectangle, "Absorbance " + cbFilter.Text, "0.000", series);
        }

        private void paTemp_Paint(object sender, PaintEventArgs e)
        {
            var series = new List<(string, Color, List<DataPoint>)>();
            if (fResPlates != null)
            {
                series.Add(("Plate", Color.Red, fResPlates.PlateTemperatures));
                series.Add(("Lid", Color.Blue, fResPlates.LidTemperatures));
            }
            DrawChart(e.Graphics, paTemp.ClientRectangle, "Temperature °C", "0.0", series);
        }

        /// <summary>
        /// Draws the series over the protocol's duration (or to the last point if later), with
        /// four grid steps.
        /// </summary>
        private void DrawChart(Graphics g, Rectangle area, string title, string format, List<(string Name, Color Color, List<DataPoint> Points)> series)
        {
            g.Clear(Color.White);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.DrawString(title, Font, Brushes.Black, area.Left + 4, area.Top + 2);
            RectangleF plot = new RectangleF(area.Left + 55, area.Top + 22, area.Width - 70, area.Height - 45);
            g.DrawRectangle(Pens.Gray, plot.X, plot.Y, plot.Width, plot.Height);
            List<DataPoint> all = series.Where(s => s.Points != null).SelectMany(s => s.Points).ToList();
            if (all.Count == 0 || plot.Width <= 0 || plot.Height <= 0)
                return;
            double tMax = new[] { 1, fResPlates.UsedProtocol.Duration.TotalSeconds, all.Max(d => d.Time.TotalSeconds) }.Max();
            double yMin = all.Min(d => d.Value), yMax = all.Max(d => d.Value);
            if (yMax - yMin < 1e-6)
            {
                yMin -= 0.5;
                yMax += 0.5;
            }
            for (int i = 0; i <= 4; i++)
            {
                float y = plot.Bottom - i * plot.Height / 4;
                float x = plot.Left + i * plot.Width / 4;
                TimeSpan t = TimeSpan.FromSeconds(i * tMax / 4);
                g.DrawLine(Pens.Gainsboro, plot.Left, y, plot.Right, y);
                g.DrawString((yMin + i * (yMax - yMin) / 4).ToString(format), Font, Brushes.Black, area.Left + 2, y - 7);
                g.DrawString(string.Format("{0}:{1:00}", (int)t.TotalHours, t.Minutes), Font, Brushes.Black, x - 12, plot.Bottom + 3);
            }
            PointF ToPlot(DataPoint d) => new PointF(plot.Left + (float)(d.Time.TotalSeconds / tMax) * plot.Width,
                plot.Bottom - (float)((d.Value - yMin) / (yMax - yMin)) * plot.Height);
            float legendY = plot.Top + 2;
            foreach (var s in series.Where(s => s.Points != null && s.Points.Count > 0))
            {
                using (Pen pen = new Pen(s.Color, 2))
                {
                    if (s.Points.Count > 1)
                        g.DrawLines(pen, s.Points.Select(ToPlot).ToArray());
                    else
                        g.DrawEllipse(pen, ToPlot(s.Points[0]).X - 2, ToPlot(s.Points[0]).Y - 2, 4, 4);
                    if (s.Name != null)
                    {
                        g.DrawString(s.Name, Font, new SolidBrush(s.Color), plot.Right - 60, legendY);
                        legendY += Font.Height;
                    }
                }
            }
        }

        private void SaveAs(string filter, Action<SaveFileDialog, Result> make)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = filter;
            dlg.FileName = fResPlates.Name;
            if (dlg.ShowDialog() == DialogResult.OK)
                make(dlg, fResPlates);
        }

        private void btnCSV_Click(object sender, EventArgs e) => SaveAs("CSV files (*.csv)|*.csv", Export.MakeCSVExport);

        private void btnBSM_Click(object sender, EventArgs e) => SaveAs("BSM files (*.bsm)|*.bsm", Export.MakeBSMExport);

        private void btnExcel_Click(object sender, EventArgs e) => SaveAs("Excel files (*.xlsx)|*.xlsx", Export.MakeExcelExport);

        /// <summary>
        /// ArchiveResultFile moves the file and sends ResultsListUpdated; the list is then read
        /// again through FormMain.
        /// </summary>
        private void btnArchive_Click(object sender, EventArgs e)
        {
            mResultManager.ArchiveResultFile(mShownFile.Id);
            mShownFile = null;
            Main.UpdateResultsList();
            ShowResult(null, false);
        }

        private void cbLive_CheckedChanged(object sender, EventArgs e)
        {
            Main.LiveMode_OnOff(cbLive.Checked);
        }

        private void numUDDeviceTime_ValueChanged(object sender, EventArgs e)
        {
            Main.numUDDeviceTime_ValueChanged();
        }
    }
}
