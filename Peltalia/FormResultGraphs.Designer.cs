using System.Drawing;
using System.Windows.Forms;

namespace Peltalia
{
    partial class FormResultGraphs
    {
        private void InitializeComponent()
        {
            this.paLeft = new Panel();
            this.lbResults = new ListBox();
            this.paLeftBottom = new Panel();
            this.cbLive = new CheckBox();
            this.numUDDeviceTime = new NumericUpDown();
            this.laMinutes = new Label();
            this.btnCSV = new Button();
            this.btnBSM = new Button();
            this.btnExcel = new Button();
            this.btnArchive = new Button();
            this.paPlates = new Panel();
            this.btnAll = new Button();
            this.btnNone = new Button();
            this.laFilter = new Label();
            this.cbFilter = new ComboBox();
            this.laPlate1 = new Label();
            this.laPlate2 = new Label();
            this.paPlate1 = new Panel();
            this.paPlate2 = new Panel();
            this.laGroups = new Label();
            this.clbGroups = new CheckedListBox();
            this.paCharts = new Panel();
            this.paGraph = new Panel();
            this.paTemp = new Panel();
            ((System.ComponentModel.ISupportInitialize)(this.numUDDeviceTime)).BeginInit();
            this.SuspendLayout();

            this.lbResults.Dock = DockStyle.Fill;
            this.lbResults.IntegralHeight = false;
            this.lbResults.SelectedIndexChanged += new System.EventHandler(this.lbResults_SelectedIndexChanged);

            this.cbLive.Location = new Point(8, 8);
            this.cbLive.Size = new Size(100, 22);
            this.cbLive.Text = "Live mode";
            this.cbLive.CheckedChanged += new System.EventHandler(this.cbLive_CheckedChanged);
            this.numUDDeviceTime.Location = new Point(110, 8);
            this.numUDDeviceTime.Size = new Size(50, 22);
            this.numUDDeviceTime.Minimum = 1;
            this.numUDDeviceTime.Maximum = 120;
            this.numUDDeviceTime.ValueChanged += new System.EventHandler(this.numUDDeviceTime_ValueChanged);
            this.laMinutes.Location = new Point(164, 11);
            this.laMinutes.Size = new Size(80, 20);
            this.laMinutes.Text = "min interval";
            this.btnCSV.Location = new Point(8, 40);
            this.btnCSV.Size = new Size(110, 28);
            this.btnCSV.Text = "Export CSV";
            this.btnCSV.Click += new System.EventHandler(this.btnCSV_Click);
            this.btnBSM.Location = new Point(124, 40);
            this.btnBSM.Size = new Size(110, 28);
            this.btnBSM.Text = "Export BSM";
            this.btnBSM.Click += new System.EventHandler(this.btnBSM_Click);
            this.btnExcel.Location = new Point(8, 74);
            this.btnExcel.Size = new Size(110, 28);
            this.btnExcel.Text = "Export Excel";
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            this.btnArchive.Location = new Point(124, 74);
            this.btnArchive.Size = new Size(110, 28);
            this.btnArchive.Text = "Archive";
            this.btnArchive.Click += new System.EventHandler(this.btnArchive_Click);
            this.paLeftBottom.Dock = DockStyle.Bottom;
            this.paLeftBottom.Height = 110;
            this.paLeftBottom.Controls.AddRange(new Control[] { this.cbLive, this.numUDDeviceTime, this.laMinutes, this.btnCSV, this.btnBSM, this.btnExcel, this.btnArchive });
            this.paLeft.Dock = DockStyle.Left;
            this.paLeft.Width = 245;
            this.paLeft.Controls.Add(this.lbResults);
            this.paLeft.Controls.Add(this.paLeftBottom);

            this.btnAll.Location = new Point(8, 6);
            this.btnAll.Size = new Size(60, 26);
            this.btnAll.Text = "All";
            this.btnAll.Click += new System.EventHandler(this.btnAllNone_Click);
            this.btnNone.Location = new Point(72, 6);
            this.btnNone.Size = new Size(60, 26);
            this.btnNone.Text = "None";
            this.btnNone.Click += new System.EventHandler(this.btnAllNone_Click);
            this.laFilter.Location = new Point(150, 11);
            this.laFilter.Size = new Size(40, 20);
            this.laFilter.Text = "Filter";
            this.cbFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFilter.Location = new Point(192, 7);
            this.cbFilter.Size = new Size(150, 24);
            this.cbFilter.SelectedIndexChanged += new System.EventHandler(this.cbFilter_SelectedIndexChanged);
            this.laPlate1.Location = new Point(8, 38);
            this.laPlate1.Size = new Size(100, 18);
            this.laPlate1.Text = "Plate 1";
            this.laPlate2.Location = new Point(314, 38);
            this.laPlate2.Size = new Size(100, 18);
            this.laPlate2.Text = "Plate 2";
            this.paPlate1.BackColor = Color.White;
            this.paPlate1.Location = new Point(8, 58);
            this.paPlate1.Size = new Size(300, 370);
            this.paPlate1.Paint += new PaintEventHandler(this.paPlate_Paint);
            this.paPlate1.MouseClick += new MouseEventHandler(this.paPlate_MouseClick);
            this.paPlate2.BackColor = Color.White;
            this.paPlate2.Location = new Point(314, 58);
            this.paPlate2.Size = new Size(300, 370);
            this.paPlate2.Paint += new PaintEventHandler(this.paPlate_Paint);
            this.paPlate2.MouseClick += new MouseEventHandler(this.paPlate_MouseClick);
            this.laGroups.Location = new Point(8, 434);
            this.laGroups.Size = new Size(100, 18);
            this.laGroups.Text = "Groups";
            this.clbGroups.CheckOnClick = true;
            this.clbGroups.MultiColumn = true;
            this.clbGroups.ColumnWidth = 150;
            this.clbGroups.Location = new Point(8, 454);
            this.clbGroups.Size = new Size(606, 100);
            this.clbGroups.ItemCheck += new ItemCheckEventHandler(this.clbGroups_ItemCheck);
            this.paPlates.Dock = DockStyle.Left;
            this.paPlates.Width = 622;
            this.paPlates.Controls.AddRange(new Control[] { this.btnAll, this.btnNone, this.laFilter, this.cbFilter, this.laPlate1, this.laPlate2, this.paPlate1, this.paPlate2, this.laGroups, this.clbGroups });

            this.paGraph.Dock = DockStyle.Fill;
            this.paGraph.Paint += new PaintEventHandler(this.paGraph_Paint);
            this.paGraph.Resize += new System.EventHandler(this.paChart_Resize);
            this.paTemp.Dock = DockStyle.Bottom;
            this.paTemp.Height = 220;
            this.paTemp.Paint += new PaintEventHandler(this.paTemp_Paint);
            this.paTemp.Resize += new System.EventHandler(this.paChart_Resize);
            this.paCharts.Dock = DockStyle.Fill;
            this.paCharts.Controls.Add(this.paGraph);
            this.paCharts.Controls.Add(this.paTemp);

            this.ClientSize = new Size(1400, 600);
            this.Controls.Add(this.paCharts);
            this.Controls.Add(this.paPlates);
            this.Controls.Add(this.paLeft);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormResultGraphs";
            ((System.ComponentModel.ISupportInitialize)(this.numUDDeviceTime)).EndInit();
            this.ResumeLayout(false);
        }

        private Panel paLeft;
        private ListBox lbResults;
        private Panel paLeftBottom;
        private CheckBox cbLive;
        public NumericUpDown numUDDeviceTime;
        private Label laMinutes;
        private Button btnCSV;
        private Button btnBSM;
        private Button btnExcel;
        private Button btnArchive;
        private Panel paPlates;
        private Button btnAll;
        private Button btnNone;
        private Label laFilter;
        private ComboBox cbFilter;
        private Label laPlate1;
        private Label laPlate2;
        public Panel paPlate1;
        public Panel paPlate2;
        private Label laGroups;
        private CheckedListBox clbGroups;
        private Panel paCharts;
        private Panel paGraph;
        private Panel paTemp;
    }
}
