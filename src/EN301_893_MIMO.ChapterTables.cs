/*
 * Builds the Word tables of a radio test report from values read out of an Excel workbook.
 * GetOBData and the two GetDataCh4 overloads read fixed cells from a named sheet and return the
 * strings through ref parameters. They pick the row by TechType5GHz and, for the chapter 4
 * getters, the columns by bHighChannel. Most Make methods then insert a table at a bookmark in
 * WordDoc and write those strings in, in a shared order: add the table, set borders, font and
 * widths, write the header text, shade the header rows gray, fill the data rows, and merge cells
 * last. ExtractPicFromExcel exports a sheet's charts as PNG files, and CH4TableStyle restyles a
 * table that already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Windows;

using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using Core = Microsoft.Office.Core;

using static RadioCEReportMaker.ReportBase;
namespace RadioCEReportMaker
{
    internal partial class EN301_893_MIMO : ReportBase
    {
        /// <summary>
        /// Reads two values for a technology type from one row of sheetName: column L goes to data1
        /// and column P to data2. The row is 92 for A, 93 for N20, 98 for N40 and 103 for AC80. An
        /// unlisted type shows a message box and logs, leaves data1 and data2 as they were passed
        /// in, and the method still returns true.
        /// </summary>
        private bool GetOBData(string sheetName, TechType5GHz type, ref string data1, ref string data2)
        {
            bool bResult = true;
            // The sheet is looked up by name in ExcelWorkbook, which is shared class state, so the
            // workbook has to be open before any of the Get methods run.
            Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];
            switch (type)
            {
                case TechType5GHz.A:
                    data1 = GetCellString(sheet, 92, "L");
                    data2 = GetCellString(sheet, 92, "P");
                    break;
                case TechType5GHz.N20:
                    data1 = GetCellString(sheet, 93, "L");
                    data2 = GetCellString(sheet, 93, "P");
                    break;
                case TechType5GHz.N40:
                    data1 = GetCellString(sheet, 98, "L");
                    data2 = GetCellString(sheet, 98, "P");
                    break;
                case TechType5GHz.AC80:
                    data1 = GetCellString(sheet, 103, "L");
                    data2 = GetCellString(sheet, 103, "P");
                    break;
                default:
                    // Each switch in this file handles an unknown type the same way: it shows a
                    // message and logs the method name, then carries on instead of returning
                    // false.
                    System.Windows.MessageBox.Show("No Expected Type");
                    LogToFile("No Expected Type in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    break;
            }
            return bResult;
        }

        /// <summary>
        /// Inserts a 3x4 table at the bookmark with two header rows and one data row. The data row
        /// holds the nominal temperature and voltage, with data1 and data2 under the two frequency
        /// columns chosen by type. Returns false without touching the document if the bookmark
        /// range isn't found, otherwise true.
        /// </summary>
        private bool MakeTable(string bookMark, TechType5GHz type, string data1, string data2)
        {
            bool bResult = true;

            // Missing.Value fills the optional COM arguments of Tables.Add so Word uses its
            // defaults for them.
            object oMissing = System.Reflection.Missing.Value;

            Word.Range range = GetBookMarkRange(bookMark, true);
            if (null == range)
            {
                return false;
            }
            // Three rows and four columns fix the grid that every later Cells and Cell index
            // refers to.
            Word.Table oTable = WordDoc.Tables.Add(range, 3, 4, ref oMissing, ref oMissing);

            oTable.Rows.LeftIndent = 10f;

            oTable.Range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;

            oTable.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
            oTable.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;

            oTable.Range.Font.Size = 10;

            // 96 + 96 + 150 + 150 gives a 492-point total, the same width as the chapter 4 and DFS
            // tables built below.
            oTable.Columns[1].Width = 96f;
            oTable.Columns[2].Width = 96f;
            oTable.Columns[3].Width = 150f;
            oTable.Columns[4].Width = 150f;

            // Text is written through Columns[...] while the grid is still uniform. The merges
            // come at the very end because Word can't index individual columns once a table has
            // cells of mixed width.
            oTable.Columns[1].Cells[1].Range.Text = "Test temp. (°C)";
            oTable.Columns[2].Cells[1].Range.Text = "Voltage (Vd.c.)";
            SetSubscript(oTable, 1, 2, "d.c.", 4);
            oTable.Columns[3].Cells[1].Range.Text = "Occupied Channel Bandwidth (㎒)";
            // Row 2 labels the two measurement frequencies. A and N20 share one pair, while N40
            // and AC80 use other pairs. An unknown type leaves row 2, columns 3 and 4, empty.
            switch (type)
            {
                case TechType5GHz.A:
                    oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 180 ㎒)";
                    oTable.Columns[4].Cells[2].Range.Text = "Frequency\n(5 500 ㎒)";
                    break;
                case TechType5GHz.N20:
                    oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 180 ㎒)";
                    oTable.Columns[4].Cells[2].Range.Text = "Frequency\n(5 500 ㎒)";
                    break;
                case TechType5GHz.N40:
                    oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 190 ㎒)";
                    oTable.Columns[4].Cells[2].Range.Text = "Frequency\n(5 510 ㎒)";
                    break;
                case TechType5GHz.AC80:
                    oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 210 ㎒)";
                    oTable.Columns[4].Cells[2].Range.Text = "Frequency\n(5 530 ㎒)";
                    break;
                default:
                    System.Windows.MessageBox.Show("No Expected Type");
                    LogToFile("No Expected Type in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    break;
            }


            // WdColor packs a colour as R + 256·G + 65536·B, with blue in the high byte. For
            // 192,192,192 this gives 192 + 49 152 + 12 582 912 = 12 632 256, a light gray.
            Color colorGray = Color.FromArgb(192, 192, 192);
            Word.WdColor wdGray = (Word.WdColor)(colorGray.R + 256 * colorGray.G + 65536 * colorGray.B);

            // Rows 1 and 2 together form the header, so both are bolded and shaded before their
            // cells are merged.
            for (int i = 1; i <= 2; i++)
            {
                oTable.Rows[i].Range.Bold = 1;
                oTable.Rows[i].Range.Shading.BackgroundPatternColor = wdGray;
            }

            oTable.Rows[3].Cells[1].Range.Text = "Tnom = 23";
            SetSubscript(oTable, 3, 1, "nom", 3);

            oTable.Rows[3].Cells[2].Range.Text = "Vnom = 14.4";
            SetSubscript(oTable, 3, 2, "nom", 3);

            // The " MHz" suffix is added here, so data1 and data2 are expected to hold bare
            // numbers.
            oTable.Rows[3].Cells[3].Range.Text = data1 + " MHz";
            oTable.Rows[3].Cells[4].Range.Text = data2 + " MHz";

            oTable.Rows[3].Height = 30f;
            
            // Row 1, columns 3 and 4, is merged first into one heading over both frequency
            // columns. This merge lies to the right of columns 1 and 2, so Cell(1,2) and Cell(1,1)
            // still address the same cells for the vertical merges that follow.
            oTable.Cell(1, 3).Merge(oTable.Cell(1, 4));
            // Columns 1 and 2 have no row-2 label, so their header cells are stretched down over
            // rows 1 and 2.
            oTable.Cell(1, 2).Merge(oTable.Cell(2, 2));
            oTable.Cell(1, 1).Merge(oTable.Cell(2, 1));
            return bResult;
        }

        
        /// <summary>
        /// Builds a 4x3 power-density table directly in the given range rather than at a bookmark,
        /// and reports no result. freq and data each need entries at indexes 0 and 1, or the
        /// indexer throws. The limit row is fixed text.
        /// </summary>
        private void MakeDensityTable(Word.Range range, List<string> data, List<string> freq)
        {
            object oMissing = System.Reflection.Missing.Value;
            // No indent or column widths are set here, so Word's default widths apply and the
            // table is centered by the row alignment below.
            Word.Table oTable = WordDoc.Tables.Add(range, 4, 3, ref oMissing, ref oMissing);
            oTable.Range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;

            oTable.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
            oTable.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;

            oTable.Range.Bold = 0;
            oTable.Range.Font.Size = 10;

            oTable.Rows.Height = 20f;
            oTable.Rows.Alignment = Word.WdRowAlignment.wdAlignRowCenter;

            oTable.Columns[1].Cells[1].Range.Text = "Test";
            oTable.Columns[2].Cells[1].Range.Text = "Power Density";

            oTable.Columns[1].Cells[3].Range.Text = "Maximum Power Density \n(㏈m/㎒)";
            oTable.Columns[1].Cells[4].Range.Text = "Maximum Power limit \n(㏈m/㎒)";

            // SetFont is called once for each unit character, ㎒ and ㏈, in the label cells of rows
            // 3 and 4. It is called again for the ㎒ in the two row-2 frequency cells.
            SetFont(oTable, 3, 1, "㎒", 1, "바탕");
            SetFont(oTable, 4, 1, "㎒", 1, "바탕");
            SetFont(oTable, 3, 1, "㏈", 1, "바탕");
            SetFont(oTable, 4, 1, "㏈", 1, "바탕");

            oTable.Columns[2].Cells[2].Range.Text = "Frequency " + freq[0];
            oTable.Columns[3].Cells[2].Range.Text = "Frequency " + freq[1];
            SetFont(oTable, 2, 2, "㎒", 1, "바탕");
            SetFont(oTable, 2, 3, "㎒", 1, "바탕");

            Color colorGray = Color.FromArgb(192, 192, 192);
            Word.WdColor wdGray = (Word.WdColor)(colorGray.R + 256 * colorGray.G + 65536 * colorGray.B);

            for (int i = 1; i <= 2; i++)
            {
                oTable.Rows[i].Range.Bold = 1;
                oTable.Rows[i].Range.Shading.BackgroundPatternColor = wdGray;
            }

            // The same limit string goes under both frequencies in row 4.
            string strLimit = "10";
            oTable.Rows[3].Cells[2].Range.Text = String.Format("{0:F2}", data[0]);
            oTable.Rows[3].Cells[3].Range.Text = String.Format("{0:F2}", data[1]);
            oTable.Rows[4].Cells[2].Range.Text = strLimit;
            oTable.Rows[4].Cells[3].Range.Text = strLimit;

            // The header over the two frequency columns is merged first, then the "Test" cell is
            // extended down into row 2.
            oTable.Rows[1].Cells[2].Merge(oTable.Rows[1].Cells[3]);
            oTable.Rows[1].Cells[1].Merge(oTable.Rows[2].Cells[1]);
        }
        /// <summary>
        /// Restyles the first table inside range with an outside border, 10-point rows, a 12-point
        /// indent and 10-point text. Any exception, such as the one Word raises when the range
        /// holds no table, is caught and ignored. A failure therefore leaves the table untouched or
        /// only partly styled.
        /// </summary>
        private void CH4TableStyle(Word.Range range)
        {
            try
            {
                Word.Table oTable = range.Tables[1];
                oTable.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
                oTable.Range.Rows.Height = 10f;
                oTable.Rows.LeftIndent = 12f;
                oTable.Range.Font.Size = 10f;

            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Inserts an 8x4 RF output power table at the bookmark. It has two header rows, then three
        /// temperature blocks of two rows each (-20, 23 and 70) that share one nominal voltage
        /// cell. data1 and data2 need six entries each, the shape the list overload of GetDataCh4
        /// fills; fewer entries throw inside the fill loop. Returns false if the bookmark is
        /// missing.
        /// </summary>
        private bool MakeCh4Table(string bookMark, TechType5GHz type, List<string> data1, List<string> data2, Boolean bHighChannel)
        {
            bool bResult = true;

            object oMissing = System.Reflection.Missing.Value;

            Word.Range range = GetBookMarkRange(bookMark, true);
            if (null == range)
            {
                return false;
            }
            // 8 rows = 2 header rows + 3 temperatures × 2 readings each.
            Word.Table oTable = WordDoc.Tables.Add(range, 8, 4, ref oMissing, ref oMissing);

            oTable.Rows.LeftIndent = 10f;

            oTable.Range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;

            oTable.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
            oTable.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;

            oTable.Range.Font.Size = 10;

            oTable.Columns[1].Width = 96f;
            oTable.Columns[2].Width = 96f;
            oTable.Columns[3].Width = 150f;
            oTable.Columns[4].Width = 150f;

            oTable.Columns[1].Cells[1].Range.Text = "Test temp. (°C)";
            oTable.Columns[2].Cells[1].Range.Text = "Voltage (Vd.c.)";
            SetSubscript(oTable, 1, 2, "d.c.", 4);
            oTable.Columns[3].Cells[1].Range.Text = "RF output power (㏈m)";
            // An unknown type leaves the row-2 frequency labels empty.
            switch (type)
            {
                case TechType5GHz.A:
                    oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 500 ㎒)";
                    oTable.Columns[4].Cells[2].Range.Text = "Frequency\n(5 700 ㎒)";
                    break;
                case TechType5GHz.N20:
                    oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 500 ㎒)";
                    oTable.Columns[4].Cells[2].Range.Text = "Frequency\n(5 700 ㎒)";
                    break;
                case TechType5GHz.N40:
                    oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 510 ㎒)";
                    oTable.Columns[4].Cells[2].Range.Text = "Frequency\n(5 670 ㎒)";
                    break;
                case TechType5GHz.AC80:
                    oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 530 ㎒)";
                    oTable.Columns[4].Cells[2].Range.Text = "Frequency\n(5 290 ㎒)";
                    break;
                default:
                    System.Windows.MessageBox.Show("No Expected Type");
                    LogToFile("No Expected Type in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    break;
            }


            Color colorGray = Color.FromArgb(192, 192, 192);
            Word.WdColor wdGray = (Word.WdColor)(colorGray.R + 256 * colorGray.G + 65536 * colorGray.B);

            for (int i = 1; i <= 2; i++)
            {
                oTable.Rows[i].Range.Bold = 1;
                oTable.Rows[i].Range.Shading.BackgroundPatternColor = wdGray;
            }

            // {0,4} right-aligns the temperature in four characters, giving " -20", "  23" and "
            // 70". The tabs separate the label, the equals sign and the value.
            oTable.Rows[3].Cells[1].Range.Text = String.Format("Tnom\t=\t{0,4}", -20);
            SetSubscript(oTable, 3, 1, "nom", 3);

            oTable.Rows[5].Cells[1].Range.Text = String.Format("Tnom\t=\t{0,4}", 23);
            SetSubscript(oTable, 5, 1, "nom", 3);

            oTable.Rows[7].Cells[1].Range.Text = String.Format("Tnom\t=\t{0,4}", 70);
            SetSubscript(oTable, 7, 1, "nom", 3);

            // Only row 3 gets the voltage text. The cell is later merged down through row 8, so
            // this one value covers all six data rows.
            oTable.Rows[3].Cells[2].Range.Text = "Vnom\t=\t14.4";
            SetSubscript(oTable, 3, 2, "nom", 3);

            // Index i maps to table row i + 3 and list entry i. Even i (rows 3, 5, 7) is labelled
            // P and odd i (rows 4, 6, 8) is labelled AV, so each temperature block shows its P
            // reading and then its AV reading. For example, i = 3 writes data1[3] to row 6, the
            // second row of the 23 °C block. The ,6 pads each value to six characters.
            for (int i = 0; i < 6; i++)
            {
                if (i % 2 == 0)
                {
                    oTable.Rows[i + 3].Cells[3].Range.Text = String.Format("P\t=\t{0,6:5F}\t㏈m", data1[i]);
                    oTable.Rows[i + 3].Cells[4].Range.Text = String.Format("P\t=\t{0,6:5F}\t㏈m", data2[i]);
                }
                else
                {
                    oTable.Rows[i + 3].Cells[3].Range.Text = String.Format("AV\t=\t{0,6:5F}\t㏈m", data1[i]);
                    oTable.Rows[i + 3].Cells[4].Range.Text = String.Format("AV\t=\t{0,6:5F}\t㏈m", data2[i]);
                }
            }
            // The horizontal header merge runs before the vertical ones. The column-1 pairs are
            // then merged from the bottom block up to the header.
            oTable.Cell(1, 3).Merge(oTable.Cell(1, 4));
            // The voltage cell spans rows 3 to 8, so all three temperature blocks share it.
            oTable.Cell(3, 2).Merge(oTable.Cell(8, 2));

            oTable.Cell(1, 2).Merge(oTable.Cell(2, 2));
            oTable.Cell(7, 1).Merge(oTable.Cell(8, 1));
            oTable.Cell(5, 1).Merge(oTable.Cell(6, 1));
            oTable.Cell(3, 1).Merge(oTable.Cell(4, 1));
            oTable.Cell(1, 1).Merge(oTable.Cell(2, 1));
            return bResult;
        }

        /// <summary>
        /// Single-frequency variant of MakeCh4Table with the same rows, temperatures and P/AV
        /// pattern, but only three columns. Only data1 is written into the table and it needs six
        /// entries. Returns false if the bookmark is missing.
        /// </summary>
        private bool MakeCh4SingleFreqTable(string bookMark, TechType5GHz type, List<string> data1, List<string> data2, Boolean bHighChannel)
        {
            bool bResult = true;

            object oMissing = System.Reflection.Missing.Value;

            Word.Range range = GetBookMarkRange(bookMark, true);
            if (null == range)
            {
                return false;
            }
            Word.Table oTable = WordDoc.Tables.Add(range, 8, 3, ref oMissing, ref oMissing);

            oTable.Rows.LeftIndent = 10f;

            oTable.Range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;

            oTable.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
            oTable.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;

            oTable.Range.Font.Size = 10;

            oTable.Columns[1].Width = 96f;
            oTable.Columns[2].Width = 96f;
            // The 300-point column equals the two 150-point frequency columns of MakeCh4Table, so
            // both tables keep the same 492-point total width.
            oTable.Columns[3].Width = 300f;

            oTable.Columns[1].Cells[1].Range.Text = "Test temp. (°C)";
            oTable.Columns[2].Cells[1].Range.Text = "Voltage (Vd.c.)";
            SetSubscript(oTable, 1, 2, "d.c.", 4);
            oTable.Columns[3].Cells[1].Range.Text = "RF output power (㏈m)";
            switch (type)
            {
                case TechType5GHz.A:
                    oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 500 ㎒)";
                    break;
                case TechType5GHz.N20:
                    oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 500 ㎒)";
                    break;
                case TechType5GHz.N40:
                    oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 510 ㎒)";
                    break;
                case TechType5GHz.AC80:
                    oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 530 ㎒)";
                    break;
                default:
                    System.Windows.MessageBox.Show("No Expected Type");
                    LogToFile("No Expected Type in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    break;
            }


            Color colorGray = Color.FromArgb(192, 192, 192);
            Word.WdColor wdGray = (Word.WdColor)(colorGray.R + 256 * colorGray.G + 65536 * colorGray.B);

            for (int i = 1; i <= 2; i++)
            {
                oTable.Rows[i].Range.Bold = 1;
                oTable.Rows[i].Range.Shading.BackgroundPatternColor = wdGray;
            }

            oTable.Rows[3].Cells[1].Range.Text = String.Format("Tnom\t=\t{0,4}", -20);
            SetSubscript(oTable, 3, 1, "nom", 3);

            oTable.Rows[5].Cells[1].Range.Text = String.Format("Tnom\t=\t{0,4}", 23);
            SetSubscript(oTable, 5, 1, "nom", 3);

            oTable.Rows[7].Cells[1].Range.Text = String.Format("Tnom\t=\t{0,4}", 70);
            SetSubscript(oTable, 7, 1, "nom", 3);

            oTable.Rows[3].Cells[2].Range.Text = "Vnom\t=\t14.4";
            SetSubscript(oTable, 3, 2, "nom", 3);

            for (int i = 0; i < 6; i++)
            {
                if(i % 2 == 0)
                    oTable.Rows[i + 3].Cells[3].Range.Text = String.Format("P\t=\t{0,6:5F}\t㏈m", data1[i]);
                else
                    oTable.Rows[i + 3].Cells[3].Range.Text = String.Format("AV\t=\t{0,6:5F}\t㏈m", data1[i]);
            }
            // With only one frequency column there is no row-1 horizontal merge. Only the voltage
            // span and the vertical header and temperature merges remain.
            oTable.Cell(3, 2).Merge(oTable.Cell(8, 2));

            oTable.Cell(1, 2).Merge(oTable.Cell(2, 2));
            oTable.Cell(7, 1).Merge(oTable.Cell(8, 1));
            oTable.Cell(5, 1).Merge(oTable.Cell(6, 1));
            oTable.Cell(3, 1).Merge(oTable.Cell(4, 1));
            oTable.Cell(1, 1).Merge(oTable.Cell(2, 1));
            return bResult;
        }

        /// <summary>
        /// Fills data1 and data2 with six values each, read from six consecutive rows starting at
        /// base1. It uses columns N and R, or V and Z when bHighChannel is set. Both lists are
        /// cleared first, so they must be non-null and any earlier contents are dropped.
        /// </summary>
        private bool GetDataCh4(string sheetName, TechType5GHz type, ref List<string> data1, ref List<string> data2, Boolean bHighChannel)
        {
            bool bResult = true;
            Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];
            data1.Clear();
            data2.Clear();
            string strCol = "N";
            string strCol2 = "R";
            if (bHighChannel)
            {
                strCol = "V";
                strCol2 = "Z";
            }
            // base1 starts at the A row, so an unknown type still reads rows 23 to 28 after the
            // message.
            int base1 = 23;
            switch (type)
            {
                case TechType5GHz.A:
                    base1 = 23;
                    break;
                case TechType5GHz.N20:
                    base1 = 29;
                    break;
                case TechType5GHz.N40:
                    base1 = 44;
                    break;
                case TechType5GHz.AC80:
                    base1 = 59;
                    break;
                default:
                    System.Windows.MessageBox.Show("No Expected Type");
                    LogToFile("No Expected Type in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    break;
            }
            
            // For N40, base1 = 44, so rows 44 to 49 are read in order. Position i becomes table
            // row i + 3 when the lists are passed to MakeCh4Table, which keeps the P and AV rows
            // in step with the sheet.
            for (int i = 0; i < 6; i++)
            {
                data1.Add(GetCellString(sheet, base1 + i, strCol, 2));
                data2.Add(GetCellString(sheet, base1 + i, strCol2, 2));
            }
            return bResult;
        }

        /// <summary>
        /// Inserts a 4x3 power-density table at the bookmark with a header row, a frequency row, a
        /// measured row holding data1 and data2, and a limit row. bHighChannel selects the
        /// frequency pair. Only A and N20 are handled; other types leave the frequency labels empty
        /// after a message box. Returns false if the bookmark is missing.
        /// </summary>
        private bool MakeCh4PowerDensityTable(string bookMark, TechType5GHz type, string data1, string data2, Boolean bHighChannel)
        {
            bool bResult = true;

            object oMissing = System.Reflection.Missing.Value;

            Word.Range range = GetBookMarkRange(bookMark, true);
            if (null == range)
            {
                return false;
            }
            Word.Table oTable = WordDoc.Tables.Add(range, 4, 3, ref oMissing, ref oMissing);

            oTable.Rows.LeftIndent = 10f;

            oTable.Range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;

            oTable.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
            oTable.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;

            oTable.Range.Font.Size = 10;

            // 3 × 164 = 492 points, matching the total width of the other tables in this file.
            oTable.Columns[1].Width = 164f;
            oTable.Columns[2].Width = 164f;
            oTable.Columns[3].Width = 164f;
            
            oTable.Columns[1].Cells[1].Range.Text = "Test";
            oTable.Columns[2].Cells[1].Range.Text = "Power Density";

            if(bHighChannel)
            {
                switch(type)
                {
                    case TechType5GHz.A:
                        oTable.Columns[2].Cells[2].Range.Text = "Frequency\n(5 500 ㎒)"; 
                        oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 700 ㎒)";
                        break;
                    case TechType5GHz.N20:
                        oTable.Columns[2].Cells[2].Range.Text = "Frequency\n(5 500 ㎒)";
                        oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 700 ㎒)";
                        break;
                    default:
                        System.Windows.MessageBox.Show("No Expected Type");
                        LogToFile("No Expected Type in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                        break;
                }                        
            }
            else
            {
                switch (type)
                {
                    case TechType5GHz.A:
                        oTable.Columns[2].Cells[2].Range.Text = "Frequency\n(5 180 ㎒)";
                        oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 320 ㎒)";
                        break;
                    case TechType5GHz.N20:
                        oTable.Columns[2].Cells[2].Range.Text = "Frequency\n(5 180 ㎒)";
                        oTable.Columns[3].Cells[2].Range.Text = "Frequency\n(5 300 ㎒)";
                        break;
                    default:
                        System.Windows.MessageBox.Show("No Expected Type");
                        LogToFile("No Expected Type in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                        break;
                }
            }

            Color colorGray = Color.FromArgb(192, 192, 192);
            Word.WdColor wdGray = (Word.WdColor)(colorGray.R + 256 * colorGray.G + 65536 * colorGray.B);

            for (int i = 1; i <= 2; i++)
            {
                oTable.Rows[i].Range.Bold = 1;
                oTable.Rows[i].Range.Shading.BackgroundPatternColor = wdGray;
            }

            oTable.Rows[3].Cells[1].Range.Text = "Maximum Power Density\n(㏈m/㎒)";
            oTable.Rows[4].Cells[1].Range.Text = "Power Density limit\n(㏈m/㎒)";

            oTable.Rows[3].Cells[2].Range.Text = data1;
            oTable.Rows[3].Cells[3].Range.Text = data2;
            // The limit values are fixed text, one per frequency column, and are not read from the
            // sheet.
            oTable.Rows[4].Cells[2].Range.Text = "10";
            oTable.Rows[4].Cells[3].Range.Text = "7";
            
            oTable.Cell(1, 2).Merge(oTable.Cell(1, 3));
            oTable.Cell(1, 1).Merge(oTable.Cell(2, 1));
            return bResult;
        }

        /// <summary>
        /// String overload of GetDataCh4 that reads a single row. The row is 83 for A, 84 for N20
        /// and 85 for AC20. It reads columns L and P, or T and X when bHighChannel is set. An
        /// unknown type still reads row 83 after the message, and the method always returns true.
        /// </summary>
        private bool GetDataCh4(string sheetName, TechType5GHz type, ref string data1, ref string data2, Boolean bHighChannel)
        {
            bool bResult = true;
            Excel._Worksheet sheet = ExcelWorkbook.Sheets[sheetName];

            string strCol = "L";
            string strCol2 = "P";
            if (bHighChannel)
            {
                strCol = "T";
                strCol2 = "X";
            }
            int base1 = 83;
            switch (type)
            {
                case TechType5GHz.A:
                    base1 = 83;
                    break;
                case TechType5GHz.N20:
                    base1 = 84;
                    break;
                case TechType5GHz.AC20:
                    base1 = 85;
                    break;
                default:
                    System.Windows.MessageBox.Show("No Expected Type");
                    LogToFile("No Expected Type in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    break;
            }
            data1 = GetCellString(sheet, base1, strCol, 2);
            data2 = GetCellString(sheet, base1, strCol2, 2);
            return bResult;
        }

        /// <summary>
        /// Exports each chart shape on the sheet to folderPath as a PNG named Chart{baseNum +
        /// i}.png. Here i is the shape's 1-based position among all shapes, so non-chart shapes
        /// leave gaps in the numbering. For example, baseNum 10 with charts at shapes 1 and 3 gives
        /// Chart11.png and Chart13.png. Returns true whenever the loop finishes.
        /// </summary>
        private bool ExtractPicFromExcel(int baseNum, string folderPath, Excel._Worksheet sheet)
        {
            string picFileName = string.Empty;
            object oMissing = System.Reflection.Missing.Value;

            for (int i = 1; i <= sheet.Shapes.Count; i++)
            {
                Excel.Shape obj = sheet.Shapes.Item(i);

                if (obj.Type == Core.MsoShapeType.msoChart)
                {
                    // The chart is fetched from ChartObjects by the shape's name; its index there
                    // differs from i when a picture or text box comes before it.
                    Excel.ChartObject chart = sheet.ChartObjects(obj.Name) as Excel.ChartObject;
                    chart.Select();

                    Excel.Chart newChart = chart.Chart;
                    picFileName = folderPath + "\\Chart" + (baseNum + i).ToString() + ".png";
                    newChart.Export(picFileName, "PNG", oMissing);
                }
            }
            return true;
        }
        /// <summary>
        /// Builds a 5x4 DFS timing table with one header row and four data rows. freqList and
        /// dataList need four entries and modeList needs two. bClosingTime chooses between
        /// closing-transmission time with a 1 000 ms limit and channel move time with a 10 s limit.
        /// </summary>
        private bool MakeCh8PowerDFSTable(string bookMark, List<string> modeList, List<string> freqList, List<string> dataList, Boolean bClosingTime)
        {
            bool bResult = true;

            object oMissing = System.Reflection.Missing.Value;

            Word.Range range = GetBookMarkRange(bookMark, true);
            if (null == range)
            {
                return false;
            }
            Word.Table oTable = WordDoc.Tables.Add(range, 5, 4, ref oMissing, ref oMissing);

            oTable.Rows.LeftIndent = 10f;

            oTable.Range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;

            oTable.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
            oTable.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;

            oTable.Range.Font.Size = 10;

            // 92 + 100 + 150 + 150 = 492 points, the same total width as the other tables.
            oTable.Columns[1].Width = 92f;
            oTable.Columns[2].Width = 100f;
            oTable.Columns[3].Width = 150f;
            oTable.Columns[4].Width = 150f;

            oTable.Columns[1].Cells[1].Range.Text = "Mode";
            oTable.Columns[2].Cells[1].Range.Text = "Frequency\n(㎒)";
            if(bClosingTime)
            {
                oTable.Columns[3].Cells[1].Range.Text = "Aggregate channel closing\ntransmission time (㎳)";
            }
            else
            {
                oTable.Columns[3].Cells[1].Range.Text = "Channel Move Time (sec)";
            }
            oTable.Columns[4].Cells[1].Range.Text = "Limit";

            Color colorGray = Color.FromArgb(192, 192, 192);
            Word.WdColor wdGray = (Word.WdColor)(colorGray.R + 256 * colorGray.G + 65536 * colorGray.B);

            // Only row 1 is a header here, unlike the two-row headers of the other tables.
            oTable.Rows[1].Range.Bold = 1;
            oTable.Rows[1].Range.Shading.BackgroundPatternColor = wdGray;
            // numOfMode counts the four data rows (rows 2 to 5), not the modes. Two modes each
            // span two rows, so modeList needs two entries.
            int numOfMode = 4;
            for (int i = 0; i < numOfMode; i++)
            {
                // freqList[i] and dataList[i] go to row 2 + i, so entry 0 lands in row 2 and entry
                // 3 in row 5.
                oTable.Columns[2].Cells[2 + i].Range.Text = freqList[i];
                oTable.Columns[3].Cells[2 + i].Range.Text = dataList[i];
                if (bClosingTime)
                {
                    oTable.Columns[4].Cells[2 + i].Range.Text = "Not exceed 1 000 ㎳";
                }
                else
                {
                    oTable.Columns[4].Cells[2 + i].Range.Text = "Not exceed 10 sec";
                }
                
            }
            
            // Runs twice (4 / 2). Each mode's text is written into column 1 and its cell is then
            // merged with the one below. For i = 0, Cells[2] is row 2, and rows 2 and 3 are
            // merged. After that merge column 1 has one cell fewer, so Cells[3] for i = 1 is the
            // cell at row 4, which then merges with row 5. Cell(r, c) in the merge call keeps
            // using grid rows.
            for (int i = 0; i < numOfMode/2; i++)
            {
                oTable.Columns[1].Cells[2 + i].Range.Text = modeList[i];
                oTable.Cell(2 + (i * 2), 1).Merge(oTable.Cell(3 + (i * 2), 1));
            }

            return bResult;
        }
    }
}
