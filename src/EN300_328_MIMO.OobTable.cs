/*
 * Builds a Word results table for transmitter spurious emissions in the OOB domain from eight
 * values held in an Excel sheet. GetOOBData reads two consecutive sheet rows, four columns each,
 * into dataList and reports whether every value was non-empty. MakeOOBTable then expects that
 * list, in the same order, and lays it out at a bookmark. GetOOBData must therefore run before
 * MakeOOBTable on the same list.
 */
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows;
using System.Drawing;

namespace RadioCEReportMaker
{
     partial class EN300_328_MIMO : ReportBase
    {
        /// <summary>
        /// Returns false only when the bookmark range is not found. Otherwise dataList needs at
        /// least eight entries, or the fill loop throws ArgumentOutOfRangeException.
        /// </summary>
        private bool MakeOOBTable(String bookMark, List<string> dataList)
        {
            object oMissing = System.Reflection.Missing.Value;
            Microsoft.Office.Interop.Word.Range objRange = base.GetBookMarkRange(bookMark, true);
            if (objRange == null) return false;

            // Five rows hold three header rows and two data rows, for bands A and B. Seven columns
            // hold temperature, voltage, band, and frequency/E.I.R.P. pairs for the low and high
            // channels.
            Microsoft.Office.Interop.Word.Table table = WordDoc.Tables.Add(objRange, 5, 7, ref oMissing, ref oMissing);
            table.Rows.LeftIndent = 10;

            table.Range.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;//セルの配置を中央、上下中央
            //線
            table.Borders.InsideLineStyle = Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleSingle;
            table.Borders.OutsideLineStyle = Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleSingle;

            table.Range.Font.Size = 9;

            table.Columns[1].Width = 61;
            table.Columns[2].Width = 61;
            table.Columns[3].Width = 50;
            table.Columns[4].Width = 80;
            table.Columns[5].Width = 80;
            table.Columns[6].Width = 80;
            table.Columns[7].Width = 80;

            table.Columns[1].Cells[1].Range.Text = "Test temp. (°C)";
            table.Columns[2].Cells[1].Range.Text = "Voltage (Vd.c.)";
            base.SetSubscript(table, 1, 2, "d.c.", 4, true);

            table.Columns[3].Cells[1].Range.Text = "Band";
            table.Columns[4].Cells[1].Range.Text = "Transmitter spurious emission in the OOB domain";

            table.Columns[4].Cells[2].Range.Text = "Low ch. (2 412 ㎒)";
            table.Columns[6].Cells[2].Range.Text = "High ch. (2 472 ㎒)";

            table.Columns[4].Cells[3].Range.Text = "Frequency (㎒)";
            table.Columns[5].Cells[3].Range.Text = "E.I.R.P. (㏈m/㎒)";
            table.Columns[6].Cells[3].Range.Text = "Frequency (㎒)";
            table.Columns[7].Cells[3].Range.Text = "E.I.R.P. (㏈m/㎒)";


            Color color = Color.FromArgb(192, 192, 192);
            // WdColor packs channels as R + 256·G + 65536·B. For 192,192,192 that gives 192 +
            // 49152 + 12582912 = 12632256, a light grey.
            Microsoft.Office.Interop.Word.WdColor wdColor = (Microsoft.Office.Interop.Word.WdColor)(color.R + 0x100 * color.G + 0x10000 * color.B);
            for (int i = 1; i <= 3; i++)
            {
                table.Rows[i].Range.Bold = 1;
                table.Rows[i].Range.Shading.BackgroundPatternColor = wdColor;
            }

            table.Rows[4].Cells[1].Range.Text = "Tnom = 23";
            base.SetSubscript(table, 4, 1, "nom", 3, true);
            table.Rows[4].Cells[2].Range.Text = "Vnom = 14.4";
            base.SetSubscript(table, 4, 2, "nom", 3, true);
            table.Rows[4].Cells[3].Range.Text = "A";
            table.Rows[5].Cells[3].Range.Text = "B";

            // Fills row by row. Entries 0–3 go to row 4, columns 4–7 (low-ch frequency, low-ch
            // E.I.R.P., high-ch frequency, high-ch E.I.R.P.), and entries 4–7 go to row 5. This
            // matches the U, W, Y, AA order in GetOOBData.
            int index = 0;
            for (int y = 4; y <= 5; y++)//Y
            {
                for (int x = 4; x <= 7; x++)//X
                {
                    table.Rows[y].Cells[x].Range.Text = dataList[index++];
                }
            }

            //セル結合
            table.Cell(2, 6).Merge(table.Cell(2, 7));
            // All text is written before any merge, while every row still has seven cells
            // addressed by plain column numbers. Row 2 is merged right pair first, so column 4
            // keeps its index.
            table.Cell(2, 4).Merge(table.Cell(2, 5));
            table.Cell(1, 4).Merge(table.Cell(1, 7));
            //縦結合
            table.Cell(1, 3).Merge(table.Cell(3, 3));
            // The vertical merges span temperature and voltage across both data rows, and the
            // column labels across the three header rows.
            table.Cell(4, 2).Merge(table.Cell(5, 2));
            table.Cell(1, 2).Merge(table.Cell(3, 2));
            table.Cell(4, 1).Merge(table.Cell(5, 1));
            table.Cell(1, 1).Merge(table.Cell(3, 1));

            return true;
        }
        /// <summary>
        /// EN300_328用OOBの1t3rデータだけ
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="dataList"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        private bool GetOOBData(String sheetName, ref List<string> dataList, TechType Type)
        {
            bool rt = true;
            Excel._Worksheet objSheet = ExcelWorkbook.Sheets[sheetName];

            dataList.Clear();

            // Selects the first of two sheet rows by type: 104 by default, 106 for AG, 108 for N.
            // For N, it reads rows 108 and 109.
            int rowNum = 104;
            //MIMO
            if (Type == TechType.AG) rowNum = 106;
            //MIMO
            if (Type == TechType.N) rowNum = 108;

            dataList.Add(GetCellString(objSheet, rowNum, "U"));
            dataList.Add(GetCellString(objSheet, rowNum, "W"));
            dataList.Add(GetCellString(objSheet, rowNum, "Y"));
            dataList.Add(GetCellString(objSheet, rowNum, "AA"));
            dataList.Add(GetCellString(objSheet, rowNum + 1, "U"));
            dataList.Add(GetCellString(objSheet, rowNum + 1, "W"));
            dataList.Add(GetCellString(objSheet, rowNum + 1, "Y"));
            dataList.Add(GetCellString(objSheet, rowNum + 1, "AA"));

            // An empty cell only sets the result to false. The list still holds all eight strings.
            foreach (string data in dataList)
            {
                if (data == "" || data == String.Empty) rt = false;
            }

            return rt;
        }
    }
}
