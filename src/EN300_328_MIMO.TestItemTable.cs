/*
 * Builds the test item table of a Word report from one or two Excel result sheets. When
 * SupportMode[5] is set and sheet2 is given, it assembles a new worksheet in ExcelWorkbook by
 * stacking blocks from sheet1 and sheet2 into rows 4 to 23 of columns G to P. It then styles that
 * sheet, hands it to CopyExcelTable and formats the first Word table in range. Otherwise it passes
 * rows 4 to 17 of sheet1 straight to CopyExcelTable. In both paths columns K to M are hidden
 * before the copy when SupportMode[4] is false.
 */
using System;
using System.Windows;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using RadioReport;

namespace RadioCEReportMaker
{
    partial class EN300_328_MIMO : ReportBase
    {
        private void MakeTestItemTable(Microsoft.Office.Interop.Word.Range range, Microsoft.Office.Interop.Excel._Worksheet sheet1, Microsoft.Office.Interop.Excel._Worksheet sheet2, Boolean bAxSelected)
        {
            if (SupportMode[5] && sheet2 != null)
            {
                // The new sheet is the staging area for the combined table, and it is added to
                // ExcelWorkbook.
                Worksheet ExcelSheetPwrEUT = ExcelWorkbook.Sheets.Add();
                // Widths of G to P are copied one column at a time so the staged table keeps
                // sheet1's layout when it is carried into Word.
                ExcelSheetPwrEUT.Columns["G:G"].ColumnWidth = sheet1.Columns["G:G"].ColumnWidth;
                ExcelSheetPwrEUT.Columns["H:H"].ColumnWidth = sheet1.Columns["H:H"].ColumnWidth;
                ExcelSheetPwrEUT.Columns["I:I"].ColumnWidth = sheet1.Columns["I:I"].ColumnWidth;
                ExcelSheetPwrEUT.Columns["J:J"].ColumnWidth = sheet1.Columns["J:J"].ColumnWidth;
                ExcelSheetPwrEUT.Columns["K:K"].ColumnWidth = sheet1.Columns["K:K"].ColumnWidth;
                ExcelSheetPwrEUT.Columns["L:L"].ColumnWidth = sheet1.Columns["L:L"].ColumnWidth;
                ExcelSheetPwrEUT.Columns["M:M"].ColumnWidth = sheet1.Columns["M:M"].ColumnWidth;
                ExcelSheetPwrEUT.Columns["N:N"].ColumnWidth = sheet1.Columns["N:N"].ColumnWidth;
                ExcelSheetPwrEUT.Columns["O:O"].ColumnWidth = sheet1.Columns["O:O"].ColumnWidth;
                ExcelSheetPwrEUT.Columns["P:P"].ColumnWidth = sheet1.Columns["P:P"].ColumnWidth;

                Microsoft.Office.Interop.Excel.Range ExcelRange1, ExcelRange2, ExcelRange3;

                // 1. EUT 출력치 (With Beamformign gain or with spreading factor)
                ExcelRange1 = sheet1.Range[sheet1.Cells[4, "G"], sheet1.Cells[5, "P"]];
                ExcelRange2 = ExcelSheetPwrEUT.Range[ExcelSheetPwrEUT.Cells[4, "G"], ExcelSheetPwrEUT.Cells[4, "G"]];
                // Copy with a destination writes the two header rows G4:P5 directly, formatting
                // included, without a separate paste step.
                ExcelRange1.Copy(ExcelRange2);

                // 2-1. Peak PowerDensity(PPSD)(dBm/MHz) 
                ExcelRange1 = sheet1.Range[sheet1.Cells[6, "G"], sheet1.Cells[14, "J"]];
                ExcelRange2 = ExcelSheetPwrEUT.Range[ExcelSheetPwrEUT.Cells[6, "G"], ExcelSheetPwrEUT.Cells[6, "G"]];
                // ExcelRange3 is taken now but copied only after the G:J paste, because each Copy
                // replaces what the clipboard holds, so every Copy must be followed by its own
                // PasteSpecial.
                ExcelRange3 = sheet1.Range[sheet1.Cells[6, "K"], sheet1.Cells[14, "P"]];
                ExcelRange1.Copy();
                ExcelRange2.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone);

                // 2-2. Peak PowerDensity(PPSD)(dBm/MHz) 
                ExcelRange2 = ExcelSheetPwrEUT.Range[ExcelSheetPwrEUT.Cells[6, "K"], ExcelSheetPwrEUT.Cells[6, "K"]];
                ExcelRange3.Copy();
                // K:P receives values and number formats only, so computed results land as fixed
                // numbers instead of formulas that would resolve against the new sheet's cells.
                ExcelRange2.PasteSpecial(XlPasteType.xlPasteValuesAndNumberFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone);

                // 3-1. Peak Conducted Output Power(dBm)
                ExcelRange1 = sheet2.Range[sheet2.Cells[6, "G"], sheet2.Cells[8, "J"]];
                // Destination rows follow on from each other: sheet1 rows 6 to 14 fill rows 6 to
                // 14, so sheet2 rows 6 to 8 start at 15 and fill rows 15 to 17.
                ExcelRange2 = ExcelSheetPwrEUT.Range[ExcelSheetPwrEUT.Cells[15, "G"], ExcelSheetPwrEUT.Cells[15, "G"]];
                ExcelRange3 = sheet2.Range[sheet2.Cells[6, "K"], sheet2.Cells[8, "P"]];
                ExcelRange1.Copy();
                ExcelRange2.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone);

                // 3-2. Peak Conducted Output Power(dBm)
                ExcelRange2 = ExcelSheetPwrEUT.Range[ExcelSheetPwrEUT.Cells[15, "K"], ExcelSheetPwrEUT.Cells[15, "K"]];
                ExcelRange3.Copy();
                ExcelRange2.PasteSpecial(XlPasteType.xlPasteValuesAndNumberFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone);

                // 4-1. Czd & Gmax (dBm/bHz)
                ExcelRange1 = sheet1.Range[sheet1.Cells[15, "G"], sheet1.Cells[17, "J"]];
                // sheet1 rows 15 to 17 continue the stack at rows 18 to 20.
                ExcelRange2 = ExcelSheetPwrEUT.Range[ExcelSheetPwrEUT.Cells[18, "G"], ExcelSheetPwrEUT.Cells[18, "G"]];
                ExcelRange3 = sheet1.Range[sheet1.Cells[15, "K"], sheet1.Cells[17, "P"]];
                ExcelRange1.Copy();
                ExcelRange2.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone);

                // 4-2. Czd & Gmax (dBm/bHz)
                ExcelRange2 = ExcelSheetPwrEUT.Range[ExcelSheetPwrEUT.Cells[18, "K"], ExcelSheetPwrEUT.Cells[18, "K"]];
                ExcelRange3.Copy();
                ExcelRange2.PasteSpecial(XlPasteType.xlPasteValuesAndNumberFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone);

                // 5-1. Peak PowerDensity(PPSD)(dBm/MHz)      
                ExcelRange1 = sheet2.Range[sheet2.Cells[9, "G"], sheet2.Cells[11, "J"]];
                // sheet2 rows 9 to 11 fill rows 21 to 23, the last rows carried into Word.
                ExcelRange2 = ExcelSheetPwrEUT.Range[ExcelSheetPwrEUT.Cells[21, "G"], ExcelSheetPwrEUT.Cells[21, "G"]];
                ExcelRange3 = sheet2.Range[sheet2.Cells[9, "K"], sheet2.Cells[11, "P"]];
                ExcelRange1.Copy();
                ExcelRange2.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone);

                // 5-2.Peak PowerDensity(PPSD)(dBm/MHz)      
                ExcelRange2 = ExcelSheetPwrEUT.Range[ExcelSheetPwrEUT.Cells[21, "K"], ExcelSheetPwrEUT.Cells[21, "K"]];
                ExcelRange3.Copy();
                ExcelRange2.PasteSpecial(XlPasteType.xlPasteValuesAndNumberFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone);

                if (!SupportMode[4])
                {
                    ExcelRange3 = ExcelSheetPwrEUT.Range[ExcelSheetPwrEUT.Cells[5, "K"], ExcelSheetPwrEUT.Cells[5, "M"]];
                    // Hiding acts on the whole of columns K, L and M, and row 5 only selects them.
                    ExcelRange3.EntireColumn.Hidden = true;
                }

                ExcelRange3 = ExcelSheetPwrEUT.Range[ExcelSheetPwrEUT.Cells[4, "G"], ExcelSheetPwrEUT.Cells[23, "P"]];

                ExcelRange3.Font.Name = "Arial";
                ExcelRange3.Font.Size = 10;
                ExcelRange3.Borders.LineStyle = XlLineStyle.xlContinuous;

                // The bounds 4, 23, G and P match the stacked block, so changing any block's row
                // count means updating these bounds and the start rows above.
                CopyExcelTable(range, ExcelSheetPwrEUT, 4, 23, "G", "P", false, "300328");

                // The first table in range is formatted here, expected to be the one
                // CopyExcelTable just inserted.
                Microsoft.Office.Interop.Word.Table table1 = range.Tables[1];

                // ALIGN CENTER
                table1.Range.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;
                // 표 너비에 맞춰서 조정
                table1.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitWindow);
            }
            else
            {
                if (!SupportMode[4])
                {
                    Microsoft.Office.Interop.Excel.Range ExcelRange;
                    ExcelRange = sheet1.Range[sheet1.Cells[5, "K"], sheet1.Cells[5, "M"]];
                    // In this path the columns are hidden on sheet1 itself, so the change remains
                    // on the source sheet.
                    ExcelRange.EntireColumn.Hidden = true;
                }
                // Only rows 4 to 17 of sheet1 are used, and sheet2 is not read here.
                CopyExcelTable(range, sheet1, 4, 17, "G", "P", false, "300328");
            }
        }
    }
}
