/*
 * Copies a block of an Excel sheet into a Word range after hiding rows whose index cell is blank
 * or one character, optionally drawing borders, and setting column widths. On any exception the
 * whole sequence runs again, up to three attempts in all, and each retry starts with a one-second
 * pause. Only the third failure is logged, and nothing is rethrown, so callers cannot tell whether
 * the paste happened. The border, hiding and width changes are made on the sheet itself and stay
 * in the workbook.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.IO;
using System.Linq;

namespace RadioCEReportMaker
{
    partial class EN301_893_SISO : ReportBase
    {
        /// <summary>
        /// sheetName must name a sheet in ExcelWorkbook, colStart, colEnd and IndexCol are column
        /// letters, and rowStart to rowEnd is an inclusive row span.
        /// </summary>
        private void CopyExcelTableEmptyDel(Microsoft.Office.Interop.Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, Boolean drawTable ,string IndexCol)
        {
            Microsoft.Office.Interop.Excel._Worksheet excelSheets = ExcelWorkbook.Sheets[sheetName];

            try
            {
                excelSheets.Unprotect("300328");
                if (drawTable)
                {
                    System.Threading.Thread.Sleep(1000);
                    // With colStart "B", rowStart 5, colEnd "F" and rowEnd 20, this builds "B5"
                    // and "F20", so the whole block gets continuous border lines.
                    string range1 = string.Format("{0}{1}", colStart, rowStart);
                    string range2 = string.Format("{0}{1}", colEnd, rowEnd);


                    excelSheets.Range[range1, range2].Borders.LineStyle = XlLineStyle.xlContinuous;
                }
                for (int i = rowStart; i <= rowEnd; i++)
                {
                    // Text is the displayed value, so a row whose index cell shows "" or "7" is
                    // hidden, while a row showing "12" stays visible.
                    string indexText = excelSheets.Range[excelSheets.Cells[i, IndexCol], excelSheets.Cells[i, IndexCol]].Text;
                    if (indexText.Length <= 1)
                    {
                        excelSheets.Rows[i + ":" + i,
                        System.Reflection.Missing.Value].EntireRow.Hidden = true;


                    }
                }
                // The width is set on entire columns, so rows outside rowStart to rowEnd on the
                // sheet are widened too.
                excelSheets.Columns[colStart + ":" + colEnd,
                System.Reflection.Missing.Value].ColumnWidth = (float)cellWidth;

                (excelSheets.Range[excelSheets.Cells[rowStart, colStart],
                excelSheets.Cells[rowEnd, colEnd]]).Copy();
                // Copy with no destination puts the block on the system clipboard, and the Word
                // range receives it through this paste.
                range.Select();
                range.Paste();
            }
            catch (Exception)
            {
                // The retries redo the borders, the row hiding, widths, copy and paste.
                try
                {
                    System.Threading.Thread.Sleep(1000);
                    excelSheets.Unprotect("300328");
                    if (drawTable)
                    {
                        System.Threading.Thread.Sleep(1000);
                        string range1 = string.Format("{0}{1}", colStart, rowStart);
                        string range2 = string.Format("{0}{1}", colEnd, rowEnd);


                        excelSheets.Range[range1, range2].Borders.LineStyle = XlLineStyle.xlContinuous;
                    }
                    // These are the same steps as the first attempt, with the loop written without
                    // braces.
                    for (int i = rowStart; i <= rowEnd; i++)
                        if (excelSheets.Range[excelSheets.Cells[i, IndexCol], excelSheets.Cells[i, IndexCol]].Text.Length <= 1)
                            excelSheets.Rows[i + ":" + i, System.Reflection.Missing.Value].EntireRow.Hidden = true;
                    excelSheets.Columns[colStart + ":" + colEnd,
                    System.Reflection.Missing.Value].ColumnWidth = (float)cellWidth;

                    (excelSheets.Range[excelSheets.Cells[rowStart, colStart],
                    excelSheets.Cells[rowEnd, colEnd]]).Copy();
                    range.Select();
                    range.Paste();
                }
                catch (Exception)
                {
                    try
                    {
                        System.Threading.Thread.Sleep(1000);
                        excelSheets.Unprotect("300328");
                        if (drawTable)
                        {
                            System.Threading.Thread.Sleep(1000);
                            string range1 = string.Format("{0}{1}", colStart, rowStart);
                            string range2 = string.Format("{0}{1}", colEnd, rowEnd);


                            excelSheets.Range[range1, range2].Borders.LineStyle = XlLineStyle.xlContinuous;
                        }
                        for (int i = rowStart; i <= rowEnd; i++)
                            if (excelSheets.Range[excelSheets.Cells[i, IndexCol], excelSheets.Cells[i, IndexCol]].Text.Length <= 1)
                                excelSheets.Rows[i + ":" + i, System.Reflection.Missing.Value].EntireRow.Hidden = true;
                        excelSheets.Columns[colStart + ":" + colEnd,
                        System.Reflection.Missing.Value].ColumnWidth = (float)cellWidth;

                        (excelSheets.Range[excelSheets.Cells[rowStart, colStart],
                        excelSheets.Cells[rowEnd, colEnd]]).Copy();
                        range.Select();
                        range.Paste();
                    }
                    catch (Exception eee)
                    {
                        // This is reached only after three failed attempts, and the error is
                        // logged and then swallowed.
                        LogError("-----" + eee.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Returns the file's name with its extension but without its directory path.
        /// </summary>
        private static String GetFileName(FileInfo fi)
        {
            return fi.Name;
        }
    }
}
