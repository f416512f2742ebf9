/*
 * Builds a Word test report from an Excel worksheet. MakeReport opens the workbook and a
 * header/footer template, MakeReportBody adds a cover, a contents index and six chapters, and then
 * both files are closed. Each chapter inserts a template document and pastes a worksheet table at
 * a bookmark. ReadSupportMode has to run before the chapters, because SupportMode and
 * ModeFirstRows decide which mode rows or columns are hidden before each copy. Chapter results are
 * combined with &=, so a failing chapter makes the result false without stopping the chapters
 * after it.
 */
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

        /// <summary>
        /// Both paths are copied from PathInfo in MakeReport; chapter templates are looked up
        /// through the base class.
        /// </summary>
        private String WorTemplateFolder;
        private String ExcelSource;

        int chapterIndex;

        /// <summary>
        /// One flag per mode, in the same order as ModeFirstRows. Every flag stays false until
        /// ReadSupportMode fills it.
        /// </summary>
        bool []SupportMode = new bool[8];

        // Worksheet rows read from column AA, one per SupportMode slot in the same order; mode i
        // takes the rows from ModeFirstRows[i] up to the next mode's row.
        int[] ModeFirstRows = new int[8] { 6, 9, 12, 15, 17, 19, 20, 21 };

        public EN300_440_SISO(MainWindow wnd) : base(wnd)
        {
            mainWnd = wnd;
        }

        /// <summary>
        /// If the Word template fails to open, the workbook is closed before returning false. Once
        /// both files are open, they are closed even when the body fails, and each close result is
        /// also ANDed into the return value.
        /// </summary>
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
                CloseExcel(ExcelSource + "Temp");
                return ret;
            }

            ret &= MakeReportBody();

            ret &= CloseExcel(ExcelSource + "Temp");
            ret &= CloseWord(pathInfo.WordOutputFile);
            

            return ret;
        }

        public bool MakeReportBody()
        {
            bool ret = true;

            // A missing cover stops the whole body at once, unlike a failing chapter.
            ret = AddChapterCover("Cover.docx");
            if (ret == false) return ret;


            // Example of Adding Contents Index
            Microsoft.Office.Interop.Word.TableOfContents idx = InsertIndex(config.IndexTitleFont, config.IndexTitleFontSize);
            

            // Mode flags come first: the chapters leave out the rows of modes the device does not
            // support.
            ReadSupportMode();

            // from Here Insert Chapter Contents

            chapterIndex++;
            // chapterIndex starts at 0 and is raised before each chapter, so the logged titles are
            // numbered 1 to 6.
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
            // Runs after every chapter is inserted, so the index can include all of their
            // headings.
            UpdateIndex(idx);


            //Keep cursor in Favorite situa
            Word.Range rCursor = WordDoc.Paragraphs[1].Range;
            // Collapsing to the start leaves an empty insertion point instead of selecting the
            // whole first paragraph.
            object begin = Word.WdCollapseDirection.wdCollapseStart;
            rCursor.Collapse(ref begin);
            rCursor.Select();

            return ret;
        }

        public bool AddCH1(string fileName)
        {
            bool ret = true;

            LogTitle(chapterIndex + ". Worst case configuration");
            if (InsertTemplateFile(fileName) == false) return false;

            // Columns I to K belong to mode 6 and are left out when it is not supported.
            if (SupportMode[6] == false)
            {
                Excel._Worksheet xlSheet = ExcelWorkbook.Sheets["Worst case configuration"];
                // The sheet has to be unprotected before its columns can be hidden. The columns
                // are hidden before CopyModeTable runs, so the pasted table leaves them out.
                xlSheet.Unprotect("300328");
                xlSheet.Range[xlSheet.Cells[5, "I"], xlSheet.Cells[5, "K"]].EntireColumn.Hidden = true;
            }
            ret &= CopyModeTable("CH1_Table1", "Worst case configuration");

            return ret;
        }

        public bool AddCH2(string fileName)
        {
            bool ret = true;

            LogTitle(chapterIndex + ". RF output power");
            if (InsertTemplateFile(fileName) == false) return false;

            ret &= CopyModeTable("CH2_Table1", "RF Output Power");

            // Rows of unsupported modes are empty, so a false here is only a warning.
            List<string> channelList = new List<string>();
            List<string> powerList = new List<string>();
            if (GetWorstPower(ref channelList, ref powerList, "RF Output Power") == false)
                LogWarning("RF Output Power : channel or power missing in rows 6 ~ 18");

            Word.Table table = AddChannelPowerTable("CH2_WorstPower", "Power (dBm)", channelList, powerList, SupportMode, ModeFirstRows);
            // A missing table fails the chapter even when the mode table was copied.
            if (table == null) return false;
            ResizeTable(table.Range);

            return ret;
        }

        public bool AddCH3(string fileName)
        {
            LogTitle(chapterIndex + ". Permitted range of operating frequencies");
            if (InsertTemplateFile(fileName) == false) return false;

            return CopyModeTable("CH3_Table1", "Permitted Frequency Range");
        }

        public bool AddCH4(string fileName)
        {
            LogTitle(chapterIndex + ". Unwanted emissions in the spurious domain");
            if (InsertTemplateFile(fileName) == false) return false;

            return CopyModeTable("CH4_Table1", "Spurious Emissions");
        }

        public bool AddCH5(string fileName)
        {
            LogTitle(chapterIndex + ". Duty cycle");
            if (InsertTemplateFile(fileName) == false) return false;

            return CopyModeTable("CH5_Table1", "Duty Cycle");
        }

        public bool AddCH6(string fileName)
        {
            LogTitle(chapterIndex + ". Blocking or desensitization");
            if (InsertTemplateFile(fileName) == false) return false;

            return CopyModeTable("CH6_Table1", "Blocking");
        }

        /// <summary>
        /// Pastes G4:N19 of the sheet (header rows 4 and 5, then the modes' rows from 6 to 19 as
        /// ModeFirstRows lays them out) at the bookmark; rows of unsupported modes 0 to 5 are
        /// hidden first, so the copy leaves them out.
        /// </summary>
        private bool CopyModeTable(string bookMark, string sheetName)
        {
            // Returns false when the bookmark range cannot be found, and the sheet is not touched.
            Word.Range range = GetBookMarkRange(bookMark, true);
            if (range == null) return false;

            LogDebug("Table : " + sheetName);
            Excel._Worksheet xlSheet = ExcelWorkbook.Sheets[sheetName];
            // Rows are hidden on the sheet itself, not on a copy, so later chapters that use the
            // same sheet see the same hidden rows.
            HideModeRows(xlSheet, SupportMode, ModeFirstRows, 19);
            CopyExcelTable(range, xlSheet, 4, 19, "G", "N");
            ResizeTable(range);

            return true;
        }

        private void ReadSupportMode()
        {
            Excel._Worksheet xlSheet = ExcelWorkbook.Sheets["Worst case configuration"];


            for (int i = 0; i < 8; i++)
            {
                // An empty cell counts as unsupported. Otherwise the cell Value is assigned
                // straight to the flag, so the cell needs to hold a boolean such as TRUE or FALSE.
                if (xlSheet.Cells[ModeFirstRows[i], "AA"] == null || xlSheet.Cells[ModeFirstRows[i], "AA"].Value == null)
                {
                    SupportMode[i] = false;
                }
                else
                {
                    SupportMode[i] = xlSheet.Cells[ModeFirstRows[i], "AA"].Value;
                }
            }
          
        }



        private bool GetWorstPower(ref List<string> channelList, ref List<string> PowerList, string sheetName)
        {

            bool ret = true;

            Excel._Worksheet xlSheet = ExcelWorkbook.Sheets[sheetName];

            // The lists are cleared first, so anything the caller passed in is dropped and the
            // output covers only rows 6 to 18.
            channelList.Clear();
            PowerList.Clear();

            string ch = "H";
            string power = "I";

            int start = 6;
            int end = 18;

 
                // Each row adds one entry to each list, even an empty one, so index k in both
                // lists is sheet row 6 + k.
                for (int y = start; y <= end; y++)
                {
                    channelList.Add(GetCellString(xlSheet, y, ch));
                    PowerList.Add(GetCellString_UnderPoint2(xlSheet, y, power));
                }

                // Any empty power or channel cell makes the result false. The lists are still
                // returned complete, so the caller can build the table either way.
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
            // Tries up to five times. After a failed try it waits i × 500 ms, which gives waits of
            // 0, 500, 1000, 1500 and 2000 ms. After the fifth failure it returns without reporting
            // anything.
            int max_loop_cnt = 5;

            LogDebug("Resizing Added Table");
            
            for (int i = 0; i < max_loop_cnt; i++)
            {
                try
                {
                    // Only the first table in the range is resized: font size 10 and a preferred
                    // width of 492.
                    Word.Table firstTable = range.Tables[1];
                    firstTable.Range.Font.Size = 10;
                    firstTable.PreferredWidth = 492;
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(i * 500);
                    continue;
                }

                break;
            }

        }

       
    }
}
