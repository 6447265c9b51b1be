/*
 * Writes a measurement Result to disk in three forms: comma-separated text with one block per
 * filter, a BSM record stream with 201 lines per cycle, and an Excel workbook. The CSV and BSM
 * writers take their stream from SaveFileDialog.OpenFile. Both Excel entry points build the same
 * workbook with the three private sheet builders, called in the order Info, filter data, Sensors,
 * and then save it by path. Every writer walks r.UsedFilters and r.UsedProtocol.Wells and reads
 * series through r.GetWellData. The row or cycle count comes from the first well's series, so
 * every other well is indexed as if it had at least that many points.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DeviceLib;
using static DeviceLib.ResultFileParser;
using System.IO;
using Peltalia;
using System.Diagnostics;
using ClosedXML.Excel;
using System.Globalization;
using System.ComponentModel;

namespace Peltalia
{
    public class Export
    {
        /// <summary>
        /// Each filter yields a block of its own: a "Filter: N" line, a header row, one row per
        /// time point, then a blank line. Every header and data line ends with a trailing comma, so
        /// readers see one extra empty column.
        /// </summary>
        public static void MakeCSVExport(SaveFileDialog dialog, Result r)
        {
            // en-US number formatting keeps the decimal separator a dot in every user culture, so
            // a value never contains the comma used as the field separator.
            NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
            using (StreamWriter writer = new StreamWriter(dialog.OpenFile()))
            {
                foreach (uint filter in r.UsedFilters)
                {
                    writer.WriteLine("Filter: " + filter.ToString());

                    writer.Write("Time,");
                    foreach (WellInfo well in r.UsedProtocol.Wells)
                    {
                        string wellName = string.Format("Well-{0}", well.Number);
                        // A well is labelled Tag(Number), e.g. tag Blank on well 7 gives Blank(7).
                        // If the tag is null, empty or already equals the default name, the
                        // default is used instead, e.g. Well-7. The Excel data sheets use the same
                        // rule.
                        if (well.Tag != null && well.Tag != "" && well.Tag != wellName)
                        {
                            writer.Write(well.Tag + string.Format("({0}),", well.Number));
                        }
                        else
                        {
                            writer.Write(wellName + ",");
                        }
                    }
                    writer.WriteLine("");

                    // The row count comes from the first well only, and an empty Wells list makes
                    // Wells[0] throw.
                    int count = r.GetWellData(filter, r.UsedProtocol.Wells[0].Number).Count;
                    for (int i = 0; i < count; i++)
                    {                        
                        List<ResultFileParser.DataPoint> data = r.GetWellData(filter, r.UsedProtocol.Wells[0].Number);
                        // The time is taken from the first well's point i, so one time column
                        // stands for all wells in that row.
                        writer.Write(data[i].Time.ToString() + ",");                        
                        foreach (WellInfo well in r.UsedProtocol.Wells)
                        {                        
                            // Values are rounded to three decimals before formatting, e.g. 0.12349
                            // is written as 0.123.
                            writer.Write(Math.Round( r.GetWellData(filter, well.Number)[i].Value,3).ToString(nfi) + ",");
                        }
                        writer.WriteLine("");
                    }
                    writer.WriteLine("");
                }
            }
        }

        /// <summary>
        /// Writes 200 D header lines that name the wells, then a block of 201 A lines for each
        /// filter and cycle, then two E lines for the start and completion times. In the string
        /// array, header slot Number-1 and data slot Number both belong to well Number, and data
        /// slot 0 holds the cycle marker. Well numbers must therefore lie in 1..200.
        /// </summary>
        public static void MakeBSMExport(SaveFileDialog dialog, Result r)
        {
            NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
            using (StreamWriter writer = new StreamWriter(dialog.OpenFile()))
            {
                // The array has 201 slots. The header pass uses only 0..199. In the data passes,
                // slot 0 is the cycle marker and slots 1..200 are the wells.
                String[] bsms = new String[201];

                // Create BSM Header
                for (int i = 0; i < 200; i++)
                {
                    // Every header slot starts as D,index with no name, so wells that are absent
                    // from the protocol still get a line.
                    bsms[i] = String.Format("D,{0}", i);
                }
                uint firstFilter = r.UsedFilters[0];
                // Well names
                foreach (WellInfo well in r.UsedProtocol.Wells)
                {
                    List<ResultFileParser.DataPoint> data = r.GetWellData(firstFilter, well.Number);
                    // Well 5 with tag X overwrites slot 4 with D,4,X. The tag is written as it
                    // stands, and String.Format turns a null tag into an empty name.
                    bsms[well.Number - 1] = String.Format("D,{0},{1}", well.Number - 1, well.Tag);
                }

                for (int i = 0; i < 200; i++)
                {
                    writer.WriteLine(bsms[i]);
                }

                DateTime protocolStartTime = r.ProtocolStartTime;
                foreach (uint filterId in r.UsedFilters)
                {
                    String prefix1 = String.Format("A,{0},", filterId);

                    List<ResultFileParser.DataPoint> data = r.GetWellData(filterId, r.UsedProtocol.Wells[0].Number);
                    // The cycle count and the marker times both come from the first well's series
                    // for this filter.
                    DateTime firstTime = protocolStartTime + data[0].Time;
                    DateTime datatime;
                    for (int cycle = 0; cycle < data.Count; cycle++)
                    {
                        // Every line of the cycle starts with A,filter,cycle, e.g. A,3,0, for
                        // filter 3 in cycle 0.
                        String prefix2 = prefix1 + String.Format("{0},", cycle);

                        // Clear the measurement data lines for this cycle
                        for (int i = 1; i < 201; i++)
                        {
                            // Without this clearing, slots that no well owns would still hold D
                            // header text from the header pass and be written out as data.
                            bsms[i] = "";
                        }

                        datatime = firstTime;
                        foreach (WellInfo well in r.UsedProtocol.Wells)
                        {
                            List<ResultFileParser.DataPoint> wellData = r.GetWellData(filterId, well.Number);
                            // After the loop, datatime holds the sample time of the last well
                            // visited, and the zero-fill below reuses it.
                            datatime = protocolStartTime + wellData[cycle].Time;
                            String value = Math.Round( wellData[cycle].Value,3).ToString(nfi);
                            // For filter 3, cycle 0, well 5 with value 0.123, this writes
                            // A,3,0,4,<time>,0.123. The time is the well's own sample time as an
                            // OLE Automation date, a day count held in a double and printed with a
                            // dot.
                            bsms[well.Number] = prefix2 + String.Format("{0},{1},", well.Number - 1, datatime.ToOADate().ToString(nfi)) + value;
                        }

                        // set the first value in the block to time of the cycle and set the value to 0
                        bsms[0] = prefix2 + String.Format("-1,{0},0", (protocolStartTime + data[cycle].Time).ToOADate().ToString(nfi));


                        // All 201 slots are written, so every cycle block has the same length
                        // whatever the number of wells. A slot that is still empty at index i is
                        // written as well index i-1 with value 0 and the last well's time.
                        for (int i = 0; i < 201; i++)
                        {
                            // non existing wells to 0
                            if ((i > 0) & (bsms[i] == ""))
                            {
                                bsms[i] = prefix2 + String.Format("{0},{1},0", i - 1, datatime.ToOADate().ToString(nfi));
                            }
                            writer.WriteLine(bsms[i]);
                        }
                    }

                }

                // hh together with tt gives a 12-hour clock plus the culture's AM/PM designator,
                // while the quoted / and : stay literal in every culture. The start line always
                // shows an elapsed time of (00:00:00).
                writer.WriteLine("E," + r.ProtocolStartTime.ToString("MM'/'dd'/'yyyy hh':'mm':'ss tt") + " (00:00:00) : Measurement Started");
                TimeSpan timespan = r.LastDataStoringTime - r.ProtocolStartTime;
                // Elapsed time is shown as two-digit days followed by hh:mm:ss, e.g. 1 day 2 h 3
                // min 4 s gives (01 02:03:04). A day count above 99 prints more digits.
                String completed = String.Format(" ({0:D2} {1:D2}:{2:D2}:{3:D2}) : Measurement Completed", timespan.Days, timespan.Hours, timespan.Minutes, timespan.Seconds);
                writer.WriteLine("E," + r.LastDataStoringTime.ToString("MM'/'dd'/'yyyy hh':'mm':'ss tt") + completed);

            }
        }

        /// <summary>
        /// Builds the workbook, saves it to the path chosen in the dialog, then opens Explorer with
        /// that file selected. A failed save skips Explorer and is reported in a message box.
        /// Errors starting Explorer other than Win32Exception are reported the same way.
        /// </summary>
        public static void MakeExcelExport(SaveFileDialog dialog, Result r)
        {
            using (XLWorkbook workbook = new XLWorkbook())
            {
                Excel_CreateInfoSheet(workbook, r);
                Excel_CreateDataSheets(workbook, r);
                Excel_CreateSensorSheet(workbook, r);

                try
                {
                    workbook.SaveAs(dialog.FileName);

                    // Disposing the Process object only releases its handle, so the Explorer
                    // window it started stays open.
                    using (Process fileExpProcess = new Process()
                    {
                        StartInfo = new ProcessStartInfo
                        {
                            FileName = "explorer.exe",
                            Arguments = "/select,/root,\"" + dialog.FileName + "\"",
                            WindowStyle = ProcessWindowStyle.Normal
                        }
                    })
                    {
                        fileExpProcess.Start();
                    }
                }
                catch (Win32Exception)
                {
                    // No Explorer to show the file (no Windows shell): the workbook is saved.
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Excel export");
                }
            }
        }

        /// <summary>
        /// Builds the same workbook as MakeExcelExport and saves it to a given path, with no dialog
        /// and no Explorer window. Save errors still raise a message box.
        /// </summary>
        public static void ExcelExport(string FileName, Result r)
        {
            using (XLWorkbook workbook = new XLWorkbook())
            {
                Excel_CreateInfoSheet(workbook, r);
                Excel_CreateDataSheets(workbook, r);
                Excel_CreateSensorSheet(workbook, r);

                try
                {
                    workbook.SaveAs(FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Excel export");
                }
            }
        }

        /// <summary>
        /// Builds the Info sheet as a two-column table of parameter names and string values. The
        /// first pair, Parameter/Value, becomes the table's header row, because CreateTable treats
        /// the range's first row as headers.
        /// </summary>
        private static void Excel_CreateInfoSheet(XLWorkbook workbook, Result r)
        {
            int row = 1;
            int col = 1;

            
            // The device name is looked up in the database by serial number, and an empty name is
            // shown as <unknown>.
            string DeviceName = Factory.GetInstance().GetDatabaseManager().GetDeviceName(r.DeviceSerialNumber);
            if (DeviceName.Length == 0)
            {
                DeviceName = "<unknown>";
            }
            List < KeyValuePair<string, string> > values = new List<KeyValuePair<string, string>>();
            values.Add(new KeyValuePair<string, string>("Parameter", "Value"));
            values.Add(new KeyValuePair<string, string>("Exported File", r.FilePath));
            values.Add(new KeyValuePair<string, string>("Result UUID", r.UUID.ToString()));
            values.Add(new KeyValuePair<string, string>("Device Name", DeviceName));
            values.Add(new KeyValuePair<string, string>("Device S/N", r.DeviceSerialNumber));
            values.Add(new KeyValuePair<string, string>("Cassette S/N", r.CassetteSerialNumber));
            values.Add(new KeyValuePair<string, string>("Device SW", "'"+r.DevSoftwareVersion));
            values.Add(new KeyValuePair<string, string>("Protocol Name", r.Name));
            // Every value is stored as text made by ToString in the current culture, so the start
            // time and the numbers follow the user's locale.
            values.Add(new KeyValuePair<string, string>("Start Time", r.ProtocolStartTime.ToString()));
            values.Add(new KeyValuePair<string, string>("Temparature", r.UsedProtocol.BaseTemperature.ToString()));
            values.Add(new KeyValuePair<string, string>("Temp Pre-heating", r.UsedProtocol.Preheating.ToString()));
            values.Add(new KeyValuePair<string, string>("Shaking Used", r.UsedProtocol.UseShaking.ToString()));
            values.Add(new KeyValuePair<string, string>("Shaking Type", r.UsedProtocol.ShakingTrigger.ToString()));
            values.Add(new KeyValuePair<string, string>("Shaking Speed", r.UsedProtocol.ShakingSpeed.ToString()));
            values.Add(new KeyValuePair<string, string>("Shaking Pattern", r.UsedProtocol.ShakingPattern.ToString()));
            values.Add(new KeyValuePair<string, string>("Shaking Amplitude", r.UsedProtocol.ShakingAmplitude.ToString()));
            values.Add(new KeyValuePair<string, string>("Shaking Stop Before", r.UsedProtocol.ShakingRecoveryTime.ToString()));
            // Duration and interval are listed only for timed shaking. The CONTINUOUS trigger has
            // neither.
            if( r.UsedProtocol.ShakingTrigger != Protocol.ShakeTrigger.CONTINUOUS)
            {
                values.Add(new KeyValuePair<string, string>("Shaking Duration", r.UsedProtocol.ShakingDuration.ToString()));
                values.Add(new KeyValuePair<string, string>("Shaking Interval", r.UsedProtocol.ShakingInterval.ToString()));
            }
            values.Add(new KeyValuePair<string, string>("Experiment Duration", r.UsedProtocol.Duration.ToString()));
            values.Add(new KeyValuePair<string, string>("Experiment Interval", r.UsedProtocol.MeasurementInterval.ToString()));
            IXLWorksheet workSheet = workbook.Worksheets.Add("Info");

            foreach (var kV in values)
            {
                workSheet.Cell(row, col).Value = kV.Key;
                workSheet.Cell(row, col).Style.Font.Bold = true;
                workSheet.Cell(row, col + 1).Value = kV.Value;
                row++;
            }
            workSheet.Column(1).AdjustToContents();
            workSheet.Column(2).AdjustToContents();
            workSheet.Column(2).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
            // The loop leaves row one past the last pair, so this range spans the header and every
            // pair.
            workSheet.Range(1,1,row-1,2).CreateTable();
        }
        /// <summary>
        /// Adds one sheet per filter, named after the filter object. Filter names must therefore be
        /// valid sheet names that are unique and also differ from Info and Sensors. Row 1 holds
        /// Time and the well titles, row 2 each well's group, and the rows from 3 on hold the
        /// values, with one column per well starting at column 2.
        /// </summary>
        private static void Excel_CreateDataSheets(XLWorkbook workbook, Result r)
        {
            int row = 1;
            int col = 1;
            foreach (uint f in r.UsedFilters)
            {
                string title = r.GetFilterObject(f).Name;
                IXLWorksheet workSheet = workbook.Worksheets.Add(title);
                workSheet.Row(1).Style.Font.Bold = true;
                workSheet.Cell(1, 1).Value = "Time";

                workSheet.Row(2).Style.Font.Bold = true;
                workSheet.Cell(2, 1).Value = "Group:";

                col = 2;
                foreach(var well in r.UsedProtocol.Wells)
                {
                    string wellName = string.Format("Well-{0}", well.Number);
                    if (well.Tag != null && well.Tag != "" && well.Tag != wellName)
                    {
                        title = well.Tag + string.Format("({0})", well.Number);
                    }
                    else
                    {
                        title = wellName;
                    }
                    workSheet.Cell(1, col++).Value = title;
                }
                col = 2;
                foreach (var well in r.UsedProtocol.Wells)
                {
                    // A well with no category, or with a category whose name is empty, is grouped
                    // as Default.
                    if( well.Category != null && well.Category.Name != "")
                    {
                        title = well.Category.Name;
                    } else
                    {
                        title = "Default";
                    }
                    workSheet.Cell(2, col++).Value = title;
                }
                col = 2;


                foreach (var well in r.UsedProtocol.Wells)
                {
                    row = 3;
                    foreach (var val in r.GetWellData(f, well.Number))
                    {
                        // The Time column is filled only while the first well's column is written,
                        // so it follows that well's timestamps.
                        if (col == 2)
                        {
                            workSheet.Cell(row, 1).Value = val.Time;                            
                        }
                        // Values are rounded to three decimals, the same as in the CSV export.
                        workSheet.Cell(row++, col).Value = Math.Round(val.Value,3);
                    }
                    col++;
                }
                // After the loops, row is one past the last well's final data row and col is one
                // past its column. For example, 3 wells with 10 points give data rows 3..12, row
                // 13 and col 5, so the table covers A1:D12. Row 2, holding the group names,
                // becomes the table's first data row.
                workSheet.Range(1,1,row-1,col-1).CreateTable();
                
            }
        }
        /// <summary>
        /// Builds the Sensors sheet. Column 1 is Time, and each sensor series with any samples
        /// takes the next free column, so a series moves left when earlier ones are empty. For
        /// example, with no plate or lid data, Peltier 1 lands in column B.
        /// </summary>
        private static void Excel_CreateSensorSheet(XLWorkbook workbook, Result r)
        {
            int row = 1;
            int col = 1;

            IXLWorksheet workSheet = workbook.Worksheets.Add("Sensors");
            col = 1;
            
            workSheet.Row(1).Style.Font.Bold = true;
            workSheet.Cell(1, col++).Value = "Time";

            // Only the plate series fills the Time column, so the other series line up with it by
            // sample index. With no plate samples, the Time column holds just its header.
            if ( r.PlateTemperatures.Count > 0 )
            {
                workSheet.Cell(1, col).Value = "Plate";
                row = 2;
                foreach (var val in r.PlateTemperatures)
                {
                    workSheet.Cell(row, 1).Value = val.Time;
                    // Temperatures are rounded to one decimal.
                    workSheet.Cell(row++, col).Value = Math.Round(val.Value, 1);
                }
                col++;
            }
            if (r.LidTemperatures.Count > 0)
            {
                workSheet.Cell(1, col).Value = "Lid";
                row = 2;
                foreach (var val in r.LidTemperatures)
                {
                    workSheet.Cell(row++, col).Value = Math.Round(val.Value, 1);
                }
                col++;
            }
            if (r.Peltier1Temperatures.Count > 0)
            {
                workSheet.Cell(1, col).Value = "Peltier 1";
                row = 2;
                foreach (var val in r.Peltier1Temperatures)
                {
                    workSheet.Cell(row++, col).Value = Math.Round(val.Value, 1);
                }
                col++;
            }
            if (r.Peltier2Temperatures.Count > 0)
            {
                workSheet.Cell(1, col).Value = "Peltier 2";
                row = 2;
                foreach (var val in r.Peltier2Temperatures)
                {
                    workSheet.Cell(row++, col).Value = Math.Round(val.Value, 1);
                }
                col++;
            }
            if (r.Heatsink1Temperatures.Count > 0)
            {
                workSheet.Cell(1, col).Value = "Heatsink 1";
                row = 2;
                foreach (var val in r.Heatsink1Temperatures)
                {
                    workSheet.Cell(row++, col).Value = Math.Round(val.Value, 1);
                }
                col++;
            }
            if (r.Heatsink2Temperatures.Count > 0)
            {
                workSheet.Cell(1, col).Value = "Heatsink 2";
                row = 2;
                foreach (var val in r.Heatsink2Temperatures)
                {
                    workSheet.Cell(row++, col).Value = Math.Round(val.Value, 1);
                }
                col++;
            }
            if (r.ChamberTemperatures.Count > 0)
            {
                workSheet.Cell(1, col).Value = "Chamber";
                row = 2;
                foreach (var val in r.ChamberTemperatures)
                {
                    workSheet.Cell(row++, col).Value = Math.Round(val.Value, 1);
                }
                col++;
            }
            if (r.AmbientTemperatures.Count > 0)
            {
                workSheet.Cell(1, col).Value = "Ambient";
                row = 2;
                foreach (var val in r.AmbientTemperatures)
                {
                    workSheet.Cell(row++, col).Value = Math.Round(val.Value, 1);
                }
                col++;
            }
            if (r.ChamberHumidity.Count > 0)
            {
                workSheet.Cell(1, col).Value = "Chamber Humidity";
                row = 2;
                foreach (var val in r.ChamberHumidity)
                {
                    // Humidity values are written without rounding.
                    workSheet.Cell(row++, col).Value = val.Value;
                }
                col++;
            }
            if (r.AmbientHumidity.Count > 0)
            {
                workSheet.Cell(1, col).Value = "Ambient Humidity";
                row = 2;
                foreach (var val in r.AmbientHumidity)
                {
                    workSheet.Cell(row++, col).Value = val.Value;
                }
                col++;
            }

            for (int i = 0; i < 8; i++)
            {
                // Only the first eight columns are sized to their contents, although up to eleven
                // can be filled.
                workSheet.Column(i + 1).AdjustToContents();
            }

            // The table reaches the last row of the longest series, and col is one past its column.
            workSheet.Range(1, 1, workSheet.LastRowUsed().RowNumber(), col - 1).CreateTable();

        }

    }
}
