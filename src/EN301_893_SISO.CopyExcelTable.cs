/*
 * Copies a block of cells from a named worksheet of the shared ExcelWorkbook into a Word range
 * through the clipboard. Before copying, it unprotects the sheet, sets the width of its columns
 * and draws continuous borders on the block. The whole sequence is tried up to three times, with a
 * pause before each retry, and the last failure is only logged.
 */
using System;
using System.Linq;
using System.Threading;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using RadioReport;


namespace RadioCEReportMaker
{
    partial class EN301_893_SISO : ReportBase
    {
        /// <summary>
        /// Rows are 1-based and columns are letters, so "B", 3, "D", 10 selects B3:D10; cellWidth
        /// applies to every column from B to D.
        /// </summary>
        private void CopyExcelTable(Microsoft.Office.Interop.Word.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd,double cellWidth)
        {
            try
            {
                // Unprotecting comes first because width and border changes on a protected sheet
                // can throw, which would send control to the retry.
                _Worksheet excelSheet = ExcelWorkbook.Sheets[sheetName];
                excelSheet.Unprotect("300328");
                Thread.Sleep(500);
                // A range such as "B:D" covers whole columns, not only the copied rows.
                excelSheet.Columns[(colStart + ":" + colEnd), Type.Missing].ColumnWidth = (float)cellWidth;

                string ColRowStart = string.Format("{0}{1}", colStart, rowStart);
                string ColRowEnd = string.Format("{0}{1}", colEnd, rowEnd);

                excelSheet.Range[ColRowStart, ColRowEnd].Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;

                        Microsoft.Office.Interop.Excel.Range oRng = excelSheet.Range[excelSheet.Cells[rowStart, colStart], excelSheet.Cells[rowEnd,colEnd]];
                // Paste reads what Copy put on the clipboard, so these steps must stay together.
                oRng.Copy();
                range.Select();
                range.Paste();
            }
            catch (Exception)
            {
                // Any exception starts the second attempt after a half-second wait.
                LogWarning("Call rejected by Callee. Rery.");
                Thread.Sleep(500);
                try
                {
                    _Worksheet excelSheet = ExcelWorkbook.Sheets[sheetName];
                    excelSheet.Unprotect("300328");
                    Thread.Sleep(500);
                    excelSheet.Columns[(colStart + ":" + colEnd), Type.Missing].ColumnWidth = (float)cellWidth;

                    string ColRowStart = string.Format("{0}{1}", colStart, rowStart);
                    string ColRowEnd = string.Format("{0}{1}", colEnd, rowEnd);

                    excelSheet.Range[ColRowStart, ColRowEnd].Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;

                            Microsoft.Office.Interop.Excel.Range oRng = excelSheet.Range[excelSheet.Cells[rowStart, colStart], excelSheet.Cells[rowEnd, colEnd]];
                    oRng.Copy();
                    range.Select();
                    range.Paste();
                }
                catch (Exception)
                {
                    LogWarning("Call rejected by Callee. Rery.");
                    // The wait before the third attempt is doubled to one second.
                    Thread.Sleep(1000);
                    try
                    {
                        _Worksheet excelSheet = ExcelWorkbook.Sheets[sheetName];
                        excelSheet.Unprotect("300328");
                        Thread.Sleep(500);
                        excelSheet.Columns[(colStart + ":" + colEnd), Type.Missing].ColumnWidth = (float)cellWidth;

                        string ColRowStart = string.Format("{0}{1}", colStart, rowStart);
                        string ColRowEnd = string.Format("{0}{1}", colEnd, rowEnd);

                        excelSheet.Range[ColRowStart, ColRowEnd].Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;

                        Microsoft.Office.Interop.Excel.Range oRng = excelSheet.Range[excelSheet.Cells[rowStart, colStart], excelSheet.Cells[rowEnd, colEnd]];
                        oRng.Copy();
                        range.Select();
                        range.Paste();
                    }
                    catch (Exception Ex3)
                    {
                        // The error is logged and not rethrown, so the caller continues without
                        // the table.
                        LogError(Ex3.ToString());
                    }
                }
            }
        }

    }
}
