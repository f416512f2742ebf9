/*
 * Reads one Excel cell, addressed by row number and column letter, and turns its Value2 into
 * display text. Empty cells give an empty string, numeric cells are formatted, and other values
 * are converted unchanged. The three helpers share the same checks and differ only in how numbers
 * are formatted.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace RadioCEReportMaker
{
    partial class ReportBase
    {
        protected string GetCellString_UnderPoint2(_Worksheet sheet, int Row, string Col)
        {

            Range range = sheet.Cells[Row, Col];
            if(range.Value2 == null)
            {
                return string.Empty;
            }
            if(range.Value2.GetType() == typeof(double))
            {
                // "N2" follows the current culture and adds group separators, so 1234.567 becomes
                // "1,234.57" under an en-US culture.
                return range.Value2.ToString("N2");
            }
            else
            {
                return Convert.ToString(range.Value2);
            }
        }

        protected string GetCellString_UnderPoint3(_Worksheet sheet, int Row, string Col)
        {

            Range range = sheet.Cells[Row, Col];
            if (range.Value2 == null)
            {
                return string.Empty;
            }
            if (range.Value2.GetType() == typeof(double))
            {
                // Same as the two-decimal helper, but with three decimals, so 0.12345 becomes
                // "0.123".
                return range.Value2.ToString("N3");
            }
            else
            {
                return Convert.ToString(range.Value2);
            }
        }

        protected string GetCellIntTypeString(_Worksheet sheet, int Row, string Col)
        {
            Range range = sheet.Cells[Row, Col];

            if (range.Value2 == null)
            {
                return string.Empty;
            }
            // Value2 hands numbers and dates back as double, so a date cell is also rounded here.
            if (range.Value2.GetType() == typeof(double))
            {
                // Halves round away from zero, so 2.5 → 3 and -2.7 → -3.
                return string.Format("{0}", (int)Math.Round(range.Value2, MidpointRounding.AwayFromZero));  //四捨五入して整数で表示する。
            }
            else
            {
                return Convert.ToString(range.Value2);
            }
        }

       
    }
}
