using System;
using System.Windows;
namespace RadioCEReportMaker
{
    partial class EN300_440_MIMO : ReportBase
    {
        private void MakeTestItemTable(Microsoft.Office.Interop.Word.Range range, Microsoft.Office.Interop.Excel._Worksheet sheet1, Microsoft.Office.Interop.Excel._Worksheet sheet2, bool bAxSelected)
        {
            if (SupportMode[7] && sheet2 != null)
            {
                // The new sheet is a staging area in ExcelWorkbook, so the merged layout is built
                // without rearranging the rows of sheet1 or sheet2.
                Microsoft.Office.Interop.Excel.Worksheet sheet3 = ExcelWorkbook.Sheets.Add();
                dynamic range_copy;
                dynamic range_paste;

                // Range copies do not carry column widths, so G to N take sheet1's widths to keep
                // the merged block the same shape as sheet1's table.
                sheet3.Columns["G:G"].ColumnWidth = sheet1.Columns["G:G"].ColumnWidth;
                sheet3.Columns["H:H"].ColumnWidth = sheet1.Columns["H:H"].ColumnWidth;
                sheet3.Columns["I:I"].ColumnWidth = sheet1.Columns["I:I"].ColumnWidth;
                sheet3.Columns["J:J"].ColumnWidth = sheet1.Columns["J:J"].ColumnWidth;
                sheet3.Columns["K:K"].ColumnWidth = sheet1.Columns["K:K"].ColumnWidth;
                sheet3.Columns["L:L"].ColumnWidth = sheet1.Columns["L:L"].ColumnWidth;
                sheet3.Columns["M:M"].ColumnWidth = sheet1.Columns["M:M"].ColumnWidth;
                sheet3.Columns["N:N"].ColumnWidth = sheet1.Columns["N:N"].ColumnWidth;

                // Copying to a one-row destination fills from its top-left cell, so both header
                // rows 4 and 5 land in rows 4 and 5.
                range_copy = sheet1.Range[sheet1.Cells[4, "G"], sheet1.Cells[5, "N"]];
                range_paste = sheet3.Range[sheet3.Cells[4, "G"], sheet3.Cells[4, "N"]];
                range_copy.Copy(range_paste);

                // Each block is pasted in two parts: G:H with everything, including formatting,
                // and I:N as values and number formats only, so formulas in I:N are not carried
                // over to the new sheet.
                range_copy = sheet1.Range[sheet1.Cells[6, "G"], sheet1.Cells[14, "H"]];
                range_paste = sheet3.Range[sheet3.Cells[6, "G"], sheet3.Cells[6, "G"]];
                range_copy.Copy();
                range_paste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteAll);

                range_copy = sheet1.Range[sheet1.Cells[6, "I"], sheet1.Cells[14, "N"]];
                range_paste = sheet3.Range[sheet3.Cells[6, "I"], sheet3.Cells[6, "I"]];
                range_copy.Copy();
                range_paste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteValuesAndNumberFormats);

                // sheet2 rows 6 to 8, three rows, land in rows 15 to 17, straight after sheet1's
                // block that ends at row 14.
                range_copy = sheet2.Range[sheet2.Cells[6, "G"], sheet2.Cells[8, "H"]];
                range_paste = sheet3.Range[sheet3.Cells[15, "G"], sheet3.Cells[15, "G"]];
                range_copy.Copy();
                range_paste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteAll);

                range_copy = sheet2.Range[sheet2.Cells[6, "I"], sheet2.Cells[8, "N"]];
                range_paste = sheet3.Range[sheet3.Cells[15, "I"], sheet3.Cells[15, "I"]];
                range_copy.Copy();
                range_paste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteValuesAndNumberFormats);

                // sheet1 rows 15 to 18 move down three rows to 18 to 21, making room for the
                // sheet2 rows inserted above.
                range_copy = sheet1.Range[sheet1.Cells[15, "G"], sheet1.Cells[18, "H"]];
                range_paste = sheet3.Range[sheet3.Cells[18, "G"], sheet3.Cells[18, "G"]];
                range_copy.Copy();
                range_paste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteAll);

                range_copy = sheet1.Range[sheet1.Cells[15, "I"], sheet1.Cells[18, "N"]];
                range_paste = sheet3.Range[sheet3.Cells[18, "I"], sheet3.Cells[18, "I"]];
                range_copy.Copy();
                range_paste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteValuesAndNumberFormats);

                // sheet2 rows 9 and 10 go to rows 22 and 23.
                range_copy = sheet2.Range[sheet2.Cells[9, "G"], sheet2.Cells[10, "H"]];
                range_paste = sheet3.Range[sheet3.Cells[22, "G"], sheet3.Cells[22, "G"]];
                range_copy.Copy();
                range_paste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteAll);

                range_copy = sheet2.Range[sheet2.Cells[9, "I"], sheet2.Cells[10, "N"]];
                range_paste = sheet3.Range[sheet3.Cells[22, "I"], sheet3.Cells[22, "I"]];
                range_copy.Copy();
                range_paste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteValuesAndNumberFormats);

                // sheet1 row 19 goes to row 24.
                range_copy = sheet1.Range[sheet1.Cells[19, "G"], sheet1.Cells[19, "H"]];
                range_paste = sheet3.Range[sheet3.Cells[24, "G"], sheet3.Cells[24, "G"]];
                range_copy.Copy();
                range_paste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteAll);

                range_copy = sheet1.Range[sheet1.Cells[19, "I"], sheet1.Cells[19, "N"]];
                range_paste = sheet3.Range[sheet3.Cells[24, "I"], sheet3.Cells[24, "I"]];
                range_copy.Copy();
                range_paste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteValuesAndNumberFormats);

                // sheet2 row 11 fills row 25, the last row of the G4:N25 block that is formatted
                // and copied below.
                range_copy = sheet2.Range[sheet2.Cells[11, "G"], sheet2.Cells[11, "H"]];
                range_paste = sheet3.Range[sheet3.Cells[25, "G"], sheet3.Cells[25, "G"]];
                range_copy.Copy();
                range_paste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteAll);

                range_copy = sheet2.Range[sheet2.Cells[11, "I"], sheet2.Cells[11, "N"]];
                range_paste = sheet3.Range[sheet3.Cells[25, "I"], sheet3.Cells[25, "I"]];
                range_copy.Copy();
                range_paste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteValuesAndNumberFormats);
                // EntireColumn on cells I5 to K5 hides whole columns I, J and K. This is done
                // before CopyExcelTable, so the hiding is already in place when the range is
                // copied.
                if (SupportMode[6] == false)
                {
                    sheet3.Range[sheet3.Cells[5, "I"], sheet3.Cells[5, "K"]].EntireColumn.Hidden = true;
                }
                // The block is pasted from two source sheets, so the font and continuous borders
                // are set over all of it to make it look uniform.
                sheet3.Range["G4", "N25"].Font.Name = "Arial";
                sheet3.Range["G4", "N25"].Font.Size = 10;
                sheet3.Range["G4", "N25"].Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                CopyExcelTable(range, sheet3, 4, 25, "G", "N", false, "300328");

                // Uses Tables[1], so the table that CopyExcelTable placed must be the first table
                // in range.
                Microsoft.Office.Interop.Word.Table testItemTable = range.Tables[1];
                testItemTable.Range.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;

                testItemTable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitWindow);
            }
            else
            {
                if (SupportMode[6] == false)
                {
                    // Here the columns are hidden on sheet1 itself, and the change stays on that
                    // sheet after the copy.
                    sheet1.Range[sheet1.Cells[5, "I"], sheet1.Cells[5, "K"]].EntireColumn.Hidden = true;
                }
                // Only rows 4 to 19 are copied, and no sheet2 rows are merged in.
                CopyExcelTable(range, sheet1, 4, 19, "G", "N", false, "300328");
            }
        }
    }
}
