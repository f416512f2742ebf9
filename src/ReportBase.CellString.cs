/*
 * Turns one Excel cell's raw Value2 into display text: empty for null, doubles shown with only as
 * many decimals as they need, anything else through Convert.ToString.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace RadioCEReportMaker
{
    partial class ReportBase
    {
        protected string GetCellString(_Worksheet sheet, int Row, string Col)
        {
            dynamic aCell = sheet.Cells[Row, Col];
            dynamic estr;
            if(aCell.Value2 == null)
            {
                estr = String.Empty;
            }
            else if (typeof(double) == aCell.Value2.GetType())
            {
                // Tests for at most one decimal place by comparing the scaled value with its int
                // truncation: 12.5*10 is 125 and (int)125 matches, so one decimal is kept.
                if (aCell.Value2 * 10 == (int)(aCell.Value2 * 10))
                {
                    estr = String.Format("{0:# ##0.#}", (double)aCell.Value2);
                }
                else if (aCell.Value2 * 100 == (int)(aCell.Value2 * 100))
                {
                    estr = String.Format("{0:# ##0.##}", (double)aCell.Value2);
                }
                else if (aCell.Value2 * 1000 == (int)(aCell.Value2 * 1000))
                {
                    estr = String.Format("{0:# ##0.###}", (double)aCell.Value2);
                }
                else
                {
                    // Values needing more than three decimals fall here; 1.23456 becomes "1.235",
                    // rounded to three decimals and without the grouping space.
                    estr = String.Format("{0:0.00#}", (double)aCell.Value2);
                }
            }
            else
            {
                estr = Convert.ToString(aCell.Value2);
            }
            return estr;

        }
    }
}
