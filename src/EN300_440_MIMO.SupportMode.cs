/*
 * Reads mode support flags from column AA of each workbook's "Worst case configuration" sheet.
 * Eight SupportMode flags come from the main workbook. Four AxMode flags come from AxWorkbook only
 * when the eighth mode is supported.
 */
using Microsoft.Win32;
using Microsoft.Office.Interop.Excel;
using System.Windows;
using System.Data.OleDb;

namespace RadioCEReportMaker
{
    partial class EN300_440_MIMO : ReportBase
    {
        private void ReadSupportMode()
        {
            // firstRows needs at least eight entries, and entry i gives the row of mode i.
            int[] firstRows = ModeFirstRows;
            _Worksheet sh = ExcelWorkbook.Sheets["Worst case configuration"];

            for (int i = 0; i < 8; i++)
            {
                // A missing or empty AA cell counts as unsupported; otherwise the cell value is
                // assigned as is.
                if ((sh.Cells[firstRows[i], "AA"] == null) || (sh.Cells[firstRows[i], "AA"].Value == null))
                    SupportMode[i] = false;
                else
                    SupportMode[i] = sh.Cells[firstRows[i], "AA"].Value;
            }

            if (SupportMode[7] && AxWorkbook != null)
            {
                sh = AxWorkbook.Sheets["Worst case configuration"];
                for (int i = 0; i < 2; i++)
                {
                    if ((sh.Cells[firstRows[i], "AA"] == null) || (sh.Cells[firstRows[i], "AA"].Value == null))
                        AxMode[i] = false;
                    else
                        AxMode[i] = sh.Cells[firstRows[i], "AA"].Value;
                }

                // AxMode[2] and AxMode[3] use fixed rows 11 and 12 rather than firstRows.
                if ((sh.Cells[11, "AA"] == null) || (sh.Cells[11, "AA"].Value == null))
                    AxMode[2] = false;
                else
                    AxMode[2] = sh.Cells[11, "AA"].Value;

                if ((sh.Cells[12, "AA"] == null) || (sh.Cells[12, "AA"].Value == null))
                    AxMode[3] = false;
                else
                    AxMode[3] = sh.Cells[12, "AA"].Value;


            }
            else
            {
                // Resets all four flags, so AxMode holds no stale values when AxWorkbook is
                // skipped.
                for (int i = 0; i < 4; i++)
                {
                    AxMode[i] = false;
                }
            }
       }
    }
}
