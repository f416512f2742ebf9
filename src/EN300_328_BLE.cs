/*
 * Builds a Word test report for a BLE radio from an Excel workbook of measurements. MakeReport
 * opens the workbook and a Word header/footer template, then MakeReportBody adds a cover, an index
 * and five chapters, and finally both documents are closed. Each chapter inserts a template file
 * and fills its bookmarks in one of two ways: with Word tables built cell by cell from values read
 * off fixed sheet cells, or with sheet ranges copied through the clipboard and pasted at a
 * bookmark. The 1M PHY parts are added in every run. The 2M parts are added only when
 * CheckPowerData finds a number on the 2M sheet. The shared counter chapterIndex rises before each
 * chapter and is read when the last chapter renumbers section titles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Excel = Microsoft.Office.Interop.Excel;
using Wd = Microsoft.Office.Interop.Word;

using Microsoft.Office.Interop.Excel;
using System.Threading;
using System.Drawing;
using Microsoft.Office.Core;

namespace RadioCEReportMaker
{
    partial class EN300_328_BLE : ReportBase
    {
        /// <summary>
        /// Set from the MakeReport arguments; config supplies the index title font and size.
        /// </summary>
        BriroTroRadioReport.Conf config;
        BriroTroRadioReport.PathInfo pathInfo;
        BriroTroRadioReport.RowConf rowConf;
        private MainWindow mainWnd;
        /// <summary>
        /// Template folder; MakeReport appends "\\HeaderFooter.docx" to it, and chapter template
        /// names such as "CH1.docx" are passed on to InsertTemplateFile.
        /// </summary>
        private string WorTemplateFolder;
        /// <summary>
        /// Workbook path; the close call receives this path with "Temp" appended.
        /// </summary>
        private string ExcelSource;

        /// <summary>
        /// Starts at 0 and is incremented once before each chapter, so CH1 to CH5 run with values 1
        /// to 5.
        /// </summary>
        int chapterIndex = 0;
        /// <summary>
        /// Flags filled by CheckPowerData; a flag becomes true only when cell T13 of that PHY sheet
        /// holds a number.
        /// </summary>
        public struct CheckData
        {
            public bool Power1M;
            public bool Power2M;
        }
        /// <summary>
        /// Written into the "...Title" bookmark of every per-PHY part in all chapters.
        /// </summary>
        private string PHY_LE_1M_Title, PHY_LE_2M_Title;
        /// <summary>
        /// Copied from checkData.Power2M in MakeReportBody; every chapter checks it before adding a
        /// 2M part.
        /// </summary>
        private bool bPHY_LE_2M = false;
        private CheckData checkData;

        public EN300_328_BLE(MainWindow wnd)
            : base(wnd)
        {
            this.mainWnd = wnd;
            checkData = new CheckData();
            PHY_LE_1M_Title = "LE 1M PHY";
            PHY_LE_2M_Title = "LE 2M PHY";
        }

        /// <summary>
        /// Opens Excel first and Word second. If Word fails to open, the workbook is closed before
        /// returning, because nothing later would close it. The result is true only if the body and
        /// both closes succeed.
        /// </summary>
        public bool MakeReport(BriroTroRadioReport.PathInfo pathInfo,
                                                BriroTroRadioReport.RowConf rowConf,
                                                BriroTroRadioReport.Conf conf)
        {
            bool log = true;
            //initialization
            this.pathInfo = pathInfo;
            this.rowConf = rowConf;
            this.config = conf;
            WorTemplateFolder = pathInfo.TemplatePath;
            this.ExcelSource = pathInfo.WorksheetPath;
            // On failure nothing else has been opened yet, so the method returns at once.
            log = OpenExcel(this.ExcelSource);
            if (!log) return log;

            log = OpenWord(WorTemplateFolder + "\\HeaderFooter.docx");
            if (!log) { this.CloseExcel(ExcelSource + "Temp"); return log; }

            // &= on bool does not short-circuit, so a failing body still lets the two close calls
            // below run.
            log &= this.MakeReportBody();

            log &= this.CloseExcel(ExcelSource + "Temp");
            // The close result is combined with &=, so CloseWord runs even when CloseExcel
            // returned false.
            log &= this.CloseWord(pathInfo.WordOutputFile);

            return log;
        }

        /// <summary>
        /// A cover failure stops at once. After that, a failing chapter only clears log, and the
        /// later chapters, the index update and the caret move still run.
        /// </summary>
        public bool MakeReportBody()
        {
            bool log = true;

            log = AddChapterCover("Cover.docx");
            if (!log) return log;

            // The index goes in before any chapter and is only refreshed by UpdateIndex once all
            // five chapters are in place.
            Wd.TableOfContents idx = InsertIndex(config.IndexTitleFont, config.IndexTitleFontSize);

            // 1M PHY 는 항상 넣고, 2M PHY 는 CheckPowerData 가 "328LE(2M)" T13 에서 값을 찾았을 때만 넣는다.
            if (!CheckPowerData()) { LogError("No power value at T13 of 328LE(1M) or 328LE(2M)"); log = false; }
            // The flag is read once here, so all chapters agree on whether their 2M parts appear.
            bPHY_LE_2M = checkData.Power2M;

            // chapterIndex 는 CopyExcelAppendixRange 가 시트의 "9.x" 를 현재 챕터 번호로 바꿀 때 쓴다.
            chapterIndex++;
            log &= AddCH1("CH1.docx");
            chapterIndex++;
            log &= AddCH2("CH2.docx");
            chapterIndex++;
            log &= AddCH3("CH3.docx");
            chapterIndex++;
            log &= AddCH4("CH4.docx");
            chapterIndex++;
            log &= AddCH5("CH5.docx");

            LogTitle("Updating Index paragraph Style.");
            // Runs after the chapters, so the index reflects the finished document.
            UpdateIndex(idx);

            // Caret back to the top, so the saved report opens at its first page.
            Wd.Range rCursor = WordDoc.Paragraphs[1].Range;
            object begin = Wd.WdCollapseDirection.wdCollapseStart;
            // Collapsing to the start leaves an empty range at the beginning of the first
            // paragraph, so Select places a caret there instead of highlighting text.
            rCursor.Collapse(ref begin);
            rCursor.Select();

            return log;
        }

        // RF output power: a table per PHY from GetPower.
        private bool AddCH1(string fileName)
        {
            bool log = true;
            LogTitle("RF output power");
            // A missing template aborts this chapter before any bookmark is touched.
            if (!InsertTemplateFile(fileName)) return false;

            // Bookmark names are the prefix plus "Title" or "Table", for example "CH1_1M_Table".
            log &= AddPowerPart("CH1_1M_", "328LE(1M)", PHY_LE_1M_Title);
            if (bPHY_LE_2M) log &= AddPowerPart("CH1_2M_", "328LE(2M)", PHY_LE_2M_Title);

            return log;
        }

        /// <summary>
        /// Builds a 4 x 5 table: a header row plus one row per test temperature. Missing sheet data
        /// is logged as an error, but the table is still built from whatever strings GetPower
        /// returned. Only a missing table bookmark makes the method return early.
        /// </summary>
        private bool AddPowerPart(string mark, string sheetName, string title)
        {
            bool log = true;
            List<string> tempList = new List<string>(), lowList = new List<string>();
            List<string> midList = new List<string>(), highList = new List<string>();
            string volt = "";

            log &= SetBookMarkText(mark + "Title", title);
            if (!GetPower(ref tempList, ref lowList, ref midList, ref highList, ref volt, sheetName))
            {
                LogError("Power data missing in " + sheetName);
                log = false;
            }

            Wd.Range range = GetBookMarkRange(mark + "Table", true);
            if (range == null) return false;

            object oMissing = System.Reflection.Missing.Value;
            // Rows 2 to 4 hold the three temperature entries that GetPower returns.
            Wd.Table table = WordDoc.Tables.Add(range, 4, 5, ref oMissing, ref oMissing);
            table.Range.ParagraphFormat.Alignment = Wd.WdParagraphAlignment.wdAlignParagraphCenter;
            table.Range.Font.Size = 10;
            table.Borders.InsideLineStyle = Wd.WdLineStyle.wdLineStyleSingle;
            table.Borders.OutsideLineStyle = Wd.WdLineStyle.wdLineStyleSingle;

            table.Cell(1, 1).Range.Text = "Test temp. (°C)";
            table.Cell(1, 2).Range.Text = "Voltage (Vd.c.)";
            table.Cell(1, 3).Range.Text = "Low ch. (2 402 ㎒)";
            table.Cell(1, 4).Range.Text = "Mid ch. (2 440 ㎒)";
            table.Cell(1, 5).Range.Text = "High ch. (2 480 ㎒)";
            this.SetSubscript(table, 1, 2, "d.c.", 4, true);
            for (int j = 3; j <= 5; j++) this.SetFont(table, 1, j, "㎒", 1, "바탕");

            // Word takes colors as R + 256*G + 65536*B; for 192/192/192 that is 192 + 49152 +
            // 12582912 = 12632256.
            Color gray = Color.FromArgb(192, 192, 192);
            table.Rows[1].Range.Bold = 1;
            table.Rows[1].Range.Shading.BackgroundPatternColor = (Wd.WdColor)(gray.R + (256 * gray.G) + (65536 * gray.B));

            // GetPower gives one entry per temperature (rows 12/13, 14/15, 16/17) and the voltage of row 12 only.
            for (int i = 0; i < 3; i++)
            {
                // GetPower adds exactly three entries to each list, so indices 0 to 2 exist here
                // even when the cells are empty.
                table.Cell(i + 2, 1).Range.Text = tempList[i];
                table.Cell(i + 2, 3).Range.Text = lowList[i];
                table.Cell(i + 2, 4).Range.Text = midList[i];
                table.Cell(i + 2, 5).Range.Text = highList[i];
            }
            // The voltage is written only into row 2 and then merged down to row 4, so one voltage
            // cell spans all three temperatures; the other two cells are still empty at merge
            // time.
            table.Cell(2, 2).Range.Text = volt;
            table.Cell(2, 2).Merge(table.Cell(4, 2));

            return log;
        }

        // Power spectral density: the PSD row of the Density sheet and its charts, per PHY.
        private bool AddCH2(string fileName)
        {
            bool log = true;
            LogTitle("Power spectral density");
            if (!InsertTemplateFile(fileName)) return false;

            // Passed in empty, as CheckPSDData requires, so indices 0 to 5 line up with the PHY
            // and channel order it documents.
            List<double> psdData = new List<double>();
            // The 2M values stay -9999 when the device has no 2M PHY, so a miss is only a warning.
            if (!CheckPSDData(ref psdData)) LogWarning("PSD value missing (1M low/mid/high, 2M low/mid/high) : " + string.Join(" / ", psdData));

            log &= AddPSDPart("CH2_1M_", "328LE(1M) Density", PHY_LE_1M_Title);
            if (bPHY_LE_2M) log &= AddPSDPart("CH2_2M_", "328LE(2M) Density", PHY_LE_2M_Title);

            return log;
        }

        /// <summary>
        /// Adds the title, copies the bordered row 5 block of the density sheet, then exports the
        /// sheet's charts to PNG files and pastes them at the "Img" bookmark.
        /// </summary>
        private bool AddPSDPart(string mark, string sheetName, string title)
        {
            bool log = true;

            log &= SetBookMarkText(mark + "Title", title);

            // Row 5, V/X/Z: the values CheckPSDData reads, each two columns wide.
            Wd.Range range = GetBookMarkRange(mark + "Table", true);
            if (range == null) return false;
            // CopyExcelTable returns nothing and logs its own errors, so a failed copy leaves log
            // unchanged.
            CopyExcelTable(range, sheetName, 5, 5, "V", "AA", 10, true);

            // The charts go to a folder of their own, so PastePictureInDirectory pastes only them.
            // baseNum 10 keeps the file names two-digit (Chart11.png, ...), so they sort in shape order.
            string picFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PSD_" + Guid.NewGuid().ToString("N"));
            MakeDirectory(picFolder);
            Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];
            // ChartObject.Select in ExtractPicFromExcel works only on the active sheet.
            sheet.Activate();
            // ExtractPicFromExcel returns true in every case, so this line never clears log; an
            // export error surfaces as an exception instead.
            log &= ExtractPicFromExcel(10, picFolder, sheet);
            // A negative result from PastePictureInDirectory counts as failure.
            if (PastePictureInDirectory(picFolder, 1, mark + "Img") < 0) log = false;
            // Deleted recursively once the pictures are pasted, since the files are only needed
            // for the paste.
            System.IO.Directory.Delete(picFolder, true);

            return log;
        }

        // Occupied channel bandwidth: rows 32 (low ch.) and 33 (high ch.) of each PHY sheet.
        private bool AddCH3(string fileName)
        {
            bool log = true;
            LogTitle("Occupied Channel Bandwidth");
            if (!InsertTemplateFile(fileName)) return false;

            // Passed in empty so the 12 values line up: indices 0 to 5 come from the 1M sheet and
            // 6 to 11 from the 2M sheet.
            List<string> ocbData = new List<string>();
            // The 2M cells stay empty when the device has no 2M PHY, so a miss is only a warning.
            if (!CheckOCBData(ref ocbData)) LogWarning("OCB value missing (1M, 2M) : " + string.Join(" / ", ocbData));

            log &= SetBookMarkText("CH3_1M_Title", PHY_LE_1M_Title);
            Wd.Range range = GetBookMarkRange("CH3_1M_Table", true);
            // A missing 1M bookmark returns before the 2M part is considered.
            if (range == null) return false;
            // Rows 32 to 33, columns L to U, set to width 8. This overload tries up to three times
            // and draws borders on every attempt.
            CopyExcelTable(range, "328LE(1M)", 32, 33, "L", "U", 8);

            if (bPHY_LE_2M)
            {
                log &= SetBookMarkText("CH3_2M_Title", PHY_LE_2M_Title);
                range = GetBookMarkRange("CH3_2M_Table", true);
                if (range == null) return false;
                CopyExcelTable(range, "328LE(2M)", 32, 33, "L", "U", 8);
            }

            return log;
        }

        // Transmitter unwanted emissions in the out-of-band domain: a 5 x 7 table per PHY.
        private bool AddCH4(string fileName)
        {
            bool log = true;
            LogTitle("Transmitter unwanted emissions in the out-of-band domain");
            if (!InsertTemplateFile(fileName)) return false;

            // Each PHY has its own sheet with the block at rows 42/43, so rowOffset is 0.
            log &= AddOOBPart("CH4_1M_", "328LE(1M)", PHY_LE_1M_Title);
            if (bPHY_LE_2M) log &= AddOOBPart("CH4_2M_", "328LE(2M)", PHY_LE_2M_Title);

            return log;
        }

        /// <summary>
        /// Reads nine values with CheckOOBData and lays them into a 5 x 7 table through
        /// MakeOOBTableHeader. Missing values are logged as an error, but the table is still built,
        /// because CheckOOBData adds nine entries even when they are empty.
        /// </summary>
        private bool AddOOBPart(string mark, string sheetName, string title)
        {
            bool log = true;
            List<string> oobData = new List<string>();

            log &= SetBookMarkText(mark + "Title", title);
            if (!CheckOOBData(ref oobData, sheetName, 0))
            {
                LogError("OOB data missing in " + sheetName);
                log = false;
            }

            Wd.Range range = GetBookMarkRange(mark + "Table", true);
            if (range == null) return false;

            object oMissing = System.Reflection.Missing.Value;
            Wd.Table table = WordDoc.Tables.Add(range, 5, 7, ref oMissing, ref oMissing);
            MakeOOBTableHeader(oobData, table);

            return log;
        }

        // Test data: each PHY sheet from row 1 to its "End of the information" row, "9.x" renumbered to this chapter.
        private bool AddCH5(string fileName)
        {
            bool log = true;
            LogTitle("Test data");
            if (!InsertTemplateFile(fileName)) return false;

            // Columns A (section titles) to AA (the last column the getters read), narrow enough for the page.
            log &= SetBookMarkText("CH5_1M_Title", PHY_LE_1M_Title);
            Wd.Range range = GetBookMarkRange("CH5_1M_Data", true);
            if (range == null) return false;
            // Scans rows 1 to 199 for the end marker. Cells in column A are rewritten in the sheet
            // itself before copying, so the pasted block already shows the new chapter numbers.
            CopyExcelAppendixRange(range, "328LE(1M)", 1, 200, "A", "AA", 2.7);

            if (bPHY_LE_2M)
            {
                log &= SetBookMarkText("CH5_2M_Title", PHY_LE_2M_Title);
                range = GetBookMarkRange("CH5_2M_Data", true);
                if (range == null) return false;
                CopyExcelAppendixRange(range, "328LE(2M)", 1, 200, "A", "AA", 2.7);
            }

            return log;
        }

#region Check Data
        /// <summary>
        /// Reads T13 on each PHY sheet. An empty cell sets the flag to false. A number sets it to
        /// true and logs the value with three decimals (3.14159 is logged as "3.142"). Any other
        /// value type leaves the flag at its current value, which is false after construction.
        /// Returns true when either sheet has a number.
        /// </summary>
        public bool CheckPowerData()
        {
            //////////////////////////
            // power table
            Excel._Worksheet sheet = ExcelWorkbook.Sheets["328LE(1M)"];
            Excel.Range r = (Excel.Range)sheet.Cells[13, "T"];
            if (r.Value2 == null) checkData.Power1M = false;
            else
            {
                if (r.Value2.GetType() == typeof(double))
                {
                    checkData.Power1M = true;
                    this.LogDebug(string.Format("{0:F3}", (float)r.Value2));
                }
            }

            sheet = ExcelWorkbook.Sheets["328LE(2M)"];
            r = (Excel.Range)sheet.Cells[13, "T"];
            if (r.Value2 == null) checkData.Power2M = false;
            else
            {
                if (r.Value2.GetType() == typeof(double))
                {
                    checkData.Power2M = true;
                    this.LogDebug(string.Format("{0:F3}", (float)r.Value2));
                }
            }

            return checkData.Power1M | checkData.Power2M;
        }
        public bool GetPower(ref List<string> tempList, ref List<string> lowList,
                       ref List<string> midList, ref List<string> highList, ref string volt, string sheetName)
        {
            bool log = true;
            Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];

            tempList.Clear(); lowList.Clear(); midList.Clear(); highList.Clear();
            // Zero here, so the rows read are exactly 12, 14 and 16.
            int offset = 0;

            tempList.Add(GetCellString(sheet, 12 + offset, "D") + " " + GetCellString(sheet, 12 + offset, "E") + GetCellString(sheet, 12 + offset, "F"));
            tempList.Add(GetCellString(sheet, 14 + offset, "D") + " " + GetCellString(sheet, 14 + offset, "E") + GetCellString(sheet, 14 + offset, "F"));
            tempList.Add(GetCellString(sheet, 16 + offset, "D") + " " + GetCellString(sheet, 16 + offset, "E") + GetCellString(sheet, 16 + offset, "F"));

            volt = GetCellString(sheet, 12 + offset, "G") + " " + GetCellString(sheet, 12 + offset, "H")
                            + GetCellString(sheet, 12 + offset, "I");

            // i takes 0, 2 and 4. For i = 2, the entries combine rows 14 and 15.
            for (int i = 0; i < 6; i += 2)
            {
                // The first line puts a space between the second and third cells (K and L), and
                // the second line does not. Each list entry therefore has the form "J K LM\nJ
                // KLM".
                lowList.Add(GetCellString(sheet, 12 + i, "J") + " " + GetCellString(sheet, 12 + i, "K") + " "
                                + GetCellString(sheet, 12 + i, "L") + GetCellString(sheet, 12 + i, "M") + "\n"
                                + GetCellString(sheet, 13 + i, "J") + " " + GetCellString(sheet, 13 + i, "K")
                                + GetCellString(sheet, 13 + i, "L") + GetCellString(sheet, 13 + i, "M"));

                midList.Add(GetCellString(sheet, 12 + i, "N") + " " + GetCellString(sheet, 12 + i, "O") + " "
                                + GetCellString(sheet, 12 + i, "P") + GetCellString(sheet, 12 + i, "Q") + "\n"
                                + GetCellString(sheet, 13 + i, "N") + " " + GetCellString(sheet, 13 + i, "O")
                                + GetCellString(sheet, 13 + i, "P") + GetCellString(sheet, 13 + i, "Q"));

                highList.Add(GetCellString(sheet, 12 + i, "R") + " " + GetCellString(sheet, 12 + i, "S") + " "
                                + GetCellString(sheet, 12 + i, "T") + GetCellString(sheet, 12 + i, "U") + "\n"
                                + GetCellString(sheet, 13 + i, "R") + " " + GetCellString(sheet, 13 + i, "S")
                                + GetCellString(sheet, 13 + i, "T") + GetCellString(sheet, 13 + i, "U"));
            }

            foreach (string item in lowList)
            {
                if (item == "" || item == string.Empty) log = false;
            }

            foreach (string item in midList)
            {
                if (item == "" || item == string.Empty) log = false;
            }

            foreach (string item in highList)
            {
                if (item == "" || item == string.Empty) log = false;
            }

            foreach (string item in tempList)
            {
                if (item == "" || item == string.Empty) log = false;
            }

            return log;
        }

        /// <summary>
        /// The caller has to pass in an empty list, because values are appended to it. Only then do
        /// index 0 to 2 hold the 1M low, mid and high values, and index 3 to 5 the 2M ones. A value
        /// of -9999 (GetCellData's mark for an empty or text cell) counts as missing.
        /// </summary>
        public bool CheckPSDData(ref List<double> psdData)
        {
            bool boolResult = true;

            Excel._Worksheet sheet = (Excel._Worksheet)ExcelWorkbook.Sheets["328LE(1M) Density"];
            
            // V, X and Z of row 5 become the low, mid and high values, in that order.
            psdData.Add(GetCellData(sheet, 5, "V"));
            psdData.Add(GetCellData(sheet, 5, "X"));
            psdData.Add(GetCellData(sheet, 5, "Z"));

            sheet = (Excel._Worksheet)ExcelWorkbook.Sheets["328LE(2M) Density"];

            psdData.Add(GetCellData(sheet, 5, "V"));
            psdData.Add(GetCellData(sheet, 5, "X"));
            psdData.Add(GetCellData(sheet, 5, "Z"));

            foreach (double item in psdData)
            {
                if (item == -9999) { boolResult = false; }
            }

            return boolResult;

        }
        /// <summary>
        /// Walks every shape of the sheet and exports each chart as a PNG named after baseNum plus
        /// the shape's 1-based index. Pictures and other shape types are skipped, but they still
        /// use up an index. For example, shapes [picture, chart, chart] with baseNum 10 give
        /// Chart12.png and Chart13.png.
        /// </summary>
        private bool ExtractPicFromExcel(int baseNum, string folderPath, Excel._Worksheet sheet)
        {
            string chartFile = string.Empty;
            object oMissing = System.Reflection.Missing.Value;
            // The shapes are counted with 1-based indices. A chart is looked up in ChartObjects by
            // its shape's name, since a picture before it shifts the two indices apart.
            for (int i = 1; i <= sheet.Shapes.Count; i++)
            {
                Excel.Shape shape = sheet.Shapes.Item(i);
                if (shape.Type != Microsoft.Office.Core.MsoShapeType.msoPicture)
                {
                    if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoChart)
                    {
                        Excel.ChartObject chartobject = sheet.ChartObjects(shape.Name) as Excel.ChartObject;
                        chartobject.Select(Missing.Value);

                        Excel.Chart chart;
                        chart = chartobject.Chart;

                        chartFile = folderPath + "\\Chart" + (baseNum + i).ToString() + ".png";
                        // Writes the file with Excel's PNG export filter into folderPath.
                        chart.Export(chartFile, "PNG", oMissing);

                    }
                }

            }
            return true;
        }
        /// <summary>
        /// Reads rows 32 and 33, cells L, N and R, from both PHY sheets: six values per sheet, row
        /// 32 first. Returns false if any of the twelve strings is empty. The caller uses the
        /// result only for a warning.
        /// </summary>
        public bool CheckOCBData(ref List<string> ocbData)
        {
            bool boolResult = true;

            Excel._Worksheet sheet = (Excel._Worksheet)ExcelWorkbook.Sheets["328LE(1M)"];

            ocbData.Add(this.GetCellString(sheet, 32, "L"));
            ocbData.Add(this.GetCellString(sheet, 32, "N", 3));
            ocbData.Add(this.GetCellString(sheet, 32, "R", 3));
            ocbData.Add(this.GetCellString(sheet, 33, "L"));
            ocbData.Add(this.GetCellString(sheet, 33, "N", 3));
            ocbData.Add(this.GetCellString(sheet, 33, "R", 3));

            sheet = (Excel._Worksheet)ExcelWorkbook.Sheets["328LE(2M)"];

            ocbData.Add(this.GetCellString(sheet, 32, "L"));
            ocbData.Add(this.GetCellString(sheet, 32, "N", 3));
            ocbData.Add(this.GetCellString(sheet, 32, "R", 3));
            ocbData.Add(this.GetCellString(sheet, 33, "L"));
            ocbData.Add(this.GetCellString(sheet, 33, "N", 3));
            ocbData.Add(this.GetCellString(sheet, 33, "R", 3));

            foreach (string item in ocbData)
            {
                if (item == "" || item == string.Empty) { boolResult = false; }
            }

            return boolResult;
        }

        /// <summary>
        /// Adds nine strings in a fixed order. Index 0 is the voltage from H5. Indices 1 to 4 are
        /// X, Y, Z and AA of row 42, and indices 5 to 8 are the same columns of row 43. rowOffset
        /// moves both rows together. MakeOOBTableHeader depends on this order, so adding or
        /// reordering entries shifts every table cell.
        /// </summary>
        public bool CheckOOBData(ref List<string> oobData, string sheetName, int rowOffset)
        {
            bool boolResult = true;

            Excel._Worksheet sheet = (Excel._Worksheet)ExcelWorkbook.Sheets[sheetName];
            oobData.Add(this.GetCellString(sheet, 5, "H"));
            // X and Z go through GetCellFreq, and Y and AA through GetCellString_UnderPoint2. They
            // match the Frequency and E.I.R.P. columns of the table.
            oobData.Add(this.GetCellFreq(sheet, 42 + rowOffset, "X", 2));
            oobData.Add(this.GetCellString_UnderPoint2(sheet, 42 + rowOffset, "Y"));
            oobData.Add(this.GetCellFreq(sheet, 42 + rowOffset, "Z", 2));
            oobData.Add(this.GetCellString_UnderPoint2(sheet, 42 + rowOffset, "AA"));
            oobData.Add(this.GetCellFreq(sheet, 43 + rowOffset, "X", 2));
            oobData.Add(this.GetCellString_UnderPoint2(sheet, 43 + rowOffset, "Y"));
            oobData.Add(this.GetCellFreq(sheet, 43 + rowOffset, "Z", 2));
            oobData.Add(this.GetCellString_UnderPoint2(sheet, 43 + rowOffset, "AA"));

            foreach (string item in oobData)
            {
                if (item == "" || item == string.Empty) { boolResult = false; }
            }

            return boolResult;
        }

        /// <summary>
        /// Lays out a three-row header over two data rows. Row 4 is band A, taken from sheet row
        /// 42, and row 5 is band B, taken from row 43. Frequency and E.I.R.P. are given for the low
        /// and high channels. oobData must hold at least nine entries. All text is written before
        /// any merge, because merging changes which cell a row and column index points to.
        /// </summary>
        private void MakeOOBTableHeader(List<string> oobData, Wd.Table table)
        {

            table.Range.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;

            table.Range.Bold = 0;
            table.Range.Font.Size = 10;

            table.Borders.InsideLineStyle = Wd.WdLineStyle.wdLineStyleSingle;
            table.Borders.OutsideLineStyle = Wd.WdLineStyle.wdLineStyleSingle;
            table.LeftPadding = 0f; table.RightPadding = 0f;
            table.Rows.Height = 20;
            // The widths add up to 482 points. AutoFitBehavior further down then resizes the table
            // to the window width.
            table.Columns[1].Width = 81;
            table.Columns[2].Width = 81;
            table.Columns[3].Width = 40;
            table.Columns[4].Width = 70;
            table.Columns[5].Width = 70;
            table.Columns[6].Width = 70;
            table.Columns[7].Width = 70;
            table.Cell(1, 1).Range.Text = "Test temp. (°C)";
            table.Cell(1, 2).Range.Text = "Voltage (Vd.c.)";
            table.Cell(1, 3).Range.Text = "Band";
            table.Cell(1, 4).Range.Text = "Transmitter spurious emission in the OOB domain";
            table.Cell(2, 4).Range.Text = "Low ch. (2 402 ㎒)";
            table.Cell(2, 6).Range.Text = "High ch. (2 480 ㎒)";
            table.Cell(3, 4).Range.Text = "Frequency (㎒)";
            table.Cell(3, 5).Range.Text = "E.I.R.P.\n(㏈m/㎒)";
            table.Cell(3, 6).Range.Text = "Frequency (㎒)";
            table.Cell(3, 7).Range.Text = "E.I.R.P.\n(㏈m/㎒)";

            this.SetSubscript(table, 1, 2, "d.c.", 4, true);

            this.SetFont(table, 2, 4, "㎒", 1, "바탕"); this.SetFont(table, 2, 6, "㎒", 1, "바탕");

            this.SetFont(table, 3, 4, "㎒", 1, "바탕"); this.SetFont(table, 3, 5, "㎒", 1, "바탕");
            this.SetFont(table, 3, 5, "㏈", 1, "바탕");

            this.SetFont(table, 3, 6, "㎒", 1, "바탕"); this.SetFont(table, 3, 7, "㎒", 1, "바탕");
            this.SetFont(table, 3, 7, "㏈", 1, "바탕");

            table.AutoFitBehavior(Wd.WdAutoFitBehavior.wdAutoFitWindow);
            Color gray = Color.FromArgb(192, 192, 192);
            Wd.WdColor myColor = (Wd.WdColor)(gray.R + (256 * gray.G) + (65536 * gray.B));

            // Rows 1 to 3 are the header rows, so they get bold text and the gray background
            // (12632256, as in AddPowerPart).
            for (int i = 1; i <= 3; i++)
            {
                table.Rows[i].Range.Bold = 1;
                table.Rows[i].Range.Shading.BackgroundPatternColor = myColor;
            }

            // The nominal temperature is fixed text. Only the nominal voltage comes from the sheet
            // (oobData[0], cell H5).
            table.Cell(4, 1).Range.Text = "T nom = 23";
            SetSubscript(table, 4, 1, "nom", 3, true);
            table.Cell(4, 2).Range.Text = "V nom = " + oobData[0];
            SetSubscript(table, 4, 2, "nom", 3, true);
            table.Cell(4, 3).Range.Text = "A"; table.Cell(5, 3).Range.Text = "B";

            // Band A row: low channel frequency and E.I.R.P. from X42/Y42, high channel from
            // Z42/AA42.
            table.Cell(4, 4).Range.Text = oobData[1]; table.Cell(4, 5).Range.Text = oobData[2];
            table.Cell(4, 6).Range.Text = oobData[3]; table.Cell(4, 7).Range.Text = oobData[4];

            table.Cell(5, 4).Range.Text = oobData[5]; table.Cell(5, 5).Range.Text = oobData[6];
            table.Cell(5, 6).Range.Text = oobData[7]; table.Cell(5, 7).Range.Text = oobData[8];

            // In rows 2 and 1, the right-hand pair is merged first. The left-hand cells keep their
            // indices, so (2,4) still names the right cell when it is merged next.
            table.Cell(2, 6).Merge(table.Cell(2, 7));

            table.Cell(2, 4).Merge(table.Cell(2, 5));

            table.Cell(1, 4).Merge(table.Cell(1, 7));

            table.Cell(1, 3).Merge(table.Cell(3, 3));

            // The label columns 1 to 3 are merged vertically last: the header part of rows 1 to 3
            // and the data part of rows 4 to 5 separately. Each label cell then spans its block.
            table.Cell(4, 2).Merge(table.Cell(5, 2));
            table.Cell(1, 2).Merge(table.Cell(3, 2));

            table.Cell(4, 1).Merge(table.Cell(5, 1));
            table.Cell(1, 1).Merge(table.Cell(3, 1));

        }

#endregion

        /// <summary>
        /// Unprotects the sheet and sets the column widths. It then scans column A from rowStart up
        /// to rowEnd - 1 for a cell containing "End of the information" and copies rowStart through
        /// that row to the Word range. If no marker is found, end stays at rowStart and only that
        /// single row is copied. Numeric and empty cells in column A are skipped by the scan.
        /// </summary>
        private void CopyExcelAppendixRange(Microsoft.Office.Interop.Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth)
        {
            LogDebug("Open "+sheetName+ " open");
            Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];
            sheet.Unprotect("300328");

            Thread.Sleep(500);

            sheet.Columns[(colStart + ":" + colEnd), Missing.Value].ColumnWidth = (float)cellWidth;

            LogDebug("Searching End of the information");
            int end = rowStart;
            for (int i = rowStart; i < rowEnd; i++)
            {
                Excel.Range temp = (Excel.Range)sheet.Cells[i, "A"];
                if (temp.Value2 == null) continue;
                if (temp.Value2.GetType() != typeof(double))
                {
                    string text = (string)temp.Value2;
                    if (text.Contains("End of the information"))
                    {
                        LogDebug("found End of the information");
                        end = i;
                        break;
                    }
                    else
                    {
                        // Only text containing 9.1, 9.2, 9.4 or 9.5 is renumbered; Replace then
                        // changes every "9." in that text. With chapterIndex 5, "9.1 Power"
                        // becomes "5.1 Power".
                        if (text.Contains("9.1") || text.Contains("9.2") || text.Contains("9.4") || text.Contains("9.5"))
                        {
                            text = text.Replace("9.", String.Format("{0}.", chapterIndex));
                            // Writes the new text back into the workbook, so the copied range
                            // carries the renumbered title.
                            sheet.Cells[i, "A"] = text;
                        }
                    }
                }
            }

            LogDebug("copying Excel data range to Target Word.");
            // The end row is included, so the marker row itself is part of the pasted block.
            Excel.Range r = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[end, colEnd]];

            // Set Range to CopyRange text 
            Thread.Sleep(500);
            // Goes through the clipboard: Excel copies, then the Word range is selected and
            // receives the paste.
            r.Copy(Missing.Value);
            range.Select();
            range.Paste();

        }

        /// <summary>
        /// Logs each non-empty column A value from rowStart to rowEnd - 1: text as it is, numbers
        /// through ToString. It also unprotects the sheet.
        /// </summary>
        private void DebugData(Microsoft.Office.Interop.Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd,  double cellWidth)
        {
            Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];
            sheet.Unprotect("300328");

            Thread.Sleep(500);

            for(int i=rowStart; i<rowEnd; i++)
            {
                Excel.Range temp = (Excel.Range)sheet.Cells[i, "A"];
                if (temp.Value2 == null) continue;
                if (temp.Value2.GetType() != typeof(double))
                {
                    LogDebug((string)temp.Value2);
                }
                else
                {
                    LogDebug(temp.Value2.ToString());
                }

            }
        }
        /// <summary>
        /// Makes up to three identical attempts to unprotect, size the columns, draw borders and
        /// copy/paste the range. It waits 500 ms before the second attempt and 1000 ms before the
        /// third. Only a failure of the third attempt is logged as an error, and nothing is
        /// returned to the caller.
        /// </summary>
        private void CopyExcelTable(Microsoft.Office.Interop.Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth)
        {
            try
            {
                Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];
                sheet.Unprotect("300328");

                Thread.Sleep(500);

                sheet.Columns[(colStart + ":" + colEnd), Missing.Value].ColumnWidth = (float)cellWidth;

                // Builds A1-style corners, for example "L32" and "U33", which Range[start, end]
                // spans as "L32:U33".
                string start = string.Format("{0}{1}", colStart, rowStart);
                string end = string.Format("{0}{1}", colEnd, rowEnd);
                sheet.Range[start, end].Borders.LineStyle = XlLineStyle.xlContinuous;

                Excel.Range r = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];

                // Set Range to CopyRange text 
                r.Copy(Missing.Value);
                range.Select();
                range.Paste();

            }
            catch (Exception)
            {
                this.LogWarning("Call rejected by Callee. Rery.");

                Thread.Sleep(500);

                try
                {
                    Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];
                    sheet.Unprotect("300328");

                    Thread.Sleep(500);

                    sheet.Columns[(colStart + ":" + colEnd), Missing.Value].ColumnWidth = (float)cellWidth;

                    string start = string.Format("{0}{1}", colStart, rowStart);
                    string end = string.Format("{0}{1}", colEnd, rowEnd);
                    sheet.Range[start, end].Borders.LineStyle = XlLineStyle.xlContinuous;

                    Excel.Range r = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];

                    // Set Range to CopyRange text 
                    r.Copy(Missing.Value);
                    range.Select();
                    range.Paste();
                }
                catch (Exception)
                {
                    this.LogWarning("Call rejected by Callee. Rery.");

                    Thread.Sleep(1000);

                    try
                    {
                        Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];
                        sheet.Unprotect("300328");

                        Thread.Sleep(500);

                        sheet.Columns[(colStart + ":" + colEnd), Missing.Value].ColumnWidth = (float)cellWidth;

                        string start = string.Format("{0}{1}", colStart, rowStart);
                        string end = string.Format("{0}{1}", colEnd, rowEnd);
                        sheet.Range[start, end].Borders.LineStyle = XlLineStyle.xlContinuous;

                        Excel.Range r = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];

                        // Set Range to CopyRange text 
                        r.Copy(Missing.Value);
                        range.Select();
                        range.Paste();
                    }
                    catch (Exception ex1)
                    {
                        LogError(ex1.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Same copy and paste with up to three attempts, but borders are drawn only when drawTable
        /// is true, after a 1000 ms wait. The sheet lookup is outside the try blocks, so a failure
        /// there is not retried and reaches the caller.
        /// </summary>
        private void CopyExcelTable(Microsoft.Office.Interop.Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable)
        {
            Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];

            try
            {
                sheet.Unprotect("300328");

                if (drawTable == true)
                {
                    Thread.Sleep(1000);
                    string start = string.Format("{0}{1}", colStart, rowStart);
                    string end = string.Format("{0}{1}", colEnd, rowEnd);
                    sheet.Range[start, end].Borders.LineStyle = XlLineStyle.xlContinuous;
                }

                sheet.Columns[(colStart + ":" + colEnd), Missing.Value].ColumnWidth = (float)cellWidth;

                Excel.Range r = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];

                // Set Range to CopyRange text 
                r.Copy(Missing.Value);
                range.Select();
                range.Paste();
            }
            catch (Exception)
            {
                // Second attempt after 500 ms. It repeats every step, including unprotecting,
                // because the failing step is not known.
                try
                {
                    Thread.Sleep(500);
                    sheet.Unprotect("300328");

                    if (drawTable == true)
                    {
                        Thread.Sleep(1000);
                        string start = string.Format("{0}{1}", colStart, rowStart);
                        string end = string.Format("{0}{1}", colEnd, rowEnd);
                        sheet.Range[start, end].Borders.LineStyle = XlLineStyle.xlContinuous;
                    }

                    sheet.Columns[(colStart + ":" + colEnd), Missing.Value].ColumnWidth = (float)cellWidth;

                    Excel.Range r = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];

                    // Set Range to CopyRange text 
                    r.Copy(Missing.Value);
                    range.Select();
                    range.Paste();
                }
                catch (Exception)
                {
                    // Third and last attempt; its exception is logged with the full stack text.
                    try
                    {
                        Thread.Sleep(500);
                        sheet.Unprotect("300328");

                        if (drawTable == true)
                        {
                            Thread.Sleep(1000);
                            string start = string.Format("{0}{1}", colStart, rowStart);
                            string end = string.Format("{0}{1}", colEnd, rowEnd);
                            sheet.Range[start, end].Borders.LineStyle = XlLineStyle.xlContinuous;
                        }

                        sheet.Columns[(colStart + ":" + colEnd), Missing.Value].ColumnWidth = (float)cellWidth;

                        Excel.Range r = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];

                        // Set Range to CopyRange text 
                        r.Copy(Missing.Value);
                        range.Select();
                        range.Paste();
                    }
                    catch (Exception ex1)
                    {
                        LogError(ex1.ToString());
                    }
                }
            }
        }
    }
}
