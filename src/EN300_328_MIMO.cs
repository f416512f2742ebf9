/*
 * Builds an EN 300 328 MIMO test report in Word from a measurement workbook and an optional ax
 * workbook. MakeReport copies each workbook to a timestamped file and opens the copies and the
 * HeaderFooter.docx template. It then runs MakeReportBody, closes the ax workbook, saves the
 * document through CloseWord and deletes the copies. MakeReportBody adds a cover, a table of
 * contents and ten chapters in a fixed order. Each chapter inserts its own template .docx and
 * fills its bookmarks from a named sheet, choosing modes from the SupportMode and AxMode flags.
 * ReadSupportMode must run before the chapters, and AxWorkbook is set only by OpenExcelAx.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows;
using System.IO;

namespace RadioCEReportMaker
{
    partial class EN300_328_MIMO : ReportBase
    {
        /// <summary>
        /// Window for the error box shown when the ax workbook cannot be opened; also handed to the
        /// base constructor.
        /// </summary>
        private MainWindow mainWnd;

        /// <summary>
        /// Settings passed to MakeReport; MakeReportBody reads the table of contents title font and
        /// size from it.
        /// </summary>
        private BriroTroRadioReport.Conf config;
        /// <summary>
        /// Kept from the last MakeReport call; it supplies the template folder, the two worksheet
        /// paths and the output file.
        /// </summary>
        private BriroTroRadioReport.PathInfo pathInfo;
        private BriroTroRadioReport.RowConf rowConf;

        /// <summary>
        /// Folder holding HeaderFooter.docx, set from pathInfo.TemplatePath in MakeReport.
        /// </summary>
        private string WorTemplateFolder;
        /// <summary>
        /// Path of the timestamped copy of the main worksheet, so Excel works on the copy and not
        /// on the source file.
        /// </summary>
        private string ExcelSource;

        /// <summary>
        /// One flag per TechType, indexed by the enum's int value in IsSupported; ReadSupportMode
        /// is called before any chapter reads them.
        /// </summary>
        private bool[] SupportMode = new bool[6] {false, false, false, false, false, false };
        /// <summary>
        /// Chapters 2 and 6 read only AxMode[0] and AxMode[1].
        /// </summary>
        private bool[] AxMode = new bool[3] { false, false, false };
        // Names of the two ax modes in bookmarks: AxMode[0] is the 20 MHz one, AxMode[1] the 40 MHz one.
        private string[] AxModeName = new string[2] { "AX20", "AX40" };

        /// <summary>
        /// Starts at 0 and is incremented before each chapter, so the log titles number the
        /// chapters 1 to 10.
        /// </summary>
        private int chapterIndex = 0;

        public EN300_328_MIMO(MainWindow wnd):base(wnd)
        {
            this.mainWnd = wnd;
        }

        /// <summary>
        /// Opens the copied ax workbook into AxWorkbook through the shared ExcelApp. Missing.Value
        /// fills each optional Open argument, so Excel uses its defaults. Any exception is shown to
        /// the user and logged, and false is returned.
        /// </summary>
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

        /// <summary>
        /// Returns false as soon as a workbook or the Word template fails to open. Otherwise the
        /// result is true only if the body was built and CloseWord succeeded.
        /// </summary>
        public bool MakeReport(BriroTroRadioReport.PathInfo pathInfo, BriroTroRadioReport.RowConf rowConf, BriroTroRadioReport.Conf conf)
        {
            bool bRes = true;


            this.pathInfo = pathInfo;
            this.rowConf = rowConf;
            this.config = conf;

            WorTemplateFolder = pathInfo.TemplatePath;
            // "MMddhhmm" gives eight digits: month, day, hour on the 12-hour clock, then minute.
            ExcelSource = Path.GetDirectoryName(pathInfo.WorksheetPath) + "\\328MIMO_" + DateTime.Now.ToString("MMddhhmm");
            // The copy has no extension and a minute-level timestamp in 12-hour form, so a second
            // run in the same minute finds it already there and overwrites it.
            File.Copy(pathInfo.WorksheetPath, ExcelSource, true);

            String ExcelSourceAX = "";
            // An empty AxWorksheetPath means there is no ax workbook, so ExcelSourceAX stays empty
            // and nothing is opened here.
            if (pathInfo.AxWorksheetPath != "")
            {
                ExcelSourceAX = Path.GetDirectoryName(pathInfo.AxWorksheetPath) + "\\328MIMO_ax_" + DateTime.Now.ToString("MMddhhmm");
                File.Copy(pathInfo.AxWorksheetPath, ExcelSourceAX, true);
                // The ax workbook is opened before the main one, so a failure here only needs the
                // copies removed.
                bRes = OpenExcelAx(ExcelSourceAX);
                if (!bRes)
                {
                    DeleteCopies(ExcelSource, ExcelSourceAX);
                    return bRes;
                }
            }

            bRes = OpenExcel(ExcelSource);
            if (!bRes)
            {
                // The ax workbook may already be open at this point, so it is closed before the
                // copies are deleted.
                CloseExcelAx();
                DeleteCopies(ExcelSource, ExcelSourceAX);
                return bRes;
            }

            bRes = OpenWord(WorTemplateFolder + "\\HeaderFooter.docx");
            if (!bRes)
            {
                CloseExcel(ExcelSource + "Temp");
                DeleteCopies(ExcelSource, ExcelSourceAX);
                return bRes;
            }

            // &= keeps a body failure in the result, while the closing and saving below still run.
            bRes &= MakeReportBody();

            // The ax workbook is closed before the Word document is saved to the output file.
            CloseExcelAx();
            bRes &= CloseWord(pathInfo.WordOutputFile);

            // The temporary copies are deleted here and on each early return above.
            DeleteCopies(ExcelSource, ExcelSourceAX);
            return bRes;
        }

        /// <summary>
        /// Adds the cover first and stops with false if that fails. The chapters follow, then the
        /// table of contents is refreshed and the caret is moved to the start.
        /// </summary>
        public bool MakeReportBody()
        {
            bool bRes = true;

            bRes = AddChapterCover("Cover.docx");
            if (!bRes)
            {
                return bRes;
            }


            Word.TableOfContents index;
            /* Insert Index */
            index = InsertIndex(config.IndexTitleFont, config.IndexTitleFontSize);

            // The mode flags decide which modes' tables the chapters put in.
            ReadSupportMode();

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
            object collapseStart = Word.WdCollapseDirection.wdCollapseStart;
            FirstParagraph.Collapse(ref collapseStart);
            FirstParagraph.Select();

            return bRes;
        }

        /// <summary>
        /// TechType N stands for n in either bandwidth (SupportMode[2] 20 MHz, SupportMode[3] 40 MHz).
        /// </summary>
        private bool IsSupported(TechType type)
        {
            if (type == TechType.N)
            {
                return SupportMode[2] || SupportMode[3];
            }
            // Every other type indexes SupportMode by its int value, so those values must lie from
            // 0 to 5.
            return SupportMode[(int)type];
        }

        /// <summary>
        /// Fills the test-item table from the "Worst case configuration" sheets and then copies the
        /// power table. A missing bookmark makes the result false, but the other step still runs.
        /// </summary>
        private bool AddCH1(string fileName)
        {
            bool bRes = true;

            LogTitle(chapterIndex + ". RF output power");
            if (!InsertTemplateFile(fileName))
            {
                return false;
            }

            Excel._Worksheet sheet1 = ExcelWorkbook.Sheets["Worst case configuration"];
            Excel._Worksheet sheet2 = null;
            if (AxWorkbook != null)
            {
                sheet2 = AxWorkbook.Sheets["Worst case configuration"];
            }

            Word.Range range = GetBookMarkRange("CH1_TestItem", true);
            if (range != null)
            {
                // sheet2 is null when no ax workbook is open, and the last argument tells
                // MakeTestItemTable whether the ax data is there.
                MakeTestItemTable(range, sheet1, sheet2, AxWorkbook != null);
            }
            bRes &= (range != null);

            // Header rows 5-7, Max.Power(conducted) rows 12-15 left out.
            range = GetBookMarkRange("CH1_Table", true);
            if (range != null)
            {
                CopyPowerTable(range, "RF Output Power", 5, 16, "A", "Y", 12, 15, 8, true);
            }
            bRes &= (range != null);

            return bRes;
        }

        /// <summary>
        /// Writes one set of power spectral density values per supported mode into numbered
        /// bookmarks, first for the main workbook and then for the ax modes.
        /// </summary>
        private bool AddCH2(string fileName)
        {
            bool bRes = true;
            List<string> psdData = new List<string>();

            LogTitle(chapterIndex + ". Power Spectral Density");
            if (!InsertTemplateFile(fileName))
            {
                return false;
            }

            // One row per mode, on the rows GetOOBData reads for each TechType (104, 106, 108); the ax
            // workbook holds its two modes on the first two of them.
            Excel._Worksheet sheet = ExcelWorkbook.Sheets["Power Spectral Density"];
            foreach (TechType type in Enum.GetValues(typeof(TechType)))
            {
                if (!IsSupported(type))
                {
                    LogDebug(type + " not supported");
                    continue;
                }
                // Example: a type whose int value is 1 reads row 106, and its values go to
                // bookmarks named CH2_PSD_, then the enum name, then _1, _2 and so on.
                bRes &= GetPSD(sheet, ref psdData, 104 + 2 * (int)type);
                for (int k = 0; k < psdData.Count; k++)
                {
                    bRes &= SetBookMarkText("CH2_PSD_" + type + "_" + (k + 1), psdData[k]);
                }
            }

            for (int j = 0; j < 2; j++)
            {
                if (!AxMode[j])
                {
                    LogDebug(AxModeName[j] + " not supported");
                    continue;
                }
                // AxWorkbook is used here without a null check, so an AxMode flag set to true
                // requires the ax workbook to be open.
                Excel._Worksheet axSheet = AxWorkbook.Sheets["Power Spectral Density"];
                // j = 0 reads row 104 and j = 1 reads row 106 of the ax sheet; the bookmarks are
                // named like CH2_PSD_AX20_1.
                bRes &= GetPSD(axSheet, ref psdData, 104 + 2 * j);
                for (int k = 0; k < psdData.Count; k++)
                {
                    bRes &= SetBookMarkText("CH2_PSD_" + AxModeName[j] + "_" + (k + 1), psdData[k]);
                }
            }

            return bRes;
        }

        /// <summary>
        /// Returns false only if the template or the CH3_Table bookmark is missing; the outcome of
        /// the table copy does not enter the result.
        /// </summary>
        private bool AddCH3(string fileName)
        {
            LogTitle(chapterIndex + ". Duty Cycle, Tx-sequence, Tx-gap");
            if (!InsertTemplateFile(fileName))
            {
                return false;
            }

            Word.Range range = GetBookMarkRange("CH3_Table", true);
            if (range == null)
            {
                return false;
            }
            // Width 0 keeps the sheet's own column widths.
            CopyExcelTable(range, "Duty Cycle, Tx-sequence, Tx-gap", 5, 16, "A", "Y", 0, true);

            return true;
        }

        private bool AddCH4(string fileName)
        {
            LogTitle(chapterIndex + ". Medium Utilisation (MU) factor");
            if (!InsertTemplateFile(fileName))
            {
                return false;
            }

            Word.Range range = GetBookMarkRange("CH4_Table", true);
            if (range == null)
            {
                return false;
            }
            CopyExcelTable(range, "Medium Utilisation", 5, 16, "A", "Y", 0, true);

            return true;
        }

        /// <summary>
        /// Fills the Adaptivity chapter with the observe time and the numbered result, threshold
        /// and data bookmarks, then pastes the sheet's charts as pictures. Each Get call fills its
        /// list, and one bookmark is set per entry, numbered from 1.
        /// </summary>
        private bool AddCH5(string fileName)
        {
            bool bRes = true;
            string usTime = string.Empty;
            List<string> valueList = new List<string>();
            List<string> data1List = new List<string>();
            List<string> data2List = new List<string>();
            List<string> data3List = new List<string>();
            List<string> transDataList = new List<string>();

            LogTitle(chapterIndex + ". Adaptivity");
            if (!InsertTemplateFile(fileName))
            {
                return false;
            }

            bRes &= GetObserveTime(ref usTime, "Adaptivity");
            bRes &= SetBookMarkText("CH5_ObserveTime", usTime);

            bRes &= GetAdaptivityRes(ref valueList, "Adaptivity");
            for (int k = 0; k < valueList.Count; k++)
            {
                bRes &= SetBookMarkText("CH5_Result_" + (k + 1), valueList[k]);
            }

            bRes &= GetThresholdData(ref data1List, ref data2List, ref data3List, "Adaptivity");
            // The three lists map to CH5_Threshold1, 2 and 3; for example, the first entry of
            // data2List goes to CH5_Threshold2_1.
            List<string>[] thresholdLists = { data1List, data2List, data3List };
            for (int i = 0; i < thresholdLists.Length; i++)
            {
                for (int k = 0; k < thresholdLists[i].Count; k++)
                {
                    bRes &= SetBookMarkText("CH5_Threshold" + (i + 1) + "_" + (k + 1), thresholdLists[i][k]);
                }
            }

            bRes &= GetData(ref transDataList, "Adaptivity");
            for (int k = 0; k < transDataList.Count; k++)
            {
                bRes &= SetBookMarkText("CH5_Data_" + (k + 1), transDataList[k]);
            }

            // The charts go through a new folder of their own under the temp path, removed once
            // they are pasted.
            string chartFolder = Path.Combine(Path.GetTempPath(), "Chart_" + Guid.NewGuid().ToString("N"));
            MakeDirectory(chartFolder);
            Excel._Worksheet sheet = ExcelWorkbook.Sheets["Adaptivity"];
            // ChartObject.Select in ExtractPicFromExcel works only on the active sheet.
            sheet.Activate();
            bRes &= ExtractPicFromExcel(10, chartFolder, sheet);
            // A return of -1 counts as failure; the pictures are placed from index 1 at the
            // CH5_Img bookmarks.
            bRes &= (PastePictureInDirectory(chartFolder, 1, "CH5_Img") != -1);
            // The folder and everything in it are deleted whether or not the pasting succeeded.
            Directory.Delete(chartFolder, true);

            return bRes;
        }

        /// <summary>
        /// Builds one occupied bandwidth table per supported mode from the main and ax sheets, then
        /// copies the sheet's summary block.
        /// </summary>
        private bool AddCH6(string fileName)
        {
            bool bRes = true;

            LogTitle(chapterIndex + ". Occupied Channel Bandwidth");
            if (!InsertTemplateFile(fileName))
            {
                return false;
            }

            // Two rows (low, high channel) per mode from row 104, as GetOOBData reads them.
            Excel._Worksheet sheet = ExcelWorkbook.Sheets["Occupied Channel Bandwidth"];
            foreach (TechType type in Enum.GetValues(typeof(TechType)))
            {
                if (!IsSupported(type))
                {
                    LogDebug(type + " not supported");
                    continue;
                }
                // Each mode's table goes at the bookmark CH6_OCB_ followed by the enum name; for
                // example, an int value of 2 reads rows 108 and 109.
                bRes &= MakeOCBTable(GetBookMarkRange("CH6_OCB_" + type, true), sheet, 104 + 2 * (int)type);
            }

            for (int j = 0; j < 2; j++)
            {
                if (!AxMode[j])
                {
                    LogDebug(AxModeName[j] + " not supported");
                    continue;
                }
                // As in AddCH2, a set AxMode flag requires AxWorkbook to be open; the ax modes use
                // bookmarks such as CH6_OCB_AX40.
                Excel._Worksheet axSheet = AxWorkbook.Sheets["Occupied Channel Bandwidth"];
                bRes &= MakeOCBTable(GetBookMarkRange("CH6_OCB_" + AxModeName[j], true), axSheet, 104 + 2 * j);
            }

            Word.Range range = GetBookMarkRange("CH6_Table", true);
            if (range != null)
            {
                CopyOCBTable(range, "Occupied Channel Bandwidth", 5, 16, "L", "W", 12, 15, 9.8, true);
            }
            bRes &= (range != null);

            return bRes;
        }

        /// <summary>
        /// Writes one out-of-band table per supported main-workbook mode and then copies the sheet
        /// block. This chapter has no ax loop.
        /// </summary>
        private bool AddCH7(string fileName)
        {
            bool bRes = true;
            List<string> oobData = new List<string>();

            LogTitle(chapterIndex + ". Transmitter unwanted emissions in the out-of-band domain");
            if (!InsertTemplateFile(fileName))
            {
                return false;
            }

            foreach (TechType type in Enum.GetValues(typeof(TechType)))
            {
                if (!IsSupported(type))
                {
                    LogDebug(type + " not supported");
                    continue;
                }
                // oobData is reused for each mode: GetOOBData fills it for the type, and
                // MakeOOBTable writes it at the bookmark CH7_OOB_ followed by the type name.
                bRes &= GetOOBData("Tx unwanted emissions OOB", ref oobData, type);
                bRes &= MakeOOBTable("CH7_OOB_" + type, oobData);
            }

            // The block GetOOBData reads: header rows 101 to 103, mode rows 104 to 109; rows 110 to
            // 112 below it and columns M to T hidden, as in EN300_328_SISO.
            Word.Range range = GetBookMarkRange("CH7_Table", true);
            if (range != null)
            {
                CopyOOBwTable(range, "Tx unwanted emissions OOB", 101, 109, "G", "AB", 110, 112, "M", "T", 9, true);
            }
            bRes &= (range != null);

            return bRes;
        }

        /// <summary>
        /// Copies rows 5 to 16, columns A to Y, of the spurious-domain sheet to the CH8_Table
        /// bookmark. It returns false only if the template or the bookmark is missing.
        /// </summary>
        private bool AddCH8(string fileName)
        {
            LogTitle(chapterIndex + ". Transmitter unwanted emissions in the spurious domain");
            if (!InsertTemplateFile(fileName))
            {
                return false;
            }

            Word.Range range = GetBookMarkRange("CH8_Table", true);
            if (range == null)
            {
                return false;
            }
            CopyExcelTable(range, "Tx unwanted emissions spurious", 5, 16, "A", "Y", 8);

            return true;
        }

        /// <summary>
        /// Same pattern as AddCH8, with the "Receiver spurious emissions" sheet and the CH9_Table
        /// bookmark.
        /// </summary>
        private bool AddCH9(string fileName)
        {
            LogTitle(chapterIndex + ". Receiver spurious emissions");
            if (!InsertTemplateFile(fileName))
            {
                return false;
            }

            Word.Range range = GetBookMarkRange("CH9_Table", true);
            if (range == null)
            {
                return false;
            }
            CopyExcelTable(range, "Receiver spurious emissions", 5, 16, "A", "Y", 8);

            return true;
        }

        /// <summary>
        /// Unlike the other chapters, it takes no file name and always inserts CH10.docx.
        /// </summary>
        private bool AddCH10()
        {
            string fileName = "CH10.docx";

            LogTitle(chapterIndex + ". Receiver Blocking");
            if (!InsertTemplateFile(fileName))
            {
                return false;
            }

            Word.Range range = GetBookMarkRange("CH10_Table", true);
            if (range == null)
            {
                return false;
            }
            // A measured 0 in the last column goes in as a plain 0.
            CopyExcelTableZeroInteger(range, "Receiver Blocking", 5, 16, "A", "Y", 8, true);

            return true;
        }
    }
}
