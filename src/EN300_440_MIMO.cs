using Microsoft.Office.Interop.Word;
using System;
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
            // "440MIMO_03050307". File.Copy without overwrite throws if that name already exists.
            ExcelSource = Path.GetDirectoryName(pathInfo.WorksheetPath) + "\\440MIMO_" + DateTime.Now.ToString("MMddhhmm");
            File.Copy(pathInfo.WorksheetPath, ExcelSource);

            string ExcelTemp = "";
            // An empty path means there is no second-mode workbook. ExcelTemp then stays empty, so
            // its deletion further down is skipped.
            if (pathInfo.AxWorksheetPath != "")
            {
                ExcelTemp = Path.GetDirectoryName(pathInfo.AxWorksheetPath) + "\\440MIMO_ax_" + DateTime.Now.ToString("MMddhhmm");
                File.Copy(pathInfo.AxWorksheetPath, ExcelTemp);
                // The second-mode workbook is opened before the main one. If it fails to open, the
                // method returns false at once.
                bResult = OpenExcelAx(ExcelTemp);
                if (bResult == false)
                    return bResult;
            }

            bResult = OpenExcel(ExcelSource);
            if (bResult == false)
                return bResult;

            bResult = OpenWord(WorTemplateFolder + "\\HeaderFooter.docx");
            if (bResult == false)
            {
                CloseExcel(ExcelSource + "Temp");
                return bResult;
            }

            // Using &= keeps a false result from building the body while still closing Word and
            // deleting the copies.
            bResult &= MakeReportBody();
            CloseExcelAx();
            bResult &= CloseWord(pathInfo.WordOutputFile);
            File.Delete(ExcelSource);
            if (ExcelTemp != "")
                File.Delete(ExcelTemp);

            return bResult;
        }	// End of MakeReport
    }
}
