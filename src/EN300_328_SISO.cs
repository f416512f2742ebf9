/*
 * Builds a Word test report from an Excel results workbook. MakeReport opens the workbook and a
 * Word document from the template folder. MakeReportBody then appends a cover, a table of contents
 * and up to ten chapters, and MakeReport closes both files. ReadTestMode must run before any
 * chapter, because ModeList, ChapterList and AntennaGain decide which chapters go in and which
 * per-mode rows each table keeps. Each chapter inserts its template file and fills its bookmarks,
 * either with cell text or with a worksheet range copied through the clipboard and pasted at the
 * bookmark's range. Results are joined with &=, so a failing step makes the report false without
 * stopping the later chapters.
 */
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;

using Microsoft.Office.Core;

using BriroTroRadioReport;
using System.Threading;

using System.Windows;

namespace RadioCEReportMaker
{
    internal partial class EN300_328_SISO : ReportBase
    {
        /// <summary>
        /// Set by MakeReport on every call and read by the chapter methods that run after it.
        /// </summary>
        Conf config;
        PathInfo pathInfo;
        RowConf rowConf;
        /// <summary>
        /// Kept from the constructor, which also hands the window to the base class.
        /// </summary>
        MainWindow mainWnd;
        /// <summary>
        /// Folder that HeaderFooter.docx is opened from and that the chapter template names belong
        /// with.
        /// </summary>
        string WorTemplateFolder;
        string ExcelSource;
        /// <summary>
        /// Number shown in each chapter's log title. It starts at the field default of zero and is
        /// raised once per chapter slot in MakeReportBody.
        /// </summary>
        int chapterIndex;

        bool[] ChapterList           = new bool[9];     // 챕터의 삽입 여부
        bool[] ModeList              = new bool[4];     // 변조 모드 종류 [ B, G, N20, N40 ]

        /// <summary>
        /// Text of cell AA18 on the worst-case sheet, written into CH1 followed by " dBi".
        /// </summary>
        string AntennaGain           = "";

        /// <summary>
        /// The values 0 to 3 match the ModeList indexes and the modeRow order in ReadTestMode.
        /// Their ToString names are used as bookmark suffixes, such as CH2_PSD_N20 or CH7_OOB_N40.
        /// </summary>
        enum TechType
        {
            B , G , N20 , N40
        }

        /// <summary>
        /// Only stores the window; all report state is set later by MakeReport.
        /// </summary>
        public EN300_328_SISO(MainWindow wnd) : base(wnd)
        {
            mainWnd = wnd;
        }
        /// <summary>
        /// Opens the workbook, then the Word base document, builds the body, and closes both.
        /// Returns false if any of these steps fails.
        /// </summary>
        public bool MakeReport(PathInfo pathInfo, RowConf rowConf, Conf conf)
        {
            bool retVal = true;
            this.pathInfo = pathInfo;
            this.rowConf  = rowConf;
            this.config   = conf;

            WorTemplateFolder       = pathInfo.TemplatePath;
            ExcelSource             = pathInfo.WorksheetPath;

            // If the workbook does not open, nothing else is opened and false is returned straight
            // away.
            retVal = OpenExcel(ExcelSource);

            if (!retVal) return retVal;

            // The header/footer document is the base into which the cover and all chapters are
            // inserted.
            retVal = OpenWord(WorTemplateFolder + "\\HeaderFooter.docx");

            if (!retVal)
            {
                // When Word fails to open, the workbook already opened is closed before returning,
                // using the same argument as the normal close.
                CloseExcel(ExcelSource + "Temp");

                return retVal;
            }

            // Combined with &= so both closes below still run after a failed chapter.
            retVal &= MakeReportBody();

            retVal &= CloseExcel(ExcelSource + "Temp");
            // The Word document is closed under the output file name from PathInfo.
            retVal &= CloseWord(pathInfo.WordOutputFile);


            return retVal;
        }
        /// <summary>
        /// Assumes MakeReport has opened both files. Chapter order is fixed: cover, contents, CH1,
        /// optional CH2 to CH9, CH10.
        /// </summary>
        public bool MakeReportBody()
        {
            bool retVal                   = true;

            // 목차
            retVal = AddChapterCover("Cover.docx");

            // A missing cover stops the body before the contents or any chapter is added.
            if (!retVal) return retVal;

            // Inserted after the cover and before the chapters, and kept in idx so it can be
            // refreshed at the end once every chapter heading exists.
            Word.TableOfContents idx      = InsertIndex(config.IndexTitleFont, config.IndexTitleFontSize);

            // 변조 모드, 챕터 삽입 여부, 안테나 이득
            ReadTestMode();

            // Raised before each chapter slot, including skipped ones, so numbers match slots
            // rather than inserted chapters. For example, with CH3 off, CH4 still logs as 4.
            chapterIndex++;

            // 본문
                 retVal &= AddCH1("CH1.docx");
            chapterIndex++;
            // ChapterList[0] to [7] switch CH2 to CH9. CH1 and CH10 are always added.
            if (this.ChapterList[0]) retVal &= AddCH2("CH2.docx");
            chapterIndex++;
            if (this.ChapterList[1]) retVal &= AddCH3("CH3.docx");
            chapterIndex++;
            if (this.ChapterList[2]) retVal &= AddCH4("CH4.docx");
            chapterIndex++;
            if (this.ChapterList[3]) retVal &= AddCH5("CH5.docx");
            chapterIndex++;
            if (this.ChapterList[4]) retVal &= AddCH6("CH6.docx");
            chapterIndex++;
            if (this.ChapterList[5]) retVal &= AddCH7("CH7.docx");
            chapterIndex++;
            if (this.ChapterList[6]) retVal &= AddCH8("CH8.docx");
            chapterIndex++;
            if (this.ChapterList[7]) retVal &= AddCH9("CH9.docx");
            chapterIndex++;
                              retVal &= AddCH10("CH10.docx");
            LogTitle("Updating Index paragraph Style.");
            // Refreshes the table of contents so it lists the headings of the chapters just
            // inserted.
            UpdateIndex(idx);

            // Collapses the first paragraph's range to its start and selects it, leaving the
            // cursor at the top of the document.
            Word.Range firstRange         = WordDoc.Paragraphs[1].Range;
            object     collapseStart      = Word.WdCollapseDirection.wdCollapseStart;
            firstRange.Collapse(ref collapseStart);
            firstRange.Select();

            return retVal;
        }

        /// <summary>
        /// Reads the flags of the "Worst case configuration" sheet, column AA, as the other report
        /// classes do: ModeList [ B, G, N20, N40 ] from rows 6, 9, 12 and 15, ChapterList (CH2 to
        /// CH9) from rows 20 to 27, and the antenna gain from row 18. A blank cell counts as false.
        /// </summary>
        private void ReadTestMode()
        {
            // modeRow follows the TechType order B, G, N20, N40. chapterRow[i] feeds
            // ChapterList[i], which MakeReportBody reads for CH(i+2).
            int[]            modeRow    = new int[] { 6, 9, 12, 15 };
            int[]            chapterRow = new int[] { 20, 21, 22, 23, 24, 25, 26, 27 };
            Excel._Worksheet ws         = ExcelWorkbook.Sheets["Worst case configuration"];

            for (int i = 0; i < 4; i++)
            {
                // Both the cell and its value are checked for null. A non-null value is assigned
                // straight to bool through the dynamic cell, so the cell must hold TRUE or FALSE;
                // a number or text there throws at the assignment.
                if (ws.Cells[modeRow[i], "AA"] == null || ws.Cells[modeRow[i], "AA"].Value == null) ModeList[i] = false;
                else                                                                                   ModeList[i] = ws.Cells[modeRow[i], "AA"].Value;
            }

            for (int i = 0; i < 8; i++)
            {
                if (ws.Cells[chapterRow[i], "AA"] == null || ws.Cells[chapterRow[i], "AA"].Value == null) ChapterList[i] = false;
                else                                                                                         ChapterList[i] = ws.Cells[chapterRow[i], "AA"].Value;
            }

            // Read as text, so the gain appears in CH1 exactly as GetCellString returns it.
            AntennaGain = GetCellString(ws, 18, "AA");

            LogDebug("Antenna gain : " + AntennaGain);
        }

        /// <summary>
        /// RF output power: the antenna gain and the power table of the "RF Output Power" sheet.
        /// The table has the per-mode layout of the other result sheets: header rows 5 to 7, two
        /// rows each for B, G and N20 (8 to 13), then N40 with its own header (14 to 18), which is
        /// left out when the device has no N40 mode.
        /// </summary>
        public bool AddCH1(string fileName)
        {
            bool retVal = true;

            // The log title carries the chapter number, but the number itself is not written into
            // Word here.
            LogTitle(chapterIndex + ". RF output power");

            if (!InsertTemplateFile(fileName)) return false;

            // A failed bookmark only turns the result false; the table is still attempted.
            retVal &= SetBookMarkText("CH1_AntennaGain", "Antenna gain : " + AntennaGain + " dBi");

            Word.Range range = GetBookMarkRange("CH1_Table", true);

            // Without the table bookmark the chapter returns false, but the template and the gain
            // text already inserted stay in the document.
            if (range == null) return false;

            try
            {
                // The last row is 18 when N40 is supported and 13 otherwise, so rows 14 to 18 (the
                // N40 header and data) are left out of the paste for devices without N40. Columns
                // G to W are set to width 6.
                CopyExcelTable(range, "RF Output Power", 5, ModeList[(int)TechType.N40] ? 18 : 13, "G", "W", 6, true);
            }
            catch (InvalidOperationException ex)
            {
                LogError(ex.Message);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Power spectral density: one line per supported mode with the low, middle and high
        /// channel values GetPSD reads (N40 only when row 54 holds them), then the sheet's charts.
        /// </summary>
        public bool AddCH2(string fileName)
        {
            bool             retVal     = true;
            string           sheetName  = "Power Spectral Density";
            List<string>     psdData    = new List<string>();
            // Indexed by the TechType value, like ModeList.
            string[]         modeName   = { "IEEE 802.11b", "IEEE 802.11g", "IEEE 802.11n (HT20)", "IEEE 802.11n (HT40)" };

            LogTitle(chapterIndex + ". Power spectral density");

            if (!InsertTemplateFile(fileName)) return false;

            // psdData comes back in groups of three per mode: entries 0 to 2 for B, 3 to 5 for G,
            // 6 to 8 for N20, and 9 to 11 for N40 only when row 54 gave all three values.
            retVal &= GetPSD(ref psdData, sheetName);

            for (int i = 0; i < 4; i++)
            {
                if (!ModeList[i]) continue;

                // Needs entries i*3 to i*3+2. For N40 (i = 3) that is 12 entries, so if any of row
                // 54's cells was skipped the list is too short, and the mode is logged and marked
                // false instead of throwing.
                if (psdData.Count < i * 3 + 3)
                {
                    LogError("PSD data missing : " + modeName[i]);
                    retVal = false;
                    continue;
                }

                // Example bookmark: CH2_PSD_G receives text such as "IEEE 802.11g : a / b / c
                // dBm/MHz", with the three values already formatted to two decimals by GetPSD.
                retVal &= SetBookMarkText("CH2_PSD_" + ((TechType)i).ToString(),
                                          String.Format("{0} : {1} / {2} / {3} dBm/MHz", modeName[i], psdData[i * 3], psdData[i * 3 + 1], psdData[i * 3 + 2]));
            }

            // 차트를 임시 폴더에 PNG로 내보낸 뒤 CH2_Img1, CH2_Img2, ... 에 붙인다
            string           picFolder  = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            // Same sheet the PSD values were read from; its charts become the chapter's pictures.
            Excel._Worksheet spd        = ExcelWorkbook.Sheets[sheetName];

            MakeDirectory(picFolder);

            // ChartObject.Select in ExtractPicFromExcel works only on the active sheet.
            spd.Activate();
            // Charts are written as Chart(10 + shape index).png, so names start at Chart11 and are
            // unique within the folder.
            retVal &= ExtractPicFromExcel(10, picFolder, spd);
            // PastePictureInDirectory is given start number 1 and the prefix CH2_Img; a return of
            // -1 counts as failure.
            retVal &= PastePictureInDirectory(picFolder, 1, "CH2_Img") != -1;

            // Removes the random temporary folder and the exported PNG files inside it.
            System.IO.Directory.Delete(picFolder, true);

            return retVal;
        }

        /// <summary>
        /// Duty cycle, Tx-sequence, Tx-gap: the table of its sheet, rows 5 to 10.
        /// </summary>
        public bool AddCH3(string fileName)
        {
            // The log title and the sheet name differ only in capitalisation. The seven-argument
            // overload always draws borders, with no drawTable switch.
            return AddTableChapter(fileName, "Duty cycle, Tx-sequence, Tx-gap", "CH3_Table",
                                   range => CopyExcelTable(range, "Duty Cycle, Tx-sequence, Tx-gap", 5, 10, "G", "W", 6));
        }

        /// <summary>
        /// Medium utilisation: the table of its sheet, rows 5 to 10; a zero in the last
        /// column shows as 0.
        /// </summary>
        public bool AddCH4(string fileName)
        {
            // The zero-integer helper rewrites zero cells in the workbook itself before copying,
            // so the change remains in the open workbook.
            return AddTableChapter(fileName, "Medium utilisation", "CH4_Table",
                                   range => CopyExcelTableZeroInteger(range, "Medium Utilisation", 5, 10, "G", "W", 6, true));
        }

        /// <summary>
        /// Adaptivity: observation time (AA74), the four results (P79 to P82), the threshold data
        /// of rows 79 and 81 (AA, AC, AE) and the values of V79 and V81, each at its bookmark.
        /// </summary>
        public bool AddCH5(string fileName)
        {
            bool         retVal        = true;
            string       sheetName     = "Adaptivity";
            string       usTime        = "";
            List<string> resList       = new List<string>();
            List<string> data1List     = new List<string>();
            List<string> data2List     = new List<string>();
            List<string> data3List     = new List<string>();
            List<string> transDataList = new List<string>();

            LogTitle(chapterIndex + ". Adaptivity");

            if (!InsertTemplateFile(fileName)) return false;

            // On a blank AA74 the call returns false and usTime stays empty, so the bookmark is
            // set to an empty string.
            retVal &= GetObserveTime(ref usTime, sheetName);
            retVal &= SetBookMarkText("CH5_ObserveTime", usTime);

            // resList always gets four entries, even blank ones, so the indexing below cannot go
            // out of range.
            retVal &= GetAdaptivityRes(ref resList, sheetName);

            // CH5_Result_1 to _4 take P79 to P82 in order.
            for (int i = 0; i < 4; i++) retVal &= SetBookMarkText("CH5_Result_" + (i + 1), resList[i]);

            retVal &= GetThresholdData(ref data1List, ref data2List, ref data3List, sheetName);

            // thresholdList[i][j] maps i to column (AA, AC, AE) and j to row (79, 81). For
            // example, CH5_Threshold2_1 receives AC79.
            List<string>[] thresholdList = { data1List, data2List, data3List };

            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 2; j++)
                    retVal &= SetBookMarkText(String.Format("CH5_Threshold{0}_{1}", i + 1, j + 1), thresholdList[i][j]);

            // CH5_Data_1 receives V79 and CH5_Data_2 receives V81.
            retVal &= GetData(ref transDataList, sheetName);

            for (int i = 0; i < 2; i++) retVal &= SetBookMarkText("CH5_Data_" + (i + 1), transDataList[i]);

            return retVal;
        }

        /// <summary>
        /// Occupied channel bandwidth: the bandwidth table (rows 5 to 18, laid out as in CH1, the
        /// repeated N40 header rows 14 to 16 hidden, N40 left out when unsupported), then the
        /// frequency range with its limits: header rows 20 to 22, per-mode rows 23 to 26 hidden,
        /// overall row 27. The bandwidth table goes first, as CopyOBWTable resets the widths.
        /// </summary>
        public bool AddCH6(string fileName)
        {
            bool   retVal    = true;
            string sheetName = "Occupied Channel Bandwidth";

            LogTitle(chapterIndex + ". Occupied channel bandwidth");

            if (!InsertTemplateFile(fileName)) return false;

            Word.Range range = GetBookMarkRange("CH6_Table", true);

            // CopyOCBTable returns nothing and only logs its last failure, so only a missing
            // bookmark turns this chapter false. The second table is still attempted.
            if (range == null) retVal = false;
            else               CopyOCBTable(range, sheetName, 5, ModeList[(int)TechType.N40] ? 18 : 13, "L", "W", 14, 16, 9.8, true);

            // The frequency-range table is pasted at a separate bookmark after the bandwidth
            // table.
            range = GetBookMarkRange("CH6_FreqRange", true);

            if (range == null) retVal = false;
            else               CopyOBWTable(range, sheetName, 20, 27, "L", "W", 23, 26, 9.8, true);

            return retVal;
        }

        /// <summary>
        /// Transmitter unwanted emissions in the out-of-band domain: the sheet's table (header rows
        /// 101 to 103, B/G/N20 rows 104 to 109, N40 header 110 to 112 hidden, N40 rows 113 and 114
        /// only when supported; columns M to T hidden), then one table per supported mode.
        /// </summary>
        public bool AddCH7(string fileName)
        {
            bool         retVal    = true;
            string       sheetName = "Tx unwanted emissions OOB";
            string       temp      = "";
            string       volt      = "";
            List<string> dataList  = new List<string>();

            LogTitle(chapterIndex + ". Transmitter unwanted emissions in the out-of-band domain");

            if (!InsertTemplateFile(fileName)) return false;

            Word.Range range = GetBookMarkRange("CH7_Table", true);

            // As in CH1, the last row is 114 with N40 and 109 without. The paste helper returns
            // nothing, so copy errors are only logged.
            if (range == null) retVal = false;
            else               CopyOOBwTable(range, sheetName, 101, ModeList[(int)TechType.N40] ? 114 : 109, "G", "AB", 110, 112, "M", "T", 4.5, true);

            // Adds one hand-built table per supported mode. temp, volt and dataList are reused
            // across iterations; GetOOBData clears dataList first.
            for (int i = 0; i < 4; i++)
            {
                if (!ModeList[i]) continue;

                retVal &= GetOOBData(sheetName, ref temp, ref volt, ref dataList, (TechType)i);
                // The table is built even when GetOOBData reported a missing value, so the
                // placeholder numbers it produced are written into Word.
                retVal &= MakeOOBTable("CH7_OOB_" + ((TechType)i).ToString(), temp, volt, dataList, (TechType)i);
            }

            return retVal;
        }

        /// <summary>
        /// Transmitter unwanted emissions in the spurious domain: the table of its sheet, rows 5
        /// to 20.
        /// </summary>
        public bool AddCH8(string fileName)
        {
            // The log title and the sheet name differ, so the title is passed separately from the
            // sheet.
            return AddTableChapter(fileName, "Transmitter unwanted emissions in the spurious domain", "CH8_Table",
                                   range => CopyExcelTable(range, "Tx unwanted emissions spurious", 5, 20, "G", "W", 6, true));
        }

        /// <summary>
        /// Receiver spurious emissions: the table of its sheet, rows 5 to 20.
        /// </summary>
        public bool AddCH9(string fileName)
        {
            return AddTableChapter(fileName, "Receiver spurious emissions", "CH9_Table",
                                   range => CopyExcelTable(range, "Receiver spurious emissions", 5, 20, "G", "W", 6, true));
        }

        /// <summary>
        /// Receiver blocking: the table of its sheet, rows 5 to 14; a zero in the last column
        /// shows as 0.
        /// </summary>
        public bool AddCH10(string fileName)
        {
            // Rows 5 to 14; the zero rewrite works on column W, the last column of the range.
            return AddTableChapter(fileName, "Receiver blocking", "CH10_Table",
                                   range => CopyExcelTableZeroInteger(range, "Receiver Blocking", 5, 14, "G", "W", 6, true));
        }

        /// <summary>
        /// Inserts the chapter and pastes one table of its sheet at the bookmark. The copy helpers
        /// throw InvalidOperationException once their retries are used up: that is logged and
        /// makes the chapter false.
        /// </summary>
        bool AddTableChapter(string fileName, string title, string bookMark, Action<Word.Range> copyTable)
        {
            // Used for chapters whose whole content is a single pasted table. The lambda supplies
            // the sheet, rows, columns and helper.
            LogTitle(chapterIndex + ". " + title);

            if (!InsertTemplateFile(fileName)) return false;

            Word.Range range = GetBookMarkRange(bookMark, true);

            // Without the bookmark the chapter is false, but the inserted template text remains.
            if (range == null) return false;

            try
            {
                copyTable(range);
            }
            catch (InvalidOperationException ex)
            {
                LogError(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Formats and pastes the frequency-range table. Header rows rowStart to rowStart+2 get
        /// thin borders, row rowStart+3 a top edge and rowEnd a bottom edge; rows hideStart to
        /// hideEnd are hidden. After the paste a Limits row is added to the Word table.
        /// </summary>
        void CopyOBWTable(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, int hideStart, int hideEnd, double cellWidth, bool drawTable)
        {
            Excel._Worksheet             spd            = ExcelWorkbook.Sheets[sheetName];
            // Column widths are fixed here: L to O at 19.6 and P to W at 9.8. These are the widths
            // CH6's second table ends up with.
            spd.Columns["L:M", Type.Missing].ColumnWidth = 19.6;
            spd.Columns["N:O", Type.Missing].ColumnWidth = 19.6;
            spd.Columns["P:S", Type.Missing].ColumnWidth =  9.8;
            spd.Columns["T:W", Type.Missing].ColumnWidth =  9.8;

            // Up to three attempts. A failure is retried with no delay; only the third is logged,
            // and then nothing is pasted.
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    spd.Unprotect("300328");

                    if (drawTable)
                    {
                        // One-second pause before the first border call, repeated on every
                        // attempt.
                        System.Threading.Thread.Sleep(1000);

                        string s = String.Format("{0}{1}", colStart, rowStart);
                        string e = String.Format("{0}{1}", colEnd, rowEnd);

                        spd.Range[s, e].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    }

                    // With rowStart 20 the header block is rows 20 to 22.
                    string tableBodyStart = String.Format("{0}{1}", colStart, rowStart);
                    string tableBodyEnd   = String.Format("{0}{1}", colEnd, rowStart + 2);

                    spd.Range[tableBodyStart, tableBodyEnd].Borders.Weight    = Excel.XlBorderWeight.xlThin;
                    spd.Range[tableBodyStart, tableBodyEnd].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;

                    // With rowStart 20 this is row 23, the first per-mode row, which gets a top
                    // edge.
                    tableBodyStart = String.Format("{0}{1}", colStart, rowStart + 3);
                    tableBodyEnd   = String.Format("{0}{1}", colEnd, rowStart + 3);
                    spd.Range[tableBodyStart, tableBodyEnd].Borders[Excel.XlBordersIndex.xlEdgeTop].Weight    = Excel.XlBorderWeight.xlThin;
                    spd.Range[tableBodyStart, tableBodyEnd].Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;

                    // With rowEnd 27 this is the overall row, which gets the bottom edge.
                    tableBodyStart = String.Format("{0}{1}", colStart, rowEnd);
                    tableBodyEnd   = String.Format("{0}{1}", colEnd, rowEnd);
                    spd.Range[tableBodyStart, tableBodyEnd].Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight    = Excel.XlBorderWeight.xlThin;
                    spd.Range[tableBodyStart, tableBodyEnd].Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;

                    spd.Rows[string.Format("{0}:{1}", rowStart + 3, rowEnd)].EntireRow.Font.Bold = 0;
                    spd.Rows[string.Format("{0}:{1}", rowStart, rowEnd)].EntireRow.Font.Size = 10;
                    // Rows 20 to 22 are first set to 16 and then rows 22 to 27 to 22. Because the
                    // later call wins, row 22 ends at 22 and only rows 20 and 21 stay at 16.
                    spd.Rows[string.Format("{0}:{1}", rowStart, rowStart + 2)].EntireRow.RowHeight = 16;
                    spd.Rows[string.Format("{0}:{1}", rowStart + 2, rowEnd)].EntireRow.RowHeight = 22;
                    // With CH6's arguments this hides the per-mode rows 23 to 26, leaving the
                    // three header rows and row 27 visible.
                    spd.Rows[string.Format("{0}:{1}", hideStart, hideEnd)].EntireRow.Hidden = true;

                    Excel.Range CopyRange = spd.Range[spd.Cells[rowStart, colStart], spd.Cells[rowEnd, colEnd]];

                    // The copy goes through the clipboard and is pasted at the bookmark range.
                    // Selecting the range first makes it the active selection in Word.
                    CopyRange.Copy();
                    range.Select();
                    range.Paste();
                }
                catch (Exception ex)
                {
                    if (i == 2) LogError("-----" + ex.ToString());
                    continue;
                }

                // Reached only after a successful paste, which ends the retries.
                break;
            }

            // Post-processing errors are swallowed, so a missing or differently shaped table
            // leaves the chapter result unchanged.
            try
            {
                // The code expects four rows here (three header rows and row rowEnd), so the row
                // added next becomes row 5 for the limits.
                Word.Table table = range.Tables[1];

                table.Rows.Add();
                table.Rows[5].Range.Bold = 0;
                table.Rows[5].Cells[1].Range.Text = "Limits";
                table.Rows[5].Cells[2].Range.Text = "N/A";
                // The limit text is fixed and written into cells 3 and 4; cell 2 gets N/A.
                table.Rows[5].Cells[3].Range.Text = "2 400.000";
                table.Rows[5].Cells[4].Range.Text = "2 483.500";

                // Refits the table to the window width after the new row changes its content.
                table.AutoFitBehavior(Word.WdAutoFitBehavior.wdAutoFitWindow );
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Reads three values each from rows 45, 47 and 49 (columns L, P, T), formatted with N2,
        /// and then up to three from row 54. Only the first nine affect the result.
        /// </summary>
        bool GetPSD(ref List<string> psdData, string sheetName)
        {
            bool retVal = true;

            Excel._Worksheet spd = ExcelWorkbook.Sheets[sheetName];

            // Cleared first so the list always starts at index 0 for B, matching the i * 3
            // indexing in AddCH2.
            psdData.Clear();

            psdData.Add(GetCellData(spd, 45, "L").ToString("N2"));
            psdData.Add(GetCellData(spd, 45, "P").ToString("N2"));
            psdData.Add(GetCellData(spd, 45, "T").ToString("N2"));

            psdData.Add(GetCellData(spd, 47, "L").ToString("N2"));
            psdData.Add(GetCellData(spd, 47, "P").ToString("N2"));
            psdData.Add(GetCellData(spd, 47, "T").ToString("N2"));

            psdData.Add(GetCellData(spd, 49, "L").ToString("N2"));
            psdData.Add(GetCellData(spd, 49, "P").ToString("N2"));
            psdData.Add(GetCellData(spd, 49, "T").ToString("N2"));

            // An empty cell reads as -9999, which makes the result false.
            foreach (string data in psdData) if (data == "" || data == (-9999d).ToString("N2")) retVal = false;

            // Row 54 values are appended only when present, so the list is 9 to 12 entries long.
            // They never make the result false; AddCH2 checks the count instead.
            double value = 0;

            if ((value = GetCellData(spd, 54, "L")) != -9999d) psdData.Add(value.ToString("N2"));
            if ((value = GetCellData(spd, 54, "P")) != -9999d) psdData.Add(value.ToString("N2"));
            if ((value = GetCellData(spd, 54, "T")) != -9999d) psdData.Add(value.ToString("N2"));

            return retVal;
        }
        /// <summary>
        /// Copies and pastes a bordered range with up to five attempts. The fifth failure is logged
        /// and raised as InvalidOperationException for the chapter to catch.
        /// </summary>
        private void CopyExcelTable(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth)
        {
            int tryCnt = 5;

            for (int i = 0; i < tryCnt; i++)
            {
                try
                {
                    // The sheet is looked up inside the try, so a lookup error is retried like any
                    // other failure.
                    Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];

                    sheet.Unprotect("300328");
                    // Half-second pause after unprotecting, on every attempt.
                    System.Threading.Thread.Sleep(500);

                    // Every column from colStart to colEnd gets the same width. The cast to float
                    // matches the Interop property.
                    sheet.Columns[colStart + ":" + colEnd, Type.Missing].ColumnWidth = (float)cellWidth;

                    string s = String.Format("{0}{1}", colStart, rowStart);
                    string e = String.Format("{0}{1}", colEnd, rowEnd);

                    sheet.Range[s, e].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    
                    Excel.Range CopyRange = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];

                    CopyRange.Copy();

                    range.Select();
                    range.Paste();
                }
                catch (Exception exe)
                {
                    // On the last attempt the full exception is logged and replaced by
                    // InvalidOperationException, the only exception AddTableChapter and AddCH1
                    // catch.
                    if (i == tryCnt - 1)
                    {
                        LogError("-----" + exe.ToString());
                        throw new System.InvalidOperationException("CopyExcelTable Operation Error." +
                                "\nCopyExcelTable(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth)");
                    }

                    LogWarning(exe.ToString());

                    // Linear back-off: the pauses after failed attempts 1 to 4 are 0, 500, 1000
                    // and 1500 ms.
                    System.Threading.Thread.Sleep(i*500);

                    continue;
                }

                // Leaves the loop after the first successful paste.
                break;
            }
        }
        /// <summary>
        /// Same retry scheme as the seven-argument overload, but borders are drawn only when
        /// drawTable is set, and the sheet is looked up once before the loop.
        /// </summary>
        private void CopyExcelTable(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable)
        {
            // This lookup sits outside the retry loop and its try block.
            Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];

            int tryCnt = 5;

            for (int i = 0; i < tryCnt; i++)
            {
                try
                {
                    sheet.Unprotect("300328");

                    if (drawTable)
                    {
                        // One-second pause before the borders. When drawTable is false, neither
                        // the pause nor the borders happen.
                        System.Threading.Thread.Sleep(1000);

                        string s = String.Format("{0}{1}", colStart, rowStart);
                        string e = String.Format("{0}{1}", colEnd, rowEnd);
                        sheet.Range[s, e].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    }

                    // Widths are set after the borders. When drawTable is false this is the first
                    // change made after unprotecting.
                    sheet.Columns[colStart + ":" + colEnd, Type.Missing].ColumnWidth = (float)cellWidth;

                    Excel.Range CopyRange = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];

                    CopyRange.Copy();

                    range.Select();
                    range.Paste();
                }
                catch (Exception exe)
                {
                    if (i == tryCnt - 1)
                    {
                        LogError("-----" + exe.ToString());
                        throw new System.InvalidOperationException("CopyExcelTable Operation Error." +
                                "\nCopyExcelTable(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable)");
                    }

                    LogWarning(exe.ToString());

                    System.Threading.Thread.Sleep(i * 500);

                    continue;
                }

                break;
            }
        }
        /// <summary>
        /// Same as the eight-argument copy, but first rewrites every numeric zero in column colEnd,
        /// rows rowStart to rowEnd, as the text '0 so it appears as a literal 0 in the pasted
        /// table.
        /// </summary>
        private void CopyExcelTableZeroInteger(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable)
        {
            Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];

            int tryCnt = 5;

            for (int i = 0; i < tryCnt; i++)
            {
                try
                {
                    sheet.Unprotect("300328");

                    if (drawTable)
                    {
                        System.Threading.Thread.Sleep(1000);

                        string s = String.Format("{0}{1}", colStart, rowStart);
                        string e = String.Format("{0}{1}", colEnd, rowEnd);
                        sheet.Range[s, e].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    }

                    // Only the last column (colEnd) is scanned, one cell per row of the range.
                    for (int r = rowStart; r <= rowEnd; ++r)
                    {
                        Excel.Range cell = sheet.Cells[r, colEnd];

                        if (cell.Value2 != null)
                        {
                            // Only numeric cells are touched; text, booleans and blanks are left
                            // as they are.
                            if (cell.Value2 is double)
                            {
                                double num = cell.Value2;
                                if (num == 0)
                                {
                                    // The leading apostrophe stores the cell as the text 0, so the
                                    // cell's number format no longer applies to it. A formula that
                                    // evaluates to 0 is replaced too. On a retry the cell is text,
                                    // so it is skipped.
                                    cell.Value = "'0";
                                }
                            }
                        }
                    }

                    sheet.Columns[colStart + ":" + colEnd, Type.Missing].ColumnWidth = (float)cellWidth;

                    Excel.Range CopyRange = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];

                    CopyRange.Copy();
                    range.Select();
                    range.Paste();
                }
                catch (Exception exe)
                {
                    if (i == tryCnt - 1)
                    {
                        LogError("-----" + exe.ToString());
                        throw new System.InvalidOperationException("CopyExcelTable Operation Error." +
                                "\nCopyExcelTable(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable)");
                    }

                    LogWarning(exe.ToString());

                    System.Threading.Thread.Sleep(i * 500);

                    continue;
                }

                break;
            }
        }

        /// <summary>
        /// Walks the sheet's shapes by 1-based index and exports each chart as a PNG named
        /// Chart(baseNum + n).png. Pictures and other shape types produce no file. Always returns
        /// true; failures surface as exceptions.
        /// </summary>
        bool ExtractPicFromExcel(int baseNum, string folderPath, Excel._Worksheet sheet)
        {
            string savePath = string.Empty;
            object missing = Type.Missing;

            for (int n = 1; n <= sheet.Shapes.Count; n++)
            {
                Excel.Shape shape = sheet.Shapes.Item(n);

                // Embedded pictures are skipped, but n still advances, so file numbers follow the
                // shape position. For example, with baseNum 10, a chart that is the third shape
                // becomes Chart13.png.
                if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture)
                {
                    continue;
                }
                else if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoChart)
                {
                    // The chart object is fetched by the shape's name, since its index in
                    // ChartObjects differs from n when a picture comes before it.
                    Excel.ChartObject chartObject = sheet.ChartObjects(shape.Name) as Excel.ChartObject;
                    chartObject.Select();
                    Excel.Chart chart = chartObject.Chart;
                    savePath = folderPath + "\\" + "Chart" + (baseNum + n).ToString() + ".png";
                    // The PNG filter name makes Excel choose the export format; the file goes
                    // straight into folderPath.
                    chart.Export(savePath, "PNG", missing);
                }
            }

            return true;
        }

        /// <summary>
        /// Reads AA74, multiplies it by 1000 and formats it with up to four decimals. For example,
        /// 0.0125 becomes "12.5".
        /// </summary>
        bool GetObserveTime(ref string usTime, string sheetName)
        {
            Excel._Worksheet spd = ExcelWorkbook.Sheets[sheetName];

            double value = GetCellData(spd, 74, "AA");

            // A blank cell (read as -9999) returns false and leaves usTime as the caller passed
            // it.
            if (value == -9999d) return false;
            // The "#.####" format has no required digits, so a value of 0 produces an empty string
            // while the method still returns true.
            usTime = String.Format("{0:#.####}", value * 1000);

            return true;
        }

        /// <summary>
        /// Fills exactly four entries (P79 to P82) in row order. A blank entry makes the result
        /// false but is still kept in the list.
        /// </summary>
        bool GetAdaptivityRes(ref List<string> valueList, string sheetName)
        {
            bool retVal = true;

            Excel._Worksheet spd = ExcelWorkbook.Sheets[sheetName];

            valueList.Clear();
            valueList.Add(GetCellString_UnderPoint3(spd, 79, "P"));
            valueList.Add(GetCellString_UnderPoint3(spd, 80, "P"));
            valueList.Add(GetCellString_UnderPoint3(spd, 81, "P"));
            valueList.Add(GetCellString_UnderPoint3(spd, 82, "P"));

            foreach (string data in valueList) if (data == "" || data == string.Empty) retVal = false;

            return retVal;
        }
        /// <summary>
        /// Each list gets two entries, row 79 then row 81, from columns AA, AC and AE respectively.
        /// A blank entry in any list makes the result false.
        /// </summary>
        bool GetThresholdData(ref List<string> data1List, ref List<string> data2List, ref List<string> data3List, string sheetName)
        {
            bool retVal = true;

            Excel._Worksheet spd = ExcelWorkbook.Sheets[sheetName];

            data1List.Clear();
            data2List.Clear();
            data3List.Clear();

            data1List.Add(GetCellString_UnderPoint2(spd, 79, "AA"));
            data1List.Add(GetCellString_UnderPoint2(spd, 81, "AA"));

            data2List.Add(GetCellString_UnderPoint2(spd, 79, "AC"));
            data2List.Add(GetCellString_UnderPoint2(spd, 81, "AC"));

            data3List.Add(GetCellString_UnderPoint2(spd, 79, "AE"));
            data3List.Add(GetCellString_UnderPoint2(spd, 81, "AE"));

            foreach (string data in data1List) if (data == "" || data == string.Empty) retVal = false;
            foreach (string data in data2List) if (data == "" || data == string.Empty) retVal = false;
            foreach (string data in data3List) if (data == "" || data == string.Empty) retVal = false;

            return retVal;
        }
        /// <summary>
        /// Two entries, V79 then V81, formatted by the same helper as the adaptivity results.
        /// </summary>
        bool GetData(ref List<string> transDataList, string sheetName)
        {
            bool retVal = true;

            Excel._Worksheet spd = ExcelWorkbook.Sheets[sheetName];

            transDataList.Clear();
            transDataList.Add(GetCellString_UnderPoint3(spd, 79, "V"));
            transDataList.Add(GetCellString_UnderPoint3(spd, 81, "V"));

            foreach (string data in transDataList) if (data == "" || data == string.Empty) retVal = false;

            return retVal;
        }

        /// <summary>
        /// Up to three attempts written as nested try blocks; the second and third wait one second
        /// first. Only the third failure is logged, and nothing is thrown, so callers cannot see a
        /// failed paste.
        /// </summary>
        void CopyOCBTable(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, int hideStart, int hideEnd, double cellWidth, bool drawTable)
        {
            Excel._Worksheet             spd            = ExcelWorkbook.Sheets[sheetName];

            try
            {
                spd.Unprotect("300328");
                if (drawTable)
                {
                    System.Threading.Thread.Sleep(1000);

                    string s = String.Format("{0}{1}", colStart, rowStart);
                    string e = String.Format("{0}{1}", colEnd, rowEnd);

                    spd.Range[s, e].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                }
                // Every column from colStart to colEnd gets cellWidth, which is 9.8 for CH6's L to
                // W.
                spd.Columns[colStart + ":" + colEnd, Type.Missing].ColumnWidth = (float)cellWidth;
                // For CH6 this hides rows 14 to 16, the repeated N40 header. With N40, rows 17 and
                // 18 then follow the N20 rows directly.
                spd.Rows[string.Format("{0}:{1}", hideStart, hideEnd)].EntireRow.Hidden = true;

                Excel.Range CopyRange = spd.Range[spd.Cells[rowStart, colStart], spd.Cells[rowEnd, colEnd]];

                CopyRange.Copy();

                range.Select();
                range.Paste();
            }
            catch (Exception)
            {
                // Second attempt: same steps after a one-second wait.
                try
                {
                    System.Threading.Thread.Sleep(1000);

                    spd.Unprotect("300328");

                    if (drawTable)
                    {
                        System.Threading.Thread.Sleep(1000);

                        string s = String.Format("{0}{1}", colStart, rowStart);
                        string e = String.Format("{0}{1}", colEnd, rowEnd);

                        spd.Range[s, e].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    }
                    spd.Columns[colStart + ":" + colEnd, Type.Missing].ColumnWidth = (float)cellWidth;
                    spd.Rows[string.Format("{0}:{1}", hideStart, hideEnd)].EntireRow.Hidden = true;

                    Excel.Range CopyRange = spd.Range[spd.Cells[rowStart, colStart], spd.Cells[rowEnd, colEnd]];

                    CopyRange.Copy();

                    range.Select();
                    range.Paste();
                }
                catch (Exception)
                {
                    // Third and last attempt; its error is logged and then dropped.
                    try
                    {
                        System.Threading.Thread.Sleep(1000);

                        spd.Unprotect("300328");
                        if (drawTable)
                        {
                            System.Threading.Thread.Sleep(1000);

                            string s = String.Format("{0}{1}", colStart, rowStart);
                            string e = String.Format("{0}{1}", colEnd, rowEnd);

                            spd.Range[s, e].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                        }
                        spd.Columns[colStart + ":" + colEnd, Type.Missing].ColumnWidth = (float)cellWidth;
                        spd.Rows[string.Format("{0}:{1}", hideStart, hideEnd)].EntireRow.Hidden = true;

                        Excel.Range CopyRange = spd.Range[spd.Cells[rowStart, colStart], spd.Cells[rowEnd, colEnd]];

                        CopyRange.Copy();

                        range.Select();
                        range.Paste();
                    }
                    catch (Exception ex)
                    {
                        LogError("-----" + ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Builds a 5 × 7 Word table at the bookmark: three header rows, then rows 4 and 5 for
        /// bands A and B. The columns are temperature, voltage, band, and low and high channel
        /// frequency/E.I.R.P. pairs. Returns false only when the bookmark is missing.
        /// </summary>
        bool MakeOOBTable(string bookMark, string temp, string volt, List<string> dataList, TechType Type)
        {
            object missing = System.Reflection.Missing.Value;
            Word.Range             range           = GetBookMarkRange(bookMark, true);

            if (range == null) return false;

            // The table is added at the bookmark range with default behaviours.
            Word.Table table = WordDoc.Tables.Add(range, 5, 7, ref missing, ref missing);

            table.Range.Font.Name = "Arial";
            table.Rows[1].Height = 22;
            table.Rows[2].Height = 22;
            table.Rows[3].Height = 22;
            table.Rows[4].Height = 22;
            table.Rows[5].Height = 22;
            table.Range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;
            table.Borders.InsideLineStyle  = Word.WdLineStyle.wdLineStyleSingle;
            table.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
            table.Range.Font.Size          = 9;
            table.Rows.Alignment           = Word.WdRowAlignment.wdAlignRowCenter;
            // The widths are in points and add up to 484.
            table.Columns[1].Width         = 61;
            table.Columns[2].Width         = 61;
            table.Columns[3].Width         = 50;
            table.Columns[4].Width         = 78;
            table.Columns[5].Width         = 78;
            table.Columns[6].Width         = 78;
            table.Columns[7].Width         = 78;

            table.Columns[1].Cells[1].Range.Text = "Test temp. (°C)";
            table.Columns[2].Cells[1].Range.Text = "Voltage (Vd.c.)";

            SetSubscript(table, 1, 2, "d.c.", 4, true);

            table.Columns[3].Cells[1].Range.Text = "Band";
            table.Columns[4].Cells[1].Range.Text = "Transmitter spurious " +
                                                   "emission in the OOB domain";

            // The low channel text defaults to 2 412 and changes to 2 422 for N40. The high
            // channel below does the same, from 2 472 to 2 462.
            table.Columns[4].Cells[2].Range.Text = "Low ch. (2 412 ㎒)";

            if (Type == TechType.N40) table.Columns[4].Cells[2].Range.Text = "Low ch. (2 422 ㎒)";

            // SetFont is applied to the cell whose text was just written (row 2, column 4) for the
            // ㎒ character.
            SetFont(table, 2, 4, "㎒", 1, "바탕");

            table.Columns[6].Cells[2].Range.Text = "High ch. (2 472 ㎒)";

            if (Type == TechType.N40) table.Columns[6].Cells[2].Range.Text = "High ch. (2 462 ㎒)";

            SetFont(table, 2, 6, "㎒", 1, "바탕");

            table.Columns[4].Cells[3].Range.Text = "Frequency (㎒)";
            table.Columns[5].Cells[3].Range.Text = "E.I.R.P. (㏈m/㎒)";
            table.Columns[6].Cells[3].Range.Text = "Frequency (㎒)";
            table.Columns[7].Cells[3].Range.Text = "E.I.R.P. (㏈m/㎒)";

            // Row 3 has a ㎒ mark in every frequency and E.I.R.P. header and a ㏈ mark in both
            // E.I.R.P. headers, so each is set separately.
            SetFont(table, 3, 4, "㎒" , 1, "바탕");
            SetFont(table, 3, 5, "㏈" , 1, "바탕");
            SetFont(table, 3, 5, "㎒" , 1, "바탕");

            SetFont(table, 3, 6, "㎒" , 1, "바탕");
            SetFont(table, 3, 7, "㏈" , 1, "바탕");
            SetFont(table, 3, 7, "㎒" , 1, "바탕");

            System.Drawing.Color color    = System.Drawing.Color.FromArgb(192, 192, 192);
            // WdColor packs red in the low byte, so the value is R + 256·G + 65536·B. For 192,
            // 192, 192 this gives 12632256.
            Word.WdColor         wordClr  = (Word.WdColor)(color.R + 256 * color.G + 256 * 256 * color.B);

            // The three header rows are bold and shaded grey.
            for (int i = 1; i <= 3; i++)
            {
                table.Rows[i].Range.Bold = 1;

                table.Rows[i].Range.Shading.BackgroundPatternColor = wordClr;
            }

            // Leading spaces of the temperature text from column H are removed; the voltage text
            // is used as read.
            table.Rows[4].Cells[1].Range.Text = "Tnom = " + temp.TrimStart();
            SetSubscript(table, 4, 1, "nom", 3, true);
            table.Rows[4].Cells[2].Range.Text = "Vnom = " + volt;
            SetSubscript(table, 4, 2, "nom", 3, true);
            table.Rows[4].Cells[3].Range.Text = "A";
            table.Rows[5].Cells[3].Range.Text = "B";

            int k = 0;

            // dataList is read in order: the four values from row `row` (U, W, Y, AA) fill row 4,
            // columns 4 to 7, and the next four fill row 5. Commas from the N2 group separator
            // become spaces, so 2,400.00 is written as 2 400.00.
            for (int i = 4; i <= 5; i++)
                for (int j = 4; j <= 7; j++)
                    table.Rows[i].Cells[j].Range.Text = dataList[k++].Replace(",", " ");

            // Merge order matters. Within a row the higher columns are merged first, so the lower
            // column numbers stay valid. The vertical merges of columns 3, 2 and 1 come after the
            // horizontal ones, which only touch columns 4 to 7.
            table.Cell(2, 6).Merge(table.Cell(2, 7));
            table.Cell(2, 4).Merge(table.Cell(2, 5));
            table.Cell(1, 4).Merge(table.Cell(1, 7));
            table.Cell(1, 3).Merge(table.Cell(3, 3));
            table.Cell(4, 2).Merge(table.Cell(5, 2));
            table.Cell(1, 2).Merge(table.Cell(3, 2));
            table.Cell(4, 1).Merge(table.Cell(5, 1));
            table.Cell(1, 1).Merge(table.Cell(3, 1));

            return true;
        }
        /// <summary>
        /// Picks the first result row by mode (B 104, G 106, N20 108, N40 113), then reads
        /// temperature (H), voltage (K) and four values from that row and the next. A blank value
        /// (-9999) makes the result false.
        /// </summary>
        bool GetOOBData(string sheetName, ref string temp, ref string volt, ref List<string> dataList, TechType Type)
        {
            bool retVal = true;

            Excel._Worksheet spd = ExcelWorkbook.Sheets[sheetName];

            // Cleared first because AddCH7 reuses one list for every mode.
            dataList.Clear();

            int             row = 104;

            if (Type == TechType.G)   row = 106;
            if (Type == TechType.N20) row = 108;
            if (Type == TechType.N40) row = 113;

            temp   = GetCellString     (spd, row    , "H");
            volt   = GetCellString_UnderPoint2(spd, row    , "K");

            // Each row gives the four values in U, W, Y, AA order, matching columns 4 to 7 of
            // MakeOOBTable.
            dataList.Add(GetCellData(spd, row    , "U").ToString("N2"));
            dataList.Add(GetCellData(spd, row    , "W").ToString("N2"));
            dataList.Add(GetCellData(spd, row    , "Y").ToString("N2"));
            dataList.Add(GetCellData(spd, row    , "AA").ToString("N2"));

            dataList.Add(GetCellData(spd, row + 1, "U").ToString("N2"));
            dataList.Add(GetCellData(spd, row + 1, "W").ToString("N2"));
            dataList.Add(GetCellData(spd, row + 1, "Y").ToString("N2"));
            dataList.Add(GetCellData(spd, row + 1, "AA").ToString("N2"));

            foreach (string data in dataList) if (data == "" || data == (-9999d).ToString("N2")) retVal = false;

            return retVal;
        }
        /// <summary>
        /// Unhides the table area, then formats and pastes the range with rows hideStart to hideEnd
        /// and columns hideColStart to hideColEnd hidden. There are up to three attempts; only the
        /// last failure is logged and nothing is thrown.
        /// </summary>
        void CopyOOBwTable(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, int hideStart, int hideEnd, string hideColStart, string hideColEnd, double cellWidth, bool drawTable)
        {
            Excel._Worksheet             spd            = ExcelWorkbook.Sheets[sheetName];

            // Columns and rows in the table area are shown again first, so hiding from an earlier
            // call does not carry into this one.
            spd.Columns[colStart + ":" + colEnd, Type.Missing].EntireColumn.Hidden = false;
            spd.Rows[string.Format("{0}:{1}", rowStart, rowEnd)].EntireRow.Hidden  = false;

            try
            {
                spd.Unprotect("300328");

                // On this first attempt the borders run from column L to colEnd, not from
                // colStart.
                if (drawTable)
                {
                    System.Threading.Thread.Sleep(1000);

                    string s = String.Format("{0}{1}", "L", rowStart);
                    string e = String.Format("{0}{1}", colEnd, rowEnd);

                    spd.Range[s, e].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                }

                // The first attempt uses font size 9 and the narrow-column settings below. The two
                // retries use size 10 and set only the common width and the hiding.
                spd.Rows[string.Format("{0}:{1}", rowStart, rowEnd)].EntireRow.Font.Size     = 9;
                spd.Columns[colStart + ":" + colEnd, Type.Missing].ColumnWidth = (float)cellWidth;
                // Columns G, H and J are narrowed to 1 or 2. U to AB get cellWidth + 0.5, which is
                // 5.0 with CH7's 4.5.
                spd.Columns["H:H", Type.Missing].ColumnWidth = 2;
                spd.Columns["G:G", Type.Missing].ColumnWidth = 1;
                spd.Columns["J:J", Type.Missing].ColumnWidth = 1;
                spd.Columns["U:AB", Type.Missing].ColumnWidth = (float)cellWidth + 0.5;
                // With rowStart 101, rows from 104 on are set to non-bold, leaving the three
                // header rows bold.
                spd.Rows[string.Format("{0}:{1}", rowStart + 3, rowEnd)].EntireRow.Font.Bold = 0;
                spd.Rows[rowStart + ":" + rowEnd, Type.Missing].EntireRow.RowHeight   = 16;
                // For CH7 this hides columns M to T and rows 110 to 112 (the N40 header) before
                // the copy.
                spd.Columns[hideColStart + ":" + hideColEnd, Type.Missing].EntireColumn.Hidden = true;
                spd.Rows[string.Format("{0}:{1}", hideStart, hideEnd)].EntireRow.Hidden  = true;

                Excel.Range CopyRange = spd.Range[spd.Cells[rowStart, colStart], spd.Cells[rowEnd, colEnd]];

                CopyRange.Copy();

                range.Select();
                range.Paste();
            }
            catch (Exception)
            {
                try
                {
                    // Second attempt after a one-second wait; its borders start at colStart.
                    System.Threading.Thread.Sleep(1000);

                    spd.Unprotect("300328");

                    if (drawTable)
                    {
                        System.Threading.Thread.Sleep(1000);

                        string s = String.Format("{0}{1}", colStart, rowStart);
                        string e = String.Format("{0}{1}", colEnd, rowEnd);

                        spd.Range[s, e].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    }

                    spd.Rows[string.Format("{0}:{1}", rowStart, rowEnd)].EntireRow.Font.Size              = 10;
                    spd.Columns[colStart + ":" + colEnd, Type.Missing].ColumnWidth = (float)cellWidth;
                    spd.Columns[hideColStart + ":" + hideColEnd, Type.Missing].EntireColumn.Hidden = true;
                    spd.Rows[string.Format("{0}:{1}", hideStart, hideEnd)].EntireRow.Hidden        = true;

                    Excel.Range CopyRange = spd.Range[spd.Cells[rowStart, colStart], spd.Cells[rowEnd, colEnd]];

                    CopyRange.Copy();

                    range.Select();
                    range.Paste();
                }
                catch (Exception)
                {
                    try
                    {
                        // Third and last attempt; its error is logged and then dropped.
                        System.Threading.Thread.Sleep(1000);

                        spd.Unprotect("300328");

                        if (drawTable)
                        {
                            System.Threading.Thread.Sleep(1000);

                            string s = String.Format("{0}{1}", colStart, rowStart);
                            string e = String.Format("{0}{1}", colEnd, rowEnd);

                            spd.Range[s, e].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                        }

                        spd.Rows[string.Format("{0}:{1}", rowStart, rowEnd)].EntireRow.Font.Size              = 10;
                        spd.Columns[colStart + ":" + colEnd, Type.Missing].ColumnWidth = (float)cellWidth;
                        spd.Columns[hideColStart + ":" + hideColEnd, Type.Missing].EntireColumn.Hidden = true;
                        spd.Rows[string.Format("{0}:{1}", hideStart, hideEnd)].EntireRow.Hidden        = true;

                        Excel.Range CopyRange = spd.Range[spd.Cells[rowStart, colStart], spd.Cells[rowEnd, colEnd]];

                        CopyRange.Copy();

                        range.Select();
                        range.Paste();
                    }
                    catch (Exception ex)
                    {
                        LogError("-----" + ex.ToString());
                    }
                }

                // Shows the hidden columns and rows again after a retry path; this step runs only
                // inside the outer catch.
                spd.Columns[hideColStart + ":" + hideColEnd, Type.Missing].EntireColumn.Hidden = false;
                spd.Rows[string.Format("{0}:{1}", hideStart, hideEnd)].EntireRow.Hidden        = false;
            }
        }
    }
}
