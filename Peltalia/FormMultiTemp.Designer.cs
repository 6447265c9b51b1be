namespace Peltalia
{
    partial class FormMultiTemp
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tbFileName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numLoops = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.nUDTemp10 = new System.Windows.Forms.NumericUpDown();
            this.nUDTemp9 = new System.Windows.Forms.NumericUpDown();
            this.nUDTemp8 = new System.Windows.Forms.NumericUpDown();
            this.nUDTemp7 = new System.Windows.Forms.NumericUpDown();
            this.nUDTemp6 = new System.Windows.Forms.NumericUpDown();
            this.nUDTemp5 = new System.Windows.Forms.NumericUpDown();
            this.nUDTemp4 = new System.Windows.Forms.NumericUpDown();
            this.nUDTemp3 = new System.Windows.Forms.NumericUpDown();
            this.nUDTemp2 = new System.Windows.Forms.NumericUpDown();
            this.nUDTemp1 = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.dhM_ctrl110 = new ControlLibrary1.DHM_ctrl1();
            this.dhM_ctrl19 = new ControlLibrary1.DHM_ctrl1();
            this.dhM_ctrl18 = new ControlLibrary1.DHM_ctrl1();
            this.dhM_ctrl17 = new ControlLibrary1.DHM_ctrl1();
            this.dhM_ctrl16 = new ControlLibrary1.DHM_ctrl1();
            this.dhM_ctrl15 = new ControlLibrary1.DHM_ctrl1();
            this.dhM_ctrl14 = new ControlLibrary1.DHM_ctrl1();
            this.dhM_ctrl13 = new ControlLibrary1.DHM_ctrl1();
            this.dhM_ctrl12 = new ControlLibrary1.DHM_ctrl1();
            this.dhM_ctrl11 = new ControlLibrary1.DHM_ctrl1();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.cbSensorLog = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numLoops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp1)).BeginInit();
            this.SuspendLayout();
            // 
            // tbFileName
            // 
            this.tbFileName.Location = new System.Drawing.Point(405, 53);
            this.tbFileName.Name = "tbFileName";
            this.tbFileName.ReadOnly = true;
            this.tbFileName.Size = new System.Drawing.Size(220, 20);
            this.tbFileName.TabIndex = 33;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(407, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 19);
            this.label2.TabIndex = 32;
            this.label2.Text = "File name";
            // 
            // numLoops
            // 
            this.numLoops.Location = new System.Drawing.Point(108, 25);
            this.numLoops.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.numLoops.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numLoops.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numLoops.Name = "numLoops";
            this.numLoops.Size = new System.Drawing.Size(53, 20);
            this.numLoops.TabIndex = 31;
            this.numLoops.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.numLoops.ValueChanged += new System.EventHandler(this.numLoops_ValueChanged);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(48, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 19);
            this.label1.TabIndex = 30;
            this.label1.Text = "Loops";
            // 
            // nUDTemp10
            // 
            this.nUDTemp10.Location = new System.Drawing.Point(214, 357);
            this.nUDTemp10.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.nUDTemp10.Maximum = new decimal(new int[] { 65, 0, 0, 0 });
            this.nUDTemp10.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
            this.nUDTemp10.Name = "nUDTemp10";
            this.nUDTemp10.Size = new System.Drawing.Size(53, 20);
            this.nUDTemp10.TabIndex = 55;
            this.nUDTemp10.Value = new decimal(new int[] { 25, 0, 0, 0 });
            this.nUDTemp10.Click += new System.EventHandler(this.nUDTemp1_Click);
            // 
            // nUDTemp9
            // 
            this.nUDTemp9.Location = new System.Drawing.Point(214, 327);
            this.nUDTemp9.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.nUDTemp9.Maximum = new decimal(new int[] { 65, 0, 0, 0 });
            this.nUDTemp9.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
            this.nUDTemp9.Name = "nUDTemp9";
            this.nUDTemp9.Size = new System.Drawing.Size(53, 20);
            this.nUDTemp9.TabIndex = 54;
            this.nUDTemp9.Value = new decimal(new int[] { 25, 0, 0, 0 });
            this.nUDTemp9.Click += new System.EventHandler(this.nUDTemp1_Click);
            // 
            // nUDTemp8
            // 
            this.nUDTemp8.Location = new System.Drawing.Point(214, 297);
            this.nUDTemp8.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.nUDTemp8.Maximum = new decimal(new int[] { 65, 0, 0, 0 });
            this.nUDTemp8.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
            this.nUDTemp8.Name = "nUDTemp8";
            this.nUDTemp8.Size = new System.Drawing.Size(53, 20);
            this.nUDTemp8.TabIndex = 53;
            this.nUDTemp8.Value = new decimal(new int[] { 25, 0, 0, 0 });
            this.nUDTemp8.Click += new System.EventHandler(this.nUDTemp1_Click);
            // 
            // nUDTemp7
            // 
            this.nUDTemp7.Location = new System.Drawing.Point(214, 267);
            this.nUDTemp7.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.nUDTemp7.Maximum = new decimal(new int[] { 65, 0, 0, 0 });
            this.nUDTemp7.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
            this.nUDTemp7.Name = "nUDTemp7";
            this.nUDTemp7.Size = new System.Drawing.Size(53, 20);
            this.nUDTemp7.TabIndex = 52;
            this.nUDTemp7.Value = new decimal(new int[] { 25, 0, 0, 0 });
            this.nUDTemp7.Click += new System.EventHandler(this.nUDTemp1_Click);
            // 
            // nUDTemp6
            // 
            this.nUDTemp6.Location = new System.Drawing.Point(214, 237);
            this.nUDTemp6.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.nUDTemp6.Maximum = new decimal(new int[] { 65, 0, 0, 0 });
            this.nUDTemp6.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
            this.nUDTemp6.Name = "nUDTemp6";
            this.nUDTemp6.Size = new System.Drawing.Size(53, 20);
            this.nUDTemp6.TabIndex = 51;
            this.nUDTemp6.Value = new decimal(new int[] { 25, 0, 0, 0 });
            this.nUDTemp6.Click += new System.EventHandler(this.nUDTemp1_Click);
            // 
            // nUDTemp5
            // 
            this.nUDTemp5.Location = new System.Drawing.Point(214, 207);
            this.nUDTemp5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.nUDTemp5.Maximum = new decimal(new int[] { 65, 0, 0, 0 });
            this.nUDTemp5.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
            this.nUDTemp5.Name = "nUDTemp5";
            this.nUDTemp5.Size = new System.Drawing.Size(53, 20);
            this.nUDTemp5.TabIndex = 50;
            this.nUDTemp5.Value = new decimal(new int[] { 25, 0, 0, 0 });
            this.nUDTemp5.Click += new System.EventHandler(this.nUDTemp1_Click);
            // 
            // nUDTemp4
            // 
            this.nUDTemp4.Location = new System.Drawing.Point(214, 177);
            this.nUDTemp4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.nUDTemp4.Maximum = new decimal(new int[] { 65, 0, 0, 0 });
            this.nUDTemp4.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
            this.nUDTemp4.Name = "nUDTemp4";
            this.nUDTemp4.Size = new System.Drawing.Size(53, 20);
            this.nUDTemp4.TabIndex = 49;
            this.nUDTemp4.Value = new decimal(new int[] { 25, 0, 0, 0 });
            this.nUDTemp4.Click += new System.EventHandler(this.nUDTemp1_Click);
            // 
            // nUDTemp3
            // 
            this.nUDTemp3.Location = new System.Drawing.Point(214, 147);
            this.nUDTemp3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.nUDTemp3.Maximum = new decimal(new int[] { 65, 0, 0, 0 });
            this.nUDTemp3.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
            this.nUDTemp3.Name = "nUDTemp3";
            this.nUDTemp3.Size = new System.Drawing.Size(53, 20);
            this.nUDTemp3.TabIndex = 48;
            this.nUDTemp3.Value = new decimal(new int[] { 25, 0, 0, 0 });
            this.nUDTemp3.Click += new System.EventHandler(this.nUDTemp1_Click);
            // 
            // nUDTemp2
            // 
            this.nUDTemp2.Location = new System.Drawing.Point(214, 117);
            this.nUDTemp2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.nUDTemp2.Maximum = new decimal(new int[] { 65, 0, 0, 0 });
            this.nUDTemp2.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
            this.nUDTemp2.Name = "nUDTemp2";
            this.nUDTemp2.Size = new System.Drawing.Size(53, 20);
            this.nUDTemp2.TabIndex = 38;
            this.nUDTemp2.Value = new decimal(new int[] { 25, 0, 0, 0 });
            this.nUDTemp2.Click += new System.EventHandler(this.nUDTemp1_Click);
            // 
            // nUDTemp1
            // 
            this.nUDTemp1.Location = new System.Drawing.Point(214, 87);
            this.nUDTemp1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.nUDTemp1.Maximum = new decimal(new int[] { 65, 0, 0, 0 });
            this.nUDTemp1.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
            this.nUDTemp1.Name = "nUDTemp1";
            this.nUDTemp1.Size = new System.Drawing.Size(53, 20);
            this.nUDTemp1.TabIndex = 37;
            this.nUDTemp1.Value = new decimal(new int[] { 25, 0, 0, 0 });
            this.nUDTemp1.Click += new System.EventHandler(this.nUDTemp1_Click);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(195, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 19);
            this.label3.TabIndex = 36;
            this.label3.Text = "Temperature";
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(48, 61);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(141, 18);
            this.label17.TabIndex = 35;
            this.label17.Text = "Days    Hours     Mins";
            // 
            // btnSave
            // 
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.Location = new System.Drawing.Point(525, 91);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(109, 27);
            this.btnSave.TabIndex = 56;
            this.btnSave.Text = "Save schedule";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(28, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(13, 13);
            this.label4.TabIndex = 57;
            this.label4.Text = "1";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(28, 121);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(13, 13);
            this.label5.TabIndex = 58;
            this.label5.Text = "2";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(28, 181);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(13, 13);
            this.label6.TabIndex = 60;
            this.label6.Text = "4";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(28, 151);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(13, 13);
            this.label7.TabIndex = 59;
            this.label7.Text = "3";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(28, 301);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(13, 13);
            this.label8.TabIndex = 64;
            this.label8.Text = "8";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(28, 271);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(13, 13);
            this.label9.TabIndex = 63;
            this.label9.Text = "7";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(28, 241);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(13, 13);
            this.label10.TabIndex = 62;
            this.label10.Text = "6";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(28, 211);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(13, 13);
            this.label11.TabIndex = 61;
            this.label11.Text = "5";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(28, 361);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(19, 13);
            this.label12.TabIndex = 66;
            this.label12.Text = "10";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(28, 331);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(13, 13);
            this.label13.TabIndex = 65;
            this.label13.Text = "9";
            // 
            // dhM_ctrl110
            // 
            this.dhM_ctrl110.AutoSize = true;
            this.dhM_ctrl110.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dhM_ctrl110.Location = new System.Drawing.Point(51, 357);
            this.dhM_ctrl110.Margin = new System.Windows.Forms.Padding(4);
            this.dhM_ctrl110.Name = "dhM_ctrl110";
            this.dhM_ctrl110.Size = new System.Drawing.Size(135, 24);
            this.dhM_ctrl110.TabIndex = 47;
            // 
            // dhM_ctrl19
            // 
            this.dhM_ctrl19.AutoSize = true;
            this.dhM_ctrl19.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dhM_ctrl19.Location = new System.Drawing.Point(51, 327);
            this.dhM_ctrl19.Margin = new System.Windows.Forms.Padding(4);
            this.dhM_ctrl19.Name = "dhM_ctrl19";
            this.dhM_ctrl19.Size = new System.Drawing.Size(135, 24);
            this.dhM_ctrl19.TabIndex = 46;
            // 
            // dhM_ctrl18
            // 
            this.dhM_ctrl18.AutoSize = true;
            this.dhM_ctrl18.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dhM_ctrl18.Location = new System.Drawing.Point(51, 297);
            this.dhM_ctrl18.Margin = new System.Windows.Forms.Padding(4);
            this.dhM_ctrl18.Name = "dhM_ctrl18";
            this.dhM_ctrl18.Size = new System.Drawing.Size(135, 24);
            this.dhM_ctrl18.TabIndex = 45;
            // 
            // dhM_ctrl17
            // 
            this.dhM_ctrl17.AutoSize = true;
            this.dhM_ctrl17.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dhM_ctrl17.Location = new System.Drawing.Point(51, 267);
            this.dhM_ctrl17.Margin = new System.Windows.Forms.Padding(4);
            this.dhM_ctrl17.Name = "dhM_ctrl17";
            this.dhM_ctrl17.Size = new System.Drawing.Size(135, 24);
            this.dhM_ctrl17.TabIndex = 44;
            // 
            // dhM_ctrl16
            // 
            this.dhM_ctrl16.AutoSize = true;
            this.dhM_ctrl16.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dhM_ctrl16.Location = new System.Drawing.Point(51, 237);
            this.dhM_ctrl16.Margin = new System.Windows.Forms.Padding(4);
            this.dhM_ctrl16.Name = "dhM_ctrl16";
            this.dhM_ctrl16.Size = new System.Drawing.Size(135, 24);
            this.dhM_ctrl16.TabIndex = 43;
            // 
            // dhM_ctrl15
            // 
            this.dhM_ctrl15.AutoSize = true;
            this.dhM_ctrl15.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dhM_ctrl15.Location = new System.Drawing.Point(51, 207);
            this.dhM_ctrl15.Margin = new System.Windows.Forms.Padding(4);
            this.dhM_ctrl15.Name = "dhM_ctrl15";
            this.dhM_ctrl15.Size = new System.Drawing.Size(135, 24);
            this.dhM_ctrl15.TabIndex = 42;
            // 
            // dhM_ctrl14
            // 
            this.dhM_ctrl14.AutoSize = true;
            this.dhM_ctrl14.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dhM_ctrl14.Location = new System.Drawing.Point(51, 177);
            this.dhM_ctrl14.Margin = new System.Windows.Forms.Padding(4);
            this.dhM_ctrl14.Name = "dhM_ctrl14";
            this.dhM_ctrl14.Size = new System.Drawing.Size(135, 24);
            this.dhM_ctrl14.TabIndex = 41;
            // 
            // dhM_ctrl13
            // 
            this.dhM_ctrl13.AutoSize = true;
            this.dhM_ctrl13.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dhM_ctrl13.Location = new System.Drawing.Point(51, 147);
            this.dhM_ctrl13.Margin = new System.Windows.Forms.Padding(4);
            this.dhM_ctrl13.Name = "dhM_ctrl13";
            this.dhM_ctrl13.Size = new System.Drawing.Size(135, 24);
            this.dhM_ctrl13.TabIndex = 40;
            // 
            // dhM_ctrl12
            // 
            this.dhM_ctrl12.AutoSize = true;
            this.dhM_ctrl12.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dhM_ctrl12.Location = new System.Drawing.Point(51, 117);
            this.dhM_ctrl12.Margin = new System.Windows.Forms.Padding(4);
            this.dhM_ctrl12.Name = "dhM_ctrl12";
            this.dhM_ctrl12.Size = new System.Drawing.Size(135, 24);
            this.dhM_ctrl12.TabIndex = 39;
            // 
            // dhM_ctrl11
            // 
            this.dhM_ctrl11.AutoSize = true;
            this.dhM_ctrl11.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dhM_ctrl11.Location = new System.Drawing.Point(51, 87);
            this.dhM_ctrl11.Margin = new System.Windows.Forms.Padding(4);
            this.dhM_ctrl11.Name = "dhM_ctrl11";
            this.dhM_ctrl11.Size = new System.Drawing.Size(135, 24);
            this.dhM_ctrl11.TabIndex = 34;
            // 
            // btnOpen
            // 
            this.btnOpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpen.Location = new System.Drawing.Point(405, 91);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(107, 27);
            this.btnOpen.TabIndex = 67;
            this.btnOpen.Text = "Open schedule";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnStart
            // 
            this.btnStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStart.Location = new System.Drawing.Point(410, 134);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(214, 30);
            this.btnStart.TabIndex = 68;
            this.btnStart.Text = "Start multi process";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // cbSensorLog
            // 
            this.cbSensorLog.AllowDrop = true;
            this.cbSensorLog.BackColor = System.Drawing.Color.LightCyan;
            this.cbSensorLog.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSensorLog.FormattingEnabled = true;
            this.cbSensorLog.Items.AddRange(new object[] {
            "15",
            "10",
            "5"});
            this.cbSensorLog.Location = new System.Drawing.Point(287, 85);
            this.cbSensorLog.Name = "cbSensorLog";
            this.cbSensorLog.Size = new System.Drawing.Size(70, 26);
            this.cbSensorLog.TabIndex = 69;
            this.cbSensorLog.SelectedIndexChanged += new System.EventHandler(this.cbSensorLog_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(284, 41);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(98, 38);
            this.label14.TabIndex = 70;
            this.label14.Text = "Sensor log interval (min)";
            // 
            // label15
            // 
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(407, 177);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(239, 54);
            this.label15.TabIndex = 71;
            this.label15.Text = "It´s not allowed to start the protocol from the touch screen of the instrument.";
            // 
            // FormMultiTemp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.ControlBox = false;
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.cbSensorLog);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.nUDTemp10);
            this.Controls.Add(this.nUDTemp9);
            this.Controls.Add(this.nUDTemp8);
            this.Controls.Add(this.nUDTemp7);
            this.Controls.Add(this.nUDTemp6);
            this.Controls.Add(this.nUDTemp5);
            this.Controls.Add(this.nUDTemp4);
            this.Controls.Add(this.nUDTemp3);
            this.Controls.Add(this.dhM_ctrl110);
            this.Controls.Add(this.dhM_ctrl19);
            this.Controls.Add(this.dhM_ctrl18);
            this.Controls.Add(this.dhM_ctrl17);
            this.Controls.Add(this.dhM_ctrl16);
            this.Controls.Add(this.dhM_ctrl15);
            this.Controls.Add(this.dhM_ctrl14);
            this.Controls.Add(this.dhM_ctrl13);
            this.Controls.Add(this.dhM_ctrl12);
            this.Controls.Add(this.nUDTemp2);
            this.Controls.Add(this.nUDTemp1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.dhM_ctrl11);
            this.Controls.Add(this.tbFileName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numLoops);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormMultiTemp";
            this.Text = "Form4";
            this.Shown += new System.EventHandler(this.FormMultiTemp_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.numLoops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTemp1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tbFileName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numLoops;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nUDTemp10;
        private System.Windows.Forms.NumericUpDown nUDTemp9;
        private System.Windows.Forms.NumericUpDown nUDTemp8;
        private System.Windows.Forms.NumericUpDown nUDTemp7;
        private System.Windows.Forms.NumericUpDown nUDTemp6;
        private System.Windows.Forms.NumericUpDown nUDTemp5;
        private System.Windows.Forms.NumericUpDown nUDTemp4;
        private System.Windows.Forms.NumericUpDown nUDTemp3;
        private ControlLibrary1.DHM_ctrl1 dhM_ctrl110;
        private ControlLibrary1.DHM_ctrl1 dhM_ctrl19;
        private ControlLibrary1.DHM_ctrl1 dhM_ctrl18;
        private ControlLibrary1.DHM_ctrl1 dhM_ctrl17;
        private ControlLibrary1.DHM_ctrl1 dhM_ctrl16;
        private ControlLibrary1.DHM_ctrl1 dhM_ctrl15;
        private ControlLibrary1.DHM_ctrl1 dhM_ctrl14;
        private ControlLibrary1.DHM_ctrl1 dhM_ctrl13;
        private ControlLibrary1.DHM_ctrl1 dhM_ctrl12;
        private System.Windows.Forms.NumericUpDown nUDTemp2;
        private System.Windows.Forms.NumericUpDown nUDTemp1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label17;
        private ControlLibrary1.DHM_ctrl1 dhM_ctrl11;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.ComboBox cbSensorLog;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
    }
}
