/*
 * Copies a rectangular block of cells from a named sheet of the shared Excel workbook into a Word
 * range through the clipboard, optionally drawing continuous borders and always setting column
 * widths first. The same steps run up to three times: after a failure the method waits a second
 * and starts over, and only an exception from the third attempt is logged instead of being passed
 * to the caller.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using RadioReport;
using System;
using System.Linq;
using System.Threading;

namespace RadioCEReportMaker
{
    partial class EN301_893_SISO : ReportBase
    {
        /// <summary>
        /// Rows are 1-based and inclusive and columns are letters; for example, "B", 3, "D", 10
        /// selects B3:D10, and cellWidth is applied to every column from B to D.
        /// </summary>
        private void CopyExcelTable(Microsoft.Office.Interop.Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable)
        {
            // The sheet lookup sits outside the retries, so an unknown sheet name is not retried
            // or logged here.
            Microsoft.Office.Interop.Excel._Worksheet worksheet = ExcelWorkbook.Sheets[sheetName];
            try
            {

                // Protection is lifted first because a protected sheet rejects the border and
                // width changes below.
                worksheet.Unprotect("300328");

                string cellStart = "", cellEnd = "";
                if (drawTable)
                {
                    Thread.Sleep(1000);
                    cellStart = string.Format("{0}{1}", colStart, rowStart);
                    cellEnd = string.Format("{0}{1}", colEnd, rowEnd);
                    worksheet.Range[cellStart, cellEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                }
                // Widths are set before copying so the pasted table in Word takes on these column
                // sizes.
                worksheet.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                Microsoft.Office.Interop.Excel.Range sourceRange = worksheet.Range[worksheet.Cells[rowStart, colStart], worksheet.Cells[rowEnd, colEnd]];
                // Passing Type.Missing copies to the clipboard instead of to another cell range.
                sourceRange.Copy(Type.Missing);
                // The Word range is selected before pasting so the table lands at that position.
                range.Select();
                range.Paste();
            }
            catch (Exception)
            {
                try
                {
                    // The second attempt waits a second and then repeats every step from
                    // unprotecting the sheet onward.
                    Thread.Sleep(1000);
                    worksheet.Unprotect("300328");
                    string cellStart = "", cellEnd = "";
                    if (drawTable)
                    {
                        Thread.Sleep(1000);
                        cellStart = string.Format("{0}{1}", colStart, rowStart);
                        cellEnd = string.Format("{0}{1}", colEnd, rowEnd);
                        worksheet.Range[cellStart, cellEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                    }
                    worksheet.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                    Microsoft.Office.Interop.Excel.Range sourceRange = worksheet.Range[worksheet.Cells[rowStart, colStart], worksheet.Cells[rowEnd, colEnd]];
                    sourceRange.Copy(Type.Missing);
                    range.Select();
                    range.Paste();
                }
                catch (Exception)
                {
                    try
                    {
                        // This is the third and last attempt, with the same one-second pause.
                        Thread.Sleep(1000);
                        worksheet.Unprotect("300328");
                        string cellStart = "", cellEnd = "";
                        if (drawTable)
                        {
                            Thread.Sleep(1000);
                            cellStart = string.Format("{0}{1}", colStart, rowStart);
                            cellEnd = string.Format("{0}{1}", colEnd, rowEnd);
                            worksheet.Range[cellStart, cellEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                        }
                        worksheet.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                        Microsoft.Office.Interop.Excel.Range sourceRange = worksheet.Range[worksheet.Cells[rowStart, colStart], worksheet.Cells[rowEnd, colEnd]];
                        sourceRange.Copy(Type.Missing);
                        range.Select();
                        range.Paste();
                    }
                    catch (Exception exc)
                    {
                        // Only this final failure is recorded, and the method then returns without
                        // pasting anything.
                        LogError("-----" + exc.ToString());
                    }
                }
            }
        }
    }
}
