/*
 * Reads single cells from an Excel worksheet through Interop and turns them into report values:
 * two formatters that fix the number of decimal places, and one numeric reader. Each method finds
 * the cell by row number and a column given as a string. Each then reads Value2 and branches on
 * whether it holds a double, which is how Excel returns numbers. Empty cells give an empty string
 * or -9999.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows;

namespace RadioCEReportMaker
{
    partial class ReportBase
    {
        /// <summary>
        /// Returns "" for an empty cell and "0.00" for any non-numeric value; numbers get subPoint
        /// decimal places, e.g. 3.14159 with subPoint 2 gives 3.14.
        /// </summary>
        protected string GetCellString(Excel._Worksheet sheet, int Row, string Col, int subPoint)
        {
            Excel.Range cell = sheet.Cells[Row, Col];
            if (cell.Value2 == null)
            {
                return string.Empty;
            }

            if (cell.Value2.GetType() == typeof(double))
            {
                if (subPoint == 0)
                {
                    // subPoint 0 allows one optional decimal, so 2.0 prints with no fractional
                    // part and 2.46 rounds to 2.5.
                    return string.Format("{0:# ##0.#}", (double)cell.Value2);
                }
                else if (subPoint == 1)
                {
                    return string.Format("{0:# ##0.0}", (double)cell.Value2);
                }
                else if (subPoint == 2)
                {
                    return string.Format("{0:# ##0.00}", (double)cell.Value2);
                }
                else if (subPoint == 3)
                {
                    return string.Format("{0:# ##0.000}", (double)cell.Value2);
                }
                else if (subPoint == 4)
                {
                    return string.Format("{0:# ##0.0000}", (double)cell.Value2);
                }
            }
            else
            {
                return "0.00";
            }
            // Reached only for a double with subPoint outside 0 to 4, which comes back
            // unformatted.
            return Convert.ToString(cell.Value2);
        }

        /// <summary>
        /// Works like GetCellString but allows 0 to 6 decimal places, and any larger subPoint is
        /// capped at six. Non-numeric values such as text come back as their own string rather than
        /// "0.00".
        /// </summary>
        protected string GetCellFreq(Excel._Worksheet sheet, int Row, string Col, int subPoint)
        {
            Excel.Range cell = sheet.Cells[Row, Col];
            if (cell.Value2 == null)
            {
                return string.Empty;
            }

            if (cell.Value2.GetType() == typeof(double))
            {
                if (subPoint == 0)
                {
                    return string.Format("{0:# ##0}", (double)cell.Value2);
                }
                else if (subPoint == 1)
                {
                    return string.Format("{0:# ##0.0}", (double)cell.Value2);
                }
                else if (subPoint == 2)
                {
                    return string.Format("{0:# ##0.00}", (double)cell.Value2);
                }
                else if (subPoint == 3)
                {
                    return string.Format("{0:# ##0.000}", (double)cell.Value2);
                }
                else if (subPoint == 4)
                {
                    return string.Format("{0:# ##0.0000}", (double)cell.Value2);
                }
                else if (subPoint == 5)
                {
                    return string.Format("{0:# ##0.00000}", (double)cell.Value2);
                }
                else if (subPoint == 6)
                {
                    return string.Format("{0:# ##0.000000}", (double)cell.Value2);
                }
                else
                {
                    return string.Format("{0:# ##0.000000}", (double)cell.Value2);
                }
            }
            return Convert.ToString(cell.Value2);
        }

        /// <summary>
        /// Returns the cell's number, or -9999 when the cell is empty or holds anything but a
        /// double, so callers must test for that sentinel.
        /// </summary>
        protected double GetCellData(Excel._Worksheet sheet, int Row, string Col)
        {
            Excel.Range cell = sheet.Cells[Row, Col];
            if (cell.Value2 == null)
            {
                return -9999;
            }

            if (cell.Value2.GetType() == typeof(double))
            {
                object dummy = cell.get_Value(Missing.Value);
                return (double)cell.Value2;
            }
            else
            {
                return -9999;
            }
        }
    }
}
