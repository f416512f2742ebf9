/*
 * Builds a Word test report for a 5 GHz radio from an Excel results workbook. MakeReport opens the
 * workbook and the HeaderFooter.docx template, and MakeReportBody then inserts a cover, a table of
 * contents and eleven chapter templates, each filled from a named worksheet at bookmarks in that
 * template. ReadTestMode must run before the chapters, because its flags and names are shared
 * state: the chapter methods use them to skip modes the device lacks and to label rows.
 * chapterIndex is raised before each chapter so its number prefixes the logged title.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BriroTroRadioReport;

namespace RadioCEReportMaker
{
    partial class EN301_893_SISO : RadioCEReportMaker.ReportBase
    {
        /// <summary>
        /// These three fields are set on each MakeReport call and hold that run's settings and
        /// paths; MakeReportBody reads the index title font and size from config.
        /// </summary>
        Conf config;
        PathInfo pathInfo;
        RowConf rowConf;
        /// <summary>
        /// The window given to the constructor, which is also passed on to the base class.
        /// </summary>
        MainWindow mainWnd;

        /// <summary>
        /// Folder of the .docx templates; MakeReport joins it to HeaderFooter.docx with a
        /// backslash.
        /// </summary>
        String WorTemplateFolder;
        /// <summary>
        /// Path of the results workbook opened by MakeReport.
        /// </summary>
        String ExcelSource;
        /// <summary>
        /// One flag for each of the eight rows in ReadTestMode's row table. A flag is false when
        /// column AA is empty and otherwise holds the cell's value; it is indexed by casting a
        /// TechType5GHz to int.
        /// </summary>
        private bool[] TestMode = new bool[8];
        /// <summary>
        /// Mode names from column G, read only for the first six of those rows.
        /// </summary>
        private String[] TestModeName = new string[6];
        /// <summary>
        /// Chapter number shown in logged titles: 0 during the cover, then 1 for CH1 up to 11 for
        /// CH11.
        /// </summary>
        int chapterIndex = 0;
        public EN301_893_SISO(MainWindow wnd) : base(wnd)
        {
            mainWnd = wnd;
        }

        /// <summary>
        /// Runs one report and returns false if any step failed. If the workbook cannot be opened,
        /// nothing else runs; if Word cannot be opened, the workbook is closed before returning.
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
            if (!ret)
            {
                return ret;
            }

            ret = OpenWord(WorTemplateFolder + "\\HeaderFooter.docx");
            if (!ret)
            {
                CloseExcel(ExcelSource + "Temp");
                return ret;
            }

            // The &= operator does not short-circuit, so Excel and Word are still closed when the
            // body fails, and a failed close also turns ret false.
            ret &= MakeReportBody();
            ret &= CloseExcel(ExcelSource + "Temp");

            ret &= CloseWord(pathInfo.WordOutputFile);

            return ret;
        }

        /// <summary>
        /// Inserts the cover, the index and chapters 1 to 11 in order. A failed cover stops the
        /// build; after that, every chapter runs whatever the earlier ones returned, and the result
        /// is the AND of all of them.
        /// </summary>
        public bool MakeReportBody()
        {
            bool ret = true;

            ret = AddChapterCover("Cover.docx");
            if (!ret)
            {
                return ret;
            }

            // The index goes in before any chapter exists, so it has to be updated again at the
            // end.
            Microsoft.Office.Interop.Word.TableOfContents INDEX
                = InsertIndex(config.IndexTitleFont, config.IndexTitleFontSize);

            // The mode flags are read first, so the chapters can leave out the tables of modes
            // the device does not support.
            ReadTestMode();

            // This first increment comes after the cover, so CH1 logs as chapter 1; each later
            // increment comes just before the next chapter.
            chapterIndex++;

            // Plain assignment is enough here, because ret can only be true after the cover check.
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
            // Called after CH11, so it runs with every chapter's text already in the document.
            UpdateIndex(INDEX);

            // Collapsing the first paragraph's range to its start and selecting it leaves the
            // selection as an empty point at the top of the document.
            Microsoft.Office.Interop.Word.Range r1 = WordDoc.Paragraphs[1].Range;
            object temp_object = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart;
            r1.Collapse(ref temp_object);
            r1.Select();

            return ret;
        }

        /// <summary>
        /// Chapter 1 copies the worst case table, then builds a channel and power table from rows 6
        /// to 25 of the same sheet.
        /// </summary>
        public bool AddCH1(string fileName)
        {
            LogTitle(chapterIndex + ". Worst case configuration");
            if (!InsertTemplateFile(fileName)) return false;

            // Header rows 4-5 and the mode rows 6 to 29 in columns G to N; column G holds the
            // mode names, so it gets the wider second width.
            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH1_Table", true);
            if (range == null) return false;
            CopyExcelTable(range, "Worst case configuration", 4, 29, "G", "N", 9, false, "G", "G", 24);

            // Rows of unsupported modes are empty, so a false here is only a warning.
            List<String> channelList = new List<String>();
            List<String> powerList = new List<String>();
            if (!GetWorstPower(ref channelList, ref powerList, "Worst case configuration"))
                LogWarning("Worst case configuration : channel or power missing in rows 6 ~ 25");

            // Each mode has four rows (6-9, 10-13, ...).
            Microsoft.Office.Interop.Word.Table tbl = AddChannelPowerTable("CH1_WorstPower", "RF output power (㏈m)", channelList, powerList,
                TestMode, new int[] { 6, 10, 14, 18, 22 }, TestModeName);
            // A missing bookmark makes the chapter return false, but the table copied above stays
            // in the document.
            if (tbl == null) return false;
            SetFont(tbl, 1, 3, "㏈", 1);
            return true;
        }

        /// <summary>
        /// Chapter 2 copies the nominal centre frequency block and adds a 3 x 4 table at
        /// CH2_CenterFreq with the condition, voltage, low channel and high channel. When
        /// GetCenterFreq reports a failure, the result only becomes false; the table is still
        /// written.
        /// </summary>
        public bool AddCH2(string fileName)
        {
            bool ret = true;
            object oMissing = System.Reflection.Missing.Value;
            String sheetName = "Nominal Centre Frequencies";

            LogTitle(chapterIndex + ". Nominal Centre Frequencies");
            if (!InsertTemplateFile(fileName)) return false;

            // Header rows 69-70, then three conditions at rows 71, 73 and 75, each with its value
            // row below, in columns F to S (the block CopyPowerTable borders).
            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH2_Table", true);
            if (range == null) return false;
            CopyPowerTable(range, sheetName, 69, 76, "F", "S", 6, false);

            List<String> tempList = new List<String>();
            List<String> lowList = new List<String>();
            List<String> highList = new List<String>();
            String voltage = "";
            ret &= GetCenterFreq(ref tempList, ref voltage, ref lowList, ref highList, sheetName, 71);

            range = GetBookMarkRange("CH2_CenterFreq", true);
            if (range == null) return false;

            // One row per condition: the label and value entries of lowList and highList go in
            // one cell each.
            Microsoft.Office.Interop.Word.Table tbl = WordDoc.Tables.Add(range, 3, 4, ref oMissing, ref oMissing);
            tbl.Borders.InsideLineStyle = Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleSingle;
            tbl.Borders.OutsideLineStyle = Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleSingle;
            tbl.Range.Font.Size = 10;
            // GetCenterFreq always returns 3 conditions and 6 entries in each of the low and high
            // lists, so i * 2 and i * 2 + 1 stay in range. For i = 2, the low cell joins
            // lowList[4] and lowList[5].
            for (int i = 0; i < 3; i++)
            {
                tbl.Cell(i + 1, 1).Range.Text = tempList[i];
                tbl.Cell(i + 1, 2).Range.Text = voltage;
                tbl.Cell(i + 1, 3).Range.Text = lowList[i * 2] + "\n" + lowList[i * 2 + 1];
                tbl.Cell(i + 1, 4).Range.Text = highList[i * 2] + "\n" + highList[i * 2 + 1];
            }

            return ret;
        }

        /// <summary>
        /// Chapter 3 writes one occupied bandwidth table for each supported mode, at the bookmark
        /// named after the enum member, for example CH3_Table_N20. An unsupported mode is only
        /// logged, and its bookmark is left unfilled.
        /// </summary>
        public bool AddCH3(string fileName)
        {
            bool ret = true;
            String sheetName = "Occupied Channel Bandwidth";

            LogTitle(chapterIndex + ". Nominal Channel Bandwidth and Occupied Channel Bandwidth");
            if (!InsertTemplateFile(fileName)) return false;

            // GetOBData and MakeTable know these four modes. TestMode[i] and TestModeName[i]
            // belong to the i-th TechType5GHz value.
            TechType5GHz[] types = { TechType5GHz.A, TechType5GHz.N20, TechType5GHz.N40, TechType5GHz.AC80 };
            foreach (TechType5GHz type in types)
            {
                if (!TestMode[(int)type])
                {
                    LogDebug(type + " : " + TestModeName[(int)type] + " not supported");
                    continue;
                }

                LogDebug(type + " : " + TestModeName[(int)type]);
                String data1 = "", data2 = "";
                ret &= GetOBData(sheetName, type, ref data1, ref data2);
                ret &= MakeTable("CH3_Table_" + type, type, data1, data2);
            }

            return ret;
        }

        /// <summary>
        /// Chapter 4 writes, for each supported mode, a low channel power table and a high channel
        /// power table, then power density tables for both channels.
        /// </summary>
        public bool AddCH4(string fileName)
        {
            bool ret = true;
            String sheetName = "RF Output Power";

            LogTitle(chapterIndex + ". RF Output Power, Transmit Power Control (TPC) and Power Density");
            if (!InsertTemplateFile(fileName)) return false;

            // Each mode has six rows (P and AV at -20, 23 and 70 ℃) starting at its row here.
            TechType5GHz[] types = { TechType5GHz.A, TechType5GHz.N20, TechType5GHz.N40, TechType5GHz.AC80 };
            // dataRows[i] belongs to types[i]: A starts at row 23, N20 at 29, N40 at 44 and AC80
            // at 59.
            int[] dataRows = { 23, 29, 44, 59 };
            // The same two lists are passed by ref to every GetPowerCh4 call and reused for each
            // mode and channel.
            List<String> data1 = new List<String>();
            List<String> data2 = new List<String>();
            for (int i = 0; i < types.Length; i++)
            {
                if (!TestMode[(int)types[i]])
                {
                    LogDebug(types[i] + " : " + TestModeName[(int)types[i]] + " not supported");
                    continue;
                }

                LogDebug(types[i] + " : " + TestModeName[(int)types[i]] + " RF output power");
                ret &= GetPowerCh4(sheetName, dataRows[i], ref data1, ref data2, false);
                ret &= MakeCh4Table("CH4_Power_Low_" + types[i], types[i], data1, data2, false);

                ret &= GetPowerCh4(sheetName, dataRows[i], ref data1, ref data2, true);
                // A result sheet with no second high channel (column Z empty) gets the one
                // frequency table.
                if (data2.All(s => s == String.Empty))
                    ret &= MakeCh4SingleFreqTable("CH4_Power_High_" + types[i], types[i], data1, data2, true);
                else
                    ret &= MakeCh4Table("CH4_Power_High_" + types[i], types[i], data1, data2, true);
            }

            // GetCh4Density has rows for these three modes only.
            TechType5GHz[] densityTypes = { TechType5GHz.A, TechType5GHz.N20, TechType5GHz.AC20 };
            foreach (TechType5GHz type in densityTypes)
            {
                if (!TestMode[(int)type]) continue;

                LogDebug(type + " : " + TestModeName[(int)type] + " power density");
                // The low channel comes first, then the high one. For A the bookmarks are
                // CH4_Density_Low_A and then CH4_Density_High_A.
                foreach (bool bHighChannel in new bool[] { false, true })
                {
                    String density1 = "", density2 = "";
                    ret &= GetCh4Density(sheetName, type, ref density1, ref density2, bHighChannel);
                    ret &= MakeCh4PowerDensityTable(GetBookMarkRange("CH4_Density_" + (bHighChannel ? "High_" : "Low_") + type, true),
                                                    type, density1, density2, bHighChannel);
                }
            }

            return ret;
        }

        /// <summary>
        /// Chapters 5, 6 and 7 share this form: the same rows, columns and hidden-row rule, with
        /// only the sheet and bookmark changing.
        /// </summary>
        public bool AddCH5(string fileName)
        {
            LogTitle(chapterIndex + ". Transmitter unwanted emissions outside the 5 GHz RLAN bands");
            if (!InsertTemplateFile(fileName)) return false;

            // Rows 4 to 43 in columns B to I; rows with nothing in column C are hidden.
            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH5_Table", true);
            if (range == null) return false;
            CopyExcelTableEmptyDel(range, "Unwanted Emissions Outside", 4, 43, "B", "I", 10, true, "C");

            return true;
        }

        /// <summary>
        /// This chapter copies the same block as CH5, from the within-band sheet.
        /// </summary>
        public bool AddCH6(string fileName)
        {
            LogTitle(chapterIndex + ". Transmitter unwanted emissions within the 5 GHz RLAN bands");
            if (!InsertTemplateFile(fileName)) return false;

            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH6_Table", true);
            if (range == null) return false;
            CopyExcelTableEmptyDel(range, "Unwanted Emissions Within", 4, 43, "B", "I", 10, true, "C");

            return true;
        }

        /// <summary>
        /// This chapter copies the same block as CH5, from the receiver spurious emissions sheet.
        /// </summary>
        public bool AddCH7(string fileName)
        {
            LogTitle(chapterIndex + ". Receiver spurious emissions");
            if (!InsertTemplateFile(fileName)) return false;

            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH7_Table", true);
            if (range == null) return false;
            CopyExcelTableEmptyDel(range, "Receiver Spurious Emissions", 4, 43, "B", "I", 10, true, "C");

            return true;
        }

        /// <summary>
        /// Chapter 8 reads the mode, frequency, closing time and move time lists. It writes the
        /// move time and closing time tables, pastes the sheet's chart images, and ends with a sub
        /// table of frequencies and closing times.
        /// </summary>
        public bool AddCH8(string fileName)
        {
            bool ret = true;
            String sheetName = "Dynamic Frequency Selection";

            LogTitle(chapterIndex + ". Dynamic Frequency Selection (DFS)");
            if (!InsertTemplateFile(fileName)) return false;

            List<String> modeList = new List<String>();
            List<String> freqList = new List<String>();
            List<String> closingTimeList = new List<String>();
            List<String> chMoveTimeList = new List<String>();
            ret &= GetDataCh8(sheetName, ref modeList, ref freqList, ref closingTimeList, ref chMoveTimeList);

            // The table shows a mode name without what comes up to its third "_"; a name with no
            // "_" gives -1 and stays whole.
            for (int i = 0; i < modeList.Count; i++)
            {
                // For example, "A_B_C_D" becomes "D", while "ABC" stays "ABC".
                modeList[i] = modeList[i].Substring(IndexOfThird(modeList[i]) + 1);
            }

            ret &= MakeCh8PowerDFSTable("CH8_MoveTime", modeList, freqList, chMoveTimeList, false);
            ret &= MakeCh8PowerDFSTable("CH8_ClosingTime", modeList, freqList, closingTimeList, true);

            // The sheet's charts go to a new temporary folder as PNG files, which are then
            // pasted at CH8_Img1, CH8_Img2, ... above the table under the graphs.
            String picFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "CH8_" + Guid.NewGuid().ToString("N"));
            MakeDirectory(picFolder);
            Microsoft.Office.Interop.Excel._Worksheet ws = ExcelWorkbook.Sheets[sheetName];
            // ChartObject.Select in ExtractPicFromExcel works only on the active sheet.
            ws.Activate();
            ret &= ExtractPicFromExcel(10, picFolder, ws);
            // A return value of -1 from PastePictureInDirectory counts as a failure; numbering
            // starts at 1.
            ret &= PastePictureInDirectory(picFolder, 1, "CH8_Img") != -1;
            // The delete must be recursive, because the folder still holds the extracted PNG
            // files. It happens before the sub table is built.
            System.IO.Directory.Delete(picFolder, true);

            ret &= MakeCh8SubTable("CH8_SubTable", freqList, closingTimeList);

            return ret;
        }

        /// <summary>
        /// Chapters 9 and 10 copy rows 4 to 20, columns B to I, of their sheets with the same
        /// settings.
        /// </summary>
        public bool AddCH9(string fileName)
        {
            LogTitle(chapterIndex + ". Adaptivity (channel access mechanism)");
            if (!InsertTemplateFile(fileName)) return false;

            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH9_Table", true);
            if (range == null) return false;
            CopyExcelTable(range, "Adaptivity", 4, 20, "B", "I", 10, true);

            return true;
        }

        /// <summary>
        /// This chapter makes the same copy as CH9, from the Receiver Blocking sheet.
        /// </summary>
        public bool AddCH10(string fileName)
        {
            LogTitle(chapterIndex + ". Receiver Blocking");
            if (!InsertTemplateFile(fileName)) return false;

            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH10_Table", true);
            if (range == null) return false;
            CopyExcelTable(range, "Receiver Blocking", 4, 20, "B", "I", 10, true);

            return true;
        }

        /// <summary>
        /// This copy is a smaller block, rows 4 to 10 in columns B to E, and leaves
        /// CopyExcelTable's remaining parameters at their defaults.
        /// </summary>
        public bool AddCH11(string fileName)
        {
            LogTitle(chapterIndex + ". User Access Restrictions");
            if (!InsertTemplateFile(fileName)) return false;

            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange("CH11_Table", true);
            if (range == null) return false;
            CopyExcelTable(range, "User Access Restrictions", 4, 10, "B", "E", 20);

            return true;
        }

        /// <summary>
        /// Reads the mode flags from column AA at rows 6, 10, 14, 18, 22, 26, 30 and 31. An empty
        /// cell gives false; any other value is assigned to the bool as it is, so the cell must
        /// hold TRUE or FALSE.
        /// </summary>
        private void ReadTestMode()
        {
            int[] defaultRowNum = new int[] { 6, 10, 14, 18, 22, 26, 30, 31 };
            Microsoft.Office.Interop.Excel._Worksheet ws = ExcelWorkbook.Sheets["Worst case configuration"];

            for (int i = 0; i < 8; i++)
            {
                if (ws.Cells[defaultRowNum[i], "AA"] == null || ws.Cells[defaultRowNum[i], "AA"].Value == null)
                {
                    TestMode[i] = false;
                }
                else
                {
                    TestMode[i] = ws.Cells[defaultRowNum[i], "AA"].Value;
                }

                // TestModeName has only six slots, so rows 30 and 31 supply flags but no names.
                // The G value is stored as read.
                if (i < 6) TestModeName[i] = ws.Cells[defaultRowNum[i], "G"].Value;
            }
        }

        /// <summary>
        /// Clears both lists, then fills channelList from column H and PowerList from column I
        /// (through GetCellString_UnderPoint2) for rows 6 to 25, giving 20 entries each. It returns
        /// false if any entry is an empty string, but the lists still keep all 20 rows, so the
        /// caller can build its table anyway.
        /// </summary>
        private bool GetWorstPower(ref List<String> channelList, ref List<String> PowerList, String sheetName)
        {
            bool ret = true;
            Microsoft.Office.Interop.Excel._Worksheet ws = ExcelWorkbook.Sheets[sheetName];
            String channel_col = "H";
            String power_col = "I";

            channelList.Clear();
            PowerList.Clear();
            
            int startRow = 6;
            int endRow = 25;

            for (int i = startRow; i <= endRow; i++)
            {
                {
                    channelList.Add(GetCellString(ws, i, channel_col));
                    PowerList.Add(GetCellString_UnderPoint2(ws, i, power_col));
                }
            }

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

        /// <summary>
        /// Reads three conditions at rows Offset, Offset+2 and Offset+4, each followed by a value
        /// row. For Offset 71, tempList gets F, G and H of rows 71, 73 and 75, and voltage comes
        /// from I, J and K of row 71 only. The lists end with 3, 6 and 6 entries.
        /// </summary>
        public bool GetCenterFreq(ref List<String> tempList, ref String voltage, ref List<String> lowList, ref List<String> highList, String sheetName, int Offset)
        {
            bool ret = true;
            Microsoft.Office.Interop.Excel._Worksheet ws = ExcelWorkbook.Sheets[sheetName];
            tempList.Clear();
            lowList.Clear();
            highList.Clear();

            // A space goes between F and G, but G and H are joined directly, so each condition
            // entry is never empty.
            tempList.Add(GetCellString(ws, Offset, "F") + " " + GetCellString(ws, Offset, "G") + GetCellString(ws, Offset, "H"));
            tempList.Add(GetCellString(ws, Offset + 2, "F") + " " + GetCellString(ws, Offset + 2, "G") + GetCellString(ws, Offset + 2, "H"));
            tempList.Add(GetCellString(ws, Offset + 4, "F") + " " + GetCellString(ws, Offset + 4, "G") + GetCellString(ws, Offset + 4, "H"));

            voltage = GetCellString(ws, Offset, "I") + " " + GetCellString(ws, Offset, "J") + GetCellString(ws, Offset, "K");

            // count takes the values 0, 2 and 4, so each pass reads a label row and the value row
            // just below it. Entries alternate between label and value: for 71, lowList gets L, M
            // and O of row 71, then M and O of row 72.
            for (int count = 0; count < 6; count = count + 2)
            {
                lowList.Add(GetCellString(ws, Offset + count, "L") + " " + GetCellString(ws, Offset + count, "M") + GetCellString(ws, Offset + count, "O"));
                // The tab and the "N2" format put the number on its own indented line with two
                // decimals; for example, 5180 prints as 5180 with the culture's group separator
                // and ".00"-style decimals.
                lowList.Add("\t " + GetCellData(ws, Offset + count + 1, "M").ToString("N2") + " " + GetCellString(ws, Offset + count + 1, "O"));
                // The high channel uses columns P, Q and S, where the low channel uses L, M and O.
                highList.Add(GetCellString(ws, Offset + count, "P") + " " + GetCellString(ws, Offset + count, "Q") + GetCellString(ws, Offset + count, "S"));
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
