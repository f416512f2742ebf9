/*
 * Copies a block of cells from a named sheet of the open Excel workbook into a Word range through
 * the clipboard, after optionally drawing continuous borders on it, setting its column widths and
 * hiding a band of rows. Failures are retried twice more, with identical steps, after a one-second
 * pause each time. If all three attempts fail, the error is logged and the hidden rows are shown
 * again.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Data;
using System.Threading;
using System.Windows;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using Paragraph = System.Windows.Documents.Paragraph;
using Path = System.IO.Path;
using Task = System.Threading.Tasks.Task;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace RadioCEReportMaker
{
    partial class EN300_328_MIMO : ReportBase
    {
        /// <summary>
        /// Columns are given as letters and rows as 1-based numbers; hideStart and hideEnd are row
        /// numbers that are hidden only while the paste runs.
        /// </summary>
        private void CopyOCBTable(Microsoft.Office.Interop.Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, int hideStart, int hideEnd, double cellWidth, bool drawTable)
        {
            // The sheet lookup sits outside the try, so a sheet name missing from ExcelWorkbook
            // throws to the caller without any retry.
            Microsoft.Office.Interop.Excel._Worksheet excelSheet = ExcelWorkbook.Sheets[sheetName];
            try
            {
                excelSheet.Unprotect("300328");
                if (drawTable)
                {
                    // Borders go on before the copy, so they are part of what is pasted into Word;
                    // the sheet keeps these borders afterwards.
                    Thread.Sleep(1000);
                    // For example, colStart "B", rowStart 5, colEnd "F" and rowEnd 20 give the
                    // corners "B5" and "F20".
                    string rangeStart = $"{colStart}{rowStart}";
                    string rangeEnd = $"{colEnd}{rowEnd}";

                    excelSheet.Range[rangeStart, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                }
                // Every column from colStart through colEnd gets the same width, and this width
                // also stays on the sheet afterwards.
                excelSheet.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                excelSheet.Rows[hideStart + ":" + hideEnd].EntireRow.Hidden = true;
                // Cells accepts a column letter as its second index, so this is the same block as
                // "B5:F20" in the example above.
                Microsoft.Office.Interop.Excel.Range ExRange = excelSheet.Range[excelSheet.Cells[rowStart, colStart], excelSheet.Cells[rowEnd, colEnd]];
                ExRange.Copy();
                range.Select();
                range.Paste();
                // Rows are unhidden after a successful paste; if a step throws between hiding and
                // this line, a retry or, after the third failure, the last handler unhides them.
                excelSheet.Rows[hideStart + ":" + hideEnd].EntireRow.Hidden = false;                
            }
            catch (Exception e)
            {
                // Second attempt: it repeats every step of the first, after a pause that gives
                // Excel time before the next call.
                try
                {
                    Thread.Sleep(1000);
                    excelSheet.Unprotect("300328");
                    if (drawTable)
                    {
                        Thread.Sleep(1000);
                        string rangeStart = $"{colStart}{rowStart}";
                        string rangeEnd = $"{colEnd}{rowEnd}";

                        excelSheet.Range[rangeStart, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                    }
                    excelSheet.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                    excelSheet.Rows[hideStart + ":" + hideEnd].EntireRow.Hidden = true;
                    Microsoft.Office.Interop.Excel.Range ExRange = excelSheet.Range[excelSheet.Cells[rowStart, colStart], excelSheet.Cells[rowEnd, colEnd]];
                    ExRange.Copy();
                    range.Select();
                    range.Paste();
                    excelSheet.Rows[hideStart + ":" + hideEnd].EntireRow.Hidden = false;
                }
                catch (Exception ex)
                {
                    // Third and last attempt: it is the same sequence again, and its failure is
                    // not retried.
                    try
                    {
                        Thread.Sleep(1000);
                        excelSheet.Unprotect("300328");
                        if (drawTable)
                        {
                            Thread.Sleep(1000);
                            string rangeStart = $"{colStart}{rowStart}";
                            string rangeEnd = $"{colEnd}{rowEnd}";

                            excelSheet.Range[rangeStart, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                        }
                        excelSheet.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                        excelSheet.Rows[hideStart + ":" + hideEnd].EntireRow.Hidden = true;
                        Microsoft.Office.Interop.Excel.Range ExRange = excelSheet.Range[excelSheet.Cells[rowStart, colStart], excelSheet.Cells[rowEnd, colEnd]];
                        ExRange.Copy();
                        range.Select();
                        range.Paste();
                        excelSheet.Rows[hideStart + ":" + hideEnd].EntireRow.Hidden = false;
                    }
                    catch (Exception lastError)
                    {
                        // The Word range is left as it was at the moment of failure, and the
                        // exception does not reach the caller.
                        LogError("-----" + lastError.ToString());
                        excelSheet.Rows[hideStart + ":" + hideEnd].EntireRow.Hidden = false;
                    }
                }
            }
        }
    }
}
