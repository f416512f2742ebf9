using System;
using System.Linq;

using Microsoft.Office.Interop.Word;

using BriroTroRadioReport;


namespace RadioCEReportMaker
{
    partial class EN301_893_MIMO : ReportBase
    {
        private Conf config;
        private PathInfo pathInfo;
        private RowConf rowConf;
        private MainWindow mainWnd;
        private string WorTemplateFolder;
        private string ExcelSource;

        private bool m_bAxSelected = false;
        private bool[] SupportMode = new bool[8];
        private bool[] AxMode = new bool[5];


        public EN301_893_MIMO(MainWindow wnd) : base(wnd)
        {
            mainWnd = wnd;
        }

        /// <summary>
        /// Returns false and shows the exception instead of throwing, so callers must check the
        /// result.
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
                mainWnd.ShowMessageBox(e.ToString(), "Open Excel", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                LogToFile("ErrorCatch[[[[" + e.ToString() + "]]]]] in " + System.Reflection.MethodInfo.GetCurrentMethod().Name);
                return false;
            }
        }


        public bool MakeReport(PathInfo pathInfo, RowConf rowConf, Conf conf)
        {
            bool bRet = true;
            this.pathInfo = pathInfo;
            this.rowConf = rowConf;
            config = conf;

            this.WorTemplateFolder = pathInfo.TemplatePath;
            this.ExcelSource = pathInfo.WorksheetPath;

            string axFilePath = "";

            // An empty AxWorksheetPath skips the extra workbook entirely; if it is set and fails
            // to open, the report stops before the main workbook or Word is touched.
            if (pathInfo.AxWorksheetPath != "")
            {
                axFilePath = pathInfo.AxWorksheetPath;
                bRet = this.OpenExcelAx(axFilePath);
                if (bRet == false) return bRet;
            }

            bRet = base.OpenExcel(this.ExcelSource);
            if (bRet == false) return bRet;

            // If the Word template fails to open, only the extra workbook is closed here; the main
            // workbook opened above is left as it is.
            bRet = base.OpenWord(WorTemplateFolder + "\\HeaderFooter.docx");
            if (bRet == false)
            {
                CloseExcelAx();
                return bRet;
            }

            // Chapter failures are combined with &= so every remaining step still runs and the
            // document is still saved; a single false makes the whole result false.
            bRet &= this.MakeReportBody();

            CloseExcelAx();
            bRet &= base.CloseWord(pathInfo.WordOutputFile);

            return bRet;
        }

        public bool MakeReportBody()
        {
            bool bRet = true;
            object oMissing = System.Reflection.Missing.Value;
            Microsoft.Office.Interop.Word.Range wordRange = null;
            wordRange = WordDoc.Content;
            wordRange.Font.Name = "Arial";
            wordRange.Font.Size = 10f;

            bRet = base.AddChapterCover("Cover.docx");
            if (bRet == false) return bRet;

            TableOfContents oIndex = base.InsertIndex(config.IndexTitleFont, config.IndexTitleFontSize);


            // Chapters are appended in this order after the table of contents, so reordering these
            // calls reorders the report.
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
           

            // The index is refreshed only after all chapters exist, so it picks up every heading.
            LogTitle("Updating Index paragraph Style.");
            base.UpdateIndex(oIndex);

            // Collapsing to the start of the first paragraph leaves the cursor at the top of the
            // document instead of at the end of the last chapter.
            Microsoft.Office.Interop.Word.Range wdFirstPara = WordDoc.Paragraphs[1].Range;
            object oCollapseStart = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart;
            wdFirstPara.Collapse(ref oCollapseStart);
            wdFirstPara.Select();

            return bRet;
        }
    }
}
