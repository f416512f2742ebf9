/*
 * Copies a block of an Excel worksheet into a Word range through the clipboard, after optionally
 * drawing continuous borders around it, hiding rows whose index-column text is at most one
 * character, and setting one width for all its columns. If any step throws, the whole sequence
 * runs again after a one-second pause, for at most three attempts, and the last failure goes to
 * LogError instead of the caller. Rows hidden by an earlier attempt stay hidden. ExcelWorkbook
 * must already be open.
 */
using System;
using Microsoft.Office.Interop.Excel;
using System.Threading;
using Range = Microsoft.Office.Interop.Word.Range;
using System.Reflection;

namespace RadioCEReportMaker
{
    partial class EN301_893_MIMO : ReportBase
    {
        // 展开或折叠表格需修改此处IndexCol及drawTable，具体看模板的表格是否在BCE列
        private void CopyExcelTableEmptyDel(Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable, string IndexCol)
        {
            // The sheet lookup sits outside the try, so an unknown sheetName throws to the caller
            // and is not retried.
            _Worksheet sheet = ExcelWorkbook.Sheets[sheetName];
            try
            {
                // Unprotecting comes first so the border, hidden-row and width changes below can
                // be made on the sheet.
                sheet.Unprotect("300328");

                //当展开隐藏的行列时无法添加表格框，所以展开列数据前先添加表格框
                if (drawTable)
                {
                    Thread.Sleep(1000);
                    string cellStart = $"{colStart}{rowStart}";
                    string cellEnd = $"{colEnd}{rowEnd}";
                    sheet.Range[cellStart, cellEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                }

                // Each row from rowStart through rowEnd is checked, bounds included.
                for (int rowTmp = rowStart; rowTmp <= rowEnd; rowTmp++)
                {
                    string cellValue = sheet.Range[sheet.Cells[rowTmp, IndexCol], sheet.Cells[rowTmp, IndexCol]].Text;
                    // Text is the displayed cell text, so an empty cell or a single character such
                    // as "-" hides the row, while "12" keeps it visible.
                    if (cellValue.Length <= 1)
                    {
                        sheet.Rows[$"{rowTmp}:{rowTmp}", Type.Missing].EntireRow.Hidden = true;
                    }
                }
                // The width applies to every column from colStart through colEnd, not only to the
                // cells in the copied rows.
                sheet.Columns[$"{colStart}:{colEnd}", Type.Missing].ColumnWidth = (float)cellWidth;//或cellWidth均可

                // This is the same rectangle that got borders above, built from row numbers and
                // column letters.
                Microsoft.Office.Interop.Excel.Range range1 = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];
                range1.Copy();
                // Copy fills the clipboard from Excel, and Paste inserts its contents at the
                // selected Word range.
                range.Select();
                range.Paste();

            }

            catch (Exception)
            {
                // Second attempt, run only after the first throws.
                try
                {
                    // Each retry hides the empty rows again before the copy.
                    Thread.Sleep(1000);
                    sheet.Unprotect("300328");
                    if (drawTable)
                    {
                        Thread.Sleep(1000);
                        string cellStart = $"{colStart}{rowStart}";
                        string cellEnd = $"{colEnd}{rowEnd}";
                        sheet.Range[cellStart, cellEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                    }
                    for (int rowTmp = rowStart; rowTmp <= rowEnd; rowTmp++)
                        if (sheet.Range[sheet.Cells[rowTmp, IndexCol], sheet.Cells[rowTmp, IndexCol]].Text.Length <= 1)
                            sheet.Rows[$"{rowTmp}:{rowTmp}", Type.Missing].EntireRow.Hidden = true;
                    sheet.Columns[$"{colStart}:{colEnd}", Type.Missing].ColumnWidth = (float)cellWidth;//或cellWidth均可

                    Microsoft.Office.Interop.Excel.Range range1 = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];
                    range1.Copy();
                    range.Select();
                    range.Paste();
                }
                catch (Exception)
                {
                    // Third and final attempt.
                    try
                    {
                        Thread.Sleep(1000);
                        sheet.Unprotect("300328");
                        if (drawTable)
                        {
                            Thread.Sleep(1000);
                            string cellStart = $"{colStart}{rowStart}";
                            string cellEnd = $"{colEnd}{rowEnd}";
                            sheet.Range[cellStart, cellEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                        }
                        for (int rowTmp = rowStart; rowTmp <= rowEnd; rowTmp++)
                            if (sheet.Range[sheet.Cells[rowTmp, IndexCol], sheet.Cells[rowTmp, IndexCol]].Text.Length <= 1)
                                sheet.Rows[$"{rowTmp}:{rowTmp}", Type.Missing].EntireRow.Hidden = true;
                        sheet.Columns[$"{colStart}:{colEnd}", Type.Missing].ColumnWidth = (float)cellWidth;

                        Microsoft.Office.Interop.Excel.Range range1 = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];
                        range1.Copy();
                        range.Select();
                        range.Paste();
                    }
                    catch (Exception e)
                    {
                        // After three failed attempts the error is only logged, so the caller
                        // continues and the Word document may lack this table.
                        LogError("-----" + e.ToString());
                    }
                }
            }
        }
    }
}
