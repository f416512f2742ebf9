/*
 * Copies a block of cells from a named Excel worksheet into a Word range through the clipboard,
 * optionally drawing continuous borders on the block and setting its column width first. The same
 * unprotect, format, copy and paste sequence runs up to three times. Each retry comes after a
 * one-second pause, and only a failure of the third attempt is logged.
 */
using System;
using Microsoft.Office.Interop.Excel;
using RadioReport;

using Microsoft.Office.Interop.Word;
using System.Reflection;
using System.Threading;

namespace RadioCEReportMaker
{
    internal partial class EN300_440_MIMO : ReportBase
    {
        #region Methods
        private void CopyExcelTable(Microsoft.Office.Interop.Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable)
        {
            // The sheet is looked up outside the try, so an unknown sheet name throws to the
            // caller instead of being retried or logged.
            _Worksheet TheSheet = ExcelWorkbook.Sheets[sheetName];
            try
            {

                // Borders and column widths can only be changed once the sheet is unprotected.
                TheSheet.Unprotect("300328");
                string cellStart;
                string cellEnd;
                if (drawTable)
                {

                    Thread.Sleep(1000);
                    // Builds A1-style corner addresses: colStart "B", rowStart 3, colEnd "D",
                    // rowEnd 10 gives the range "B3" to "D10".
                    cellStart = String.Format("{0}{1}", colStart, rowStart);
                    cellEnd = String.Format("{0}{1}", colEnd, rowEnd);
                    TheSheet.Range[cellStart, cellEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                }
                // Sets the width of the entire columns, for example "B:D", not just the copied
                // rows, and leaves it set after the copy.
                TheSheet.Columns[String.Concat(colStart, ":", colEnd), Missing.Value].ColumnWidth = (float)cellWidth;

                // Cells takes the column letter as its column index, so this covers the same block
                // that received the borders.
                Microsoft.Office.Interop.Excel.Range copyRange1 = TheSheet.Range[TheSheet.Cells[rowStart, colStart], TheSheet.Cells[rowEnd, colEnd]];
                copyRange1.Copy(Missing.Value);
                // The clipboard holds the copied Excel block, which is pasted at the Word range.
                range.Select();
                range.Paste();
            }
            catch (Exception)
            {
                // Second attempt: repeats every step from unprotect onward, so borders and widths
                // are applied again.
                try
                {
                    Thread.Sleep(1000);
                    TheSheet.Unprotect("300328");
                    string cellStart;
                    string cellEnd;
                    if (drawTable)
                    {

                        Thread.Sleep(1000);
                        cellStart = String.Format("{0}{1}", colStart, rowStart);
                        cellEnd = String.Format("{0}{1}", colEnd, rowEnd);
                        TheSheet.Range[cellStart, cellEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                    }
                    TheSheet.Columns[String.Concat(colStart, ":", colEnd), Missing.Value].ColumnWidth = (float)cellWidth;

                    Microsoft.Office.Interop.Excel.Range copyRange1 = TheSheet.Range[TheSheet.Cells[rowStart, colStart], TheSheet.Cells[rowEnd, colEnd]];
                    copyRange1.Copy(Missing.Value);
                    range.Select();
                    range.Paste();
                }
                catch (Exception)
                {
                    // Third and final attempt, with the same steps.
                    try
                    {
                        Thread.Sleep(1000);
                        TheSheet.Unprotect("300328");
                        string cellStart;
                        string cellEnd;
                        if (drawTable)
                        {

                            Thread.Sleep(1000);
                            cellStart = String.Format("{0}{1}", colStart, rowStart);
                            cellEnd = String.Format("{0}{1}", colEnd, rowEnd);
                            TheSheet.Range[cellStart, cellEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                        }
                        TheSheet.Columns[String.Concat(colStart, ":", colEnd), Missing.Value].ColumnWidth = (float)cellWidth;

                        Microsoft.Office.Interop.Excel.Range copyRange1 = TheSheet.Range[TheSheet.Cells[rowStart, colStart], TheSheet.Cells[rowEnd, colEnd]];
                        copyRange1.Copy(Missing.Value);
                        range.Select();
                        range.Paste();
                    }
                    catch (Exception e1)
                    {
                        // Only this last failure is logged, and the method then returns normally
                        // with nothing pasted.
                        LogError("-----" + e1.ToString());
                    }
                }
            }
        }
        #endregion
    }
}
