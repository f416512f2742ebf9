/*
 * Copies a block of cells from a named sheet of the open Excel workbook into a Word range as a
 * formatted power table. CopyPowerTable unprotects the sheet, draws borders, sets column widths,
 * font and row heights, then copies the block to the clipboard and pastes it at the Word range.
 * The whole sequence is tried up to three times, with a one-second pause before each retry. A
 * third failure is only logged and is not rethrown.
 */
using Microsoft.Office.Interop.Excel;
using System.Threading;
using W = Microsoft.Office.Interop.Word;

namespace RadioCEReportMaker
{
    partial class EN301_893_MIMO : ReportBase
    {
        /// <summary>
        /// The block is given in A1 terms: column letters in colStart and colEnd, and 1-based rows
        /// in rowStart and rowEnd. cellWidth is applied to every column in that span, and range is
        /// the Word paste target.
        /// </summary>
        void CopyPowerTable(W.Range range, string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth, bool drawTable)
        {
            // The sheet lookup sits outside every try, so an unknown sheet name throws straight to
            // the caller instead of being retried.
            _Worksheet Sheet = ExcelWorkbook.Sheets[sheetName];

            try
            {
                // The sheet is unprotected first so that the border, width and font changes below
                // are allowed.
                Sheet.Unprotect("300328");

                if (drawTable)
                {
                    Thread.Sleep(1000);
                    // For example, colStart "F", colEnd "S", rowStart 68 and rowEnd 76 give "F68"
                    // and "S76", so every cell in F68:S76 gets continuous borders.
                    string rangeBegin = string.Format("{0}{1}", colStart, rowStart);
                    string rangeEnd = string.Format("{0}{1}", colEnd, rowEnd);
                    Sheet.Range[rangeBegin, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                }

                {
                    string rangeBegin = string.Format("{0}{1}", colStart, rowStart);
                    // The first three rows count as the header band, whether or not drawTable is
                    // set. With rowStart 68 this is F68:S70, and it gets thin borders on all
                    // edges.
                    string rangeEnd = string.Format("{0}{1}", colEnd, rowStart + 2);
                    Sheet.Range[rangeBegin, rangeEnd].Borders.Weight = XlBorderWeight.xlThin;
                    Sheet.Range[rangeBegin, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;

                    // These addresses are fixed and do not depend on the parameters. A thin bottom
                    // edge under rows 70, 72, 74 and 76 across F:S splits the lower area into
                    // two-row bands.
                    Sheet.Range["F70", "S70"].Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                    Sheet.Range["F70", "S70"].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                    Sheet.Range["F72", "S72"].Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                    Sheet.Range["F72", "S72"].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                    Sheet.Range["F74", "S74"].Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                    Sheet.Range["F74", "S74"].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                    Sheet.Range["F76", "S76"].Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                    Sheet.Range["F76", "S76"].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;

                    // Left edges at F, I, L and P and the right edge at S over rows 71 to 76 draw
                    // the vertical dividers of those bands.
                    Sheet.Range["F71", "F76"].Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlThin;
                    Sheet.Range["F71", "F76"].Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                    Sheet.Range["I71", "I76"].Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlThin;
                    Sheet.Range["I71", "I76"].Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                    Sheet.Range["L71", "L76"].Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlThin;
                    Sheet.Range["L71", "L76"].Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                    Sheet.Range["P71", "P76"].Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlThin;
                    Sheet.Range["P71", "P76"].Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                    Sheet.Range["S71", "S76"].Borders[XlBordersIndex.xlEdgeRight].Weight = XlBorderWeight.xlThin;
                    Sheet.Range["S71", "S76"].Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;

                    // Columns 12 and 16 are L and P. A single space overwrites whatever those
                    // cells held on rows 72, 74 and 76.
                    Sheet.Cells[72, 12] = " ";
                    Sheet.Cells[74, 12] = " ";
                    Sheet.Cells[76, 12] = " ";
                    Sheet.Cells[72, 16] = " ";
                    Sheet.Cells[74, 16] = " ";
                    Sheet.Cells[76, 16] = " ";

                    // The column span is built as text, for example "F:S".
                    Sheet.Columns[colStart + ":" + colEnd, System.Type.Missing].ColumnWidth = cellWidth;
                    // Bold is cleared only from rowStart + 3 onward, so the three header rows keep
                    // their bold. With rowStart 68 the span is "71:76".
                    Sheet.Rows[(rowStart + 3) + ":" + rowEnd, System.Type.Missing].EntireRow.Font.Bold = 0;
                    Sheet.Rows[rowStart + ":" + rowEnd, System.Type.Missing].EntireRow.Font.Size = 10;
                    Sheet.Rows[rowStart + ":" + rowEnd, System.Type.Missing].EntireRow.RowHeight = 16;

                    // Cells accepts a column letter as its second index. The block is copied to
                    // the clipboard, and the Word range is selected before the paste.
                    Range myRange = Sheet.Range[Sheet.Cells[rowStart, colStart], Sheet.Cells[rowEnd, colEnd]];
                    myRange.Copy(System.Type.Missing);
                    range.Select();
                    range.Paste();
                }
            }
            catch (System.Exception)
            {
                // The first retry repeats the unprotect, the optional full border, the header
                // border, the sizing, and the copy and paste. It does not redo the fixed F70:S76
                // dividers or the blanked L and P cells.
                try
                {
                    Thread.Sleep(1000);
                    Sheet.Unprotect("300328");

                    if (drawTable)
                    {
                        Thread.Sleep(1000);
                        string rangeBegin = string.Format("{0}{1}", colStart, rowStart);
                        string rangeEnd = string.Format("{0}{1}", colEnd, rowEnd);
                        Sheet.Range[rangeBegin, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                    }

                    {
                        string rangeBegin = string.Format("{0}{1}", colStart, rowStart);
                        string rangeEnd = string.Format("{0}{1}", colEnd, rowStart + 2);
                        Sheet.Range[rangeBegin, rangeEnd].Borders.Weight = XlBorderWeight.xlThin;
                        Sheet.Range[rangeBegin, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;

                        Sheet.Columns[colStart + ":" + colEnd, System.Type.Missing].ColumnWidth = cellWidth;
                        Sheet.Rows[(rowStart + 3) + ":" + rowEnd, System.Type.Missing].EntireRow.Font.Bold = 0;
                        Sheet.Rows[rowStart + ":" + rowEnd, System.Type.Missing].EntireRow.Font.Size = 10;
                        Sheet.Rows[rowStart + ":" + rowEnd, System.Type.Missing].EntireRow.RowHeight = 16;
                        
                        Range myRange = Sheet.Range[Sheet.Cells[rowStart, colStart], Sheet.Cells[rowEnd, colEnd]];
                        myRange.Copy(System.Type.Missing);
                        range.Select();
                        range.Paste();
                    }
                }
                catch (System.Exception)
                {
                    // This is the last attempt, and it runs the same steps as the first retry.
                    try
                    {
                        Thread.Sleep(1000);
                        Sheet.Unprotect("300328");

                        if (drawTable)
                        {
                            Thread.Sleep(1000);
                            string rangeBegin = string.Format("{0}{1}", colStart, rowStart);
                            string rangeEnd = string.Format("{0}{1}", colEnd, rowEnd);
                            Sheet.Range[rangeBegin, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                        }

                        {
                            string rangeBegin = string.Format("{0}{1}", colStart, rowStart);
                            string rangeEnd = string.Format("{0}{1}", colEnd, rowStart + 2);
                            Sheet.Range[rangeBegin, rangeEnd].Borders.Weight = XlBorderWeight.xlThin;
                            Sheet.Range[rangeBegin, rangeEnd].Borders.LineStyle = XlLineStyle.xlContinuous;

                            Sheet.Columns[colStart + ":" + colEnd, System.Type.Missing].ColumnWidth = cellWidth;
                            Sheet.Rows[(rowStart + 3) + ":" + rowEnd, System.Type.Missing].EntireRow.Font.Bold = 0;
                            Sheet.Rows[rowStart + ":" + rowEnd, System.Type.Missing].EntireRow.Font.Size = 10;
                            Sheet.Rows[rowStart + ":" + rowEnd, System.Type.Missing].EntireRow.Font.Size = 10;
                            Sheet.Rows[rowStart + ":" + rowEnd, System.Type.Missing].EntireRow.RowHeight = 16;

                            Range myRange = Sheet.Range[Sheet.Cells[rowStart, colStart], Sheet.Cells[rowEnd, colEnd]];
                            myRange.Copy(System.Type.Missing);
                            range.Select();
                            range.Paste();
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Only this final failure is logged. The method then returns normally, so
                        // the caller cannot tell that nothing was pasted.
                        LogError("-----" + ex.ToString());
                    }
                }
            }
        }
    }
}
