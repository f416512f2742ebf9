/*
 * Builds a Word test report from Excel worksheets. MakeReport opens the optional ax workbook, the
 * main workbook and the Word header/footer template, in that order, and stops at the first one
 * that fails. MakeReportBody then adds the cover, the index and eleven chapter templates. Each
 * AddCH method inserts its template, finds a bookmark in it and fills that bookmark from a named
 * sheet. The fields that MakeReport sets and the SupportMode flags are shared by the chapter
 * methods, so MakeReport must run first, and any failed chapter makes the overall result false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;

using BriroTroRadioReport;


namespace RadioCEReportMaker
{
    partial class EN301_893_MIMO : ReportBase
    {
        /// <summary>
        /// Set by MakeReport; its index title font and size style the table of contents.
        /// </summary>
        private Conf config;
        private PathInfo pathInfo;
        private RowConf rowConf;
        private MainWindow mainWnd;
        /// <summary>
        /// Template folder from PathInfo; file names are joined to it with a backslash, as in
        /// HeaderFooter.docx.
        /// </summary>
        private string WorTemplateFolder;
        private string ExcelSource;

        /// <summary>
        /// Becomes true only after OpenExcelAx succeeds and is never set back to false here; AddCH1
        /// reads it to decide whether the ax sheet joins the table.
        /// </summary>
        private bool m_bAxSelected = false;
        /// <summary>
        /// Indexed by (int)TechType5GHz and filled by ReadSupportMode; the chapters read the A,
        /// N20, N40, AC80 and AC20 slots to skip unsupported modes.
        /// </summary>
        private bool[] SupportMode = new bool[8];
        private bool[] AxMode = new bool[5];


        /// <summary>
        /// The window is kept so that OpenExcelAx can show its error in a message box.
        /// </summary>
        public EN301_893_MIMO(MainWindow wnd) : base(wnd)
        {
            mainWnd = wnd;
        }

        /// <summary>
        /// On any exception the error is shown and logged, and false is returned; m_bAxSelected
        /// then keeps its earlier value.
        /// </summary>
        public bool OpenExcelAx(string filePath)
        {
            try
            {
                LogTitle("Open Excel Worksheet");
                LogDebug(filePath);
                AxWorkbook = ExcelApp.Workbooks.Open(filePath);
                m_bAxSelected = true;
                return true;
            }
            catch (Exception e)
            {
                mainWnd.ShowMessageBox(e.ToString(), "Open Excel", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                LogToFile("ErrorCatch[[[[" + e.ToString() + "]]]]] in " + System.Reflection.MethodInfo.GetCurrentMethod().Name);
                return false;
            }
        }


        /// <summary>
        /// Stores the paths and configuration for the chapter methods, then opens the sources in
        /// order. Example: with an empty AxWorksheetPath the ax step is skipped; if the main
        /// workbook then fails, CloseExcelAx is still called and false is returned before Word is
        /// touched.
        /// </summary>
        public bool MakeReport(PathInfo pathInfo, RowConf rowConf, Conf conf)
        {
            bool bRet = true;
            this.pathInfo = pathInfo;
            this.rowConf = rowConf;
            config = conf;

            this.WorTemplateFolder = pathInfo.TemplatePath;
            this.ExcelSource = pathInfo.WorksheetPath;

            // An empty path means no ax workbook, so AddCH1 builds its table from the main
            // workbook alone.
            if (pathInfo.AxWorksheetPath != "")
            {
                bRet = this.OpenExcelAx(pathInfo.AxWorksheetPath);
                if (bRet == false) return bRet;
            }

            bRet = base.OpenExcel(this.ExcelSource);
            if (bRet == false)
            {
                CloseExcelAx();
                return bRet;
            }

            // If the Word template fails to open, both workbooks opened above are closed here.
            bRet = base.OpenWord(WorTemplateFolder + "\\HeaderFooter.docx");
            if (bRet == false)
            {
                CloseExcelAx();
                return bRet;
            }

            // The body result is combined with &=, so the ax workbook is closed and the Word file
            // is written to WordOutputFile even when a chapter failed.
            bRet &= this.MakeReportBody();

            CloseExcelAx();
            bRet &= base.CloseWord(pathInfo.WordOutputFile);

            return bRet;
        }

        /// <summary>
        /// Sets Arial 10 on the whole content before any template is inserted. A failed cover
        /// returns at once, so no chapters are added.
        /// </summary>
        public bool MakeReportBody()
        {
            bool bRet = true;
            Microsoft.Office.Interop.Word.Range wordRange = null;
            wordRange = WordDoc.Content;
            wordRange.Font.Name = "Arial";
            wordRange.Font.Size = 10f;

            bRet = base.AddChapterCover("Cover.docx");
            if (bRet == false) return bRet;

            // The index is inserted before the chapters and updated after them, so that it lists
            // their headings.
            TableOfContents oIndex = base.InsertIndex(config.IndexTitleFont, config.IndexTitleFontSize);


            // The mode flags are read before the chapters, which skip the tables of unsupported
            // modes.
            ReadSupportMode();

            // Plain assignment here is correct because bRet can only be true at this point; every
            // later chapter is ANDed in and still runs after a failure.
            bRet = AddCH1("CH1.docx");
            bRet &= AddCH2("CH2.docx");
            bRet &= AddCH3("CH3.docx");
            bRet &= AddCH4("CH4.docx");
            bRet &= AddCH5("CH5.docx");
            bRet &= AddCH6("CH6.docx");
            bRet &= AddCH7("CH7.docx");
            bRet &= AddCH8("CH8.docx");
            bRet &= AddCH9("CH9.docx");
            bRet &= AddCH10("CH10.docx");
            bRet &= AddCH11("CH11.docx");
           

            LogTitle("Updating Index paragraph Style.");
            base.UpdateIndex(oIndex);

            // Collapsing to the start of the first paragraph leaves the selection at the top of
            // the document.
            Microsoft.Office.Interop.Word.Range wdFirstPara = WordDoc.Paragraphs[1].Range;
            object oCollapseStart = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart;
            wdFirstPara.Collapse(ref oCollapseStart);
            wdFirstPara.Select();

            return bRet;
        }

        /// <summary>
        /// Worst case configuration of the main workbook, joined with the rows of the ax workbook
        /// when one was opened.
        /// </summary>
        private bool AddCH1(string fileName)
        {
            LogTitle("CH1 Worst Case Configuration");
            if (!base.InsertTemplateFile(fileName)) return false;

            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH1_Table", true);
            if (range == null) return false;

            Excel._Worksheet sheet1 = ExcelWorkbook.Sheets["Worst case configuration"];
            // Without an ax workbook sheet2 is null, and the false flag tells MakeTestItemTable to
            // use sheet1 only.
            Excel._Worksheet sheet2 = m_bAxSelected ? AxWorkbook.Sheets["Worst case configuration"] : null;
            MakeTestItemTable(range, sheet1, sheet2, m_bAxSelected);

            // Rows of unsupported modes are empty, so a false here is only a warning.
            List<string> channelList = new List<string>();
            List<string> powerList = new List<string>();
            // GetWorstPower fills both lists through ref from the named sheet.
            if (!GetWorstPower(ref channelList, ref powerList, "Worst case configuration"))
                LogWarning("Worst case configuration : channel or power missing in rows 6 ~ 25");

            // The modes start at rows 6, 10, 14, 18 and 22, four rows each.
            Table tbl = AddChannelPowerTable("CH1_WorstPower", "RF output power (㏈m)", channelList, powerList,
                SupportMode, new int[] { 6, 10, 14, 18, 22 }, Enum.GetNames(typeof(TechType5GHz)));
            // A missing table fails the chapter, but the test item table above is already in the
            // document.
            if (tbl == null) return false;
            SetFont(tbl, 1, 3, "㏈", 1);
            return true;
        }

        private bool AddCH2(string fileName)
        {
            LogTitle("CH2 Nominal Centre Frequencies");
            if (!base.InsertTemplateFile(fileName)) return false;

            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH2_Table", true);
            if (range == null) return false;

            // One row per mode under the two header rows; rows of modes without a result in column C
            // are hidden.
            CopyExcelTableEmptyDel(range, "Nominal Centre Frequencies", 4, 11, "B", "H", 10, true, "C");
            return true;
        }

        private bool AddCH3(string fileName)
        {
            bool bRet = true;
            string data1 = "";
            string data2 = "";

            LogTitle("CH3 Nominal Channel Bandwidth and Occupied Channel Bandwidth");
            if (!base.InsertTemplateFile(fileName)) return false;

            // SupportMode follows the order of TechType5GHz; unsupported modes get no table.
            foreach (TechType5GHz type in new TechType5GHz[] { TechType5GHz.A, TechType5GHz.N20, TechType5GHz.N40, TechType5GHz.AC80 })
            {
                // Example: with only A and N20 supported, two tables are built, at bookmarks
                // "CH3_TableA" and "CH3_TableN20".
                if (!SupportMode[(int)type]) continue;
                LogDebug("Occupied Channel Bandwidth : " + type);
                // data1 and data2 are overwritten by ref on each pass, so each table gets its own
                // mode's values.
                bRet &= GetOBData("Occupied Channel Bandwidth", type, ref data1, ref data2);
                bRet &= MakeTable("CH3_Table" + type, type, data1, data2);
            }
            return bRet;
        }

        private bool AddCH4(string fileName)
        {
            bool bRet = true;
            string sheetName = "RF Output Power";

            LogTitle("CH4 RF Output Power, Transmit Power Control (TPC) and Power Density");
            if (!base.InsertTemplateFile(fileName)) return false;

            // Header rows 68 to 70 and the three temperature pairs 71 to 76, columns F to S.
            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH4_Table", true);
            if (range == null) return false;
            // The power table is styled right after it is copied, in the same bookmark range.
            CopyPowerTable(range, sheetName, 68, 76, "F", "S", 4.5, true);
            CH4TableStyle(range);

            // These lists are reused for every mode; GetDataCh4 refills them through ref before
            // each table.
            List<string> data1 = new List<string>();
            List<string> data2 = new List<string>();
            foreach (TechType5GHz type in new TechType5GHz[] { TechType5GHz.A, TechType5GHz.N20, TechType5GHz.N40, TechType5GHz.AC80 })
            {
                if (!SupportMode[(int)type]) continue;
                LogDebug("RF Output Power : " + type);
                // The power tables name the 5 470 ~ 5 725 ㎒ frequencies, so the high channel columns
                // V/Z are read; with no second frequency measured the single-frequency table is used.
                bRet &= GetDataCh4(sheetName, type, ref data1, ref data2, true);
                // All returns true on an empty list, so an empty data2 also selects the
                // single-frequency table.
                if (data2.All(s => s == string.Empty))
                    bRet &= MakeCh4SingleFreqTable("CH4_Power" + type, type, data1, data2, true);
                else
                    bRet &= MakeCh4Table("CH4_Power" + type, type, data1, data2, true);
            }

            string density1 = "";
            string density2 = "";
            foreach (TechType5GHz type in new TechType5GHz[] { TechType5GHz.A, TechType5GHz.N20 })
            {
                if (!SupportMode[(int)type]) continue;
                // Each supported mode gets a Low and a High table, such as "CH4_DensityA_Low" and
                // "CH4_DensityA_High".
                foreach (bool bHighChannel in new bool[] { false, true })
                {
                    LogDebug("Power Density : " + type + (bHighChannel ? " High" : " Low"));
                    bRet &= GetDataCh4(sheetName, type, ref density1, ref density2, bHighChannel);
                    bRet &= MakeCh4PowerDensityTable("CH4_Density" + type + (bHighChannel ? "_High" : "_Low"), type, density1, density2, bHighChannel);
                }
            }

            // The string GetDataCh4 also reads AC20's density cells (row 85), which the tables above
            // do not label; its 20 ㎒ channels are those of N20, both under the 10 ㏈m/㎒ limit.
            if (SupportMode[(int)TechType5GHz.AC20])
            {
                LogDebug("Power Density : " + TechType5GHz.AC20);
                bRet &= GetDataCh4(sheetName, TechType5GHz.AC20, ref density1, ref density2, false);
                range = GetBookMarkRange("CH4_Density", true);
                // A missing bookmark returns false at once, which discards the results gathered so
                // far in bRet.
                if (range == null) return false;
                // The two frequency labels are fixed and pair with density1 and density2 in that
                // order.
                MakeDensityTable(range, new List<string>() { density1, density2 }, new List<string>() { "(5 180 ㎒)", "(5 300 ㎒)" });
            }
            return bRet;
        }

        private bool AddCH5(string fileName)
        {
            LogTitle("CH5 Transmitter Unwanted Emissions outside the 5 GHz RLAN bands");
            if (!base.InsertTemplateFile(fileName)) return false;

            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH5_Table", true);
            if (range == null) return false;

            // Room for 30 emissions; rows with no frequency in column C are hidden.
            CopyExcelTableEmptyDel(range, "Unwanted Emissions Outside", 4, 33, "B", "H", 10, true, "C");
            return true;
        }

        private bool AddCH6(string fileName)
        {
            LogTitle("CH6 Transmitter Unwanted Emissions within the 5 GHz RLAN bands");
            if (!base.InsertTemplateFile(fileName)) return false;

            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH6_Table", true);
            if (range == null) return false;

            // Column B holds the labels and gets the wider width.
            CopyExcelTable(range, "Unwanted Emissions Within", 4, 20, "B", "J", 8, true, "B", "B", 14);
            return true;
        }

        private bool AddCH7(string fileName)
        {
            LogTitle("CH7 Receiver Spurious Emissions");
            if (!base.InsertTemplateFile(fileName)) return false;

            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH7_Table", true);
            if (range == null) return false;

            // Rows 4 to 33, columns B to H: rows with no value in column C are hidden, as in CH5.
            CopyExcelTableEmptyDel(range, "Receiver Spurious Emissions", 4, 33, "B", "H", 10, true, "C");
            return true;
        }

        private bool AddCH8(string fileName)
        {
            bool bRet = true;
            string sheetName = "Dynamic Frequency Selection";

            LogTitle("CH8 Dynamic Frequency Selection (DFS)");
            if (!base.InsertTemplateFile(fileName)) return false;

            // The sheet is looked up by name, so a renamed sheet in the workbook breaks this
            // chapter.
            Excel._Worksheet sheet1 = ExcelWorkbook.Sheets[sheetName];
            List<string> freqList = new List<string>();
            List<string> closingList = new List<string>();
            List<string> moveList = new List<string>();
            // GetDataCh8 reads the main workbook only.
            bRet &= GetDataCh8(sheet1, null, ref freqList, ref closingList, ref moveList);

            // Rows 132/134 are the first mode and 136/138 the second; column F names the mode.
            List<string> modeList = new List<string>() { GetCellString(sheet1, 132, "F"), GetCellString(sheet1, 136, "F") };

            // Both tables share modeList and freqList; the true/false flag chooses between the
            // closing-time and move-time layouts.
            bRet &= MakeCh8PowerDFSTable("CH8_ClosingTime", modeList, freqList, closingList, true);
            bRet &= MakeCh8PowerDFSTable("CH8_MoveTime", modeList, freqList, moveList, false);

            // The charts of the sheet go to a new folder under the temp path and then to CH8_Img1, CH8_Img2, ...
            string picFolder = Path.Combine(Path.GetTempPath(), "CH8_" + Guid.NewGuid().ToString("N"));
            MakeDirectory(picFolder);
            sheet1.Activate();
            bRet &= ExtractPicFromExcel(10, picFolder, sheet1);
            // Pictures are numbered from 1, and a return value of -1 counts as a failure.
            bRet &= PastePictureInDirectory(picFolder, 1, "CH8_Img") != -1;
            // The folder and its image files are deleted recursively once they have been pasted.
            Directory.Delete(picFolder, true);

            // The sub-table reuses closingList, the same data as the closing-time table.
            bRet &= MakeCh8SubTable("CH8_SubTable", modeList, freqList, closingList);
            return bRet;
        }

        private bool AddCH9(string fileName)
        {
            LogTitle("CH9 Adaptivity");
            if (!base.InsertTemplateFile(fileName)) return false;

            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH9_Table", true);
            if (range == null) return false;

            // Rows 4 to 12, columns B to H, width 10; unlike CH10 and CH11, the optional flag is
            // not passed.
            CopyExcelTable(range, "Adaptivity", 4, 12, "B", "H", 10);
            return true;
        }

        private bool AddCH10(string fileName)
        {
            LogTitle("CH10 Receiver Blocking");
            if (!base.InsertTemplateFile(fileName)) return false;

            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH10_Table", true);
            if (range == null) return false;

            // Copies rows 4 to 12 of the sheet into the bookmark, with the same columns and width
            // as CH9.
            CopyExcelTable(range, "Receiver Blocking", 4, 12, "B", "H", 10, true);
            return true;
        }

        private bool AddCH11(string fileName)
        {
            LogTitle("CH11 User Access Restrictions");
            if (!base.InsertTemplateFile(fileName)) return false;

            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH11_Table", true);
            if (range == null) return false;

            // Only rows 4 to 8 are copied, the shortest table in the report.
            CopyExcelTable(range, "User Access Restrictions", 4, 8, "B", "H", 10, true);
            return true;
        }
    }
}
