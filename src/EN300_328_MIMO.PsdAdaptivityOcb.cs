/*
 * Reads measured values from fixed cells of Excel worksheets and turns them into strings, PNG
 * chart images and a Word table for the report. Each list reader clears the list it is given, then
 * fills it in a fixed cell order. It returns false if any value came back empty, but it still
 * leaves every value in the list. GetObserveTime instead fails on the -9999.0 value from
 * GetCellData. Named sheets come from ExcelWorkbook, and the table is added to WordDoc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Drawing;

using RadioReport;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;

namespace RadioCEReportMaker
{
    /// <summary>
    /// EN 300 328 MIMO 송수신 단말 -> EN300328V02201
    /// </summary>
    partial class EN300_328_MIMO : ReportBase
    {
        #region PSD
        /// <summary>
        /// Fills psdData from columns N, R and V of the given row, in that order, each read through
        /// GetCellString_UnderPoint2. The caller's list is reused, so its earlier contents are
        /// lost.
        /// </summary>
        private bool GetPSD(Excel._Worksheet sheet, ref List<string> psdData, int row)
        {
            bool isSuccess = true;

            psdData.Clear();
            psdData.Add(GetCellString_UnderPoint2(sheet, row, "N"));
            psdData.Add(GetCellString_UnderPoint2(sheet, row, "R"));
            psdData.Add(GetCellString_UnderPoint2(sheet, row, "V"));

            // The loop does not stop at the first empty value: the result is false if any of the
            // three is empty, and all three entries stay in the list.
            foreach (string data in psdData)
            {
                if (data == "" || data == string.Empty)
                {
                    isSuccess = false;
                }
            }

            return isSuccess;
        }
        #endregion

        #region Extract Charts in Excel
        /// <summary>
        /// Exports every chart shape on the sheet as folderPath\ChartN.png, where N is baseNum plus
        /// a count starting at 1. For example, with baseNum 4 the first two charts become
        /// Chart5.png and Chart6.png.
        /// </summary>
        private bool ExtractPicFromExcel(int baseNum, string folderPath, Excel._Worksheet sheet)
        {
            string path = string.Empty;
            object misValue = System.Reflection.Missing.Value;
            int picCount = 1;

            // Excel's Shapes collection is 1-based, so r runs from 1 to Count inclusive.
            for (int r = 1; r <= sheet.Shapes.Count; r++)
            {
                Microsoft.Office.Interop.Excel.Shape currentShape = sheet.Shapes.Item(r);

                if (currentShape.Type == Microsoft.Office.Core.MsoShapeType.msoChart)
                {
                    // The chart object is looked up by the shape's name: its index in ChartObjects
                    // differs from r when a picture or text box comes before it in Shapes.
                    Microsoft.Office.Interop.Excel.ChartObject chartObject = sheet.ChartObjects(currentShape.Name) as Microsoft.Office.Interop.Excel.ChartObject;
                    chartObject.Select(System.Reflection.Missing.Value);
                    Microsoft.Office.Interop.Excel.Chart chart = chartObject.Chart;

                    // picCount only advances after a successful export, so a failed chart's number
                    // is reused by the next chart and the files have no gaps.
                    path = folderPath + "\\Chart" + (baseNum + picCount).ToString() + ".png";
                    LogDebug(path);
                    
                    try
                    {
                        chart.Export(path, "PNG", misValue);
                        picCount++;
                    }
                    catch (Exception ex)
                    {
                        // The error is only logged and the loop goes on to the next shape.
                        LogError(ex.ToString());
                    }
                    
                    // The 200 ms pause follows every chart, whether or not its export succeeded.
                    Thread.Sleep(200);
                }
            }

            // The result is true even when exports failed; failures show only in the error log.
            return true;
        }
        #endregion

        #region Wi-Fi Observe Time
        /// <summary>
        /// Reads cell AC100 and multiplies it by 1000. "#.####" keeps up to four decimals, drops
        /// trailing zeros and omits the leading zero, so 0.0185 gives "18.5" and 0.0005 gives ".5".
        /// </summary>
        private bool GetObserveTime(ref string usTime, string sheetName)
        {
            Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];

            double originTime = GetCellData(sheet, 100, "AC");
            // An exact comparison with the value GetCellData returns; on false, usTime keeps
            // whatever the caller passed in.
            if (originTime == -9999.0)
            {
                return false;
            }

            usTime = string.Format("{0:#.####}", originTime * 1000);

            return true;
        }
        #endregion

        #region Adaptivity Test Result
        /// <summary>
        /// Collects R105 to R108 in row order, so index 0 is row 105 and index 3 is row 108.
        /// </summary>
        private bool GetAdaptivityRes(ref List<string> valueList, string sheetName)
        {
            bool isSuccess = true;
            Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];

            valueList.Clear();
            valueList.Add(GetCellString(sheet, 105, "R"));
            valueList.Add(GetCellString(sheet, 106, "R"));
            valueList.Add(GetCellString(sheet, 107, "R"));
            valueList.Add(GetCellString(sheet, 108, "R"));

            foreach (string data in valueList)
            {
                if (data == "" || data == string.Empty)
                {
                    isSuccess = false;
                }
            }

            return isSuccess;
        }
        #endregion

        #region 쓰레드 추정 데이터
        /// <summary>
        /// Each list gets two values, from rows 105 and 107 (row 106 is skipped), in the same
        /// column: AC for data1List, AE for data2List and AG for data3List.
        /// </summary>
        private bool GetThresholdData(ref List<string> data1List, ref List<string> data2List, ref List<string> data3List, string sheetName)
        {
            bool isSuccess = true;
            Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];

            data1List.Clear();
            data2List.Clear();
            data3List.Clear();

            data1List.Add(GetCellString(sheet, 105, "AC"));
            data1List.Add(GetCellString(sheet, 107, "AC"));

            data2List.Add(GetCellString(sheet, 105, "AE"));
            data2List.Add(GetCellString(sheet, 107, "AE"));

            data3List.Add(GetCellString(sheet, 105, "AG"));
            data3List.Add(GetCellString(sheet, 107, "AG"));

            // All three lists are checked; one empty value in any of them makes the whole result
            // false.
            foreach (string data in data1List)
            {
                if (data == "" || data == string.Empty)
                {
                    isSuccess = false;
                }
            }

            foreach (string data in data2List)
            {
                if (data == "" || data == string.Empty)
                {
                    isSuccess = false;
                }
            }

            foreach (string data in data3List)
            {
                if (data == "" || data == string.Empty)
                {
                    isSuccess = false;
                }
            }

            return isSuccess;
        }
        #endregion

        #region 기타 Wi-Fi 정보
        /// <summary>
        /// Collects X105 and X107, in that order.
        /// </summary>
        private bool GetData(ref List<string> transDataList, string sheetName)
        {
            bool isSuccess = true;
            Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];

            transDataList.Clear();
            transDataList.Add(GetCellString(sheet, 105, "X"));
            transDataList.Add(GetCellString(sheet, 107, "X"));

            foreach (string data in transDataList)
            {
                if (data == "" || data == string.Empty)
                {
                    isSuccess = false;
                }
            }

            return isSuccess;
        }
        #endregion

        /// <summary>
        /// Builds a 4x4 table at the range: a header row, two data rows taken from sheet rows row
        /// and row+1, and a fixed limits row. It returns false only when range is null; otherwise
        /// it returns true.
        /// </summary>
        private bool MakeOCBTable(Word.Range range, Excel._Worksheet sheet, int row)
        {
            bool isSuccess = true;
            object misValue = System.Reflection.Missing.Value;

            if (range == null)
            {
                return false;
            }

            Word.Table oTable = WordDoc.Tables.Add(range, 4, 4, ref misValue, ref misValue);
            oTable.Rows.Height = 25;
            oTable.Rows.Alignment = Word.WdRowAlignment.wdAlignRowCenter;
            oTable.Range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;
            oTable.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
            oTable.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;

            oTable.Range.Font.Name = "Arial";
            oTable.Range.Font.Size = 10;

            oTable.Columns[1].Width = 100;
            oTable.Columns[2].Width = 100;
            oTable.Columns[3].Width = 100;
            oTable.Columns[4].Width = 100;

            Color tempColor = Color.FromArgb(192, 192, 192);
            // Word's WdColor holds red in the low byte, then green, then blue: 192 + 0x100*192 +
            // 0x10000*192 = 0xC0C0C0 (12632256), the same light gray as the Color.
            Word.WdColor headerRowColor = (Word.WdColor)(tempColor.R + 0x100 * tempColor.G + 0x10000 * tempColor.B);
            oTable.Rows[1].Range.Shading.BackgroundPatternColor = headerRowColor;
            // Besides the header row, only the "Limits" label cell of the last row is shaded.
            oTable.Rows[4].Cells[1].Range.Shading.BackgroundPatternColor = headerRowColor;

            oTable.Rows[1].Cells[1].Range.Text = "Frequency\n(㎒)";
            oTable.Rows[1].Cells[2].Range.Text = "99 % Bandwidth\n(㎒)";
            oTable.Rows[1].Cells[3].Range.Text = "FL at 99 % BW\n(㎒)";
            oTable.Rows[1].Cells[4].Range.Text = "FH at 99 % BW\n(㎒)";

            SetSubscript(oTable, 1, 3, "L", 1, true);
            SetSubscript(oTable, 1, 4, "H", 1, true);

            // i = 0 and 1 map to table rows 2 and 3 and to sheet rows row and row+1. Frequency is
            // read from N with 0 as the last argument, and the FL/FH values from R and V with 3.
            for(int i=0; i<2; i++ )
            {
                oTable.Rows[i+2].Cells[1].Range.Text = GetCellFreq(sheet, row + i, "N", 0);
                oTable.Rows[i + 2].Cells[2].Range.Text = GetCellString_UnderPoint2(sheet, row + i, "P");
                oTable.Rows[i + 2].Cells[3].Range.Text = GetCellFreq(sheet, row + i, "R", 3);
                oTable.Rows[i + 2].Cells[4].Range.Text = GetCellFreq(sheet, row + i, "V", 3);

                oTable.Rows[i+2].Range.Bold = 0;
            }

            // The whole limits row is set to normal weight first, so that only its label cell is
            // bold afterwards.
            oTable.Rows[4].Range.Bold = 0;
            oTable.Rows[4].Cells[1].Range.Text = "Limits";
            oTable.Rows[4].Cells[2].Range.Text = "N/A";
            oTable.Rows[4].Cells[3].Range.Text = "2 400.000";
            oTable.Rows[4].Cells[4].Range.Text = "2 483.500";

            oTable.Rows[4].Cells[1].Range.Bold = 1;

            // wdAutoFitWindow resizes the table to the page width, after the fixed column widths
            // of 100 set above.
            oTable.AutoFitBehavior(Word.WdAutoFitBehavior.wdAutoFitWindow);

            return isSuccess;
        }
    }
}
