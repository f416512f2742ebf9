/*
 * Copies a rectangular block of cells from a named sheet of the shared Excel workbook into a Word
 * range, optionally giving the block continuous borders and widening its columns first. The sheet
 * is unprotected before any change, then the cells go to the clipboard and are pasted at the
 * selected Word range. Any exception restarts the whole sequence after a one-second pause, for up
 * to three attempts, and only the third failure is logged; the method never rethrows from inside
 * its try blocks.
 */
using System;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using RadioReport;
namespace RadioCEReportMaker
{
    partial class EN301_893_MIMO : ReportBase
    {

        /// <summary>
        /// Rows are numbers and columns are letters, and both bounds are inclusive: for example,
        /// colStart "B", colEnd "D", rowStart 3 and rowEnd 7 give B3:D7. The cellWidth value
        /// applies to each whole column in that span, not only to the copied rows.
        /// </summary>
        private void CopyExcelTable(
            Word.Range range,
            string sheetName,
            int rowStart,
            int rowEnd,
            string colStart,
            string colEnd, double cellWidth,
            bool drawTable = true)
        {
            // 合并表格
            Excel._Worksheet workSheet = ExcelWorkbook.Sheets[sheetName];
            // The sheet lookup above sits outside this try, so a failure there reaches the caller
            // and is not retried.
            try
            {
                workSheet.Unprotect("300328");

                // 合并表格边线
                if (drawTable == true)
                {
                    System.Threading.Thread.Sleep(1000);
                    string startCell = string.Format
                        ("{0}{1}", colStart, rowStart);
                    string endCell = string.Format
                        ("{0}{1}", colEnd, rowEnd);
                    workSheet.Range[startCell, endCell]
                        .Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                }

                // The width is set before copying so that the pasted table carries the new column
                // widths.
                workSheet.Columns[colStart+":"+colEnd].ColumnWidth = (float)cellWidth;
                Excel.Range excelRange = workSheet.Range[workSheet.Cells[rowStart, colStart],
                workSheet.Cells[rowEnd, colEnd]];
                // With no destination given, Copy puts the range on the clipboard, and the Paste
                // below reads it back into Word.
                excelRange.Copy(Type.Missing);
                range.Select();
                range.Paste();
            }
            catch (Exception)
            {
                // The second attempt repeats every step, including unprotecting and drawing
                // borders, after a one-second wait.
                try
                {
                    System.Threading.Thread.Sleep(1000);
                    workSheet.Unprotect("300328");
                    // 合并表格边线
                    if (drawTable == true)
                    {
                        System.Threading.Thread.Sleep(1000);
                        string startCell = string.Format
                            ("{0}{1}", colStart, rowStart);
                        string endCell = string.Format
                            ("{0}{1}", colEnd, rowEnd);
                        workSheet.Range[startCell, endCell]
                          .Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    }

                    workSheet.Columns[colStart+":"+colEnd].ColumnWidth = (float)cellWidth;
                    Excel.Range excelRange = workSheet.Range[workSheet.Cells[rowStart, colStart],
                    workSheet.Cells[rowEnd, colEnd]];
                    excelRange.Copy(Type.Missing);
                    range.Select();
                    range.Paste();
                }
                catch (Exception)
                {
                    // This is the third and last attempt.
                    try
                    {
                        System.Threading.Thread.Sleep(1000);
                        workSheet.Unprotect("300328");
                        // 合并表格边线
                        if (drawTable == true)
                        {
                            System.Threading.Thread.Sleep(1000);
                            string startCell = string.Format
                                ("{0}{1}", colStart, rowStart);
                            string endCell = string.Format
                                ("{0}{1}", colEnd, rowEnd);
                            workSheet.Range[startCell, endCell]
                               .Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                        }

                        workSheet.Columns[colStart+":"+colEnd].ColumnWidth = (float)cellWidth;
                        Excel.Range excelRange = workSheet.Range[workSheet.Cells[rowStart, colStart],
                        workSheet.Cells[rowEnd, colEnd]];
                        excelRange.Copy(Type.Missing);
                        range.Select();
                        range.Paste();
                    }
                    catch (Exception e)
                    {
                        // Once the failure is logged, the method returns normally, so the Word
                        // range may be left without the table.
                        LogError("-----" + e.ToString());
                    }
                }
            }
           
        }
    }
}
