/*
 * Merges worksheet cells. The column versions join the non-null values of one row span, merge the
 * span, and write the joined text into its first cell. The row version only merges a vertical
 * span. Exceptions from merging or writing are logged through LogDebug and swallowed.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace RadioCEReportMaker
{
    partial class ReportBase
    {
        public void MergeSomeColumns(_Worksheet sheet, int row, int colStart, int colEnd)
        {
            string s = "";
            // Cells holding A, empty, B give "A B " with a trailing space; an all-empty span gives
            // "", which still overwrites the first cell.
            for (int j = colStart; j <= colEnd; j++)
            {
                if (sheet.Cells[row, j].Value != null)
                {
                    s += sheet.Cells[row, j].Value.ToString() + " ";
                }
            }
            try
            {
                // Merge(true) merges each row of the range separately, and this range is one row.
                sheet.Range[sheet.Cells[row, colStart], sheet.Cells[row, colEnd]].Merge(true);
                sheet.Cells[row, colStart].Value = s;
            }
            catch (Exception e)
            {
                LogDebug("MergeSomeColumns : " + e.Message);
            }
        }

        public void MergeSomeColumnsFreq(_Worksheet sheet, int row, int colStart, int colEnd)
        {
            string s = "";
            for (int j = colStart; j <= colEnd; j++)
            {
                if (sheet.Cells[row, j].Value != null)
                {
                    // Each non-empty cell contributes GetCellFreq's text for its column letter,
                    // not its raw value.
                    s += GetCellFreq(sheet, row, ColumnLetter(j), 3) + " ";
                }
            }
            try
            {
                sheet.Range[sheet.Cells[row, colStart], sheet.Cells[row, colEnd]].Merge(true);
                sheet.Cells[row, colStart].Value = s;
            }
            catch (Exception e)
            {
                LogDebug("MergeSomeColumns : " + e.Message);
            }
        }

        public void MergeSomeRows(_Worksheet sheet, int rowStart, int rowEnd, string column)
        {
            try
            {
                // Merge(false) makes one cell of the whole range, and no values are gathered
                // first.
                sheet.Range[sheet.Cells[rowStart, column], sheet.Cells[rowEnd, column]].Merge(false);
            }
            catch (Exception e)
            {
                LogDebug("MergeSomeRows : " + e.Message);
            }

        }
    }
}
