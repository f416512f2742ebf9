/*
 * Copies a block of cells from a named sheet of the report's Excel workbook into a Word range
 * through the clipboard, after unprotecting the sheet, optionally outlining the block with borders
 * and setting the widths of two column spans. The same steps are tried up to three times, each
 * retry after a one-second pause. Only when the third attempt throws is the exception passed to
 * LogError, and nothing is rethrown to the caller.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop;
using System.Net.Security;
using System.Threading;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;

namespace RadioCEReportMaker
{
    partial class EN301_893_MIMO : ReportBase
    {
        private void CopyExcelTable(Microsoft.Office.Interop.Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable, string colStart2, string colEnd2, double cellWidth2)
        {
            // The sheet is looked up by name outside every try block, so a failure here is neither
            // retried nor logged by this method.
            Microsoft.Office.Interop.Excel.Worksheet oSheet = ExcelWorkbook.Sheets[sheetName];

            try
            {
                oSheet.Unprotect("300328");
                // Borders cover only the block that gets copied; for colStart "A", rowStart 3,
                // colEnd "D", rowEnd 10 the corner addresses are "A3" and "D10".
                if (drawTable == true)
                {
                    System.Threading.Thread.Sleep(1000);
                    string cellRange = String.Format("{0}{1}", colStart, rowStart);
                    string cellRange1 = String.Format("{0}{1}", colEnd, rowEnd);
                    oSheet.Range[cellRange, cellRange1].Borders.LineStyle = XlLineStyle.xlContinuous;
                }
                // Widths are changed on the sheet itself and stay changed after the method
                // returns. The second span is only resized and is not part of the copied block.
                oSheet.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                oSheet.Columns[colStart2 + ":" + colEnd2].ColumnWidth = (float)cellWidth2;
                // Cells takes column letters as its second index, so the block spans rows rowStart
                // to rowEnd and columns colStart to colEnd.
                Microsoft.Office.Interop.Excel.Range CopyRange = oSheet.Range[oSheet.Cells[rowStart, colStart], oSheet.Cells[rowEnd, colEnd]];
                CopyRange.Copy();
                // The Word range receives the clipboard contents, so this must come after Copy.
                range.Select();
                range.Paste();
            }
            catch (Exception e)
            {
                try
                {
                    // The second attempt repeats the whole sequence, unprotect included, from the
                    // start.
                    System.Threading.Thread.Sleep(1000);
                    oSheet.Unprotect("300328");
                    if (drawTable == true)
                    {
                        System.Threading.Thread.Sleep(1000);
                        string cellRange = String.Format("{0}{1}", colStart, rowStart);
                        string cellRange1 = String.Format("{0}{1}", colEnd, rowEnd);
                        oSheet.Range[cellRange, cellRange1].Borders.LineStyle = XlLineStyle.xlContinuous;
                    }
                    oSheet.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                    oSheet.Columns[colStart2 + ":" + colEnd2].ColumnWidth = (float)cellWidth2;
                    Microsoft.Office.Interop.Excel.Range CopyRange = oSheet.Range[oSheet.Cells[rowStart, colStart], oSheet.Cells[rowEnd, colEnd]];
                    CopyRange.Copy();
                    range.Select();
                    range.Paste();
                }
                catch (Exception)
                {
                    try
                    {
                        // This is the third and last attempt, and its failure is only logged.
                        System.Threading.Thread.Sleep(1000);
                        oSheet.Unprotect("300328");
                        if (drawTable == true)
                        {
                            System.Threading.Thread.Sleep(1000);
                            string cellRange = String.Format("{0}{1}", colStart, rowStart);
                            string cellRange1 = String.Format("{0}{1}", colEnd, rowEnd);
                            oSheet.Range[cellRange, cellRange1].Borders.LineStyle = XlLineStyle.xlContinuous;
                        }
                        oSheet.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                        oSheet.Columns[colStart2 + ":" + colEnd2].ColumnWidth = (float)cellWidth2;
                        Microsoft.Office.Interop.Excel.Range CopyRange = oSheet.Range[oSheet.Cells[rowStart, colStart], oSheet.Cells[rowEnd, colEnd]];
                        CopyRange.Copy();
                        range.Select();
                        range.Paste();
                    }
                    catch (Exception ex)
                    {
                        LogError("-----" + ex);
                    }
                }
            }
        }
    }
}
