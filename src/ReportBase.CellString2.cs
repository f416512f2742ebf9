/*
 * Reads one Excel cell as display text, showing a numeric value with as few decimals as it needs.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace RadioCEReportMaker
{
    partial class ReportBase
    {
        protected string GetCellString2(_Worksheet sheet, int Row, string Col)
        {
            Range cell = sheet.Cells[Row, Col];
            if (cell.Value2 == null) { return string.Empty; }
            else if (cell.Value2.GetType() == typeof(double))
            {
                // Tries one, two, then three decimals; e.g. 3.25 fails at one (32.5 vs 32) and
                // gives "3.25", while 5 gives "5.0".
                if (cell.Value2 * 10 == (int)(cell.Value2 * 10))
                {
                    return cell.Value2.ToString("N1");
                }
                else if (cell.Value2 * 100 == (int)(cell.Value2 * 100))
                {
                    return cell.Value2.ToString("N2");
                }
                else if (cell.Value2 * 1000 == (int)(cell.Value2 * 1000))
                {
                    return cell.Value2.ToString("N3");
                }
                else
                {
                    // Finer values are rounded to three places, e.g. 1.23456 gives "1.235".
                    return string.Format("{0:0.00#}", (double)cell.Value2);
                }

            }
            else
            {
                // Values that are not doubles use their own string form.
                return cell.Value2.ToString();
            }
        }
    }
}
