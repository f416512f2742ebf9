/*
 * Helpers that read Excel worksheet cells through Office interop to find the last filled row of a
 * column, find the largest numeric value in a row range and format one cell as text, plus a helper
 * that refreshes a Word table of contents and restyles it. The methods share no state, and each
 * works on the sheet or table passed to it.
 */
using System;
using RadioReport;
using Microsoft.Office.Interop.Word;
using System.Drawing;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace RadioCEReportMaker
{
    partial class ReportBase
    {
        public int FindLastRow(Microsoft.Office.Interop.Excel._Worksheet sheet, int nStart, int nStop, string Column)
        {
            // If the first cell is already empty, this returns nStart - 1; if none is, nStop.
            int LastRow = nStop;
            for (int i = nStart; i <= nStop; i++)
            {
                // The scan stops at the first empty cell, so a gap ends the block even when rows
                // below it hold data.
                if (sheet.Cells[i, Column].Value2 == null)
                {
                    LastRow = i - 1;
                    break;
                }
            }
            return LastRow;
        }

        public void FindMaxRow(Microsoft.Office.Interop.Excel._Worksheet sheet, string col, int startRow, int endRow, ref double MaxValue, ref int MaxRow)

        {
            // endRow is exclusive here, unlike nStop in FindLastRow. A value replaces MaxValue
            // only when it is strictly larger, so the caller's starting values act as a floor and
            // ties keep the earliest row. For values 3, 5, 5 and a start of 0, MaxRow is the row
            // of the first 5.
            for (int i = startRow; i < endRow; i++)
            {
                if (sheet.Cells[i, col].Value != null)
                {
                    double Value = sheet.Cells[i, col].Value;
                    if (Value > MaxValue)
                    {
                        MaxValue = Value;
                        MaxRow = i;
                    }
                }
            }

        }

        public string GetExcelCellData(Microsoft.Office.Interop.Excel._Worksheet sheet, int Row, string Col)
        {
            Microsoft.Office.Interop.Excel.Range oRng = sheet.Cells[Row, Col];
            // Doubles get three decimals, so 2.5 becomes "2.500". Other values go through
            // Convert.ToString, and an empty cell gives an empty string.
            if (oRng.Value2 == null)
                return string.Empty;
            else if (oRng.Value2.GetType() == typeof(double))
                return string.Format("{0:F3}", (double)oRng.Value2);
            else
                return Convert.ToString(oRng.Value2);
        }

        public void UpdateIndex(Microsoft.Office.Interop.Word.TableOfContents toc)
        {
            // The table is rebuilt before the font and spacing are set, so the styling lands on
            // the current entries.
            toc.Update();
            try
            {
                Microsoft.Office.Interop.Word.Range range = toc.Range;
                range.Font.Size = 11;
                range.Font.Bold = 0;
                range.Font.Name = "Times New Roman";
                range.Paragraphs.SpaceAfter = 0;
            }
            catch (Exception ex)
            {
                Microsoft.Office.Interop.Word.Range range1 = toc.Range;
                range1.Font.Size = 11;
                range1.Font.Bold = 0;
                range1.Font.Name = "Times New Roman";
                range1.Paragraphs.SpaceAfter = 0;
            }

            toc.Update();
        }
    }

}
