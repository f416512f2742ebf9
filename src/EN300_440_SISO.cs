using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Reflection;

using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using BriroTroRadioReport;

namespace RadioCEReportMaker
{
    partial class EN300_440_SISO : ReportBase
    {
        private Conf config;
        private PathInfo pathInfo;
        private RowConf rowConf;
        private MainWindow mainWnd;

        private String WorTemplateFolder;
        private String ExcelSource;

        int chapterIndex;

        bool []SupportMode = new bool[8];

        public EN300_440_SISO(MainWindow wnd) : base(wnd)
        {
            mainWnd = wnd;
        }

        public bool MakeReport(PathInfo pathInfo, RowConf rowConf, Conf conf)
        {
            bool ret = true;
            this.pathInfo = pathInfo;
            this.rowConf = rowConf;
            this.config = conf;

            WorTemplateFolder = pathInfo.TemplatePath;
            ExcelSource = pathInfo.WorksheetPath;

            ret = OpenExcel(ExcelSource);
            if (ret == false) return ret;

            ret = OpenWord(WorTemplateFolder + "\\HeaderFooter.docx");
            if (ret == false)
            {
                // Word failed after Excel opened, so Excel is closed here before returning.
                CloseExcel(ExcelSource + "Temp");
                return ret;
            }

            // Both files are still closed after a failed body, and the result combines all three
            // outcomes.
            ret &= MakeReportBody();

            ret &= CloseExcel(ExcelSource + "Temp");
            ret &= CloseWord(pathInfo.WordOutputFile);
            

            return ret;
        }

        public bool MakeReportBody()
        {
            bool ret = true;
            object oMissing = System.Reflection.Missing.Value;

            ret = AddChapterCover("Cover.docx");
            if (ret == false) return ret;


            // Example of Adding Contents Index
            Microsoft.Office.Interop.Word.TableOfContents idx = InsertIndex(config.IndexTitleFont, config.IndexTitleFontSize);
            

            // from Here Insert Chapter Contents

            chapterIndex++;
            // Plain assignment drops an earlier false; each later chapter ANDs its result in.
            ret = AddCH1("CH1.docx");

            chapterIndex++;
            ret &= AddCH2("CH2.docx");
            
            chapterIndex++;
            ret &= AddCH3("CH3.docx");
            
            chapterIndex++;
            ret &= AddCH4("CH4.docx");

            chapterIndex++;
            ret &= AddCH5("CH5.docx");

            chapterIndex++;
            ret &= AddCH6("CH6.docx");

            LogTitle("Updating Index paragraph Style.");
            // Runs after all chapters so the index covers their headings.
            UpdateIndex(idx);


            //Keep cursor in Favorite situa
            Word.Range rCursor = WordDoc.Paragraphs[1].Range;
            // Collapses to the start of the first paragraph so the saved document opens at the
            // top.
            object begin = Word.WdCollapseDirection.wdCollapseStart;
            rCursor.Collapse(ref begin);
            rCursor.Select();

            return ret;
        }

        private void ReadSupportMode()
        {
            // Worksheet rows read from column AA, one per SupportMode slot in the same order.
            int[] readingLogic = new int[8] { 6, 9, 12, 15, 17, 19, 20, 21 };
            Excel._Worksheet xlSheet = ExcelWorkbook.Sheets["Worst case configuration"];


            for (int i = 0; i < 8; i++)
            {
                // A cell whose value is empty marks the mode unsupported; otherwise the value is
                // assigned straight to bool, so a non-boolean cell value fails at run time.
                if (xlSheet.Cells[readingLogic[i], "AA"] == null || xlSheet.Cells[readingLogic[i], "AA"].Value == null)
                {
                    SupportMode[i] = false;
                }
                else
                {
                    SupportMode[i] = xlSheet.Cells[readingLogic[i], "AA"].Value;
                }
            }
          
        }



        private bool GetWorstPower(ref List<string> channelList, ref List<string> PowerList, string sheetName)
        {

            bool ret = true;

            Excel._Worksheet xlSheet = ExcelWorkbook.Sheets[sheetName];

            channelList.Clear();
            PowerList.Clear();

            string ch = "H";
            string power = "I";

            int start = 6;
            int end = 18;

 
                // Reads rows 6 to 18 inclusive, so both lists always end with 13 entries,
                // including empty ones.
                for (int y = start; y <= end; y++)
                {
                    channelList.Add(GetCellString(xlSheet, y, ch));
                    PowerList.Add(GetCellString_UnderPoint2(xlSheet, y, power));
                }

                // Returns false if any row lacks a power or channel value, but the lists stay
                // filled for the caller.
                foreach (string item in PowerList)
                {
                    if (item == "" || item == String.Empty)
                        ret = false;
                }
                foreach (string str in channelList)
                {
                    if (str == "" || str == string.Empty)
                        ret = false;
                }
                      
  

            return ret;
        }


        private void ResizeTable(Word.Range range)
        {
            int max_loop_cnt = 5;

            LogDebug("Resizing Added Table");
            
            for (int i = 0; i < max_loop_cnt; i++)
            {
                try
                {
                    // Only the first table inside the range is resized.
                    Word.Table lastTable = range.Tables[1];
                    lastTable.Range.Font.Size = 10;
                    lastTable.PreferredWidth = 492;
                }
                catch (Exception)
                {
                    // Waits longer on each retry (0, 500, 1000, 1500, 2000 ms), up to five tries;
                    // after the last failure the table is left unchanged and no error is raised.
                    System.Threading.Thread.Sleep(i * 500);
                    continue;
                }

                break;
            }

        }

       
    }
}
