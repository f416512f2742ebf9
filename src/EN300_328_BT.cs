/*
 * Builds a radio test report in Word from a measurement workbook. It opens the workbook and a
 * document based on a header/footer template, then appends a cover, a table of contents and eight
 * chapters, each inserted from its own template file and filled from fixed cells of a named
 * worksheet. For seven chapters a reader method fills parallel string lists from a block of rows,
 * and MakeListTable writes those lists as a Word table at a bookmark. The receiver chapter instead
 * copies a worksheet range through the clipboard. AddCH1 also derives values kept in fields
 * (voltage, temperatures, gain, largest e.i.r.p.) and writes them into bookmarks. Readers report
 * false when a checked cell is empty, and chapters AND these results together, so one gap marks
 * the report as failed without stopping the later chapters.
 */
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;

namespace RadioCEReportMaker
{
    internal partial class EN300_328_BT : ReportBase
    {
        /// <summary>
        /// Set by MakeReport; MakeReportBody reads the index title font and font size from it when
        /// inserting the table of contents.
        /// </summary>
        private BriroTroRadioReport.Conf config;

        /// <summary>
        /// Set by MakeReport; its WordOutputFile is what CloseWord receives at the end of the run.
        /// </summary>
        private BriroTroRadioReport.PathInfo pathInfo;

        private BriroTroRadioReport.RowConf rowConf;

        /// <summary>
        /// Window given to the constructor, which also hands it to ReportBase.
        /// </summary>
        private MainWindow mainWnd;

        /// <summary>
        /// Template folder path copied from PathInfo; HeaderFooter.docx is opened from it.
        /// </summary>
        private string WorTemplateFolder;

        /// <summary>
        /// Workbook path copied from PathInfo; CloseExcel is given this same path with "Temp"
        /// appended.
        /// </summary>
        private string ExcelSource;

        /// <summary>
        /// Raised by one just before each chapter in MakeReportBody and never reset. On a new
        /// instance it holds 1 during CH1 and 8 during CH8.
        /// </summary>
        private int chapterIndex;

        /// <summary>
        /// Nine dwell times from column T of the worst-case sheet. GetWorstPower fills it through a
        /// ref, and it becomes the third column of the worst-case table.
        /// </summary>
        private List<string> DwellTimeList = new List<string>();

        /// <summary>
        /// E.i.r.p. minus conducted power from the first row of mode 0, formatted with two
        /// decimals. It keeps its earlier value, null at first, when either cell fails to parse.
        /// </summary>
        private string Gain;

        /// <summary>
        /// Column K of the first power row of mode 0; printed in the CH1 condition line.
        /// </summary>
        private string NormalVoltage;

        /// <summary>
        /// Largest e.i.r.p. text over the two non-EDR modes. It is not cleared between MakeReport
        /// calls, so a second run on the same instance starts from the earlier maximum.
        /// </summary>
        private string MaxPowerDH1;

        /// <summary>
        /// Same as MaxPowerDH1, taken over the two EDR modes.
        /// </summary>
        private string MaxPower3DH1;

        /// <summary>
        /// Second temperature text of mode 0's block; printed with leading spaces trimmed.
        /// </summary>
        private string TMin;

        /// <summary>
        /// Third temperature text of mode 0's block; printed with leading spaces trimmed.
        /// </summary>
        private string TMax;

        // 모드 순서는 GetOOBData 의 시작 행 순서 (126, 130, 138, 142) 를 따른다.
        private readonly bool[] ModeAfh = { false, false, true, true };

        /// <summary>
        /// Index i of ModeAfh, ModeEdr and ModeTitle describes one mode. AddCH1 and AddCH7 loop i
        /// over 0..3 and pass the flag pair to their readers.
        /// </summary>
        private readonly bool[] ModeEdr = { false, true, false, true };

        /// <summary>
        /// Mode titles used in log lines and table titles; entry i must describe the same flags as
        /// ModeAfh[i] and ModeEdr[i].
        /// </summary>
        private readonly string[] ModeTitle = { "Non-AFH, Non-EDR", "Non-AFH, EDR", "AFH, Non-EDR", "AFH, EDR" };

        public EN300_328_BT(MainWindow wnd) : base(wnd)
        {
            this.mainWnd = wnd;
        }
        /// <summary>
        /// Stores the inputs, opens the workbook and then HeaderFooter.docx, builds the body and
        /// closes both files. The fields must be set first because MakeReportBody and the chapters
        /// read them. If the workbook fails to open, nothing else runs. If Word fails to open, the
        /// workbook is closed and false is returned. Once both are open, both closes run even after
        /// a failed body, and the result is true only if the body and both closes succeed.
        /// </summary>
        public bool MakeReport(BriroTroRadioReport.PathInfo pathInfo,
                                 BriroTroRadioReport.RowConf rowConf,
                                 BriroTroRadioReport.Conf conf)
        {
            bool result = true;
            this.pathInfo = pathInfo;
            this.rowConf = rowConf;
            this.config = conf;

            // 파일 경로.
            this.WorTemplateFolder = pathInfo.TemplatePath;
            this.ExcelSource = pathInfo.WorksheetPath;

            // 파일 존재 검사.            
            result = this.OpenExcel(this.ExcelSource);

            if (result == false)
                return result;


            // The whole report is built inside the document opened from this template, and
            // CloseWord later receives WordOutputFile for it.
            result = this.OpenWord(this.WorTemplateFolder + "\\HeaderFooter.docx");

            if (result == false)
            {
                // The workbook is already open at this point, so it is closed before giving up;
                // the result of that close is ignored.
                this.CloseExcel(this.ExcelSource + "Temp");
                return result;
            }

            // &= still evaluates its right side, so the two closes below run even when the body
            // returned false.
            result &= this.MakeReportBody();

            result &= this.CloseExcel(this.ExcelSource + "Temp");
            result &= this.CloseWord(this.pathInfo.WordOutputFile);

            return result;
        }

        /// <summary>
        /// Cover, table of contents, then one chapter per test item. A failed chapter makes the
        /// result false, but the later chapters still run.
        /// </summary>
        public bool MakeReportBody()
        {
            bool result = true;

            // A missing cover template stops the body here, before the index or any chapter is
            // added.
            result = this.AddChapterCover("Cover.docx");
            if (result == false)
                return result;

            // 목차: UpdateIndex fills it at the end, once every chapter is in.
            Word.TableOfContents index = this.InsertIndex(this.config.IndexTitleFont, this.config.IndexTitleFontSize);

            // 본문
            this.chapterIndex++;
            // The first chapter assigns result instead of ANDing it, which loses nothing because
            // result is true after the cover check. Every later chapter runs whatever the earlier
            // ones returned.
            result = this.AddCH1("CH1.docx");
            this.chapterIndex++;
            result &= this.AddCH2("CH2.docx");
            this.chapterIndex++;
            result &= this.AddCH3("CH3.docx");
            this.chapterIndex++;
            result &= this.AddCH4("CH4.docx");
            this.chapterIndex++;
            result &= this.AddCH5("CH5.docx");
            this.chapterIndex++;
            result &= this.AddCH6("CH6.docx");
            this.chapterIndex++;
            result &= this.AddCH7("CH7.docx");
            this.chapterIndex++;
            result &= this.AddCH8("CH8.docx");

            this.LogTitle("Updating Index paragraph Style.");
            this.UpdateIndex(index);

            // The caret goes back to the start of the first paragraph, so the saved report opens
            // at the top.
            Word.Range firstRange = this.WordDoc.Paragraphs[1].Range;
            // Collapsing to the start leaves an empty range, so Select places the caret without
            // highlighting any text.
            object collapseStart = Word.WdCollapseDirection.wdCollapseStart;
            firstRange.Collapse(ref collapseStart);
            firstRange.Select();

            return result;
        }

        /// <summary>
        /// RF output power: the worst-case table (power of the nine rows and DwellTimeList), then
        /// one power table per mode. The first mode's block gives NormalVoltage, TMin and TMax
        /// (rows 38 and 40 after the normal row 36) and Gain (e.i.r.p. less conducted power);
        /// MaxPowerDH1 and MaxPower3DH1 are the largest e.i.r.p. of the non-EDR and EDR blocks.
        /// </summary>
        private bool AddCH1(string fileName)
        {
            bool result = true;
            this.LogTitle("RF Output Power");
            // A missing chapter template ends the chapter at once with false; no sheet is read.
            if (this.InsertTemplateFile(fileName) == false)
                return false;

            List<string> powerList = new List<string>();
            // GetWorstPower always adds 18 power texts and 9 dwell times, even for empty cells, so
            // both GetRange calls below stay in range.
            result &= this.GetWorstPower(ref powerList, ref this.DwellTimeList, "Worst case configuration");
            // Entries 9..17 come from column R and 0..8 from column N. R is shown as Non-AFH and N
            // as AFH, the same mapping GetPower uses.
            result &= this.MakeListTable("CH1_WorstCase", "Worst case configuration",
                new string[] { "Power, Non-AFH (㏈m)", "Power, AFH (㏈m)", "Dwell time (ms)" },
                powerList.GetRange(9, 9), powerList.GetRange(0, 9), this.DwellTimeList);

            List<string> tempList = new List<string>();
            List<string> conPowerList = new List<string>();
            List<string> eirpPowerList = new List<string>();
            string voltage = "";
            // The passes read these blocks: i = 0 reads the non-EDR rows in column R, 1 the EDR
            // rows (start 42) in R, 2 the non-EDR rows in N, and 3 the EDR rows in N.
            for (int i = 0; i < 4; i++)
            {
                this.LogDebug("RF Output Power : " + this.ModeTitle[i]);
                // The same list objects are cleared and refilled on every pass. This works because
                // MakeListTable has already written the previous pass's contents into Word.
                result &= this.GetPower(ref tempList, ref voltage, ref conPowerList, ref eirpPowerList,
                    "RF Output Power", this.ModeEdr[i], this.ModeAfh[i]);
                result &= this.MakeListTable("CH1_Table" + (i + 1), this.ModeTitle[i],
                    new string[] { "Test temp. (°C)", "Conducted power (㏈m)", "E.I.R.P. (㏈m)" },
                    tempList, conPowerList, eirpPowerList);

                // Only pass 0 sets the condition values and the gain, so they always describe the
                // non-AFH, non-EDR block.
                if (i == 0)
                {
                    this.NormalVoltage = voltage;
                    this.TMin = tempList[1];
                    this.TMax = tempList[2];

                    double eirp, conducted;
                    // Example: an e.i.r.p. of "5.25" and a conducted power of "3.10" give a Gain
                    // of "2.15". If either cell is empty, Gain stays as it was, and a null Gain
                    // prints as nothing in the bookmark.
                    if (double.TryParse(eirpPowerList[0], out eirp) && double.TryParse(conPowerList[0], out conducted))
                        this.Gain = (eirp - conducted).ToString("N2");
                }

                // Modes 0 and 2 feed MaxPowerDH1 and modes 1 and 3 feed MaxPower3DH1, so each
                // maximum covers both the AFH and the non-AFH block.
                if (this.ModeEdr[i])
                    this.MaxPower3DH1 = this.GetMaxValue(eirpPowerList, this.MaxPower3DH1);
                else
                    this.MaxPowerDH1 = this.GetMaxValue(eirpPowerList, this.MaxPowerDH1);
            }

            // TMin and TMax come from pass 0, whose tempList always has three entries; leading
            // spaces in the cell text are trimmed here.
            result &= this.SetBookMarkText("CH1_Condition", string.Format("Vnom = {0}, Tmin = {1}, Tmax = {2}",
                this.NormalVoltage, this.TMin.TrimStart(), this.TMax.TrimStart()));
            result &= this.SetBookMarkText("CH1_Gain", string.Format("Antenna gain = {0} ㏈i", this.Gain));
            result &= this.SetBookMarkText("CH1_MaxPower", string.Format("Maximum E.I.R.P. : DH1 = {0} ㏈m, 3-DH1 = {1} ㏈m",
                this.MaxPowerDH1, this.MaxPower3DH1));

            return result;
        }

        /// <summary>
        /// Accumulated transmit time: the default block (rows 54..59) and the 2442 MHz block
        /// (rows 60..65).
        /// </summary>
        private bool AddCH2(string fileName)
        {
            bool result = true;
            this.LogTitle("Accumulated Transmit Time");
            if (this.InsertTemplateFile(fileName) == false)
                return false;

            List<string> packetTypeList = new List<string>();
            List<string> hopFreqList = new List<string>();
            List<string> periodList = new List<string>();
            List<string> accTimeList = new List<string>();
            List<string> limitList = new List<string>();
            // GetATT only tests for 2442, so 2402, or any other value, selects the default rows.
            int[] freqMhz = { 2402, 2442 };
            for (int i = 0; i < freqMhz.Length; i++)
            {
                result &= this.GetATT(ref packetTypeList, ref hopFreqList, ref periodList, ref accTimeList, ref limitList,
                    "Accumulated Transmit Time", freqMhz[i]);
                // Example: 2402 formatted with "# ###" gives "2 402", so the table title reads "2
                // 402 ㎒".
                result &= this.MakeListTable("CH2_Table" + (i + 1), string.Format("{0:# ###} ㎒", freqMhz[i]),
                    new string[] { "Packet type", "Hopping frequency", "Period", "Accumulated transmit time (ms)", "Limit" },
                    packetTypeList, hopFreqList, periodList, accTimeList, limitList);
            }

            return result;
        }

        /// <summary>
        /// Frequency occupation: the default block (rows 72..77) and the 2442 MHz block
        /// (rows 78..83).
        /// </summary>
        private bool AddCH3(string fileName)
        {
            bool result = true;
            this.LogTitle("Frequency Occupation");
            if (this.InsertTemplateFile(fileName) == false)
                return false;

            List<string> packetTypeList = new List<string>();
            List<string> hopFreqList = new List<string>();
            List<string> periodList = new List<string>();
            List<string> dwellTimeList = new List<string>();
            List<string> dwellTime1List = new List<string>();
            List<string> limitList = new List<string>();
            int[] freqMhz = { 2402, 2442 };
            for (int i = 0; i < freqMhz.Length; i++)
            {
                // All six lists come back with six entries each, so each table has eight rows once
                // the title row and the column-title row are added.
                result &= this.GetFreqOcc(ref packetTypeList, ref hopFreqList, ref periodList, ref dwellTimeList,
                    ref dwellTime1List, ref limitList, "Frequency Occupation", freqMhz[i]);
                result &= this.MakeListTable("CH3_Table" + (i + 1), string.Format("{0:# ###} ㎒", freqMhz[i]),
                    new string[] { "Packet type", "Hopping frequency", "Period", "Dwell time", "Dwell time (rounded)", "Limit" },
                    packetTypeList, hopFreqList, periodList, dwellTimeList, dwellTime1List, limitList);
            }

            return result;
        }

        /// <summary>
        /// Hopping sequence (rows 90..95).
        /// </summary>
        private bool AddCH4(string fileName)
        {
            bool result = true;
            this.LogTitle("Hopping Sequence");
            if (this.InsertTemplateFile(fileName) == false)
                return false;

            List<string> packetTypeList = new List<string>();
            List<string> maxHoppChanList = new List<string>();
            List<string> minHoppChanList = new List<string>();
            List<string> hoppRangeList = new List<string>();
            List<string> minHoppRangeLimList = new List<string>();
            // GetHoppSeq always adds six entries to each of the five lists, so the table has eight
            // rows.
            result &= this.GetHoppSeq(ref packetTypeList, ref maxHoppChanList, ref minHoppChanList, ref hoppRangeList,
                ref minHoppRangeLimList, "Hopping Sequence");
            result &= this.MakeListTable("CH4_Table1", "Hopping Sequence",
                new string[] { "Packet type", "Maximum channel", "Minimum channel", "Hopping range", "Limit" },
                packetTypeList, maxHoppChanList, minHoppChanList, hoppRangeList, minHoppRangeLimList);

            return result;
        }

        /// <summary>
        /// Hopping frequency separation (rows 102..107).
        /// </summary>
        private bool AddCH5(string fileName)
        {
            bool result = true;
            this.LogTitle("Hopping Frequency Separation");
            if (this.InsertTemplateFile(fileName) == false)
                return false;

            List<string> freqList = new List<string>();
            List<string> sepList = new List<string>();
            List<string> limList = new List<string>();
            // Frequencies come from column N, separations from P and limits from R, all read as
            // plain cell text.
            result &= this.GetHFS(ref freqList, ref sepList, ref limList, "Hopping Frequency Separation");
            result &= this.MakeListTable("CH5_Table1", "Hopping Frequency Separation",
                new string[] { "Frequency (㎒)", "Hopping frequency separation (㎒)", "Limit (㎒)" },
                freqList, sepList, limList);

            return result;
        }

        /// <summary>
        /// Occupied channel bandwidth (rows 114..119), without and with AFH.
        /// </summary>
        private bool AddCH6(string fileName)
        {
            bool result = true;
            this.LogTitle("Occupied Channel Bandwidth");
            if (this.InsertTemplateFile(fileName) == false)
                return false;

            List<string> freqList = new List<string>();
            List<string> ocbData1 = new List<string>();
            List<string> ocbData2 = new List<string>();
            List<string> ocbData3 = new List<string>();
            // Pass 0 reads columns N, P and R for Non-AFH, and pass 1 reads T, V and X for AFH.
            // The frequency column L is the same in both passes.
            for (int i = 0; i < 2; i++)
            {
                bool bAfh = (i == 1);
                result &= this.GetOBWData(ref freqList, ref ocbData1, ref ocbData2, ref ocbData3, "Occupied Channel Bandwidth", bAfh);
                result &= this.MakeListTable("CH6_Table" + (i + 1), bAfh ? "AFH" : "Non-AFH",
                    new string[] { "Frequency (㎒)", "Occupied channel bandwidth (㎒)", "Lower frequency (㎒)", "Upper frequency (㎒)" },
                    freqList, ocbData1, ocbData2, ocbData3);
            }

            return result;
        }

        /// <summary>
        /// Transmitter unwanted emissions in the out-of-band domain: one table per mode, titled
        /// with the temperature and voltage of its start row.
        /// </summary>
        private bool AddCH7(string fileName)
        {
            bool result = true;
            this.LogTitle("Transmitter unwanted emissions in the out-of-band domain");
            if (this.InsertTemplateFile(fileName) == false)
                return false;

            List<string> freqList = new List<string>();
            List<string> eirpData = new List<string>();
            string temperature = "";
            string voltage = "";
            for (int i = 0; i < 4; i++)
            {
                this.LogDebug("Out-of-band Emissions : " + this.ModeTitle[i]);
                // The flags are passed as (afh, edr) to match GetOOBData's parameter order;
                // GetPower takes the EDR flag first.
                result &= this.GetOOBData(ref freqList, ref eirpData, ref temperature, ref voltage,
                    "Out-of-band Emissions", this.ModeAfh[i], this.ModeEdr[i]);
                // Example: mode 0 with a temperature cell " 25" and a voltage "3.30" gives the
                // title "Non-AFH, Non-EDR (Tnom = 25, Vnom = 3.30)".
                result &= this.MakeListTable("CH7_Table" + (i + 1),
                    string.Format("{0} (Tnom = {1}, Vnom = {2})", this.ModeTitle[i], temperature.TrimStart(), voltage),
                    new string[] { "Frequency (㎒)", "E.I.R.P. (㏈m/㎒)" }, freqList, eirpData);
            }

            return result;
        }

        /// <summary>
        /// Receiver spurious emissions: rows 1..21, columns A..D of the sheet, leaving out the rows
        /// with nothing in column A.
        /// </summary>
        private bool AddCH8(string fileName)
        {
            this.LogTitle("Receiver Spurious Emissions");
            if (this.InsertTemplateFile(fileName) == false)
                return false;

            // A missing bookmark gives false before the sheet is touched.
            Word.Range range = this.GetBookMarkRange("CH8_Table1", true);
            if (range == null)
                return false;

            // Copies rows 1..21, columns A..D at width 15, draws borders and tests column A for
            // empty rows. The copy returns nothing, so once the template and bookmark exist this
            // chapter returns true even if every attempt failed.
            this.CopyExcelTableExceptEmptyCell(range, "Receiver Spurious Emissions", 1, 21, "A", "D", 15, true, "A");

            return true;
        }

        /// <summary>
        /// Builds a table at the bookmark: a title row across all columns, a row of column titles,
        /// then each list down its own column. Returns false when the bookmark is missing.
        /// </summary>
        private bool MakeListTable(string bookMark, string title, string[] columnTitles, params List<string>[] columns)
        {
            // Missing.Value fills the optional Tables.Add arguments (default table behaviour and
            // autofit behaviour) so Word uses its defaults.
            object missing = System.Reflection.Missing.Value;
            Word.Range range = this.GetBookMarkRange(bookMark, true);
            if (range == null)
                return false;

            // The row count comes from the first list only, so no other list may be longer, or
            // Cell fails; columnTitles needs one entry per list. Example: three lists of six give
            // an 8-by-3 table, and an empty first list gives just the two title rows.
            Word.Table table = this.WordDoc.Tables.Add(range, columns[0].Count + 2, columns.Length, ref missing, ref missing);
            table.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
            table.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
            table.Range.Font.Size = 9;
            table.Range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;

            // All cells are filled by (row, column) before row 1 is merged, so every row has the
            // same column indexes while writing.
            for (int col = 0; col < columns.Length; col++)
            {
                table.Cell(2, col + 1).Range.Text = columnTitles[col];
                for (int row = 0; row < columns[col].Count; row++)
                {
                    table.Cell(row + 3, col + 1).Range.Text = columns[col][row];
                }
            }
            table.Rows[1].Range.Bold = 1;
            table.Rows[2].Range.Bold = 1;
            table.Cell(1, 1).Range.Text = title;
            // The title is written into cell (1,1) first, and the other row-1 cells are empty, so
            // after merging the single spanning cell holds only the title.
            table.Rows[1].Cells.Merge();
            // wdAutoFitWindow stretches the table to the width of the page.
            table.AutoFitBehavior(Word.WdAutoFitBehavior.wdAutoFitWindow);

            return true;
        }

        /// <summary>
        /// The largest number in the list, or maxValue when none is larger. Entries that are not
        /// numbers (empty cells) are passed over.
        /// </summary>
        private string GetMaxValue(List<string> valueList, string maxValue)
        {
            double value, max;
            foreach (string data in valueList)
            {
                // maxValue is parsed again for each entry, so a null or non-numeric starting value
                // lets the first numeric entry win. The original text is kept, not a reformatted
                // number. Example: starting from null, the entries "10.5", "" and "12.1" give
                // "10.5" and then "12.1".
                if (double.TryParse(data, out value) && (double.TryParse(maxValue, out max) == false || value > max))
                {
                    maxValue = data;
                }
            }
            return maxValue;
        }

        /// <summary>
        /// Reads nine rows of the worst-case sheet: 14, 16, ..., 30. PowerList receives the nine
        /// column N values followed by the nine column R values, and DwellTimeList receives the
        /// nine column T values. Both lists are cleared first, so the caller's contents are
        /// replaced. The result is false if any of the 27 texts is empty, but every entry is still
        /// added.
        /// </summary>
        private bool GetWorstPower(ref List<string> PowerList, ref List<string> DwellTimeList, string sheetName)
        {
            bool result = true;
            Excel._Worksheet sheet
                = this.ExcelWorkbook.Sheets[sheetName];

            PowerList.Clear();
            DwellTimeList.Clear();

            // cellX is the second power column and cellValueX the first. Each loop restarts at row
            // 14 and steps by two, so all three columns cover the same rows.
            string cellX = "R";
            string cellValueX = "N";
            int cellYStart = 14;
            int cellY = cellYStart;
            for (int i = 0; i < 9; i++)
            {
                PowerList.Add(this.GetCellString_UnderPoint2(sheet, cellY, cellValueX));
                cellY += 2;
            }

            cellY = cellYStart;
            for (int i = 0; i < 9; i++)
            {
                PowerList.Add(this.GetCellString_UnderPoint2(sheet, cellY, cellX));
                cellY += 2;
            }

            cellY = cellYStart;
            for (int i = 0; i < 9; i++)
            {
                DwellTimeList.Add(this.GetCellString_UnderPoint2(sheet, cellY, "T"));
                cellY += 2;
            }

            // The loops do not stop at the first empty entry; any one empty entry makes the result
            // false.
            foreach (string data in PowerList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }
            foreach (string data in DwellTimeList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }

            return result;
        }


        /// <summary>
        /// Reads one mode's power block. The block starts at row 36, or 42 when bEdr is set. Its
        /// rows start, +2 and +4 hold the temperature in H and the e.i.r.p., and the row below each
        /// holds the conducted power. bAFHmode selects column N; otherwise column R is read.
        /// Voltage comes from column K of the first row. The three lists are cleared first, and the
        /// result is false if any of their nine entries is empty; the voltage is not checked.
        /// </summary>
        public bool GetPower(ref List<string> tempList, ref string voltage, ref List<string> conPowerList,
            ref List<string> eirpPowerList, string sheetName, bool bEdr, bool bAFHmode)
        {
            bool result = true;
            Excel._Worksheet sheet
                = this.ExcelWorkbook.Sheets[sheetName];

            tempList.Clear();
            conPowerList.Clear();
            eirpPowerList.Clear();

            //0 = non edr
            //6 = edr
            int plusVal = 0;
            // Example: EDR gives temperature and e.i.r.p. rows 42, 44 and 46, and conducted rows
            // 43, 45 and 47.
            if(bEdr == true)
            {
                plusVal = 6;
            }
            tempList.Add(this.GetCellString(sheet, 36 + plusVal, "H"));
            tempList.Add(this.GetCellString(sheet, 38 + plusVal, "H"));
            tempList.Add(this.GetCellString(sheet, 40 + plusVal, "H"));
            
            voltage = this.GetCellString_UnderPoint2(sheet, 36 + plusVal, "K");

            if(bAFHmode)
            {
                eirpPowerList.Add(this.GetCellString_UnderPoint2(sheet, 36 + plusVal, "N"));
                eirpPowerList.Add(this.GetCellString_UnderPoint2(sheet, 38 + plusVal, "N"));
                eirpPowerList.Add(this.GetCellString_UnderPoint2(sheet, 40 + plusVal, "N"));

                conPowerList.Add(this.GetCellString_UnderPoint2(sheet, 37 + plusVal, "N"));
                conPowerList.Add(this.GetCellString_UnderPoint2(sheet, 39 + plusVal, "N"));
                conPowerList.Add(this.GetCellString_UnderPoint2(sheet, 41 + plusVal, "N"));
            }
            else
            {
                eirpPowerList.Add(this.GetCellString_UnderPoint2(sheet, 36 + plusVal, "R"));
                eirpPowerList.Add(this.GetCellString_UnderPoint2(sheet, 38 + plusVal, "R"));
                eirpPowerList.Add(this.GetCellString_UnderPoint2(sheet, 40 + plusVal, "R"));

                conPowerList.Add(this.GetCellString_UnderPoint2(sheet, 37 + plusVal, "R"));
                conPowerList.Add(this.GetCellString_UnderPoint2(sheet, 39 + plusVal, "R"));
                conPowerList.Add(this.GetCellString_UnderPoint2(sheet, 41 + plusVal, "R"));
            }

            foreach (string data in eirpPowerList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }
            foreach (string data in conPowerList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }
            foreach (string data in tempList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads six rows of the accumulated-transmit-time sheet, starting at 54, or at 60 when
        /// freqMhz is 2442. Column D is read only at rows start, +2 and +4, and each value is added
        /// twice, so all five lists line up row for row. P, R and V are taken as cell text, and T
        /// through GetCellString_UnderPoint2. The lists are cleared first. The result is false if
        /// any hopping-frequency, period, time or limit entry is empty; packet-type entries are not
        /// checked.
        /// </summary>
        public bool GetATT(ref List<string> packetTypeList, ref List<string> hopFreqList, 
            ref List<string> periodList, ref List<string> accTimeList, ref List<string> limitList, 
            string sheetName, int freqMhz)
        {
            bool result = true;
            Excel._Worksheet sheet
                = this.ExcelWorkbook.Sheets[sheetName];

            packetTypeList.Clear();
            hopFreqList.Clear();
            periodList.Clear();
            accTimeList.Clear();
            limitList.Clear();

            string XConPacktType = "D";
            string YHopFreqCotent = "P";
            string YPeriodContent = "R";
            string YAccTimeContent = "T";
            string YAttLimit = "V";


            int pinStartPos = 54;
            if(freqMhz == 2442)
            {
                pinStartPos = 60;
            }

            int pinPos = pinStartPos;
            // Example: with start 54, D54, D56 and D58 are each read twice.
            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //2
            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //2
            pinPos += 2;

            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //4
            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //4
            pinPos += 2;

            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //5
            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //5

            // pinPos is reset before each column, so every list covers the same six rows.
            pinPos = pinStartPos;
            hopFreqList.Add(this.GetCellString(sheet, pinPos++, YHopFreqCotent));
            hopFreqList.Add(this.GetCellString(sheet, pinPos++, YHopFreqCotent));
            hopFreqList.Add(this.GetCellString(sheet, pinPos++, YHopFreqCotent));
            hopFreqList.Add(this.GetCellString(sheet, pinPos++, YHopFreqCotent));
            hopFreqList.Add(this.GetCellString(sheet, pinPos++, YHopFreqCotent));
            hopFreqList.Add(this.GetCellString(sheet, pinPos++, YHopFreqCotent));

            pinPos = pinStartPos;
            periodList.Add(this.GetCellString(sheet, pinPos++, YPeriodContent));
            periodList.Add(this.GetCellString(sheet, pinPos++, YPeriodContent));
            periodList.Add(this.GetCellString(sheet, pinPos++, YPeriodContent));
            periodList.Add(this.GetCellString(sheet, pinPos++, YPeriodContent));
            periodList.Add(this.GetCellString(sheet, pinPos++, YPeriodContent));
            periodList.Add(this.GetCellString(sheet, pinPos++, YPeriodContent));

            pinPos = pinStartPos;
            accTimeList.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YAccTimeContent));
            accTimeList.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YAccTimeContent));
            accTimeList.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YAccTimeContent));
            accTimeList.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YAccTimeContent));
            accTimeList.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YAccTimeContent));
            accTimeList.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YAccTimeContent));

            pinPos = pinStartPos;
            limitList.Add(this.GetCellString(sheet, pinPos++, YAttLimit));
            limitList.Add(this.GetCellString(sheet, pinPos++, YAttLimit));
            limitList.Add(this.GetCellString(sheet, pinPos++, YAttLimit));
            limitList.Add(this.GetCellString(sheet, pinPos++, YAttLimit));
            limitList.Add(this.GetCellString(sheet, pinPos++, YAttLimit));
            limitList.Add(this.GetCellString(sheet, pinPos++, YAttLimit));


            foreach (string data in hopFreqList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }
            foreach (string data in periodList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }
            foreach (string data in accTimeList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }
            foreach (string data in limitList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the frequency-occupation sheet with the same row layout as GetATT. It starts at
        /// row 72, or at 78 when freqMhz is 2442. Columns P, R, T and X are taken as cell text and
        /// V through GetCellString_UnderPoint2. The lists are cleared first. The result is false if
        /// any entry other than a packet type is empty.
        /// </summary>
        public bool GetFreqOcc(ref List<string> packetTypeList, ref List<string> hopFreqList,
            ref List<string> periodList, ref List<string> dwellTimeList, ref List<string> dwellTime1List, 
            ref List<string> limitList, string sheetName, int freqMhz)
        {
            bool result = true;
            Excel._Worksheet sheet
                = this.ExcelWorkbook.Sheets[sheetName];

            packetTypeList.Clear();
            hopFreqList.Clear();
            periodList.Clear();
            dwellTimeList.Clear();
            dwellTime1List.Clear();
            limitList.Clear();

            string XConPacktType = "D";
            string YHopFreqCotent = "P";
            string YPeriodContent = "R";
            string YDwellTimeContent = "T";
            string YDwellTime1Content = "V";
            string YLimit = "X";


            int pinStartPos = 72;
            if (freqMhz == 2442)
            {
                pinStartPos = 78;
            }

            int pinPos = pinStartPos;

            // Each of rows start, +2 and +4 in column D gives two packet-type entries to match the
            // six data rows.
            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //2
            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //2
            pinPos += 2;

            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //4
            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //4
            pinPos += 2;

            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //5
            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //5

            pinPos = pinStartPos;
            hopFreqList.Add(this.GetCellString(sheet, pinPos++, YHopFreqCotent));
            hopFreqList.Add(this.GetCellString(sheet, pinPos++, YHopFreqCotent));
            hopFreqList.Add(this.GetCellString(sheet, pinPos++, YHopFreqCotent));
            hopFreqList.Add(this.GetCellString(sheet, pinPos++, YHopFreqCotent));
            hopFreqList.Add(this.GetCellString(sheet, pinPos++, YHopFreqCotent));
            hopFreqList.Add(this.GetCellString(sheet, pinPos++, YHopFreqCotent));

            pinPos = pinStartPos;
            periodList.Add(this.GetCellString(sheet, pinPos++, YPeriodContent));
            periodList.Add(this.GetCellString(sheet, pinPos++, YPeriodContent));
            periodList.Add(this.GetCellString(sheet, pinPos++, YPeriodContent));
            periodList.Add(this.GetCellString(sheet, pinPos++, YPeriodContent));
            periodList.Add(this.GetCellString(sheet, pinPos++, YPeriodContent));
            periodList.Add(this.GetCellString(sheet, pinPos++, YPeriodContent));

            pinPos = pinStartPos;
            dwellTimeList.Add(this.GetCellString(sheet, pinPos++, YDwellTimeContent));
            dwellTimeList.Add(this.GetCellString(sheet, pinPos++, YDwellTimeContent));
            dwellTimeList.Add(this.GetCellString(sheet, pinPos++, YDwellTimeContent));
            dwellTimeList.Add(this.GetCellString(sheet, pinPos++, YDwellTimeContent));
            dwellTimeList.Add(this.GetCellString(sheet, pinPos++, YDwellTimeContent));
            dwellTimeList.Add(this.GetCellString(sheet, pinPos++, YDwellTimeContent));

            pinPos = pinStartPos;
            dwellTime1List.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YDwellTime1Content));
            dwellTime1List.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YDwellTime1Content));
            dwellTime1List.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YDwellTime1Content));
            dwellTime1List.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YDwellTime1Content));
            dwellTime1List.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YDwellTime1Content));
            dwellTime1List.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YDwellTime1Content));

            pinPos = pinStartPos;
            limitList.Add(this.GetCellString(sheet, pinPos++, YLimit));
            limitList.Add(this.GetCellString(sheet, pinPos++, YLimit));
            limitList.Add(this.GetCellString(sheet, pinPos++, YLimit));
            limitList.Add(this.GetCellString(sheet, pinPos++, YLimit));
            limitList.Add(this.GetCellString(sheet, pinPos++, YLimit));
            limitList.Add(this.GetCellString(sheet, pinPos++, YLimit));


            foreach (string data in hopFreqList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }
            foreach (string data in periodList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }
            foreach (string data in dwellTimeList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }
            foreach (string data in dwellTime1List)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }
            foreach (string data in limitList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Hopping-sequence block at fixed rows 90..95, with no frequency offset: P holds the
        /// maximum channel, R the minimum channel, T the range and V the limit.
        /// </summary>
        public bool GetHoppSeq(ref List<string> packetTypeList, ref List<string> maxHoppChanList, 
            ref List<string> minHoppChanList, ref List<string> hoppRangeList, ref List<string> minHoppRangeLimList, 
            string sheetName)
        {
            bool result = true;
            Excel._Worksheet sheet
                = this.ExcelWorkbook.Sheets[sheetName];

            packetTypeList.Clear();
            maxHoppChanList.Clear();
            minHoppChanList.Clear();
            hoppRangeList.Clear();
            minHoppRangeLimList.Clear();

            string XConPacktType = "D";
            string YMaxChanContent = "P";
            string YMinChanContent = "R";
            string YRangeContent = "T";
            string YRangeLimContent = "V";


            int pinStartPos = 90;
            int pinPos = pinStartPos;

            // As in GetATT, column D is read at rows 90, 92 and 94, and each value is added twice.
            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //2
            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //2
            pinPos += 2;

            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //4
            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //4
            pinPos += 2;

            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //5
            packetTypeList.Add(this.GetCellString(sheet, pinPos, XConPacktType)); //5

            pinPos = pinStartPos;
            maxHoppChanList.Add(this.GetCellString(sheet, pinPos++, YMaxChanContent));
            maxHoppChanList.Add(this.GetCellString(sheet, pinPos++, YMaxChanContent));
            maxHoppChanList.Add(this.GetCellString(sheet, pinPos++, YMaxChanContent));
            maxHoppChanList.Add(this.GetCellString(sheet, pinPos++, YMaxChanContent));
            maxHoppChanList.Add(this.GetCellString(sheet, pinPos++, YMaxChanContent));
            maxHoppChanList.Add(this.GetCellString(sheet, pinPos++, YMaxChanContent));

            pinPos = pinStartPos;
            minHoppChanList.Add(this.GetCellString(sheet, pinPos++, YMinChanContent));
            minHoppChanList.Add(this.GetCellString(sheet, pinPos++, YMinChanContent));
            minHoppChanList.Add(this.GetCellString(sheet, pinPos++, YMinChanContent));
            minHoppChanList.Add(this.GetCellString(sheet, pinPos++, YMinChanContent));
            minHoppChanList.Add(this.GetCellString(sheet, pinPos++, YMinChanContent));
            minHoppChanList.Add(this.GetCellString(sheet, pinPos++, YMinChanContent));

            pinPos = pinStartPos;
            // Only the range column goes through GetCellString_UnderPoint2; the channel columns
            // and the limit column are taken as cell text.
            hoppRangeList.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YRangeContent));
            hoppRangeList.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YRangeContent));
            hoppRangeList.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YRangeContent));
            hoppRangeList.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YRangeContent));
            hoppRangeList.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YRangeContent));
            hoppRangeList.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, YRangeContent));

            pinPos = pinStartPos;
            minHoppRangeLimList.Add(this.GetCellString(sheet, pinPos++, YRangeLimContent));
            minHoppRangeLimList.Add(this.GetCellString(sheet, pinPos++, YRangeLimContent));
            minHoppRangeLimList.Add(this.GetCellString(sheet, pinPos++, YRangeLimContent));
            minHoppRangeLimList.Add(this.GetCellString(sheet, pinPos++, YRangeLimContent));
            minHoppRangeLimList.Add(this.GetCellString(sheet, pinPos++, YRangeLimContent));
            minHoppRangeLimList.Add(this.GetCellString(sheet, pinPos++, YRangeLimContent));

            // Packet-type entries are left out of the empty check; the other four lists are all
            // checked.
            foreach (string data in maxHoppChanList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }
            foreach (string data in minHoppChanList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }
            foreach (string data in hoppRangeList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }
            foreach (string data in minHoppRangeLimList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads rows 102..107 of the separation sheet as plain cell text: column N into freqList,
        /// P into sepList and R into limList. Each list is cleared and gets six entries. Any empty
        /// entry makes the result false, but all 18 cells are still read.
        /// </summary>
        public bool GetHFS(ref List<string> freqList, ref List<string> sepList, ref List<string> limList, string sheetName)
        {
            bool result = true;
            Excel._Worksheet sheet
                = this.ExcelWorkbook.Sheets[sheetName];

            freqList.Clear();
            sepList.Clear();
            limList.Clear();

            string XMidFreqContent = "N";
            string YSepFreqContent = "P";
            string YMinChanSepContent = "R";


            int pinStartPos = 102;
            int pinPos = pinStartPos;
            freqList.Add(this.GetCellString(sheet, pinPos++, XMidFreqContent));
            freqList.Add(this.GetCellString(sheet, pinPos++, XMidFreqContent));
            freqList.Add(this.GetCellString(sheet, pinPos++, XMidFreqContent));
            freqList.Add(this.GetCellString(sheet, pinPos++, XMidFreqContent));
            freqList.Add(this.GetCellString(sheet, pinPos++, XMidFreqContent));
            freqList.Add(this.GetCellString(sheet, pinPos++, XMidFreqContent));

            pinPos = pinStartPos;
            sepList.Add(this.GetCellString(sheet, pinPos++, YSepFreqContent));
            sepList.Add(this.GetCellString(sheet, pinPos++, YSepFreqContent));
            sepList.Add(this.GetCellString(sheet, pinPos++, YSepFreqContent));
            sepList.Add(this.GetCellString(sheet, pinPos++, YSepFreqContent));
            sepList.Add(this.GetCellString(sheet, pinPos++, YSepFreqContent));
            sepList.Add(this.GetCellString(sheet, pinPos++, YSepFreqContent));

            pinPos = pinStartPos;
            limList.Add(this.GetCellString(sheet, pinPos++, YMinChanSepContent));
            limList.Add(this.GetCellString(sheet, pinPos++, YMinChanSepContent));
            limList.Add(this.GetCellString(sheet, pinPos++, YMinChanSepContent));
            limList.Add(this.GetCellString(sheet, pinPos++, YMinChanSepContent));
            limList.Add(this.GetCellString(sheet, pinPos++, YMinChanSepContent));
            limList.Add(this.GetCellString(sheet, pinPos++, YMinChanSepContent));

            foreach (string data in freqList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }
            foreach (string data in sepList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }
            foreach (string data in limList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }

            return result;
        }


        /// <summary>
        /// Reads rows 114..119 of the bandwidth sheet. Column L gives the frequency, and bAfh
        /// selects either N, P and R or T, V and X for the bandwidth and the two further frequency
        /// columns. Those frequency columns go through GetCellFreq with 3, and the bandwidth
        /// through GetCellString_UnderPoint2. The frequency list is not part of the empty check.
        /// </summary>
        public bool GetOBWData(ref List<string> freqList,
            ref List<string> ocbData1, ref List<string> ocbData2, ref List<string> ocbData3,
            string sheetName, bool bAfh)
        {
            bool result = true;
            Excel._Worksheet sheet
                = this.ExcelWorkbook.Sheets[sheetName];

            freqList.Clear();
            ocbData1.Clear();
            ocbData2.Clear();
            ocbData3.Clear();

            string cellX1 = "L";
            // Each AFH column lies six letters to the right of its non-AFH counterpart: N to T, P
            // to V and R to X.
            string cellX2 =  bAfh == true ? "T" : "N";
            string cellX3 =  bAfh == true ? "V" : "P";
            string cellX4 =  bAfh == true ? "X" : "R";

            freqList.Add(this.GetCellFreq(sheet, 114, cellX1, 3));
            freqList.Add(this.GetCellFreq(sheet, 115, cellX1, 3));
            freqList.Add(this.GetCellFreq(sheet, 116, cellX1, 3));
            freqList.Add(this.GetCellFreq(sheet, 117, cellX1, 3));
            freqList.Add(this.GetCellFreq(sheet, 118, cellX1, 3));
            freqList.Add(this.GetCellFreq(sheet, 119, cellX1, 3));

            ocbData1.Add(this.GetCellString_UnderPoint2(sheet, 114, cellX2));
            ocbData1.Add(this.GetCellString_UnderPoint2(sheet, 115, cellX2));
            ocbData1.Add(this.GetCellString_UnderPoint2(sheet, 116, cellX2));
            ocbData1.Add(this.GetCellString_UnderPoint2(sheet, 117, cellX2));
            ocbData1.Add(this.GetCellString_UnderPoint2(sheet, 118, cellX2));
            ocbData1.Add(this.GetCellString_UnderPoint2(sheet, 119, cellX2));

            ocbData2.Add(this.GetCellFreq(sheet, 114, cellX3, 3));
            ocbData2.Add(this.GetCellFreq(sheet, 115, cellX3, 3));
            ocbData2.Add(this.GetCellFreq(sheet, 116, cellX3, 3));
            ocbData2.Add(this.GetCellFreq(sheet, 117, cellX3, 3));
            ocbData2.Add(this.GetCellFreq(sheet, 118, cellX3, 3));
            ocbData2.Add(this.GetCellFreq(sheet, 119, cellX3, 3));

            ocbData3.Add(this.GetCellFreq(sheet, 114, cellX4, 3));
            ocbData3.Add(this.GetCellFreq(sheet, 115, cellX4, 3));
            ocbData3.Add(this.GetCellFreq(sheet, 116, cellX4, 3));
            ocbData3.Add(this.GetCellFreq(sheet, 117, cellX4, 3));
            ocbData3.Add(this.GetCellFreq(sheet, 118, cellX4, 3));
            ocbData3.Add(this.GetCellFreq(sheet, 119, cellX4, 3));

            foreach (string data in ocbData1)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }

            foreach (string data in ocbData2)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }

            foreach (string data in ocbData3)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }


            return result;
        }

        /// <summary>
        /// Reads four rows of the out-of-band sheet for one mode: frequency from column Z through
        /// GetCellFreq with 2, and e.i.r.p. from column AB. The start row's H and K cells give the
        /// temperature and voltage returned through the ref strings, and neither is checked. The
        /// result is false if any frequency or e.i.r.p. entry is empty.
        /// </summary>
        public bool GetOOBData(ref List<string> freqList, ref List<string> eirpData,
            ref string Temperature, ref string Voltage,
            string sheetName, bool bAfh, bool bEdr)
        {
            bool result = true;
            Excel._Worksheet sheet
                = this.ExcelWorkbook.Sheets[sheetName];

            freqList.Clear();
            eirpData.Clear();

            // Start rows: 126 with neither flag set, 130 for EDR only, 138 for AFH only and 142
            // for both. Each of the four flag combinations reaches exactly one of these.
            int pinStartPos = 126;

            if (bAfh == false && bEdr == true)
            {
                pinStartPos = 130;
            }
            else if (bAfh == true && bEdr == false)
            {
                pinStartPos = 138;
            }
            else if (bAfh == true)
            {
                if (bEdr == true)
                {
                    pinStartPos = 142;
                }
            }

            // Example: AFH with EDR reads rows 142 to 145.
            int pinPos = pinStartPos;
            freqList.Add(this.GetCellFreq(sheet, pinPos++, "Z", 2));
            freqList.Add(this.GetCellFreq(sheet, pinPos++, "Z", 2));
            freqList.Add(this.GetCellFreq(sheet, pinPos++, "Z", 2));
            freqList.Add(this.GetCellFreq(sheet, pinPos++, "Z", 2));

            pinPos = pinStartPos;
            eirpData.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, "AB"));
            eirpData.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, "AB"));
            eirpData.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, "AB"));
            eirpData.Add(this.GetCellString_UnderPoint2(sheet, pinPos++, "AB"));


            Voltage = this.GetCellString_UnderPoint2(sheet, pinStartPos, "K");
            Temperature = this.GetCellString(sheet, pinStartPos, "H");

            foreach (string data in freqList)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }

            foreach (string data in eirpData)
            {
                if (data == "" || data == string.Empty)
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Copies a block of worksheet cells into the Word range. Rows whose index-column text is
        /// one character or shorter are hidden first, so the pasted table leaves them out. The
        /// block is copied through the clipboard, so the Word range is replaced by whatever Excel
        /// put there. On failure the whole sequence, row hiding included, is retried twice after a
        /// one-second pause. Only the last failure is logged, and the caller is not told.
        /// </summary>
        private void CopyExcelTableExceptEmptyCell(Word.Range range, string sheetName, int rowStart, int rowEnd,
                                                   string colStart, string colEnd, double cellWidth,
                                                   bool drawTable, string IndexCol)
        {
            // The sheet lookup is outside the try, so a sheet name that does not exist is not
            // retried and its exception goes to the caller.
            Excel._Worksheet sheet;
            sheet = this.ExcelWorkbook.Sheets[sheetName];

            try
            {
                // Borders, hidden rows and column widths are all changed in the sheet itself, and
                // Excel refuses such changes on a protected sheet, so the sheet is unprotected
                // first.
                sheet.Unprotect("300328");

                string str1;
                string str2;
                if (drawTable)
                {
                    System.Threading.Thread.Sleep(1000);

                    str1 = string.Format("{0}{1}", colStart, rowStart);
                    str2 = string.Format("{0}{1}", colEnd, rowEnd);

                    // Borders cover the whole block, including rows that the next loop hides.
                    sheet.Range[str1, str2].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                }

                

                for (int i = rowStart; i <= rowEnd; i++)
                {
                    // Text is the cell's displayed text, so a cell showing a single character
                    // counts the same as a blank one.
                    string test = sheet.Range[sheet.Cells[i, IndexCol], sheet.Cells[i, IndexCol]].Text;

                    if (test.Length <= 1)
                    {
                        // Rows hidden here are not shown again later, so they stay hidden in the
                        // open workbook for the rest of the run.
                        sheet.Range[sheet.Rows[i + ":" + i], Type.Missing].EntireRow.Hidden = true;
                    } 
                }
                // 열의 넓이.
                sheet.Range[sheet.Columns[colStart + ":" + colEnd], Type.Missing].ColumnWidth = (float)cellWidth;

                Excel.Range excelRange = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];
                excelRange.Copy();

                // Select moves Word's selection to the target range just before the clipboard
                // contents are pasted into it.
                range.Select();
                range.Paste();
            }
            catch (Exception)
            {
                try
                {
                    // Each step runs again from the start, so rows hidden or borders drawn in an
                    // earlier attempt are simply set again to the same state.
                    System.Threading.Thread.Sleep(1000);
                    sheet.Unprotect("300328");

                    string str1;
                    string str2;
                    if (drawTable)
                    {
                        System.Threading.Thread.Sleep(1000);
                        str1 = string.Format("{0}{1}", colStart, rowStart);
                        str2 = string.Format("{0}{1}", colEnd, rowEnd);

                        sheet.Range[str1, str2].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    }

                    for (int i = rowStart; i <= rowEnd; i++)
                        if (sheet.Range[sheet.Cells[i, IndexCol], sheet.Cells[i, IndexCol]].Text.Length <= 1)
                            sheet.Range[sheet.Rows[i + ":" + i], Type.Missing].EntireRow.Hidden = true;
                    // 열의 넓이.
                    sheet.Range[sheet.Columns[colStart + ":" + colEnd], Type.Missing].ColumnWidth = (float)cellWidth;

                    Excel.Range excelRange = (Excel.Range)sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];
                    excelRange.Copy();

                    range.Select();
                    range.Paste();
                }
                catch (Exception)
                {
                    try
                    {
                        // The third and last attempt uses the same sheet, cells and Word range as
                        // the first two.
                        System.Threading.Thread.Sleep(1000);
                        sheet.Unprotect("300328");

                        string str1;
                        string str2;
                        if (drawTable)
                        {
                            System.Threading.Thread.Sleep(1000);
                            str1 = string.Format("{0}{1}", colStart, rowStart);
                            str2 = string.Format("{0}{1}", colEnd, rowEnd);

                            sheet.Range[str1, str2].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                        }

                        for (int i = rowStart; i <= rowEnd; i++)
                            if (sheet.Range[sheet.Cells[i, IndexCol], sheet.Cells[i, IndexCol]].Text.Length <= 1)
                                sheet.Range[sheet.Rows[i + ":" + i], Type.Missing].EntireRow.Hidden = true;
                        // 열의 넓이.
                        sheet.Range[sheet.Columns[colStart + ":" + colEnd], Type.Missing].ColumnWidth = (float)cellWidth;

                        Excel.Range excelRange = (Excel.Range)sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];
                        excelRange.Copy();

                        range.Select();
                        range.Paste();
                    }
                    // 실패
                    catch (Exception ex1)
                    {
                        // The full exception text goes to LogError and nothing is thrown on, so
                        // the caller continues as if the copy had worked.
                        LogError("-----" + ex1.ToString());
                    }
                }
            }
        }

    }
}
