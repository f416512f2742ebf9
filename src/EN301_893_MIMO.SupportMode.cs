/*
 * Reads the enabled test modes from column AA of the "Worst case configuration" sheet into the
 * SupportMode flags, taking a missing cell or empty value as false. When flag 7 is set and
 * AxWorkbook is open, it reads five more flags from that workbook's sheet into AxMode; otherwise
 * it clears all five.
 */
using Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using System.Security.Cryptography;
using System.Runtime;
using System.Windows;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;

namespace RadioCEReportMaker
{
    internal partial class EN301_893_MIMO : ReportBase
    {
        private void ReadSupportMode()
        {
            // IEEE 802.11a/n
            int[] Row = new int[] { 6, 10, 14, 18, 22, 26, 30, 31 };
            {
                var sheet = (_Worksheet)ExcelWorkbook.Sheets["Worst case configuration"];
                for (int i = 0; i <= 7; i++)
                {
                    if (sheet.Cells[Row[i], "AA"] == null || sheet.Cells[Row[i], "AA"].Value == null)
                    {
                        SupportMode[i] = false;
                    }
                    else
                        SupportMode[i] = sheet.Cells[Row[i], "AA"].Value;
                }
                // The "is object" test checks that AxWorkbook is not null.
                if (SupportMode[7] && (AxWorkbook is object))
                {
                    sheet = (_Worksheet)AxWorkbook.Sheets["Worst case configuration"];

                    // IEEE 802.11a/n/ax/ax 6GHz
                    for (int i = 0; i <= 3; i++)
                    {
                        if (sheet.Cells[Row[i], "AA"] == null || sheet.Cells[Row[i], "AA"].Value == null)
                        {
                            AxMode[i] = false;
                        }
                        else
                            AxMode[i] = sheet.Cells[Row[i], "AA"].Value;
                    }
                    // The fifth AxMode flag comes from row 24, which is not in Row.
                    if (sheet.Cells[24, "AA"] == null || sheet.Cells[24, "AA"].Value == null)
                    {
                        AxMode[4] = false;
                    }
                    else
                        AxMode[4] = sheet.Cells[24, "AA"].Value;
                }
                else
                {
                    // Clearing all five flags keeps no values from an earlier read.
                    for (int i = 0; i <= 4; i++)
                        AxMode[i] = false;
                }
            }
        }
    }
}
