/*
 * Draws a 100-well plate as ten staggered columns of ten circles and lets the user assign wells to
 * a colour group by clicking wells or by using the column, row and all controls that the designer
 * lays out. State lives in two 10x10 arrays indexed [column, row]. `selected` holds the design
 * view: UpdateWellData fills it from a protocol, paPlate_Paint draws it, and every user change to
 * it is announced through the shared message mediator. `selectedX` holds the results view:
 * UpdateResultsData fills it, a negative value marks a hidden group, and PaintX and MouseClickX
 * read and toggle it at a caller-given scale. Wells are numbered column-major, so well n of a
 * plate sits at [(n-1)/10, (n-1)%10]. FirstWell and DPIScaleFactor should be set before data is
 * loaded or drawn.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DeviceLib;
using Utils;

namespace ControlLibrary1
{
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public partial class EmptyPlate : UserControl
    {
        /// <summary>
        /// 1-based column of the last well hit by paPlate_MouseClick; it is reset to 0 at the start
        /// of every click and stays 0 when the click falls between columns.
        /// </summary>
        int Col;
        /// <summary>
        /// 1-based row of the last clicked well, reset and left at 0 the same way as Col.
        /// </summary>
        int Row;
        /// <summary>
        /// Value btnALL_Click writes into every well. It starts at 0, so the first click clears;
        /// afterwards it alternates between 0 and the selGroup that was current at the previous
        /// click.
        /// </summary>
        byte SelectAll = 0;
        /// <summary>
        /// 0 until FirstWell is assigned; mouse handlers add the 0-based well index to it to get
        /// the well number they report.
        /// </summary>
        private int mFirstWell;
        /// <summary>
        /// Obtained once from the factory singleton; every user edit of `selected` sends a
        /// COLOR_DISPLAY WellChangedOnEmptyplate event through it with no payload.
        /// </summary>
        CommonMessageMediator mMsgMediator = Factory.GetInstance().GetCommonMessageMediator();

        /// <summary>
        /// Horizontal column spacing at scale 1; the DPIScaleFactor setter derives ColDist from it,
        /// while PaintX and MouseClickX multiply it by their own size argument instead.
        /// </summary>
        const float BaseColDist = 33.555f;
        const float BaseRowDist = 39.5f;
        /// <summary>
        /// Top of the odd-indexed columns (1, 3, 5, 7, 9), 18 pixels below the 30 used for
        /// even-indexed columns, which gives the staggered layout.
        /// </summary>
        const int BaseSecondColY = 48;

        /// <summary>
        /// Starts at 0; paPlate_Paint multiplies label offsets by it and PaintX divides by it, so
        /// it should be assigned before either paints.
        /// </summary>
        private float mDPIScaleFactor;
        /// <summary>
        /// Left-click rule in paPlate_MouseClick: 0 toggles a well between 0 and selGroup; any
        /// other value always writes selGroup.
        /// </summary>
        public byte selMode;

        /// <summary>
        /// Recomputes all geometry fields from the base values. Example: 1.25 gives FirstColX 30,
        /// ColDist 41.94, FirstColY 37, WellSize 37, SecondColY 60, LabelOffset 7.
        /// </summary>
        public float DPIScaleFactor {
            get { return mDPIScaleFactor; }
            set {
                mDPIScaleFactor = value;
                FirstColX = (int)(mDPIScaleFactor * 24);
                ColDist = mDPIScaleFactor * BaseColDist;
                FirstColY = (int)(mDPIScaleFactor * 30);
                RowDist = mDPIScaleFactor * BaseRowDist;
                WellSize = (int)(mDPIScaleFactor * 30);
                SecondColY = (int)(mDPIScaleFactor * BaseSecondColY);
                LabelOffset = (int)(mDPIScaleFactor * 6);
            }
        }

        /// <summary>
        /// Scale-1 defaults used until DPIScaleFactor is assigned; paPlate_Paint, the hit tests and
        /// the invalidation rectangles all read these fields.
        /// </summary>
        int FirstColX = 24;
        float ColDist = BaseColDist;

        int FirstColY = 30;
        float RowDist = BaseRowDist;
        int WellSize = 30;
        int SecondColY = BaseSecondColY;
        int LabelOffset = 6;
        /// <summary>
        /// Well list of the last loaded protocol; null until UpdateWellData or UpdateResultsData
        /// runs, and paPlate_MouseMove shows no tooltip while it is null.
        /// </summary>
        private ObservableCollection<WellInfo> wells;
        /// <summary>
        /// Design-view group per well: 0 means unselected, a positive value is a group index into
        /// groupColors, and values above 50 are drawn with colour 1.
        /// </summary>
        public short[,] selected = new short[10, 10];
        /// <summary>
        /// Results-view state: 0 means the well is absent from the protocol, a positive value is a
        /// shown group, and the negated value marks that group as hidden.
        /// </summary>
        private short[,] selectedX = new short[10, 10];
        /// <summary>
        /// Group written by clicks, the column and row checkboxes and btnALL; it is a byte, so it
        /// never exceeds 255.
        /// </summary>
        public byte selGroup = 1;
        /// <summary>
        /// Indexed by group 0..50; entries the caller never fills stay Color.Empty.
        /// </summary>
        public Color[] groupColors = new Color[51];

        /// <summary>
        /// Kept so that UpdateResultsData can be called again with null to reload the same
        /// protocol.
        /// </summary>
        private Protocol mProtocol;
        public EmptyPlate() {
            InitializeComponent();
        }

        /// <summary>
        /// Only reapplies stretching of the background image; it changes no size or geometry field.
        /// </summary>
        public void ResizeToFit()
        {
            paPlate.BackgroundImageLayout = ImageLayout.Stretch;
        }
        /// <summary>
        /// Besides setting the caption, the value is the base of the well numbers reported by the
        /// mouse handlers. 1 or 101 makes them match the mapping in UpdateWellData.
        /// </summary>
        public int FirstWell
        {
            get { return mFirstWell; }
            set {
                mFirstWell = value;
                // Any value other than 1, including 0, shows the second plate's caption.
                if (mFirstWell == 1) {
                    laPlate.Text = "Plate 1";
                }
                else {
                    laPlate.Text = "Plate 2";
                }
            }
        }
        /// <summary>
        /// Draws even-indexed columns first, then odd ones. Each well gets a black ring, a fill in
        /// dark gray or its group colour, and a centred 1..100 label.
        /// </summary>
        private void paPlate_Paint(object sender, PaintEventArgs e) {

            const int lastGroup = 50;
            // Ring pen and bold label font are shared by all 100 wells and disposed at the end;
            // fill brushes are made and disposed per well.
            Pen pen = new Pen(Color.Black, 3);
            Font f = new Font(Font, FontStyle.Bold);
            int Well = 0;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Even column indices 0, 2, 4, 6, 8 start at FirstColY.
            for (int Col = 0; Col < 10; Col += 2) {
                float x = FirstColX + Col * ColDist;

                for (int Row = 0; Row < 10; Row++) {
                    float y = FirstColY + Row * RowDist;

                    e.Graphics.DrawEllipse(pen, x, y, WellSize, WellSize);

                    // Unselected wells stay dark gray; groups above lastGroup fall back to colour
                    // 1 so groupColors is never indexed past 50.
                    SolidBrush b = new SolidBrush(Color.DarkGray);

                    if (selected[Col, Row] > 0) {
                        if (selected[Col, Row] > lastGroup)
                            b.Color = groupColors[1];
                        else
                            b.Color = groupColors[selected[Col, Row]];
                    }

                    // Inset by 1 pixel on each side so the fill stays inside the 3-pixel ring.
                    e.Graphics.FillEllipse(b, x + 1, y + 1, WellSize - 2, WellSize - 2);
                    b.Dispose();

                    Well++;
                    int xoffset;
                    // Well has already been incremented here, so wells 1..9 get offset 10 and
                    // wells from 10 on use LabelOffset.
                    if (Well < 10)
                        xoffset = 10;
                    else
                        xoffset = LabelOffset;
                    // This multiplication uses DPIScaleFactor, so labels shift left to the ring
                    // edge while the factor is still 0.
                    xoffset = (int)(DPIScaleFactor * xoffset);

                    e.Graphics.DrawString(String.Format("{0}", Well), f, Brushes.Black, x + xoffset, y + LabelOffset);
                }

                // Skips the ten numbers of the odd column drawn in the second pass. Example:
                // column 0 ends at 10, this makes 20, and column 2 starts at 21.
                Well += 10;

            }


            // Restarting at 10 makes column 1 show 11..20, column 3 show 31..40, and so on.
            Well = 10;
            int xoffsetWell = LabelOffset;

            for (int Col = 1; Col < 11; Col += 2) {

                float x = FirstColX + Col * ColDist;

                for (int Row = 0; Row < 10; Row++) {

                    float y = SecondColY + Row * RowDist;

                    e.Graphics.DrawEllipse(pen, x, y, WellSize, WellSize);

                    SolidBrush b = new SolidBrush(Color.DarkGray);

                    if (selected[Col, Row] > 0) {
                        if (selected[Col, Row] > lastGroup)
                            b.Color = groupColors[1];
                        else
                            b.Color = groupColors[selected[Col, Row]];
                    }

                    e.Graphics.FillEllipse(b, x + 1, y + 1, WellSize - 2, WellSize - 2);
                    b.Dispose();

                    Well++;
                    // Only the last well of column 9 reaches 100; its three-digit label gets a
                    // smaller left offset.
                    if (Well == 100)
                        xoffsetWell = (int)(DPIScaleFactor * 3);

                    e.Graphics.DrawString(String.Format("{0}", Well), f, Brushes.Black, x + xoffsetWell, y + LabelOffset);
                }

                Well += 10;

            }
            pen.Dispose(); f.Dispose();
        }

        /// <summary>
        /// Results-view painter driven by selectedX at a caller-given scale, independent of the
        /// DPI-derived fields. Shown groups are filled with a black ring, hidden groups get only a
        /// ring in the group colour, and absent wells get a thin gray ring.
        /// </summary>
        public void paPlate_PaintX(float size, PaintEventArgs e)
        {
            Pen pen = new Pen(Color.Black, 3);
            Pen penNotActive = new Pen(Color.DarkGray, 1);

            Font f = new Font(Font.FontFamily, 8, FontStyle.Bold);
            int Well = 0;
            float xoffset;

            // WSize is the ring diameter and WellS the fill diameter; the ring is drawn 1 pixel up
            // and left of the fill.
            float WSize = 30 * size;
            float WellS = 28 * size;
            // The vertical label offset and the first column's x offset are divided by
            // DPIScaleFactor, which must be non-zero here.
            float offsetY = 4 * size / DPIScaleFactor;

            SolidBrush brush = new SolidBrush(Color.DarkGray);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            xoffset = 6 * size / DPIScaleFactor;
            for (int Col = 0; Col < 10; Col += 2)
            {
                float x = (24 + Col * BaseColDist) * size;

                for (int Row = 0; Row < 10; Row++)
                {
                    float y = (30 + Row * BaseRowDist) * size;

                    // Zero means the well is absent from the loaded protocol, so it skips
                    // colouring.
                    if (selectedX[Col, Row] != 0)
                    {
                        if (selectedX[Col, Row] > 0)
                        {

                            const int lastGroup = 50;

                            if (selectedX[Col, Row] > lastGroup)
                                brush.Color = groupColors[1];
                            else
                                brush.Color = groupColors[selectedX[Col, Row]];
                            e.Graphics.FillEllipse(brush, x, y, WellS, WellS);
                            e.Graphics.DrawEllipse(pen, x - 1, y - 1, WSize, WSize);
                        }
                        else
                        {
                            // Negating the value gives the hidden group's index into groupColors;
                            // groups above lastGroup (50) take colour 1, as when shown.
                            using (Pen penNotSelected = new Pen(groupColors[-selectedX[Col, Row] > 50 ? 1 : -selectedX[Col, Row]], 3))
                                e.Graphics.DrawEllipse(penNotSelected, x - 1, y - 1, WSize, WSize);
                        }
                    }
                    else
                        e.Graphics.DrawEllipse(penNotActive, x - 1, y - 1, WSize, WSize);

                    Well++;

                    e.Graphics.DrawString(String.Format("{0}", Well), f, Brushes.Black, x + xoffset, y + offsetY);
                }

                Well += 10;
                // After column 0 (wells 1..10), the remaining even columns start at 21, all
                // two-digit, so the label moves left.
                xoffset = 3 * size / DPIScaleFactor;
            }

            Well = 10;
            // Column 1 carries wells 11..20. Unlike the first pass, this offset is not divided by
            // DPIScaleFactor.
            xoffset = 5 * size;
            for (int Col = 1; Col < 11; Col += 2)
            {

                float x = (24 + Col * BaseColDist) * size;

                for (int Row = 0; Row < 10; Row++)
                {

                    float y = (BaseSecondColY + Row * BaseRowDist) * size;

                    if (selectedX[Col, Row] != 0)
                    {
                        if (selectedX[Col, Row] > 0)
                        {
                            const int lastGroup = 50;
                            if (selectedX[Col, Row] > lastGroup)
                                brush.Color = groupColors[1];
                            else
                                brush.Color = groupColors[selectedX[Col, Row]];
                            e.Graphics.FillEllipse(brush, x, y, WellS, WellS);
                            e.Graphics.DrawEllipse(pen, x - 1, y - 1, WSize, WSize);
                        }
                        else
                        {
                            using (Pen penNotSelected = new Pen(groupColors[-selectedX[Col, Row] > 50 ? 1 : -selectedX[Col, Row]], 3))
                                e.Graphics.DrawEllipse(penNotSelected, x - 1, y - 1, WSize, WSize);
                        }
                    }
                    else
                        e.Graphics.DrawEllipse(penNotActive, x - 1, y - 1, WSize, WSize);

                    Well++;

                    // Well 100 is the only three-digit label and gets the smallest offset.
                    if (Well == 100)
                        xoffset = size;
                    e.Graphics.DrawString(String.Format("{0}", Well), f, Brushes.Black, x + xoffset, y + offsetY);
                }

                Well += 10;
                xoffset = 3 * size;

            }
            // The shared pens, font and brush are released once after both passes.
            pen.Dispose(); penNotActive.Dispose(); f.Dispose(); brush.Dispose();
        }

        /// <summary>
        /// Shared by all ten column checkboxes. Their Tag "1".."10" is the 1-based column, and the
        /// handler writes selGroup or 0 into all ten rows of that column.
        /// </summary>
        private void chkCol1_Click(object sender, EventArgs e) {
            CheckBox chk = (CheckBox)sender;
            int Col = Convert.ToInt32(chk.Tag) - 1;

            if (!chk.Checked) {
                for (int Row = 0; Row < 10; Row++)
                    selected[Col, Row] = 0;
            }
            else {
                for (int Row = 0; Row < 10; Row++)
                    selected[Col, Row] = selGroup;
            }


            int x = FirstColX + (int)(Col * ColDist);

            int y;

            // Even 0-based columns sit at the upper offset, odd ones at SecondColY, matching
            // paPlate_Paint.
            switch (Col) {
                case 0:
                case 2:
                case 4:
                case 6:
                case 8:
                    y = FirstColY;
                    break;
                default:
                    y = SecondColY;
                    break;
            }

            // Repaints only the column strip. Example at scale 1: Tag "3" gives column 2, x = 24 +
            // 67 = 91, y = 30.
            var rect = new Rectangle(x, y, WellSize, (int)(10 * RowDist));

            paPlate.Invalidate(rect);
            mMsgMediator.Send(new ApplicationEventArgs(ApplicationEventArgs.EventSrc.COLOR_DISPLAY, ApplicationEventArgs.EventType.WellChangedOnEmptyplate, null));

        }

        /// <summary>
        /// Handles the odd-numbered row checkboxes (chkRow1, 3, ... 19), whose Tags repeat 1..10.
        /// It sets one row of the even-indexed columns only.
        /// </summary>
        private void chkRow1_Click(object sender, EventArgs e) {
            CheckBox chk = (CheckBox)sender;
            // The Tag is 1-based, so chkRow19 with Tag "10" addresses row index 9.
            int row = Convert.ToInt32(chk.Tag) - 1;

            byte V = 0;
            if (chk.Checked)
                V = selGroup;

            selected[0, row] = V;
            selected[2, row] = V;
            selected[4, row] = V;
            selected[6, row] = V;
            selected[8, row] = V;

            // The strip covers the full plate width even though only every other column changed.
            int Width = (int)(10 * ColDist);
            int Y = FirstColY + (int)(row * RowDist);

            var rect = new Rectangle(FirstColX, Y, Width, WellSize);

            paPlate.Invalidate(rect);
            mMsgMediator.Send(new ApplicationEventArgs(ApplicationEventArgs.EventSrc.COLOR_DISPLAY, ApplicationEventArgs.EventType.WellChangedOnEmptyplate, null));
        }

        /// <summary>
        /// Counterpart for chkRow2, 4, ... 20; it writes the same row index into the odd-indexed
        /// columns, which start at SecondColY.
        /// </summary>
        private void chkRow2_Click(object sender, EventArgs e) {
            CheckBox chk = (CheckBox)sender;
            int row = Convert.ToInt32(chk.Tag) - 1;

            byte V = 0;
            if (chk.Checked)
                V = selGroup;

            selected[1, row] = V;
            selected[3, row] = V;
            selected[5, row] = V;
            selected[7, row] = V;
            selected[9, row] = V;

            int Width = (int)(10 * ColDist);
            int Y = SecondColY + (int)(row * RowDist);

            var rect = new Rectangle(FirstColX, Y, Width, WellSize);

            paPlate.Invalidate(rect);
            mMsgMediator.Send(new ApplicationEventArgs(ApplicationEventArgs.EventSrc.COLOR_DISPLAY, ApplicationEventArgs.EventType.WellChangedOnEmptyplate, null));
        }

        /// <summary>
        /// Toggles between clearing and filling every well with the stored SelectAll value, then
        /// syncs all checkboxes to match.
        /// </summary>
        private void btnALL_Click(object sender, EventArgs e) {
            for (int Col = 0; Col < 10; Col++)
                for (int row = 0; row < 10; row++)
                    selected[Col, row] = SelectAll;

            paPlate.Invalidate();

            // Setting Checked in code does not raise the Click event, so the column and row
            // handlers do not run again here.
            chkCol10.Checked = SelectAll > 0;
            chkCol9.Checked = SelectAll > 0;
            chkCol8.Checked = SelectAll > 0;
            chkCol7.Checked = SelectAll > 0;
            chkCol6.Checked = SelectAll > 0;
            chkCol5.Checked = SelectAll > 0;
            chkCol4.Checked = SelectAll > 0;
            chkCol3.Checked = SelectAll > 0;
            chkCol2.Checked = SelectAll > 0;
            chkCol1.Checked = SelectAll > 0;

            chkRow20.Checked = SelectAll > 0;
            chkRow19.Checked = SelectAll > 0;
            chkRow18.Checked = SelectAll > 0;
            chkRow17.Checked = SelectAll > 0;
            chkRow16.Checked = SelectAll > 0;
            chkRow15.Checked = SelectAll > 0;
            chkRow14.Checked = SelectAll > 0;
            chkRow13.Checked = SelectAll > 0;
            chkRow12.Checked = SelectAll > 0;
            chkRow11.Checked = SelectAll > 0;
            chkRow10.Checked = SelectAll > 0;
            chkRow9.Checked = SelectAll > 0;
            chkRow8.Checked = SelectAll > 0;
            chkRow7.Checked = SelectAll > 0;
            chkRow6.Checked = SelectAll > 0;
            chkRow5.Checked = SelectAll > 0;
            chkRow4.Checked = SelectAll > 0;
            chkRow3.Checked = SelectAll > 0;
            chkRow2.Checked = SelectAll > 0;
            chkRow1.Checked = SelectAll > 0;

            // Flipped after use: the value is captured for the next click. Example: selGroup 3,
            // first click clears and stores 3, second click fills with 3 even if selGroup has
            // since changed.
            if (SelectAll > 0)
                SelectAll = 0;
            else
                SelectAll = selGroup;

            mMsgMediator.Send(new ApplicationEventArgs(ApplicationEventArgs.EventSrc.COLOR_DISPLAY, ApplicationEventArgs.EventType.WellChangedOnEmptyplate, null));
        }

        /// <summary>
        /// Clears the design selection and every checkbox without sending a mediator event. It
        /// resets SelectAll so the next btnALL click fills all wells.
        /// </summary>
        public void UnselectAll() {
            for (int Col = 0; Col < 10; Col++) {
                for (int row = 0; row < 10; row++) {
                    selected[Col, row] = 0;
                }
            }

            paPlate.Invalidate();

            chkCol10.Checked = false;
            chkCol9.Checked = false;
            chkCol8.Checked = false;
            chkCol7.Checked = false;
            chkCol6.Checked = false;
            chkCol5.Checked = false;
            chkCol4.Checked = false;
            chkCol3.Checked = false;
            chkCol2.Checked = false;
            chkCol1.Checked = false;

            chkRow20.Checked = false;
            chkRow19.Checked = false;
            chkRow18.Checked = false;
            chkRow17.Checked = false;
            chkRow16.Checked = false;
            chkRow15.Checked = false;
            chkRow14.Checked = false;
            chkRow13.Checked = false;
            chkRow12.Checked = false;
            chkRow11.Checked = false;
            chkRow10.Checked = false;
            chkRow9.Checked = false;
            chkRow8.Checked = false;
            chkRow7.Checked = false;
            chkRow6.Checked = false;
            chkRow5.Checked = false;
            chkRow4.Checked = false;
            chkRow3.Checked = false;
            chkRow2.Checked = false;
            chkRow1.Checked = false;

            SelectAll = 0;
        }

        /// <summary>
        /// number is 1-based within the plate. The outer index is the column, so well 24 reaches
        /// [2, 3]. Passing 0 wraps to uint.MaxValue and matches nothing. This
        /// method only unhides a well and does not repaint.
        /// </summary>
        public void SelectOne(uint number) {
            number--;
            uint N = 0;
            for (uint Col = 0; Col < 10; Col++) {
                for (uint Row = 0; Row < 10; Row++) {
                    // N counts in the same column-major order as the well labels, so the match
                    // lands on [(number-1)/10, (number-1)%10].
                    if (N++ == number) {
                        if (selectedX[Col, Row] < 0)
                            selectedX[Col, Row] = (short)-selectedX[Col, Row];

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Hides every shown group by negating positive entries; absent wells (0) are untouched,
        /// and nothing is repainted.
        /// </summary>
        public void UnselectAllX() {
            for (uint Col = 0; Col < 10; Col++) {
                for (uint Row = 0; Row < 10; Row++) {
                    if (selectedX[Col, Row] > 0)
                        selectedX[Col, Row] = (short)-selectedX[Col, Row];
                }
            }
        }

        /// <summary>
        /// Reverses UnselectAllX by negating hidden entries back to positive; it does not repaint.
        /// </summary>
        public void SelectAllX() {
            for (uint Col = 0; Col < 10; Col++) {
                for (uint Row = 0; Row < 10; Row++) {
                    if (selectedX[Col, Row] < 0)
                        selectedX[Col, Row] = (short)-selectedX[Col, Row];
                }
            }
        }
        /// <summary>
        /// G's sign selects the action and its magnitude the group. G = -3 hides group 3, G = 3
        /// shows it again, and G = 0 matches nothing because absent wells are skipped.
        /// </summary>
        public void ChangeGroup(short G) {
            for (uint Col = 0; Col < 10; Col++) {
                for (uint Row = 0; Row < 10; Row++) {
                    if (selectedX[Col, Row] != 0) {
                        short value = selectedX[Col, Row];
                        short gr = Math.Abs(value);
                        if (gr == Math.Abs(G)) //Проверка, что группы соответствуют переданному значению
                        {
                            if (value < 0) //Если уже группа скрытая, то
                            {
                                if (G >= 0) //и она меняется
                                    selectedX[Col, Row] = gr; //то отображаем
                            }
                            else if (G <= 0)
                                selectedX[Col, Row] = (short)-gr; //иначе скрываем
                        }
                    }
                }
            }

            // Repaints the whole control synchronously after the pass.
            Refresh();
        }

        /// <summary>
        /// Rebuilds selectedX from the protocol's wells without repainting. Well numbers are
        /// column-major within the plate, so well 24 goes to [2, 3] and well 135 on the second
        /// plate to [3, 4].
        /// </summary>
        public void UpdateResultsData(Protocol p)
        {
            // Nothing is loaded while FirstWell is unset.
            if (mFirstWell == 0) return;

            // Null reuses the protocol from the earlier call, so the first call needs a real one.
            if (p == null) {
                p = mProtocol;
            }
            else
                mProtocol = p;
            wells = p.Wells;
            uint R, C;
            // Cleared first so wells missing from the protocol read as absent (0).
            for (C = 0; C < 10; C++)
                for (R = 0; R < 10; R++)
                    selectedX[C, R] = 0;

            uint first = 1, last = 101;

            // Plate 1 takes wells 1..100; other plates take numbers from 101 up and subtract 101.
            if (mFirstWell == 1) {
                foreach (WellInfo w in wells)
                    if (w.Number < last && w.Number > 0)
                    {
                        // Wells without a category are shown as group 1.
                        int N = (int)w.Number - (int)first;

                        C = (uint)(N / 10);
                        R = (uint)N % 10;

                        if (w.Category != null)
                            selectedX[C, R] = (short)w.Category.Id;
                        else selectedX[C, R] = 1;
                    }
            }
            else {
                foreach (WellInfo w in wells)
                    if (w.Number >= last) {
                        int N = (int)w.Number - (int)last;

                        C = (uint)(N / 10);
                        R = (uint)N % 10;
                        if (w.Category != null)
                            selectedX[C, R] = (short)w.Category.Id;
                        else
                            selectedX[C, R] = 1;
                    }
            }
        }

        /// <summary>
        /// Hit-tests the click against the well grid. A right click on a selected well reports its
        /// number, and a left click edits `selected` according to selMode. Clicks between wells
        /// return without any effect.
        /// </summary>
        private void paPlate_MouseClick(object sender, MouseEventArgs e) {
            Col = 0;
            Row = 0;

            // A column counts only when the x offset falls strictly inside a well's width. Example
            // at scale 1: X = 100 gives 76, which lies in 67.1..97.1, so Col = 3.
            int x = e.Location.X - FirstColX;

            for (int C = 0; C < 10; C++) {
                float cx = C * ColDist;

                if (x > cx && x < cx + WellSize) {
                    Col = C + 1;
                    break;
                }
            }

            if (Col == 0) return;

            int y;

            // An odd 1-based Col is an even 0-based index, so it uses the upper offset.
            if (Col == 1 || Col == 3 || Col == 5 || Col == 7 || Col == 9) {
                y = FirstColY;
            }
            else {
                y = SecondColY;
            }

            int top = y;
            y = e.Location.Y - y;

            for (int R = 0; R < 10; R++) {
                float ry = R * RowDist;

                if (y > ry && y < ry + WellSize) {
                    Row = R + 1;
                    break;
                }
            }

            if (Row == 0) return;

            // Right clicks never change the selection. The loop adds the column-major index to
            // mFirstWell; for example Col 3, Row 2 gives mFirstWell + 21, which is 22 on plate 1.
            if (e.Button == MouseButtons.Right) {
                int Number = mFirstWell;
                bool found = false;

                for (int c = 1; c < 11 && !found; c++) {
                    for (int r = 1; r < 11; r++) {

                        if (c == Col && r == Row) {
                            found = true;
                            break;
                        }
                        Number++;
                    }
                }
                // Unselected wells produce no message.
                if (found && selected[Col - 1, Row - 1] != 0)
                    mMsgMediator.Send(new ApplicationEventArgs(ApplicationEventArgs.EventSrc.DESIGN_DISPLAY, ApplicationEventArgs.EventType.WellDoubleClickedOnEmptyplate, Number));
                return;
            }
            // left button mode
            if (selMode == 0) {
                // In toggle mode, any positive group clears the well, even if it differs from
                // selGroup.
                if (selected[Col - 1, Row - 1] > 0)
                    selected[Col - 1, Row - 1] = 0;
                else
                    selected[Col - 1, Row - 1] = selGroup;
            }
            else
                selected[Col - 1, Row - 1] = selGroup;

            // Uses the column's top saved before y was rebased, so the rectangle covers exactly
            // the clicked well.
            y = top + (int)((Row - 1) * RowDist);
            x = FirstColX + (int)((Col - 1) * ColDist);

            var rect = new Rectangle(x, y, WellSize, WellSize);

            // The event is sent before the repaint request.
            mMsgMediator.Send(new ApplicationEventArgs(ApplicationEventArgs.EventSrc.COLOR_DISPLAY, ApplicationEventArgs.EventType.WellChangedOnEmptyplate, null));

            paPlate.Invalidate(rect);
        }

        /// <summary>
        /// Results-view click at a caller-given scale. It toggles the hit well's sign in selectedX
        /// and returns 0 for a miss or an absent well. Otherwise it returns the 1-based plate-local
        /// number, negative when the well was just hidden and positive when it was shown.
        /// </summary>
        public int paPlate_MouseClickX(float size, MouseEventArgs e, Panel paPlate)
        {
            // The hit width is 6 pixels wider than the ring. At scale 1 the 36-pixel band overlaps
            // the next column by about 2.4 pixels, and the lower column wins there because the
            // loop breaks at the first match.
            int WellSize = (int)(30 * size) + 6;
            int Col = -1;
            int Row = -1;

            float Dist = BaseColDist * size;
            float RDist = BaseRowDist * size;
            float FirstColX = 24 * size;

            int x = e.Location.X - (int)FirstColX;

            for (int C = 0; C < 10; C++)
            {
                float cx = C * Dist;

                if (x > cx && x < cx + WellSize)
                {
                    Col = C;
                    break;
                }
            }

            if (Col < 0)
                return 0;

            int y;
            switch (Col)
            {
                case 0:
                case 2:
                case 4:
                case 6:
                case 8:
                    y = 30;
                    break;
                default:
                    y = BaseSecondColY;
                    break;
            }

            y = (int)(y * size);
            int top = y;

            y = e.Location.Y - y;

            for (int R = 0; R < 10; R++)
            {
                float ry = R * RDist;

                if (y > ry && y < ry + WellSize)
                {
                    Row = R;
                    break;
                }
            }

            // 0 is never a valid well number, so it signals that nothing was toggled.
            if (Row < 0 || selectedX[Col, Row] == 0)
                return 0;

            bool found = false;
            int Well = 1;
            for (int c = 0; c < 10 && !found; c++)
            {
                for (int r = 0; r < 10; r++)
                {

                    if (c == Col && r == Row)
                    {
                        found = true;
                        break;
                    }
                    Well++;
                }
            }

            // The sign is taken before the toggle: a positive entry is about to be hidden, so it
            // is reported as negative.
            if (selectedX[Col, Row] > 0)
                Well = -Well;

            selectedX[Col, Row] = (short)-(selectedX[Col, Row]);

            // Shifted 3 pixels up and left to cover the ring, which is drawn 1 pixel outside the
            // fill, and the wider hit box.
            y = (int)(top + Row * RDist) - 3;

            x = (int)(FirstColX + Col * Dist) - 3;

            var rect = new Rectangle(x, y, WellSize, WellSize);



            // Invalidates the panel passed in, which shadows the paPlate field.
            paPlate.Invalidate(rect);
            return Well;
        }

        /// <summary>
        /// Shows a tooltip with the 1-based column and row under the cursor, plus the Tag of the
        /// matching protocol well when it has a non-empty one. It uses the same hit test as
        /// paPlate_MouseClick, with local Col and Row.
        /// </summary>
        private void paPlate_MouseMove(object sender, MouseEventArgs e)
        {
            int Col = 0;
            int Row = 0;

            int x = e.Location.X - FirstColX;
            // Without a loaded protocol the tooltip keeps its designer text.
            if (wells == null) return;

            for (int C = 0; C < 10; C++)
            {
                float cx = C * ColDist;

                if (x > cx && x < cx + WellSize)
                {
                    Col = C + 1;
                    break;
                }
            }

            if (Col == 0) return;

            int y;
            switch(Col)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 9:
                    y = FirstColY;
                    break;
                default:
                    y = SecondColY;
                    break;
            }
                
            y = e.Location.Y - y;

            for (int R = 0; R < 10; R++)
            {
                float ry = R * RowDist;

                if (y > ry && y < ry + WellSize)
                {
                    Row = R + 1;
                    break;
                }
            }

            if (Row == 0) return;

            // Same column-major numbering as the right-click path, based on mFirstWell.
            int Number = mFirstWell;
            bool found = false;

            for (int c = 1; c < 11 && !found; c++)
                for (int r = 1; r < 11; r++)
                {
                    if (c == Col && r == Row)
                    {
                        found = true;
                        break;
                    }
                    Number++;
                }

            if (!found) return;

            string s = String.Format("Col={0}, Row={1}", Col, Row);
            // The first well with that number and a non-empty Tag supplies the text.
            foreach (WellInfo w in wells)
                if (w.Number == Number && w.Tag != null && w.Tag != "")
                {
                    s = s + ", Tag=" + w.Tag;
                    break;
                }

            // Sender is the plate panel, so this replaces its "Well X" designer tooltip.
            toolTip1.SetToolTip((Control)sender, s);

        }

        /// <summary>
        /// Rebuilds the design selection from the protocol and repaints, without sending a mediator
        /// event. It uses the same number-to-cell mapping as UpdateResultsData.
        /// </summary>
        public void UpdateWellData(Protocol aProtocol) {
            mProtocol = aProtocol;
            // The protocol is stored first, so a later UpdateResultsData(null) reuses it.
            wells = mProtocol.Wells;
            uint R, C;
            for (C = 0; C < 10; C++)
                for (R = 0; R < 10; R++)
                    selected[C, R] = 0;

            uint first = 1, last = 101;

            // Unlike UpdateResultsData, FirstWell 0 is not skipped; it falls through to the
            // second-plate branch.
            if (mFirstWell == 1) {
                foreach (WellInfo w in wells)
                    if (w.Number < last && w.Number > 0)
                    {
                        int N = (int)w.Number - (int)first;

                        C = (uint)(N / 10);
                        R = (uint)N % 10;
                        if (w.Category == null)
                            selected[C, R] = 1;
                        else
                            selected[C, R] = (short)w.Category.Id;
                    }
            }
            else {
                // Second-plate wells are rebased to 0, so well 101 lands at [0, 0].
                first = 101;
                foreach (WellInfo w in wells)
                    if (w.Number >= last) {
                        int N = (int)w.Number - (int)first;

                        C = (uint)(N / 10);
                        R = (uint)N % 10;
                        if (w.Category == null)
                            selected[C, R] = 1;
                        else
                            selected[C, R] = (short)w.Category.Id;
                    }
            }


            // Refresh repaints immediately, so the new selection shows before the method returns.
            paPlate.Refresh();
        }

    }
}
