using System;
using System.Linq;
using System.Reflection;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows;
using System.IO;

namespace RadioCEReportMaker
{
    partial class EN300_328_MIMO : ReportBase
    {
        private MainWindow mainWnd;

        private BriroTroRadioReport.Conf config;
        private BriroTroRadioReport.PathInfo pathInfo;
        private BriroTroRadioReport.RowConf rowConf;

        private string WorTemplateFolder;
        private string ExcelSource;

        private bool[] SupportMode = new bool[6] {false, false, false, false, false, false };
        private bool[] AxMode = new bool[3] { false, false, false };

        private int chapterIndex = 0;

        public EN300_328_MIMO(MainWindow wnd):base(wnd)
        {
            this.mainWnd = wnd;
        }

        public bool OpenExcelAx(string filePath)
        {
            try
            {
                LogTitle("Open Excel Worksheet");
                LogDebug(filePath);

                AxWorkbook = ExcelApp.Workbooks.Open(filePath, Missing.Value, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);

                return true;
            }
            catch (Exception exc)
            {
                mainWnd.ShowMessageBox(exc.ToString(), "Open Excel", MessageBoxButton.OK, MessageBoxImage.Warning);
                LogToFile("ErrorCatch[[[[" + exc.ToString() + "]]]]] in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                return false;
            }
        }

        public bool MakeReport(BriroTroRadioReport.PathInfo pathInfo, BriroTroRadioReport.RowConf rowConf, BriroTroRadioReport.Conf conf)
        {
            bool bRes = true;


            this.pathInfo = pathInfo;
            this.rowConf = rowConf;
            this.config = conf;

            WorTemplateFolder = pathInfo.TemplatePath;
            ExcelSource = Path.GetDirectoryName(pathInfo.WorksheetPath) + "\\328MIMO_" + DateTime.Now.ToString("MMddhhmm");
            // The copy has no extension and a minute-level timestamp in 12-hour form, so a second
            // run in the same minute makes File.Copy throw because the target already exists.
            File.Copy(pathInfo.WorksheetPath, ExcelSource);

            String ExcelSourceAX = "";
            // An empty AxWorksheetPath means no ax worksheet; ExcelSourceAX stays empty and is
            // never deleted later.
            if (pathInfo.AxWorksheetPath != "")
            {
                ExcelSourceAX = Path.GetDirectoryName(pathInfo.AxWorksheetPath) + "\\328MIMO_ax_" + DateTime.Now.ToString("MMddhhmm");
                File.Copy(pathInfo.AxWorksheetPath, ExcelSourceAX);
                // The ax workbook is opened before the main one, so a failure here returns before
                // the main workbook or Word is opened.
                bRes = OpenExcelAx(ExcelSourceAX);
                if (!bRes)
                {
                    return bRes;
                }
            }

            bRes = OpenExcel(ExcelSource);
            if (!bRes)
            {
                return bRes;
            }

            bRes = OpenWord(WorTemplateFolder + "\\HeaderFooter.docx");
            if (!bRes)
            {
                CloseExcel(ExcelSource + "Temp");
                return bRes;
            }

            // Chapters still run after one fails; the &= only records the failure in the result.
            bRes &= MakeReportBody();

            CloseExcelAx();
            bRes &= CloseWord(pathInfo.WordOutputFile);

            // The temporary copies are deleted only on the full path; each early return above
            // leaves them on disk.
            File.Delete(ExcelSource);
            if (ExcelSourceAX != "")
            {
                File.Delete(ExcelSourceAX);
            }
            return bRes;
        }

        /// <summary>
        /// Order matters: cover, then index, then chapters, so the table of contents sits after the
        /// cover and UpdateIndex runs once every chapter heading exists.
        /// </summary>
        public bool MakeReportBody()
        {
            bool bRes = true;

            // Without a cover nothing else is added and no chapter runs.
            bRes = AddChapterCover("Cover.docx");
            if (!bRes)
            {
                return bRes;
            }


            Word.TableOfContents index;
            /* Insert Index */
            index = InsertIndex(config.IndexTitleFont, config.IndexTitleFontSize);

            // chapterIndex is raised before each chapter, so chapter 1 sees 1 and chapter 10 sees
            // 10.
            chapterIndex++;
            /* chapter1 */
            bRes = AddCH1("CH1.docx");
            chapterIndex++;
            bRes &= AddCH2("CH2.docx");
            chapterIndex++;
            bRes &= AddCH3("CH3.docx");
            chapterIndex++;
            bRes &= AddCH4("CH4.docx");
            chapterIndex++;
            bRes &= AddCH5("CH5.docx");
            chapterIndex++;
            bRes &= AddCH6("CH6.docx");
            chapterIndex++;
            bRes &= AddCH7("CH7.docx");
            chapterIndex++;
            bRes &= AddCH8("CH8.docx");
            chapterIndex++;
            bRes &= AddCH9("CH9.docx");
            chapterIndex++;
            bRes &= AddCH10();
            LogTitle("Updating Index paragraph Style.");
            UpdateIndex(index);

            /* Set Caret to word start */
            Word.Range FirstParagraph = WordDoc.Paragraphs[1].Range;
            // Collapsing to the start of the first paragraph leaves the caret at the top of the
            // document instead of after the last chapter.
            object missEntire = Word.WdCollapseDirection.wdCollapseStart;
            FirstParagraph.Collapse(ref missEntire);
            FirstParagraph.Select();

            return bRes;
        }
    }
}
