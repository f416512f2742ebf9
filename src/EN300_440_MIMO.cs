using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using BriroTroRadioReport;
using System.IO;
using System.Windows;
using System.Reflection;

namespace RadioCEReportMaker
{
    partial class EN300_440_MIMO : ReportBase
    {
        private Conf config;
        private PathInfo pathInfo;
        private RowConf rowConf;
        private MainWindow mainWnd;
        private string WorTemplateFolder;
        private string ExcelSource;
        private int chapterIndex;
        private bool m_bAxSelected;
        private bool[] SupportMode = new bool[8];
        private bool[] AxMode = new bool[4];
        // First rows of modes 0-7, where ReadSupportMode reads their flags; the result sheets share them.
        private readonly int[] ModeFirstRows = { 6, 9, 12, 15, 17, 19, 20, 21 };

        public EN300_440_MIMO(MainWindow wnd) : base(wnd)
        {
            mainWnd = wnd;
        }	// End of EN300_440_MIMO constructor

        /// <summary>
        /// Any exception while opening is shown to the user and logged, then reported as false
        /// instead of being rethrown.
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
                mainWnd.ShowMessageBox(e.ToString(), "Open Excel", MessageBoxButton.OK, MessageBoxImage.Warning);
                LogToFile("ErrorCatch[[[[" + e.ToString() + "]]]]] in " + MethodBase.GetCurrentMethod().Name);

                return false;
            }
        }	// End of OpenExcelAx

        public bool MakeReport(PathInfo pathInfo, RowConf rowConf, Conf conf)
        {
            Boolean bResult = true;

            this.pathInfo = pathInfo;
            this.rowConf = rowConf;
            config = conf;

            WorTemplateFolder = pathInfo.TemplatePath;

            // Copies get a name stamped to the minute, e.g. 3:07 PM on 5 March gives
            // "440MIMO_03050307". A copy left under that name is overwritten.
            ExcelSource = Path.GetDirectoryName(pathInfo.WorksheetPath) + "\\440MIMO_" + DateTime.Now.ToString("MMddhhmm");
            File.Copy(pathInfo.WorksheetPath, ExcelSource, true);

            string ExcelTemp = "";
            // An empty path means there is no second-mode workbook. ExcelTemp then stays empty, so
            // its deletion further down is skipped.
            if (pathInfo.AxWorksheetPath != "")
            {
                ExcelTemp = Path.GetDirectoryName(pathInfo.AxWorksheetPath) + "\\440MIMO_ax_" + DateTime.Now.ToString("MMddhhmm");
                File.Copy(pathInfo.AxWorksheetPath, ExcelTemp, true);
                // The second-mode workbook is opened before the main one. If it fails to open, the
                // copies are deleted and the method returns false at once.
                bResult = OpenExcelAx(ExcelTemp);
                if (bResult == false)
                {
                    DeleteCopies(ExcelSource, ExcelTemp);
                    return bResult;
                }
            }

            bResult = OpenExcel(ExcelSource);
            if (bResult == false)
            {
                CloseExcelAx();
                DeleteCopies(ExcelSource, ExcelTemp);
                return bResult;
            }

            bResult = OpenWord(WorTemplateFolder + "\\HeaderFooter.docx");
            if (bResult == false)
            {
                CloseExcel(ExcelSource + "Temp");
                DeleteCopies(ExcelSource, ExcelTemp);
                return bResult;
            }

            // Using &= keeps a false result from building the body while still closing Word and
            // deleting the copies.
            bResult &= MakeReportBody();
            CloseExcelAx();
            bResult &= CloseWord(pathInfo.WordOutputFile);
            DeleteCopies(ExcelSource, ExcelTemp);

            return bResult;
        }	// End of MakeReport

        public bool MakeReportBody()
        {
            Boolean bResult = true;

            bResult = AddChapterCover("Cover.docx");
            if (bResult == false)
                return bResult;

            TableOfContents index = InsertIndex(config.IndexTitleFont, config.IndexTitleFontSize);

            // The mode flags decide which tables the chapters put in, so they are read first.
            ReadSupportMode();

            chapterIndex++;
            bResult = AddCH1("CH1.docx");
            chapterIndex++;
            bResult &= AddCH2("CH2.docx");
            chapterIndex++;
            bResult &= AddCH3("CH3.docx");
            chapterIndex++;
            bResult &= AddCH4("CH4.docx");
            chapterIndex++;
            bResult &= AddCH5("CH5.docx");
            chapterIndex++;
            bResult &= AddCH6("CH6.docx");
            chapterIndex++;
            bResult &= AddCH7("CH7.docx");

            LogTitle("Updating Index paragraph Style.");
            UpdateIndex(index);

            // Caret back to the top of the report.
            Range firstParagraph = WordDoc.Paragraphs[1].Range;
            object collapseStart = WdCollapseDirection.wdCollapseStart;
            firstParagraph.Collapse(ref collapseStart);
            firstParagraph.Select();

            return bResult;
        }	// End of MakeReportBody

        /// <summary>
        /// Worst case configuration: the test item table of G4:N19, with the extra workbook's rows
        /// merged in when it is open.
        /// </summary>
        private bool AddCH1(string fileName)
        {
            LogTitle(chapterIndex + ". Worst case configuration");
            if (InsertTemplateFile(fileName) == false)
                return false;

            Range range = GetBookMarkRange("CH1_Table1", true);
            if (range == null)
                return false;

            Microsoft.Office.Interop.Excel._Worksheet sheet1 = ExcelWorkbook.Sheets["Worst case configuration"];
            Microsoft.Office.Interop.Excel._Worksheet sheet2 = null;
            if (m_bAxSelected)
                sheet2 = AxWorkbook.Sheets["Worst case configuration"];
            MakeTestItemTable(range, sheet1, sheet2, m_bAxSelected);

            return true;
        }	// End of AddCH1

        /// <summary>
        /// e.i.r.p.: the result table, the extra workbook's table, and the channel and power
        /// of each supported mode's rows from GetWorstPower.
        /// </summary>
        private bool AddCH2(string fileName)
        {
            string sheetName = "e.i.r.p.";

            LogTitle(chapterIndex + ". Equivalent isotropically radiated power (e.i.r.p.)");
            if (InsertTemplateFile(fileName) == false)
                return false;

            // The result sheets are laid out like the test item table: headers in rows 4-5, the
            // modes in rows 6-19, columns G-N; the extra workbook's modes end at row 12.
            if (CopyResultTables(sheetName, "CH2_Table1", "CH2_AxTable", false) == false)
                return false;

            List<string> channelList = new List<string>();
            List<string> powerList = new List<string>();
            // Rows of unsupported modes are empty, so a false here is only a warning.
            if (GetWorstPower(ref channelList, ref powerList, sheetName) == false)
                LogWarning("Empty channel or power in " + sheetName + " rows 6-18");

            // Entry i comes from row 6 + i (modes 0-4 in rows 6-18).
            Table table = AddChannelPowerTable("CH2_WorstPower", "e.i.r.p. (dBm)", channelList, powerList, SupportMode, ModeFirstRows);
            if (table == null)
                return false;
            ResizeTable(table.Range);

            return true;
        }	// End of AddCH2

        private bool AddCH3(string fileName)
        {
            LogTitle(chapterIndex + ". Permitted range of operating frequencies");
            if (InsertTemplateFile(fileName) == false)
                return false;

            return CopyResultTables("Operating frequencies", "CH3_Table1", "CH3_AxTable", false);
        }	// End of AddCH3

        private bool AddCH4(string fileName)
        {
            LogTitle(chapterIndex + ". Unwanted emissions in the spurious domain");
            if (InsertTemplateFile(fileName) == false)
                return false;

            return CopyResultTables("Unwanted emissions", "CH4_Table1", "CH4_AxTable", true);
        }	// End of AddCH4

        private bool AddCH5(string fileName)
        {
            LogTitle(chapterIndex + ". Duty cycle");
            if (InsertTemplateFile(fileName) == false)
                return false;

            return CopyResultTables("Duty cycle", "CH5_Table1", "CH5_AxTable", false);
        }	// End of AddCH5

        private bool AddCH6(string fileName)
        {
            LogTitle(chapterIndex + ". Receiver blocking");
            if (InsertTemplateFile(fileName) == false)
                return false;

            return CopyResultTables("Receiver blocking", "CH6_Table1", "CH6_AxTable", true);
        }	// End of AddCH6

        private bool AddCH7(string fileName)
        {
            LogTitle(chapterIndex + ". Receiver spurious emissions");
            if (InsertTemplateFile(fileName) == false)
                return false;

            return CopyResultTables("Receiver spurious emissions", "CH7_Table1", "CH7_AxTable", true);
        }	// End of AddCH7

        /// <summary>
        /// Pastes the result sheet's G4:N19 at bookMark and, when mode 7 is supported and the extra
        /// workbook is open, G4:N12 of its sheet of the same name at axBookMark, each without the
        /// rows of unsupported modes. The overload that draws the borders does not resize, so
        /// ResizeTable follows it.
        /// </summary>
        private bool CopyResultTables(string sheetName, string bookMark, string axBookMark, bool drawTable)
        {
            Range range = GetBookMarkRange(bookMark, true);
            if (range == null)
                return false;
            HideModeRows(ExcelWorkbook.Sheets[sheetName], SupportMode, ModeFirstRows, 19);
            if (drawTable)
            {
                CopyExcelTable(range, sheetName, 4, 19, "G", "N", 10, true);
                ResizeTable(range);
            }
            else
                CopyExcelTable(range, sheetName, 4, 19, "G", "N", 10);

            if (SupportMode[7] && m_bAxSelected)
            {
                range = GetBookMarkRange(axBookMark, true);
                if (range == null)
                    return false;
                Microsoft.Office.Interop.Excel._Worksheet axSheet = AxWorkbook.Sheets[sheetName];
                // AxMode 0-3 start at rows 6, 9, 11 and 12 of the extra workbook.
                HideModeRows(axSheet, AxMode, new int[] { 6, 9, 11, 12, 13 }, 12);
                CopyExcelTable(range, axSheet, 4, 12, "G", "N", drawTable);
                ResizeTable(range);
            }

            return true;
        }	// End of CopyResultTables
    }
}
