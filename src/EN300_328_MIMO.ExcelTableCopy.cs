/*
 * Copies a rectangular block of cells from a named sheet of the shared ExcelWorkbook into a Word
 * range through the clipboard. Before copying, it unprotects the sheet and can draw continuous
 * borders and set column widths. All three variants share one retry loop: up to five attempts,
 * with a logged warning and a growing pause after each failure, then a logged error and an
 * InvalidOperationException after the fifth. The zero-integer variant also rewrites numeric zeros
 * in the last column as text before copying. Each call edits the workbook itself, so its
 * formatting stays for later copies from the same sheet.
 */
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using static RadioCEReportMaker.MainWindow;
using System.Reflection;
using System;
using System.Linq;
using RadioReport;
using System.Threading;

namespace RadioCEReportMaker
{
    partial class EN300_328_MIMO : ReportBase
    {
        /// <summary>
        /// Always draws borders and always sets the column width. The sheet lookup is inside the
        /// try, so a failed lookup is retried like any other step.
        /// </summary>
        void CopyExcelTable(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth)
        {
            int retryTimes = 5;

            for (int i = 0; i < retryTimes; i++)
            {
                try
                {
                    Excel._Worksheet excelSheet = ExcelWorkbook.Sheets[sheetName];
                    excelSheet.Unprotect("300328");
                    // Pauses half a second after unprotecting, on every attempt, before any
                    // formatting call.
                    Thread.Sleep(500);
                    excelSheet.Columns[colStart + ":" + colEnd].ColumnWidth = cellWidth;
                    string rangeStart = string.Format("{0}{1}", colStart, rowStart);
                    string rangeEnd = string.Format("{0}{1}", colEnd, rowEnd);
                    excelSheet.Range[rangeStart, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;

                    // Cells is given column letters directly, so colStart and colEnd must be
                    // letters such as "B" and "F", matching the A1 strings built above.
                    Excel.Range excelRange = excelSheet.Range[excelSheet.Cells[rowStart, colStart], excelSheet.Cells[rowEnd, colEnd]];
                    // Copy must come before Paste, because the block travels through the system
                    // clipboard. Paste then inserts whatever is on the clipboard at the selected
                    // Word range.
                    excelRange.Copy(Missing.Value);
                    range.Select();
                    range.Paste();
                }
                catch (Exception ex)
                {
                    if (i == (retryTimes - 1))
                    {
                        LogError("-----" + ex.ToString());
                        throw new InvalidOperationException("CopyExcelTable Operation Error.\nCopyExcelTable(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth)");
                    }
                    else
                    {
                        LogWarning(ex.ToString());
                        // The pause grows with the attempt index: 0, 500, 1000 and 1500 ms after
                        // failures one to four. The fifth failure throws instead of pausing.
                        Thread.Sleep(i * 500);
                        continue;
                    }
                }
                // Reached only after a successful paste, so it ends the loop.
                break;
            }
        }

        /// <summary>
        /// Here drawTable decides whether borders are drawn, and a cellWidth of zero or less leaves
        /// column widths unchanged. The sheet is looked up once before the loop, so a failed lookup
        /// throws at once, with no retry or logging.
        /// </summary>
        void CopyExcelTable(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable)
        {
            Excel._Worksheet excelSheet = ExcelWorkbook.Sheets[sheetName];

            int retryTimes = 5;
            for (int i = 0; i < retryTimes; i++)
            {
                try
                {
                    excelSheet.Unprotect("300328");
                    string rangeStart;
                    string rangeEnd;
                    if (drawTable)
                    {
                        // The one-second pause runs only when borders are drawn.
                        Thread.Sleep(1000);
                        rangeStart = string.Format("{0}{1}", colStart, rowStart);
                        rangeEnd = string.Format("{0}{1}", colEnd, rowEnd);
                        excelSheet.Range[rangeStart, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                    }
                    if (cellWidth > 0)
                        excelSheet.Columns[colStart + ":" + colEnd].ColumnWidth = cellWidth;

                    Excel.Range excelRange = excelSheet.Range[excelSheet.Cells[rowStart, colStart], excelSheet.Cells[rowEnd, colEnd]];
                    excelRange.Copy(Missing.Value);
                    range.Select();
                    range.Paste();
                }
                catch (Exception ex)
                {
                    if (i == (retryTimes - 1))
                    {
                        LogError("-----" + ex.ToString());
                        throw new InvalidOperationException("CopyExcelTable Operation Error.\nCopyExcelTable(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable)");
                    }
                    else
                    {
                        LogWarning(ex.ToString());
                        Thread.Sleep(i * 500);
                        continue;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Follows the same flow as the drawTable overload, except that cellWidth is applied
        /// without any check on its value.
        /// </summary>
        void CopyExcelTableZeroInteger(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable)
        {
            Excel._Worksheet excelSheet = ExcelWorkbook.Sheets[sheetName];

            int retryTimes = 5;
            for (int i = 0; i < retryTimes; i++)
            {
                try
                {
                    excelSheet.Unprotect("300328");
                    string rangeStart;
                    string rangeEnd;
                    if (drawTable)
                    {
                        Thread.Sleep(1000);
                        rangeStart = string.Format("{0}{1}", colStart, rowStart);
                        rangeEnd = string.Format("{0}{1}", colEnd, rowEnd);
                        excelSheet.Range[rangeStart, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                    }

                    // Scans only the colEnd column, from rowStart to rowEnd inclusive. Blank cells
                    // and non-numeric values are left alone. A numeric cell holding exactly 0 is
                    // overwritten with '0, and the leading apostrophe makes Excel store it as text
                    // rather than a number. On a retry, cells already converted read back as
                    // strings and are skipped.
                    for (int j = rowStart; j <= rowEnd; j++)
                    {
                        Excel.Range cell = excelSheet.Cells[j, colEnd];
                        if (cell.Value2 != null)
                        {
                            if (cell.Value2.GetType() == typeof(double))
                            {
                                double tmp = cell.Value2;
                                if (tmp == 0.0)
                                {
                                    cell.Value = "'0";
                                }
                            }
                        }
                    }
                    // Widths are set after the zero rewrite, so the resize covers the final cell
                    // contents.
                    excelSheet.Columns[colStart + ":" + colEnd].ColumnWidth = cellWidth;

                    Excel.Range excelRange = excelSheet.Range[excelSheet.Cells[rowStart, colStart], excelSheet.Cells[rowEnd, colEnd]];
                    excelRange.Copy(Missing.Value);
                    range.Select();
                    range.Paste();
                }
                catch (Exception ex)
                {
                    if (i == (retryTimes - 1))
                    {
                        LogError("-----" + ex.ToString());
                        throw new InvalidOperationException("CopyExcelTable Operation Error.\nCopyExcelTable(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable)");
                    }
                    else
                    {
                        LogWarning(ex.ToString());
                        Thread.Sleep(i * 500);
                        continue;
                    }
                }
                break;
            }
        }
    }
}
