using System;
using System.Collections.Generic;
using System.Linq;

using BriroTroRadioReport;

namespace RadioCEReportMaker
{
    partial class EN301_893_SISO : RadioCEReportMaker.ReportBase
    {
        Conf config;
        PathInfo pathInfo;
        RowConf rowConf;
        MainWindow mainWnd;

        String WorTemplateFolder;
        String ExcelSource;
        private bool[] TestMode = new bool[8];
        private String[] TestModeName = new string[6];
        int chapterIndex = 0;
        public EN301_893_SISO(MainWindow wnd) : base(wnd)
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
            if (!ret)
            {
                return ret;
            }

            ret = OpenWord(WorTemplateFolder + "\\HeaderFooter.docx");
            if (!ret)
            {
                // Word failed to open after Excel did, so Excel is closed under the same "Temp"
                // name used on the normal path before returning.
                CloseExcel(ExcelSource + "Temp");
                return ret;
            }

            // The &= keeps every later step running after a failure, so Excel and Word are still
            // closed and saved while the overall result stays false.
            ret &= MakeReportBody();
            ret &= CloseExcel(ExcelSource + "Temp");

            ret &= CloseWord(pathInfo.WordOutputFile);

            return ret;
        }

        public bool MakeReportBody()
        {
            bool ret = true;
            object temp = System.Reflection.Missing.Value;

            ret = AddChapterCover("Cover.docx");
            if (!ret)
            {
                return ret;
            }

            Microsoft.Office.Interop.Word.TableOfContents INDEX
                = InsertIndex(config.IndexTitleFont, config.IndexTitleFontSize);

            // The cover and index use chapterIndex 0; it is incremented before each chapter, so
            // CH1 runs with 1 and CH11 with 11.
            chapterIndex++;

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
            chapterIndex++;

            ret &= AddCH7("CH7.docx");
            chapterIndex++;

            ret &= AddCH8("CH8.docx");
            chapterIndex++;

            ret &= AddCH9("CH9.docx");
            chapterIndex++;

            ret &= AddCH10("CH10.docx");
            chapterIndex++;

            ret &= AddCH11("CH11.docx");

            LogTitle("Updating Index paragraph Style.");
            // The index is refreshed only after all chapters are in, so it lists every heading
            // they added.
            UpdateIndex(INDEX);

            // Collapses to the start of the first paragraph and selects it, leaving the cursor at
            // the top of the saved document.
            Microsoft.Office.Interop.Word.Range r1 = WordDoc.Paragraphs[1].Range;
            object temp_object = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart;
            r1.Collapse(ref temp_object);
            r1.Select();

            return ret;
        }

        private void ReadTestMode()
        {
            // These are the sheet rows of the eight configurations. The first seven are four rows
            // apart, the last two are adjacent.
            int[] defaultRowNum = new int[] { 6, 10, 14, 18, 22, 26, 30, 31 };
            Microsoft.Office.Interop.Excel._Worksheet ws = ExcelWorkbook.Sheets["Worst case configuration"];

            for (int i = 0; i < 8; i++)
            {
                // A missing or blank AA cell counts as a disabled configuration.
                if (ws.Cells[defaultRowNum[i], "AA"] == null || ws.Cells[defaultRowNum[i], "AA"].Value == null)
                {
                    TestMode[i] = false;
                }
                else
                {
                    // The AA cell value is assigned straight to a bool, so it must hold TRUE or
                    // FALSE.
                    TestMode[i] = ws.Cells[defaultRowNum[i], "AA"].Value;
                }

                // Only the first six configurations have a name in column G.
                if (i < 6) TestModeName[i] = ws.Cells[defaultRowNum[i], "G"].Value;
            }
        }

        private bool GetWorstPower(ref List<String> channelList, ref List<String> PowerList, String sheetName)
        {
            bool ret = true;
            Microsoft.Office.Interop.Excel._Worksheet ws = ExcelWorkbook.Sheets[sheetName];
            String channe_col = "H";
            String power_col = "I";

            // The lists are cleared so a reused list holds only this sheet's rows.
            channelList.Clear();
            PowerList.Clear();
            
            // Rows 6 to 25 inclusive give 20 channel/power pairs, matched by list index.
            int startRow = 6;
            int endRow = 25;

            for (int i = startRow; i <= endRow; i++)
            {
                {
                    channelList.Add(GetCellString(ws, i, channe_col));
                    PowerList.Add(GetCellString_UnderPoint2(ws, i, power_col));
                }
            }

            // A blank entry makes the result false, but both lists are still fully filled.
            foreach (var s in PowerList)
            {
                if (s == "" || s == String.Empty)
                {
                    ret = false;
                }
            }
            foreach (var s in channelList)
            {
                if (s == "" || s == String.Empty)
                {
                    ret = false;
                }
            }

            return ret;
        }

        public bool GetCenterFreq(ref List<String> tempList, ref String voltage, ref List<String> lowList, ref List<String> highList, String sheetName, int Offset)
        {
            bool ret = true;
            Microsoft.Office.Interop.Excel._Worksheet ws = ExcelWorkbook.Sheets[sheetName];
            // All three lists are refilled on every call.
            tempList.Clear();
            lowList.Clear();
            highList.Clear();

            // The three conditions sit at Offset, Offset+2 and Offset+4. Each is F, a space, then
            // G and H joined.
            tempList.Add(GetCellString(ws, Offset, "F") + " " + GetCellString(ws, Offset, "G") + GetCellString(ws, Offset, "H"));
            tempList.Add(GetCellString(ws, Offset + 2, "F") + " " + GetCellString(ws, Offset + 2, "G") + GetCellString(ws, Offset + 2, "H"));
            tempList.Add(GetCellString(ws, Offset + 4, "F") + " " + GetCellString(ws, Offset + 4, "G") + GetCellString(ws, Offset + 4, "H"));

            voltage = GetCellString(ws, Offset, "I") + " " + GetCellString(ws, Offset, "J") + GetCellString(ws, Offset, "K");

            // count takes 0, 2 and 4. Each condition adds a label row and the value row below it,
            // so lowList and highList each end with 6 entries.
            for (int count = 0; count < 6; count = count + 2)
            {
                lowList.Add(GetCellString(ws, Offset + count, "L") + " " + GetCellString(ws, Offset + count, "M") + GetCellString(ws, Offset, "O"));
                // "N2" gives two decimals with group separators in the current culture, e.g. 5150
                // becomes "5,150.00" under an English culture.
                lowList.Add("\t " + GetCellData(ws, Offset + count + 1, "M").ToString("N2") + " " + GetCellString(ws, Offset + count + 1, "O"));
                highList.Add(GetCellString(ws, Offset + count, "P") + " " + GetCellString(ws, Offset + count, "Q") + GetCellString(ws, Offset, "S"));
                highList.Add("\t " + GetCellData(ws, Offset + count + 1, "Q").ToString("N2") + " " + GetCellString(ws, Offset + count + 1, "S"));
            }

            foreach (var s in lowList)
            {
                if (s == "" || s == String.Empty)
                {
                    ret = false;
                }
            }
            foreach (var s in highList)
            {
                if (s == "" || s == String.Empty)
                {
                    ret = false;
                }
            }
            foreach (var s in tempList)
            {
                if (s == "" || s == String.Empty)
                {
                    ret = false;
                }
            }
            return ret;
        }
    }
}
