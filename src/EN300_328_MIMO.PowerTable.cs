/*
 * Copies a rectangular block of an Excel worksheet into a Word range as a formatted table. First
 * it unprotects the sheet, draws the table borders, sets column widths, row heights and fonts, and
 * hides a band of rows. Then it copies the block through the clipboard, pastes it at the Word
 * range and shows the hidden rows again. Any exception starts the whole sequence over after a
 * one-second pause, up to three attempts in all. The third failure is logged and does not reach
 * the caller.
 */
using Microsoft.Office.Interop.Word;
using RadioReport;
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace RadioCEReportMaker
{
    internal partial class EN300_328_MIMO : ReportBase
    {
        /// <summary>
        /// The block spans colStart+rowStart to colEnd+rowEnd in Excel A1 notation.
        /// hideStart..hideEnd are rows hidden only while the copy is taken, and cellWidth is the
        /// base column width. For example, B, Z, 10 and 30 give the block B10:Z30, a header band
        /// B10:Z12, a top rule on B13:Z13 and a bottom rule on B30:Z30.
        /// </summary>
        private void CopyPowerTable(Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, int hideStart, int hideEnd, double cellWidth, bool drawTable)
        {
            // The sheet is looked up before the try, so a missing sheet name throws straight to
            // the caller and is never retried.
            Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];
            try
            {
                // The sheet has to be unprotected before any of the border, width or row changes
                // below. Each retry repeats this step, so a sheet that was protected again between
                // attempts is still handled.
                sheet.Unprotect("300328");

                // Only when drawTable is set does every cell edge of the whole block get a
                // continuous line. Otherwise the sheet keeps its own grid and only the rules below
                // are drawn.
                if (drawTable)
                {
                    System.Threading.Thread.Sleep(1000);
                    //grid
                    var checkStart = string.Format("{0}{1}", colStart, rowStart);
                    var checkEnd = string.Format("{0}{1}", colEnd, rowEnd);
                    sheet.Range[
                        checkStart,
                        checkEnd
                        ].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                }
                //thin
                var thinStart = string.Format("{0}{1}", colStart, rowStart);
                // The first three rows of the block (rowStart to rowStart+2, e.g. 10 to 12) form
                // the header band, and all of their cell edges get thin continuous borders.
                var thinEnd = string.Format("{0}{1}", colEnd, (rowStart + 2));
                sheet.Range[
                    thinStart,
                    thinEnd
                    ].Borders.Weight = Excel.XlBorderWeight.xlThin;
                sheet.Range[
                    thinStart,
                    thinEnd
                    ].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                //tr
                var trStart = string.Format("{0}{1}", colStart, (rowStart + 3));
                // Only the top edge of row rowStart+3 is drawn, which puts one rule between the
                // header band and the body.
                var trEnd = string.Format("{0}{1}", colEnd, (rowStart + 3));
                sheet.Range[
                    trStart,
                    trEnd
                    ].Borders[Excel.XlBordersIndex.xlEdgeTop].Weight = Excel.XlBorderWeight.xlThin;
                sheet.Range[
                    trStart,
                    trEnd
                    ].Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
                //mr
                var mrStart = string.Format("{0}{1}", colStart, rowEnd);
                // The bottom edge of rowEnd closes the table, even when drawTable is false and no
                // full grid was drawn.
                var mrEnd = string.Format("{0}{1}", colEnd, rowEnd);
                sheet.Range[
                    mrStart,
                    mrEnd
                    ].Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = Excel.XlBorderWeight.xlThin;
                sheet.Range[
                    mrStart,
                    mrEnd
                    ].Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
                //set width
                sheet.Columns[string.Concat(colStart, ":", colEnd)].ColumnWidth = (float)cellWidth;
                // These eight columns are set after the block-wide width, so their values override
                // it. With cellWidth 8, G, J, M and Q become 6 and K, N, R and Y become 10. They
                // are set by fixed letter, whether or not they lie inside colStart:colEnd.
                sheet.Columns["G:G"].ColumnWidth = (float)cellWidth - 2;
                sheet.Columns["J:J"].ColumnWidth = (float)cellWidth - 2;
                sheet.Columns["M:M"].ColumnWidth = (float)cellWidth - 2;
                sheet.Columns["Q:Q"].ColumnWidth = (float)cellWidth - 2;
                sheet.Columns["K:K"].ColumnWidth = (float)cellWidth + 2;
                sheet.Columns["N:N"].ColumnWidth = (float)cellWidth + 2;
                sheet.Columns["R:R"].ColumnWidth = (float)cellWidth + 2;
                sheet.Columns["Y:Y"].ColumnWidth = (float)cellWidth + 2;
                //for mini size
                sheet.Rows[string.Concat(rowStart + 3, ":", rowEnd)].EntireRow.Font.Bold = 0;
                // Bold is cleared only from rowStart+3 down, so the three header rows keep their
                // bold. Every row of the block gets 10-point text and a 16-point row height.
                sheet.Rows[string.Concat(rowStart, ":", rowEnd)].EntireRow.Font.Size = 10;
                sheet.Rows[string.Concat(rowStart, ":", rowEnd)].EntireRow.RowHeight = 16;
                //hide Max.Power(conducted)
                sheet.Rows[string.Concat(hideStart, ":", hideEnd)].EntireRow.Hidden = true;
                //copy

                Excel.Range range2 = sheet.Range[
                    sheet.Cells[rowStart, colStart],
                    sheet.Cells[rowEnd, colEnd]
                    ];
                // The copy goes through the clipboard, replacing whatever it held. Select comes
                // before Paste so that the Word range receives the block. A paste failure throws
                // into the retry below, and the rows hidden just above then stay hidden until a
                // later attempt shows them again.
                range2.Copy();

                range.Select();
                range.Paste();
                // The rows are shown again after the paste, so the workbook is left with every row
                // visible; after a third failure the last handler shows them again.
                sheet.Rows[string.Concat(hideStart, ":", hideEnd)].EntireRow.Hidden = false;

            }

            catch (System.Exception e)
            {
                // Second attempt. After a one-second wait it repeats every step from unprotecting
                // onward, so work already done by the failed attempt is simply applied again.
                try
                {
                    // This pause gives Excel and Word a second before the same calls are made
                    // again.
                    System.Threading.Thread.Sleep(1000);
                    sheet.Unprotect("300328");

                    if (drawTable)
                    {
                        System.Threading.Thread.Sleep(1000);
                        //grid
                        var checkStart = string.Format("{0}{1}", colStart, rowStart);
                        var checkEnd = string.Format("{0}{1}", colEnd, rowEnd);
                        sheet.Range[
                            checkStart,
                            checkEnd
                            ].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    }
                    //thin
                    var thinStart = string.Format("{0}{1}", colStart, rowStart);
                    var thinEnd = string.Format("{0}{1}", colEnd, (rowStart + 2));
                    sheet.Range[
                        thinStart,
                        thinEnd
                        ].Borders.Weight = Excel.XlBorderWeight.xlThin;
                    sheet.Range[
                        thinStart,
                        thinEnd
                        ].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    //tr, mr
                    sheet.Range[colStart + (rowStart + 3), colEnd + (rowStart + 3)].Borders[Excel.XlBordersIndex.xlEdgeTop].Weight = Excel.XlBorderWeight.xlThin;
                    sheet.Range[colStart + (rowStart + 3), colEnd + (rowStart + 3)].Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
                    sheet.Range[colStart + rowEnd, colEnd + rowEnd].Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = Excel.XlBorderWeight.xlThin;
                    sheet.Range[colStart + rowEnd, colEnd + rowEnd].Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
                    sheet.Columns[string.Concat(colStart, ":", colEnd)].ColumnWidth = (float)cellWidth;
                    sheet.Columns["G:G"].ColumnWidth = (float)cellWidth - 2;
                    sheet.Columns["J:J"].ColumnWidth = (float)cellWidth - 2;
                    sheet.Columns["M:M"].ColumnWidth = (float)cellWidth - 2;
                    sheet.Columns["Q:Q"].ColumnWidth = (float)cellWidth - 2;
                    sheet.Columns["K:K"].ColumnWidth = (float)cellWidth + 2;
                    sheet.Columns["N:N"].ColumnWidth = (float)cellWidth + 2;
                    sheet.Columns["R:R"].ColumnWidth = (float)cellWidth + 2;
                    sheet.Columns["Y:Y"].ColumnWidth = (float)cellWidth + 2;
                    //for mini size
                    sheet.Rows[string.Concat(rowStart + 3, ":", rowEnd)].EntireRow.Font.Bold = 0;
                    sheet.Rows[string.Concat(rowStart, ":", hideEnd)].EntireRow.Font.Size = 10;
                    sheet.Rows[string.Concat(rowStart, ":", rowEnd)].EntireRow.Font.Size = 10;
                    sheet.Rows[string.Concat(rowStart, ":", rowEnd)].EntireRow.RowHeight = 16;
                    //hide Max.Power(conducted)
                    sheet.Rows[string.Concat(hideStart, ":", hideEnd)].EntireRow.Hidden = true;
                    //copy
                    Excel.Range range2 = sheet.Range[
                        sheet.Cells[rowStart, colStart],
                        sheet.Cells[rowEnd, colEnd]
                        ];
                    range2.Copy();

                    range.Select();
                    range.Paste();
                    sheet.Rows[string.Concat(hideStart, ":", hideEnd)].EntireRow.Hidden = false;

                }
                catch (System.Exception)
                {
                    // Third and last attempt, identical in its steps to the first one. Only its
                    // failure reaches the logging handler.
                    try
                    {
                        System.Threading.Thread.Sleep(1000);
                        sheet.Unprotect("300328");

                        if (drawTable)
                        {
                            System.Threading.Thread.Sleep(1000);
                            //grid
                            var checkStart = string.Format("{0}{1}", colStart, rowStart);
                            var checkEnd = string.Format("{0}{1}", colEnd, rowEnd);
                            sheet.Range[
                                checkStart,
                                checkEnd
                                ].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                        }
                        //thin
                        var thinStart = string.Format("{0}{1}", colStart, rowStart);
                        var thinEnd = string.Format("{0}{1}", colEnd, (rowStart + 2));
                        sheet.Range[
                            thinStart,
                            thinEnd
                            ].Borders.Weight = Excel.XlBorderWeight.xlThin;
                        sheet.Range[
                            thinStart,
                            thinEnd
                            ].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                        //tr, mr
                        sheet.Range[colStart + (rowStart + 3), colEnd + (rowStart + 3)].Borders[Excel.XlBordersIndex.xlEdgeTop].Weight = Excel.XlBorderWeight.xlThin;
                        sheet.Range[colStart + (rowStart + 3), colEnd + (rowStart + 3)].Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
                        sheet.Range[colStart + rowEnd, colEnd + rowEnd].Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = Excel.XlBorderWeight.xlThin;
                        sheet.Range[colStart + rowEnd, colEnd + rowEnd].Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
                        sheet.Columns[string.Concat(colStart, ":", colEnd)].ColumnWidth = (float)cellWidth;
                        sheet.Columns["G:G"].ColumnWidth = (float)cellWidth - 2;
                        sheet.Columns["J:J"].ColumnWidth = (float)cellWidth - 2;
                        sheet.Columns["M:M"].ColumnWidth = (float)cellWidth - 2;
                        sheet.Columns["Q:Q"].ColumnWidth = (float)cellWidth - 2;
                        sheet.Columns["K:K"].ColumnWidth = (float)cellWidth + 2;
                        sheet.Columns["N:N"].ColumnWidth = (float)cellWidth + 2;
                        sheet.Columns["R:R"].ColumnWidth = (float)cellWidth + 2;
                        sheet.Columns["Y:Y"].ColumnWidth = (float)cellWidth + 2;
                        //for mini size
                        sheet.Rows[string.Concat(rowStart + 3, ":", rowEnd)].EntireRow.Font.Bold = 0;
                        sheet.Rows[string.Concat(rowStart, ":", rowEnd)].EntireRow.Font.Size = 10;
                        sheet.Rows[string.Concat(rowStart, ":", rowEnd)].EntireRow.Font.Size = 10;
                        sheet.Rows[string.Concat(rowStart, ":", rowEnd)].EntireRow.RowHeight = 16;
                        //hide Max.Power(conducted)
                        sheet.Rows[string.Concat(hideStart, ":", hideEnd)].EntireRow.Hidden = true;
                        //copy
                        Excel.Range range2 = sheet.Range[
                            sheet.Cells[rowStart, colStart],
                            sheet.Cells[rowEnd, colEnd]
                            ];
                        range2.Copy();

                        range.Select();
                        range.Paste();
                        sheet.Rows[string.Concat(hideStart, ":", hideEnd)].EntireRow.Hidden = false;
                    }
                    catch (System.Exception exception)
                    {
                        // The full exception text is logged with a dash prefix. Nothing is
                        // rethrown, so the method returns normally and the caller carries on
                        // without the pasted table.
                        LogError("-----" + exception.ToString());
                        // The helper rows hidden before the failure are shown again.
                        sheet.Rows[string.Concat(hideStart, ":", hideEnd)].EntireRow.Hidden = false;
                    }
                }
            }

        }
    }
}
