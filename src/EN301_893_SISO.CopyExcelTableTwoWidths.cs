/*
 * Copies a block of cells from a named sheet of the open Excel workbook into a Word range through
 * the clipboard. Before copying, it unprotects the sheet, can draw continuous borders on every
 * cell, and sets the widths of two column spans. The whole sequence is tried up to three times,
 * and each retry starts after a one-second pause. Only a failure of the third attempt is logged,
 * and no exception from inside the try blocks leaves the method.
 */
using System;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using System.Windows;
using System.Reflection;
using System.Threading;
using RadioReport;

namespace RadioCEReportMaker
{
    partial class EN301_893_SISO : ReportBase
    {
        /// <summary>
        /// colStart, colEnd, colStart2 and colEnd2 are column letters and rowStart and rowEnd are
        /// 1-based row numbers; only the first column pair bounds the copied block.
        /// </summary>
        private void CopyExcelTable(Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable, string colStart2, string colEnd2, double cellWidth2)
        {
            // Any exception from this lookup, such as an unknown sheet name, reaches the caller
            // because it is outside the retries.
            var wksheet = (Excel._Worksheet)ExcelWorkbook.Sheets[sheetName];
            try
            {
                wksheet.Unprotect("300328");
                if (drawTable)
                {
                    Thread.Sleep(1000);
                    // Builds A1-style addresses, for example colStart "B" with rowStart 3 gives
                    // "B3".
                    string begin = string.Format("{0}{1}", colStart, rowStart);
                    string end = string.Format("{0}{1}", colEnd, rowEnd);
                    wksheet.Range[begin, end].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                }
                // The spans are sized in this order, so a column that lies in both spans ends with
                // cellWidth2.
                wksheet.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                wksheet.Columns[colStart2 + ":" + colEnd2].ColumnWidth = (float)cellWidth2;
                // Cells takes a column letter as its second index, so this is the same block whose
                // borders were drawn above.
                Excel.Range xlSelection = wksheet.Range[wksheet.Cells[rowStart, colStart], wksheet.Cells[rowEnd, colEnd]];
                // Copy with no destination places the block on the clipboard, which the Word paste
                // below reads.
                xlSelection.Copy(Type.Missing);
                range.Select();
                range.Paste();
            }
            catch (Exception)
            {
                // The second attempt redoes every step from unprotecting onward, including steps
                // that already succeeded.
                try
                {
                    Thread.Sleep(1000);
                    wksheet.Unprotect("300328");
                    if (drawTable)
                    {
                        Thread.Sleep(1000);
                        string begin = string.Format("{0}{1}", colStart, rowStart);
                        string end = string.Format("{0}{1}", colEnd, rowEnd);
                        wksheet.Range[begin, end].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    }
                    wksheet.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                    wksheet.Columns[colStart2 + ":" + colEnd2].ColumnWidth = (float)cellWidth2;
                    Excel.Range xlSelection = wksheet.Range[wksheet.Cells[rowStart, colStart], wksheet.Cells[rowEnd, colEnd]];
                    xlSelection.Copy(Type.Missing);
                    range.Select();
                    range.Paste();
                }
                catch (Exception)
                {
                    try
                    {
                        Thread.Sleep(1000);
                        wksheet.Unprotect("300328");
                        if (drawTable)
                        {
                            Thread.Sleep(1000);
                            string begin = string.Format("{0}{1}", colStart, rowStart);
                            string end = string.Format("{0}{1}", colEnd, rowEnd);
                            wksheet.Range[begin, end].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                        }
                        wksheet.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                        wksheet.Columns[colStart2 + ":" + colEnd2].ColumnWidth = (float)cellWidth2;
                        Excel.Range xlSelection = wksheet.Range[wksheet.Cells[rowStart, colStart], wksheet.Cells[rowEnd, colEnd]];
                        xlSelection.Copy(Type.Missing);
                        range.Select();
                        range.Paste();
                    }
                    catch (Exception ee)
                    {
                        // After the third failure the error is only logged and the method returns
                        // normally, so the caller gets no sign that nothing was pasted.
                        this.LogError("-----" + ee.ToString());
                    }
                }

            }

        }
    }
}
