namespace ControlLibrary1
{
    partial class EmptyPlate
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmptyPlate));
            this.paPlate = new System.Windows.Forms.Panel();
            this.laPlate = new System.Windows.Forms.Label();
            this.paTop = new System.Windows.Forms.Panel();
            this.btnALL = new System.Windows.Forms.Button();
            this.chkCol10 = new System.Windows.Forms.CheckBox();
            this.chkCol9 = new System.Windows.Forms.CheckBox();
            this.chkCol8 = new System.Windows.Forms.CheckBox();
            this.chkCol7 = new System.Windows.Forms.CheckBox();
            this.chkCol6 = new System.Windows.Forms.CheckBox();
            this.chkCol5 = new System.Windows.Forms.CheckBox();
            this.chkCol4 = new System.Windows.Forms.CheckBox();
            this.chkCol3 = new System.Windows.Forms.CheckBox();
            this.chkCol2 = new System.Windows.Forms.CheckBox();
            this.chkCol1 = new System.Windows.Forms.CheckBox();
            this.paLeft = new System.Windows.Forms.Panel();
            this.chkRow20 = new System.Windows.Forms.CheckBox();
            this.chkRow19 = new System.Windows.Forms.CheckBox();
            this.chkRow18 = new System.Windows.Forms.CheckBox();
            this.chkRow17 = new System.Windows.Forms.CheckBox();
            this.chkRow16 = new System.Windows.Forms.CheckBox();
            this.chkRow15 = new System.Windows.Forms.CheckBox();
            this.chkRow14 = new System.Windows.Forms.CheckBox();
            this.chkRow13 = new System.Windows.Forms.CheckBox();
            this.chkRow12 = new System.Windows.Forms.CheckBox();
            this.chkRow11 = new System.Windows.Forms.CheckBox();
            this.chkRow10 = new System.Windows.Forms.CheckBox();
            this.chkRow9 = new System.Windows.Forms.CheckBox();
            this.chkRow8 = new System.Windows.Forms.CheckBox();
            this.chkRow7 = new System.Windows.Forms.CheckBox();
            this.chkRow6 = new System.Windows.Forms.CheckBox();
            this.chkRow5 = new System.Windows.Forms.CheckBox();
            this.chkRow4 = new System.Windows.Forms.CheckBox();
            this.chkRow3 = new System.Windows.Forms.CheckBox();
            this.chkRow2 = new System.Windows.Forms.CheckBox();
            this.chkRow1 = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.paPlate.SuspendLayout();
            this.paTop.SuspendLayout();
            this.paLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // paPlate
            // 
            this.paPlate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("paPlate.BackgroundImage")));
            this.paPlate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.paPlate.Controls.Add(this.laPlate);
            this.paPlate.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.paPlate.Location = new System.Drawing.Point(32, 27);
            this.paPlate.Name = "paPlate";
            this.paPlate.Size = new System.Drawing.Size(383, 478);
            this.paPlate.TabIndex = 0;
            this.toolTip1.SetToolTip(this.paPlate, "Well X");
            this.paPlate.Paint += new System.Windows.Forms.PaintEventHandler(this.paPlate_Paint);
            this.paPlate.MouseClick += new System.Windows.Forms.MouseEventHandler(this.paPlate_MouseClick);
            this.paPlate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.paPlate_MouseMove);
            // 
            // laPlate
            // 
            this.laPlate.AutoSize = true;
            this.laPlate.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laPlate.Location = new System.Drawing.Point(161, 8);
            this.laPlate.Name = "laPlate";
            this.laPlate.Size = new System.Drawing.Size(50, 18);
            this.laPlate.TabIndex = 0;
            this.laPlate.Text = "Plate 1";
            // 
            // paTop
            // 
            this.paTop.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.paTop.Controls.Add(this.btnALL);
            this.paTop.Controls.Add(this.chkCol10);
            this.paTop.Controls.Add(this.chkCol9);
            this.paTop.Controls.Add(this.chkCol8);
            this.paTop.Controls.Add(this.chkCol7);
            this.paTop.Controls.Add(this.chkCol6);
            this.paTop.Controls.Add(this.chkCol5);
            this.paTop.Controls.Add(this.chkCol4);
            this.paTop.Controls.Add(this.chkCol3);
            this.paTop.Controls.Add(this.chkCol2);
            this.paTop.Controls.Add(this.chkCol1);
            this.paTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.paTop.Location = new System.Drawing.Point(0, 0);
            this.paTop.Name = "paTop";
            this.paTop.Padding = new System.Windows.Forms.Padding(65, 0, 0, 0);
            this.paTop.Size = new System.Drawing.Size(427, 27);
            this.paTop.TabIndex = 27;
            this.toolTip1.SetToolTip(this.paTop, "Select colum");
            // 
            // btnALL
            // 
            this.btnALL.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnALL.BackgroundImage")));
            this.btnALL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnALL.Location = new System.Drawing.Point(3, 1);
            this.btnALL.Name = "btnALL";
            this.btnALL.Size = new System.Drawing.Size(30, 24);
            this.btnALL.TabIndex = 34;
            this.toolTip1.SetToolTip(this.btnALL, "Clear/Select all");
            this.btnALL.UseVisualStyleBackColor = true;
            this.btnALL.Click += new System.EventHandler(this.btnALL_Click);
            // 
            // chkCol10
            // 
            this.chkCol10.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkCol10.Location = new System.Drawing.Point(371, 0);
            this.chkCol10.Name = "chkCol10";
            this.chkCol10.Size = new System.Drawing.Size(34, 27);
            this.chkCol10.TabIndex = 33;
            this.chkCol10.Tag = "10";
            this.toolTip1.SetToolTip(this.chkCol10, "Select col 10");
            this.chkCol10.UseVisualStyleBackColor = true;
            this.chkCol10.Click += new System.EventHandler(this.chkCol1_Click);
            // 
            // chkCol9
            // 
            this.chkCol9.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkCol9.Location = new System.Drawing.Point(337, 0);
            this.chkCol9.Name = "chkCol9";
            this.chkCol9.Size = new System.Drawing.Size(34, 27);
            this.chkCol9.TabIndex = 32;
            this.chkCol9.Tag = "9";
            this.toolTip1.SetToolTip(this.chkCol9, "Select col 9");
            this.chkCol9.UseVisualStyleBackColor = true;
            this.chkCol9.Click += new System.EventHandler(this.chkCol1_Click);
            // 
            // chkCol8
            // 
            this.chkCol8.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkCol8.Location = new System.Drawing.Point(303, 0);
            this.chkCol8.Name = "chkCol8";
            this.chkCol8.Size = new System.Drawing.Size(34, 27);
            this.chkCol8.TabIndex = 31;
            this.chkCol8.Tag = "8";
            this.toolTip1.SetToolTip(this.chkCol8, "Select col 8");
            this.chkCol8.UseVisualStyleBackColor = true;
            this.chkCol8.Click += new System.EventHandler(this.chkCol1_Click);
            // 
            // chkCol7
            // 
            this.chkCol7.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkCol7.Location = new System.Drawing.Point(269, 0);
            this.chkCol7.Name = "chkCol7";
            this.chkCol7.Size = new System.Drawing.Size(34, 27);
            this.chkCol7.TabIndex = 30;
            this.chkCol7.Tag = "7";
            this.toolTip1.SetToolTip(this.chkCol7, "Select col 7");
            this.chkCol7.UseVisualStyleBackColor = true;
            this.chkCol7.Click += new System.EventHandler(this.chkCol1_Click);
            // 
            // chkCol6
            // 
            this.chkCol6.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkCol6.Location = new System.Drawing.Point(235, 0);
            this.chkCol6.Name = "chkCol6";
            this.chkCol6.Size = new System.Drawing.Size(34, 27);
            this.chkCol6.TabIndex = 29;
            this.chkCol6.Tag = "6";
            this.toolTip1.SetToolTip(this.chkCol6, "Select col 6");
            this.chkCol6.UseVisualStyleBackColor = true;
            this.chkCol6.Click += new System.EventHandler(this.chkCol1_Click);
            // 
            // chkCol5
            // 
            this.chkCol5.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkCol5.Location = new System.Drawing.Point(201, 0);
            this.chkCol5.Name = "chkCol5";
            this.chkCol5.Size = new System.Drawing.Size(34, 27);
            this.chkCol5.TabIndex = 28;
            this.chkCol5.Tag = "5";
            this.toolTip1.SetToolTip(this.chkCol5, "Select col 5");
            this.chkCol5.UseVisualStyleBackColor = true;
            this.chkCol5.Click += new System.EventHandler(this.chkCol1_Click);
            // 
            // chkCol4
            // 
            this.chkCol4.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkCol4.Location = new System.Drawing.Point(167, 0);
            this.chkCol4.Name = "chkCol4";
            this.chkCol4.Size = new System.Drawing.Size(34, 27);
            this.chkCol4.TabIndex = 27;
            this.chkCol4.Tag = "4";
            this.toolTip1.SetToolTip(this.chkCol4, "Select col 4");
            this.chkCol4.UseVisualStyleBackColor = true;
            this.chkCol4.Click += new System.EventHandler(this.chkCol1_Click);
            // 
            // chkCol3
            // 
            this.chkCol3.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkCol3.Location = new System.Drawing.Point(133, 0);
            this.chkCol3.Name = "chkCol3";
            this.chkCol3.Size = new System.Drawing.Size(34, 27);
            this.chkCol3.TabIndex = 26;
            this.chkCol3.Tag = "3";
            this.toolTip1.SetToolTip(this.chkCol3, "Select col 3");
            this.chkCol3.UseVisualStyleBackColor = true;
            this.chkCol3.Click += new System.EventHandler(this.chkCol1_Click);
            // 
            // chkCol2
            // 
            this.chkCol2.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkCol2.Location = new System.Drawing.Point(99, 0);
            this.chkCol2.Margin = new System.Windows.Forms.Padding(14, 3, 3, 3);
            this.chkCol2.Name = "chkCol2";
            this.chkCol2.Size = new System.Drawing.Size(34, 27);
            this.chkCol2.TabIndex = 25;
            this.chkCol2.Tag = "2";
            this.toolTip1.SetToolTip(this.chkCol2, "Select col 2");
            this.chkCol2.UseVisualStyleBackColor = true;
            this.chkCol2.Click += new System.EventHandler(this.chkCol1_Click);
            // 
            // chkCol1
            // 
            this.chkCol1.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkCol1.Location = new System.Drawing.Point(65, 0);
            this.chkCol1.Name = "chkCol1";
            this.chkCol1.Size = new System.Drawing.Size(34, 27);
            this.chkCol1.TabIndex = 24;
            this.chkCol1.Tag = "1";
            this.chkCol1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this.chkCol1, "Select col 1");
            this.chkCol1.UseVisualStyleBackColor = true;
            this.chkCol1.Click += new System.EventHandler(this.chkCol1_Click);
            // 
            // paLeft
            // 
            this.paLeft.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.paLeft.Controls.Add(this.chkRow20);
            this.paLeft.Controls.Add(this.chkRow19);
            this.paLeft.Controls.Add(this.chkRow18);
            this.paLeft.Controls.Add(this.chkRow17);
            this.paLeft.Controls.Add(this.chkRow16);
            this.paLeft.Controls.Add(this.chkRow15);
            this.paLeft.Controls.Add(this.chkRow14);
            this.paLeft.Controls.Add(this.chkRow13);
            this.paLeft.Controls.Add(this.chkRow12);
            this.paLeft.Controls.Add(this.chkRow11);
            this.paLeft.Controls.Add(this.chkRow10);
            this.paLeft.Controls.Add(this.chkRow9);
            this.paLeft.Controls.Add(this.chkRow8);
            this.paLeft.Controls.Add(this.chkRow7);
            this.paLeft.Controls.Add(this.chkRow6);
            this.paLeft.Controls.Add(this.chkRow5);
            this.paLeft.Controls.Add(this.chkRow4);
            this.paLeft.Controls.Add(this.chkRow3);
            this.paLeft.Controls.Add(this.chkRow2);
            this.paLeft.Controls.Add(this.chkRow1);
            this.paLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.paLeft.Location = new System.Drawing.Point(0, 27);
            this.paLeft.Name = "paLeft";
            this.paLeft.Size = new System.Drawing.Size(33, 478);
            this.paLeft.TabIndex = 29;
            this.toolTip1.SetToolTip(this.paLeft, "Select row");
            // 
            // chkRow20
            // 
            this.chkRow20.Location = new System.Drawing.Point(8, 415);
            this.chkRow20.Name = "chkRow20";
            this.chkRow20.Size = new System.Drawing.Size(14, 15);
            this.chkRow20.TabIndex = 19;
            this.chkRow20.Tag = "10";
            this.chkRow20.Text = "checkBox20";
            this.chkRow20.UseVisualStyleBackColor = true;
            this.chkRow20.Click += new System.EventHandler(this.chkRow2_Click);
            // 
            // chkRow19
            // 
            this.chkRow19.Location = new System.Drawing.Point(8, 395);
            this.chkRow19.Name = "chkRow19";
            this.chkRow19.Size = new System.Drawing.Size(14, 15);
            this.chkRow19.TabIndex = 18;
            this.chkRow19.Tag = "10";
            this.chkRow19.Text = "checkBox1";
            this.chkRow19.UseVisualStyleBackColor = true;
            this.chkRow19.Click += new System.EventHandler(this.chkRow1_Click);
            // 
            // chkRow18
            // 
            this.chkRow18.Location = new System.Drawing.Point(8, 375);
            this.chkRow18.Name = "chkRow18";
            this.chkRow18.Size = new System.Drawing.Size(14, 15);
            this.chkRow18.TabIndex = 17;
            this.chkRow18.Tag = "9";
            this.chkRow18.Text = "checkBox22";
            this.chkRow18.UseVisualStyleBackColor = true;
            this.chkRow18.Click += new System.EventHandler(this.chkRow2_Click);
            // 
            // chkRow17
            // 
            this.chkRow17.Location = new System.Drawing.Point(8, 355);
            this.chkRow17.Name = "chkRow17";
            this.chkRow17.Size = new System.Drawing.Size(14, 15);
            this.chkRow17.TabIndex = 16;
            this.chkRow17.Tag = "9";
            this.chkRow17.Text = "checkBox1";
            this.chkRow17.UseVisualStyleBackColor = true;
            this.chkRow17.Click += new System.EventHandler(this.chkRow1_Click);
            // 
            // chkRow16
            // 
            this.chkRow16.Location = new System.Drawing.Point(8, 335);
            this.chkRow16.Name = "chkRow16";
            this.chkRow16.Size = new System.Drawing.Size(14, 15);
            this.chkRow16.TabIndex = 15;
            this.chkRow16.Tag = "8";
            this.chkRow16.Text = "checkBox8";
            this.chkRow16.UseVisualStyleBackColor = true;
            this.chkRow16.Click += new System.EventHandler(this.chkRow2_Click);
            // 
            // chkRow15
            // 
            this.chkRow15.Location = new System.Drawing.Point(8, 315);
            this.chkRow15.Name = "chkRow15";
            this.chkRow15.Size = new System.Drawing.Size(14, 15);
            this.chkRow15.TabIndex = 14;
            this.chkRow15.Tag = "8";
            this.chkRow15.Text = "checkBox1";
            this.chkRow15.UseVisualStyleBackColor = true;
            this.chkRow15.Click += new System.EventHandler(this.chkRow1_Click);
            // 
            // chkRow14
            // 
            this.chkRow14.Location = new System.Drawing.Point(8, 295);
            this.chkRow14.Name = "chkRow14";
            this.chkRow14.Size = new System.Drawing.Size(14, 15);
            this.chkRow14.TabIndex = 13;
            this.chkRow14.Tag = "7";
            this.chkRow14.Text = "checkBox10";
            this.chkRow14.UseVisualStyleBackColor = true;
            this.chkRow14.Click += new System.EventHandler(this.chkRow2_Click);
            // 
            // chkRow13
            // 
            this.chkRow13.Location = new System.Drawing.Point(8, 275);
            this.chkRow13.Name = "chkRow13";
            this.chkRow13.Size = new System.Drawing.Size(14, 15);
            this.chkRow13.TabIndex = 12;
            this.chkRow13.Tag = "7";
            this.chkRow13.Text = "checkBox1";
            this.chkRow13.UseVisualStyleBackColor = true;
            this.chkRow13.Click += new System.EventHandler(this.chkRow1_Click);
            // 
            // chkRow12
            // 
            this.chkRow12.Location = new System.Drawing.Point(8, 255);
            this.chkRow12.Name = "chkRow12";
            this.chkRow12.Size = new System.Drawing.Size(14, 15);
            this.chkRow12.TabIndex = 11;
            this.chkRow12.Tag = "6";
            this.chkRow12.Text = "checkBox12";
            this.chkRow12.UseVisualStyleBackColor = true;
            this.chkRow12.Click += new System.EventHandler(this.chkRow2_Click);
            // 
            // chkRow11
            // 
            this.chkRow11.Location = new System.Drawing.Point(8, 235);
            this.chkRow11.Name = "chkRow11";
            this.chkRow11.Size = new System.Drawing.Size(14, 15);
            this.chkRow11.TabIndex = 10;
            this.chkRow11.Tag = "6";
            this.chkRow11.Text = "checkBox1";
            this.chkRow11.UseVisualStyleBackColor = true;
            this.chkRow11.Click += new System.EventHandler(this.chkRow1_Click);
            // 
            // chkRow10
            // 
            this.chkRow10.Location = new System.Drawing.Point(8, 215);
            this.chkRow10.Name = "chkRow10";
            this.chkRow10.Size = new System.Drawing.Size(14, 15);
            this.chkRow10.TabIndex = 9;
            this.chkRow10.Tag = "5";
            this.chkRow10.Text = "checkBox14";
            this.chkRow10.UseVisualStyleBackColor = true;
            this.chkRow10.Click += new System.EventHandler(this.chkRow2_Click);
            // 
            // chkRow9
            // 
            this.chkRow9.Location = new System.Drawing.Point(8, 195);
            this.chkRow9.Name = "chkRow9";
            this.chkRow9.Size = new System.Drawing.Size(14, 15);
            this.chkRow9.TabIndex = 8;
            this.chkRow9.Tag = "5";
            this.chkRow9.Text = "checkBox1";
            this.chkRow9.UseVisualStyleBackColor = true;
            this.chkRow9.Click += new System.EventHandler(this.chkRow1_Click);
            // 
            // chkRow8
            // 
            this.chkRow8.Location = new System.Drawing.Point(8, 175);
            this.chkRow8.Name = "chkRow8";
            this.chkRow8.Size = new System.Drawing.Size(14, 15);
            this.chkRow8.TabIndex = 7;
            this.chkRow8.Tag = "4";
            this.chkRow8.Text = "checkBox4";
            this.chkRow8.UseVisualStyleBackColor = true;
            this.chkRow8.Click += new System.EventHandler(this.chkRow2_Click);
            // 
            // chkRow7
            // 
            this.chkRow7.Location = new System.Drawing.Point(8, 155);
            this.chkRow7.Name = "chkRow7";
            this.chkRow7.Size = new System.Drawing.Size(14, 15);
            this.chkRow7.TabIndex = 6;
            this.chkRow7.Tag = "4";
            this.chkRow7.Text = "checkBox1";
            this.chkRow7.UseVisualStyleBackColor = true;
            this.chkRow7.Click += new System.EventHandler(this.chkRow1_Click);
            // 
            // chkRow6
            // 
            this.chkRow6.Location = new System.Drawing.Point(8, 135);
            this.chkRow6.Name = "chkRow6";
            this.chkRow6.Size = new System.Drawing.Size(14, 15);
            this.chkRow6.TabIndex = 5;
            this.chkRow6.Tag = "3";
            this.chkRow6.Text = "checkBox6";
            this.chkRow6.UseVisualStyleBackColor = true;
            this.chkRow6.Click += new System.EventHandler(this.chkRow2_Click);
            // 
            // chkRow5
            // 
            this.chkRow5.Location = new System.Drawing.Point(8, 115);
            this.chkRow5.Name = "chkRow5";
            this.chkRow5.Size = new System.Drawing.Size(14, 15);
            this.chkRow5.TabIndex = 4;
            this.chkRow5.Tag = "3";
            this.chkRow5.Text = "checkBox1";
            this.chkRow5.UseVisualStyleBackColor = true;
            this.chkRow5.Click += new System.EventHandler(this.chkRow1_Click);
            // 
            // chkRow4
            // 
            this.chkRow4.Location = new System.Drawing.Point(8, 95);
            this.chkRow4.Name = "chkRow4";
            this.chkRow4.Size = new System.Drawing.Size(14, 15);
            this.chkRow4.TabIndex = 3;
            this.chkRow4.Tag = "2";
            this.chkRow4.Text = "checkBox2";
            this.chkRow4.UseVisualStyleBackColor = true;
            this.chkRow4.Click += new System.EventHandler(this.chkRow2_Click);
            // 
            // chkRow3
            // 
            this.chkRow3.Location = new System.Drawing.Point(8, 75);
            this.chkRow3.Name = "chkRow3";
            this.chkRow3.Size = new System.Drawing.Size(14, 15);
            this.chkRow3.TabIndex = 2;
            this.chkRow3.Tag = "2";
            this.chkRow3.Text = "checkBox1";
            this.chkRow3.UseVisualStyleBackColor = true;
            this.chkRow3.Click += new System.EventHandler(this.chkRow1_Click);
            // 
            // chkRow2
            // 
            this.chkRow2.Location = new System.Drawing.Point(8, 55);
            this.chkRow2.Name = "chkRow2";
            this.chkRow2.Size = new System.Drawing.Size(14, 15);
            this.chkRow2.TabIndex = 1;
            this.chkRow2.Tag = "1";
            this.chkRow2.Text = "checkBox1";
            this.chkRow2.UseVisualStyleBackColor = true;
            this.chkRow2.Click += new System.EventHandler(this.chkRow2_Click);
            // 
            // chkRow1
            // 
            this.chkRow1.Location = new System.Drawing.Point(8, 35);
            this.chkRow1.Name = "chkRow1";
            this.chkRow1.Size = new System.Drawing.Size(14, 15);
            this.chkRow1.TabIndex = 0;
            this.chkRow1.Tag = "1";
            this.chkRow1.Text = "checkBox1";
            this.chkRow1.UseVisualStyleBackColor = true;
            this.chkRow1.Click += new System.EventHandler(this.chkRow1_Click);
            // 
            // EmptyPlate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.paLeft);
            this.Controls.Add(this.paTop);
            this.Controls.Add(this.paPlate);
            this.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "EmptyPlate";
            this.Size = new System.Drawing.Size(427, 505);
            this.paPlate.ResumeLayout(false);
            this.paPlate.PerformLayout();
            this.paTop.ResumeLayout(false);
            this.paLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel paTop;
        private System.Windows.Forms.Button btnALL;
        private System.Windows.Forms.CheckBox chkCol10;
        private System.Windows.Forms.CheckBox chkCol9;
        private System.Windows.Forms.CheckBox chkCol8;
        private System.Windows.Forms.CheckBox chkCol7;
        private System.Windows.Forms.CheckBox chkCol6;
        private System.Windows.Forms.CheckBox chkCol5;
        private System.Windows.Forms.CheckBox chkCol4;
        private System.Windows.Forms.CheckBox chkCol3;
        private System.Windows.Forms.CheckBox chkCol2;
        private System.Windows.Forms.CheckBox chkCol1;
        private System.Windows.Forms.Label laPlate;
        private System.Windows.Forms.Panel paLeft;
        private System.Windows.Forms.CheckBox chkRow20;
        private System.Windows.Forms.CheckBox chkRow19;
        private System.Windows.Forms.CheckBox chkRow18;
        private System.Windows.Forms.CheckBox chkRow17;
        private System.Windows.Forms.CheckBox chkRow16;
        private System.Windows.Forms.CheckBox chkRow15;
        private System.Windows.Forms.CheckBox chkRow14;
        private System.Windows.Forms.CheckBox chkRow13;
        private System.Windows.Forms.CheckBox chkRow12;
        private System.Windows.Forms.CheckBox chkRow11;
        private System.Windows.Forms.CheckBox chkRow10;
        private System.Windows.Forms.CheckBox chkRow9;
        private System.Windows.Forms.CheckBox chkRow8;
        private System.Windows.Forms.CheckBox chkRow7;
        private System.Windows.Forms.CheckBox chkRow6;
        private System.Windows.Forms.CheckBox chkRow5;
        private System.Windows.Forms.CheckBox chkRow4;
        private System.Windows.Forms.CheckBox chkRow3;
        private System.Windows.Forms.CheckBox chkRow2;
        private System.Windows.Forms.CheckBox chkRow1;
        public System.Windows.Forms.Panel paPlate;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
