/*
 * Copies a block of cells from a named worksheet of the open Excel workbook into a Word range,
 * formatting it first and hiding chosen rows and columns so they are left out of the paste. The
 * copy goes through the clipboard: the Excel range is copied, the Word range is selected, and Word
 * pastes it. Up to three attempts are made, and only the third failure is logged. The hidden rows
 * and columns are shown again after each successful paste and once more at the end of the retry
 * path.
 */
namespace RadioCEReportMaker
{
    using Microsoft.Office.Interop.Excel;
    using Microsoft.Win32;
    using RadioReport;
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Reflection;

    internal partial class EN300_328_MIMO : ReportBase
    {
        /// <summary>
        /// Columns are given as letters and rows as 1-based numbers. The pasted block spans
        /// rowStart..rowEnd and colStart..colEnd, and the hide ranges only matter where they fall
        /// inside it. When drawTable is true, continuous borders are added before copying.
        /// </summary>
        private void CopyOOBwTable(Microsoft.Office.Interop.Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, int hideStart, int hideEnd, string hideColStart, string hideColEnd, double cellWidth, bool drawTable)
        {
            _Worksheet sheet = ExcelWorkbook.Sheets[sheetName];
            // Unhides the whole block first, so that a hide left over from an earlier run does not
            // drop cells from this copy.
            sheet.Columns[colStart + ":" + colEnd].EntireColumn.Hidden = false;
            sheet.Rows[rowStart + ":" + rowEnd].EntireRow.Hidden = false;
            try
            {
                // The sheet is unprotected with a fixed password before any of the formatting
                // calls below change it.
                sheet.Unprotect("300328");
                if (drawTable)
                {
                    System.Threading.Thread.Sleep(1000);
                    string rangeStart = string.Format("{0}{1}", "L", rowStart);
                    string rangeEnd = string.Format("{0}{1}", colEnd, rowEnd);
                    sheet.Range[rangeStart, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                }
                sheet.Rows[rowStart + ":" + rowEnd].EntireRow.Font.Size = 9;
                sheet.Columns[colStart + ":" + colEnd].ColumnWidth = cellWidth;
                // The fixed narrow widths for columns G, H and J and the wider U:AB columns apply
                // only on this first attempt. The retries set only cellWidth.
                sheet.Columns["H:H"].ColumnWidth = 2;
                sheet.Columns["G:G"].ColumnWidth = 1;
                sheet.Columns["J:J"].ColumnWidth = 1;
                sheet.Columns["U:AB"].ColumnWidth = cellWidth + 0.5;
                // The first three rows of the block keep their bold style. For example, with
                // rowStart 10, rows 13 to rowEnd are set to normal weight.
                sheet.Rows[(rowStart + 3) + ":" + rowEnd].EntireRow.Font.Bold = false;
                sheet.Rows[rowStart + ":" + rowEnd].EntireRow.RowHeight = 16;
                // Excel's copy skips hidden rows and columns, so the hiding must happen before
                // Copy and be undone after Paste.
                sheet.Columns[hideColStart + ":" + hideColEnd].EntireColumn.Hidden = true;
                sheet.Rows[hideStart + ":" + hideEnd].EntireRow.Hidden = true;
                Microsoft.Office.Interop.Excel.Range excelRange = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];
                // Copy puts the range on the system clipboard and Word's Paste reads it from
                // there, so nothing else may use the clipboard between these calls.
                excelRange.Copy(Missing.Value);
                range.Select();
                range.Paste();
                sheet.Columns[hideColStart + ":" + hideColEnd].EntireColumn.Hidden = false;
                sheet.Rows[hideStart + ":" + hideEnd].EntireRow.Hidden = false;
            }
            catch (Exception)
            {
                // Second attempt after a one-second pause. The steps are the same, but it uses
                // font size 10, starts the borders at colStart, and sets no fixed widths for G, H,
                // J or U:AB.
                try
                {
                    System.Threading.Thread.Sleep(1000);
                    sheet.Unprotect("300328");
                    if (drawTable)
                    {
                        System.Threading.Thread.Sleep(1000);
                        string rangeStart = string.Format("{0}{1}", colStart, rowStart);
                        string rangeEnd = string.Format("{0}{1}", colEnd, rowEnd);
                        sheet.Range[rangeStart, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                    }
                    sheet.Rows[rowStart + ":" + rowEnd].EntireRow.Font.Size = 10;
                    sheet.Columns[colStart + ":" + colEnd].ColumnWidth = cellWidth;
                    sheet.Columns[hideColStart + ":" + hideColEnd].EntireColumn.Hidden = true;
                    sheet.Rows[hideStart + ":" + hideEnd].EntireRow.Hidden = true;
                    Microsoft.Office.Interop.Excel.Range excelRange = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];
                    excelRange.Copy(Missing.Value);
                    range.Select();
                    range.Paste();
                    sheet.Columns[hideColStart + ":" + hideColEnd].EntireColumn.Hidden = false;
                    sheet.Rows[hideStart + ":" + hideEnd].EntireRow.Hidden = false;
                }
                catch (Exception)
                {
                    // Third attempt, the same as the second. If it throws, the error is only
                    // logged and the method returns normally, so the caller gets no exception and
                    // the Word range may have no table.
                    try
                    {
                        System.Threading.Thread.Sleep(1000);
                        sheet.Unprotect("300328");
                        if (drawTable)
                        {
                            System.Threading.Thread.Sleep(1000);
                            string rangeStart = string.Format("{0}{1}", colStart, rowStart);
                            string rangeEnd = string.Format("{0}{1}", colEnd, rowEnd);
                            sheet.Range[rangeStart, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                        }
                        sheet.Rows[rowStart + ":" + rowEnd].EntireRow.Font.Size = 10;
                        sheet.Columns[colStart + ":" + colEnd].ColumnWidth = cellWidth;
                        sheet.Columns[hideColStart + ":" + hideColEnd].EntireColumn.Hidden = true;
                        sheet.Rows[hideStart + ":" + hideEnd].EntireRow.Hidden = true;
                        Microsoft.Office.Interop.Excel.Range excelRange = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];
                        excelRange.Copy(Missing.Value);
                        range.Select();
                        range.Paste();
                        sheet.Columns[hideColStart + ":" + hideColEnd].EntireColumn.Hidden = false;
                        sheet.Rows[hideStart + ":" + hideEnd].EntireRow.Hidden = false;
                    }
                    catch (Exception exception)
                    {
                        LogError("-----" + exception.ToString());
                    }
                }
                // Runs after either retry path, including the logged failure, so any rows and
                // columns hidden before a failed paste are shown again.
                sheet.Columns[hideColStart + ":" + hideColEnd].EntireColumn.Hidden = false;
                sheet.Rows[hideStart + ":" + hideEnd].EntireRow.Hidden = false;
            }
        }
    }
}
