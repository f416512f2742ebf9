/*
 * Formats a block of cells on a named sheet of the shared ExcelWorkbook, then copies it through
 * the clipboard into a Word range. Each attempt unprotects the sheet, sets borders, column widths,
 * font and row heights, and then copies and pastes. If an attempt throws, the whole sequence runs
 * again after a one-second pause, up to two more times. A third failure is logged through LogError
 * and swallowed, so the caller never sees an exception from inside the try.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;
using RadioReport;
using System.Drawing;
using System.Threading;

namespace RadioCEReportMaker
{
    partial class EN301_893_SISO : ReportBase
    {
        /// <summary>
        /// rowStart and rowEnd are inclusive sheet rows and colStart and colEnd are column letters,
        /// so "F", 70, "S", 80 address the block F70:S80. drawTable adds a border to every cell in
        /// that block.
        /// </summary>
        private void CopyPowerTable(Microsoft.Office.Interop.Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable)
        {
            // The sheet lookup sits outside the try, so a failure here is not retried and goes
            // straight to the caller.
            Worksheet newWs = ExcelWorkbook.Sheets[sheetName];

            try
            {
                // Each attempt starts by unprotecting the sheet so that the formatting calls below
                // can change it.
                newWs.Unprotect("300328");
                if (drawTable)
                {
                    Thread.Sleep(1000);
                    string tableRange = string.Format("{0}{1}", colStart, rowStart);
                    string tableRange2 = string.Format("{0}{1}", colEnd, rowEnd);
                    // Borders on the whole-range object draw lines around and between every cell
                    // from the first row to the last.
                    newWs.Range[tableRange, tableRange2].Borders.LineStyle = XlLineStyle.xlContinuous;
                }

                // The first three rows form a header band. With colStart "F", rowStart 70 and
                // colEnd "S", this is F70:S72.
                string rangeStart = string.Format("{0}{1}", colStart, rowStart);
                string rangeEnd = string.Format("{0}{1}", colEnd, rowStart + 2);
                newWs.Range[rangeStart, rangeEnd].Borders.Weight = XlBorderWeight.xlThin;
                newWs.Range[rangeStart, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                // These fixed addresses ignore the parameters. Bottom edges at rows 70, 72, 74 and
                // 76 split F70:S76 into two-row bands.
                newWs.Range["F70", "S70"].Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                newWs.Range["F70", "S70"].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                newWs.Range["F72", "S72"].Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                newWs.Range["F72", "S72"].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                newWs.Range["F74", "S74"].Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                newWs.Range["F74", "S74"].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                newWs.Range["F76", "S76"].Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                newWs.Range["F76", "S76"].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                // Left edges on columns F, I, L and P, plus the right edge on S, give rows 71 to
                // 76 column dividers.
                newWs.Range["F71", "F76"].Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlThin;
                newWs.Range["F71", "F76"].Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                newWs.Range["I71", "I76"].Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlThin;
                newWs.Range["I71", "I76"].Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                newWs.Range["L71", "L76"].Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlThin;
                newWs.Range["L71", "L76"].Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                newWs.Range["P71", "P76"].Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlThin;
                newWs.Range["P71", "P76"].Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                newWs.Range["S71", "S76"].Borders[XlBordersIndex.xlEdgeRight].Weight = XlBorderWeight.xlThin;
                newWs.Range["S71", "S76"].Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
                // Column 12 is L and column 16 is P, so L72, L74, L76, P72, P74 and P76 each get a
                // single space.
                newWs.Cells[72, 12] = " ";
                newWs.Cells[74, 12] = " ";
                newWs.Cells[76, 12] = " ";
                newWs.Cells[72, 16] = " ";
                newWs.Cells[74, 16] = " ";
                newWs.Cells[76, 16] = " ";

                // The "F:S" style string selects whole columns, so the width applies beyond the
                // copied rows too.
                newWs.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                // Integer addition runs before string concatenation. With rowStart 70 and rowEnd
                // 80 this gives "73:80", which leaves the three header rows bold.
                newWs.Rows[rowStart + 3 + ":" + rowEnd].EntireRow.Font.Bold = 0;
                // Every row in the block, header included, gets size 10 text and a height of 16
                // points.
                newWs.Rows[rowStart + ":" + rowEnd].EntireRow.Font.Size = 10;
                newWs.Rows[rowStart + ":" + rowEnd].EntireRow.RowHeight = 16;

                // Cells accepts the column letter as its column argument, so this rebuilds the
                // same block as F70:S80.
                Microsoft.Office.Interop.Excel.Range oRange = newWs.Range[newWs.Cells[rowStart, colStart], newWs.Cells[rowEnd, colEnd]];
                // Copy goes through the system clipboard. Anything else using the clipboard
                // between Copy and Paste affects what lands in Word.
                oRange.Copy();
                // The Word range is selected, and the clipboard contents are pasted at it.
                range.Select();
                range.Paste();
            }
            catch (Exception)
            {
                try
                {
                    // The first retry waits a second and repeats the sequence. It skips the fixed
                    // F70:S76 borders and the blank cells.
                    Thread.Sleep(1000);
                    newWs.Unprotect("300328");
                    if (drawTable)
                    {
                        Thread.Sleep(1000);
                        string tableRange = string.Format("{0}{1}", colStart, rowStart);
                        string tableRange2 = string.Format("{0}{1}", colEnd, rowEnd);
                        newWs.Range[tableRange, tableRange2].Borders.LineStyle = XlLineStyle.xlContinuous;
                    }

                    // The header band borders, column widths and row formatting match the first
                    // attempt.
                    string rangeStart = string.Format("{0}{1}", colStart, rowStart);
                    string rangeEnd = string.Format("{0}{1}", colEnd, rowStart + 2);
                    newWs.Range[rangeStart, rangeEnd].Borders.Weight = XlBorderWeight.xlThin;
                    newWs.Range[rangeStart, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;

                    newWs.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                    newWs.Rows[rowStart + 3 + ":" + rowEnd].EntireRow.Font.Bold = 0;
                    newWs.Rows[rowStart + ":" + rowEnd].EntireRow.Font.Size = 10;
                    newWs.Rows[rowStart + ":" + rowEnd].EntireRow.RowHeight = 16;

                    Microsoft.Office.Interop.Excel.Range oRange = newWs.Range[newWs.Cells[rowStart, colStart], newWs.Cells[rowEnd, colEnd]];
                    oRange.Copy();
                    range.Select();
                    range.Paste();
                }
                catch (Exception)
                {
                    // The last attempt waits a second and then repeats the same steps as the first
                    // retry.
                    try
                    {
                        Thread.Sleep(1000);
                        newWs.Unprotect("300328");
                        if (drawTable)
                        {
                            Thread.Sleep(1000);
                            string tableRange = string.Format("{0}{1}", colStart, rowStart);
                            string tableRange2 = string.Format("{0}{1}", colEnd, rowEnd);
                            newWs.Range[tableRange, tableRange2].Borders.LineStyle = XlLineStyle.xlContinuous;
                        }

                        string rangeStart = string.Format("{0}{1}", colStart, rowStart);
                        string rangeEnd = string.Format("{0}{1}", colEnd, rowStart + 2);
                        newWs.Range[rangeStart, rangeEnd].Borders.Weight = XlBorderWeight.xlThin;
                        newWs.Range[rangeStart, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;

                        newWs.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                        newWs.Rows[rowStart + 3 + ":" + rowEnd].EntireRow.Font.Bold = 0;
                        newWs.Rows[rowStart + ":" + rowEnd].EntireRow.Font.Size = 10;
                        newWs.Rows[rowStart + ":" + rowEnd].EntireRow.Font.Size = 10;
                        newWs.Rows[rowStart + ":" + rowEnd].EntireRow.RowHeight = 16;

                        Microsoft.Office.Interop.Excel.Range oRange = newWs.Range[newWs.Cells[rowStart, colStart], newWs.Cells[rowEnd, colEnd]];
                        oRange.Copy();
                        range.Select();
                        range.Paste();
                    }
                    catch (Exception ex)
                    {
                        // The failure is recorded with its full exception text. The method then
                        // returns normally, so the Word range may be left without the table.
                        LogError("-----" + ex.ToString());
                    }
                }
            }
        }
    }
}
