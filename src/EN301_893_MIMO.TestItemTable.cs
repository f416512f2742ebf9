using System;
using Microsoft.Office.Interop.Word;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;
using System.Windows;



namespace RadioCEReportMaker
{
    partial class EN301_893_MIMO : ReportBase
    {
        /// <summary>
        /// Writes the table into the given Word range. sheet1 always supplies rows, and sheet2 is
        /// read only on the combined path, which requires it to be non-null.
        /// </summary>
        void MakeTestItemTable(Word.Range range, Excel._Worksheet sheet1, Excel._Worksheet sheet2, bool bAxSelected)
        {
            if (this.SupportMode[7] && sheet2 != null)
            {
                // The combined layout is built on a fresh sheet added to ExcelWorkbook, so sheet1
                // and sheet2 are not rearranged. Only columns G to N are used, so only their
                // widths are carried over from sheet1.
                Excel.Worksheet worksheet = this.ExcelWorkbook.Sheets.Add(Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                worksheet.Columns["G:G"].ColumnWidth = sheet1.Columns["G:G"].ColumnWidth;
                worksheet.Columns["H:H"].ColumnWidth = sheet1.Columns["H:H"].ColumnWidth;
                worksheet.Columns["I:I"].ColumnWidth = sheet1.Columns["I:I"].ColumnWidth;
                worksheet.Columns["J:J"].ColumnWidth = sheet1.Columns["J:J"].ColumnWidth;
                worksheet.Columns["K:K"].ColumnWidth = sheet1.Columns["K:K"].ColumnWidth;
                worksheet.Columns["L:L"].ColumnWidth = sheet1.Columns["L:L"].ColumnWidth;
                worksheet.Columns["M:M"].ColumnWidth = sheet1.Columns["M:M"].ColumnWidth;
                worksheet.Columns["N:N"].ColumnWidth = sheet1.Columns["N:N"].ColumnWidth;
                Excel.Range range2 = sheet1.Range[sheet1.Cells[4, "G"], sheet1.Cells[5, "N"]];
                Excel.Range range3 = worksheet.Range[worksheet.Cells[4, "G"], worksheet.Cells[4, "N"]];
                // A copy with a destination pastes the whole two-row source from the top-left
                // cell, so sheet1 header rows 4 and 5 land in rows 4 and 5.
                range2.Copy(range3);
                //   ---------------------
                //         MIMO 용-1
                //   ---------------------
                range2 = sheet1.Range[sheet1.Cells[6, "G"], sheet1.Cells[17, "H"]];
                range3 = worksheet.Range[worksheet.Cells[6, "G"], worksheet.Cells[6, "G"]];
                range2.Copy(Missing.Value);
                range3.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                range2 = sheet1.Range[sheet1.Cells[6, "I"], sheet1.Cells[17, "N"]];
                range3 = worksheet.Range[worksheet.Cells[6, "I"], worksheet.Cells[6, "I"]];
                range2.Copy(Missing.Value);
                range3.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                //   ---------------------
                //         MIMO 용-2
                //   ---------------------
                range2 = sheet2.Range[sheet2.Cells[6, "G"], sheet2.Cells[9, "N"]];
                // The target cells place the blocks without overlap: sheet1 rows 6-17 go to 6-17,
                // sheet2 rows 6-9 to 18-21, sheet1 rows 18-25 to 22-29, sheet2 rows 10-13 to
                // 30-33, sheet1 rows 26-29 to 34-37, and sheet2 rows 14-19 to 38-43.
                range3 = worksheet.Range[worksheet.Cells[18, "G"], worksheet.Cells[18, "G"]];
                range2.Copy(Missing.Value);
                range3.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                range2 = sheet2.Range[sheet2.Cells[6, "I"], sheet2.Cells[9, "N"]];
                range3 = worksheet.Range[worksheet.Cells[18, "I"], worksheet.Cells[18, "I"]];
                range2.Copy(Missing.Value);
                range3.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                //   ---------------------
                //         SISO 용-1
                //   ---------------------
                range2 = sheet1.Range[sheet1.Cells[18, "G"], sheet1.Cells[25, "N"]];
                range3 = worksheet.Range[worksheet.Cells[22, "G"], worksheet.Cells[22, "G"]];
                range2.Copy(Missing.Value);
                range3.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                range2 = sheet1.Range[sheet1.Cells[18, "I"], sheet1.Cells[25, "N"]];
                range3 = worksheet.Range[worksheet.Cells[22, "I"], worksheet.Cells[22, "I"]];
                range2.Copy(Missing.Value);
                range3.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                //   ---------------------
                //         SISO 용-2
                //   ---------------------
                range2 = sheet1.Range[sheet1.Cells[26, "G"], sheet1.Cells[29, "N"]];
                range3 = worksheet.Range[worksheet.Cells[34, "G"], worksheet.Cells[34, "G"]];
                range2.Copy(Missing.Value);
                range3.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                range2 = sheet1.Range[sheet1.Cells[26, "I"], sheet1.Cells[29, "N"]];
                range3 = worksheet.Range[worksheet.Cells[34, "I"], worksheet.Cells[34, "I"]];
                range2.Copy(Missing.Value);
                range3.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                //   ---------------------
                //         SISO 용-3
                //   ---------------------
                range2 = sheet2.Range[sheet2.Cells[10, "G"], sheet2.Cells[13, "H"]];
                range3 = worksheet.Range[worksheet.Cells[30, "G"], worksheet.Cells[30, "G"]];
                range2.Copy(Missing.Value);
                range3.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                range2 = sheet2.Range[sheet2.Cells[10, "I"], sheet2.Cells[13, "N"]];
                range3 = worksheet.Range[worksheet.Cells[30, "I"], worksheet.Cells[30, "I"]];
                range2.Copy(Missing.Value);
                range3.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                //   ---------------------
                //         SISO 용-4
                //   ---------------------
                range2 = sheet2.Range[sheet2.Cells[14, "G"], sheet2.Cells[19, "H"]];
                range3 = worksheet.Range[worksheet.Cells[38, "G"], worksheet.Cells[38, "G"]];
                range2.Copy(Missing.Value);
                range3.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                range2 = sheet2.Range[sheet2.Cells[14, "I"], sheet2.Cells[19, "N"]];
                range3 = worksheet.Range[worksheet.Cells[38, "I"], worksheet.Cells[38, "I"]];
                range2.Copy(Missing.Value);
                range3.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                if (!this.SupportMode[6])
                {
                    // The columns are hidden before CopyExcelTable runs, so they are already
                    // hidden when the block is copied.
                    worksheet.Columns["I:K"].EntireColumn.Hidden = true;
                }
                // -------------------------------------------------
                //             항목명, 폰트, 항목 추가, 테이블 붙여넣기
                // -------------------------------------------------
                worksheet.Range[worksheet.Cells[6, "G"], worksheet.Cells[43, "N"]].Font.Name = "Arial";
                worksheet.Range[worksheet.Cells[6, "G"], worksheet.Cells[43, "N"]].Font.Size = 10;
                worksheet.Range[worksheet.Cells[4, "G"], worksheet.Cells[43, "N"]].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                // Rows 4 to 43 and columns G to N match the block assembled above. If that layout
                // changes, these bounds and those in the styling lines must change with it.
                this.CopyExcelTable(range, worksheet, 4, 43, "G", "N", false, "300328");

                // Tables[1] is the first table in the Word range, taken to be the one
                // CopyExcelTable just placed there.
                Word.Table table = range.Tables[1];
                table.Range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;
                table.AutoFitBehavior(Word.WdAutoFitBehavior.wdAutoFitWindow);
                // j runs from 0 to Columns.Count - 3, so SetFont handles row 2 for columns 3
                // through Columns.Count. For an eight-column table (G to N), that is columns 3 to
                // 8. The count is read from the Word table, not fixed.
                for (int j = 0; j < table.Columns.Count - 2; j++)
                {
                    SetFont(table, 2, 3 + j, "㏈", 1, "바탕");
                }
            }
            else
            {
                if (!this.SupportMode[6])
                {
                    sheet1.Columns["I:K"].EntireColumn.Hidden = true;
                }

                // 0x1d is row 29, so sheet1 rows 4 to 29 in columns G to N are copied directly,
                // with no rows from sheet2.
                this.CopyExcelTable(range, sheet1, 4, 0x1d, "G", "N", false, "300328");

                Word.Table table = range.Tables[1];
                // Here only column 3 of row 2 is passed to SetFont, unlike the combined path,
                // which walks every column from 3 onward.
                SetFont(table, 2, 3, "㏈", 1, "바탕");
            }
        }
    }
}
