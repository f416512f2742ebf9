/*
 * Loads mode flags from column AA of the "Worst case configuration" sheet into SupportMode and
 * AxMode. Six flags come from the main workbook, and an empty cell counts as false. Three more
 * come from AxWorkbook, but only when the sixth flag is set.
 */
using System.Windows;
using System.Windows.Controls;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;

using RadioReport;

namespace RadioCEReportMaker
{
    internal partial class EN300_328_MIMO : ReportBase
    {
        private void ReadSupportMode()
        {
            // Flag rows are three apart, and entry j fills SupportMode[j]. The first two rows are
            // reused for AxMode.
            int[] modeRows = { 6, 9, 12, 15, 18, 21 };

            Excel._Worksheet WS = ExcelWorkbook.Sheets["Worst case configuration"];

            for (int j = 0; j < 6; j++)
            {
                if (WS.Cells[modeRows[j], "AA"] == null)
                { SupportMode[j] = false; }
                else
                {
                    SupportMode[j] = (WS.Cells[modeRows[j], "AA"].Value == null) ? false : WS.Cells[modeRows[j], "AA"].Value;
                }
            }

            // If the sixth mode is off or no second workbook is loaded, all three AxMode flags are
            // reset to false.
            if (SupportMode[5] == true && AxWorkbook != null)
            {
                Excel._Worksheet WSx = AxWorkbook.Sheets["Worst case configuration"];

                for (int j = 0; j < 2; j++)
                {
                    if (WSx.Cells[modeRows[j], "AA"] == null)
                    { AxMode[j] = false; }
                    else
                    {
                        AxMode[j] = (WSx.Cells[modeRows[j], "AA"].Value == null) ? false : WSx.Cells[modeRows[j], "AA"].Value;
                    }
                }

                // The third AxMode flag comes from row 18, the row that feeds SupportMode[4], not
                // from row 12.
                if (WSx.Cells[18, "AA"] == null)
                { AxMode[2] = false; }
                else
                {
                    AxMode[2] = (WSx.Cells[18, "AA"].Value == null) ? false : WSx.Cells[18, "AA"].Value;
                }
            }
            else
            {
                for (int j = 0; j < 3; j++)
                {
                    AxMode[j] = false;
                }
            }
        }
    }
}
