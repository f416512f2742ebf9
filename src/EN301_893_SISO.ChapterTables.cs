/*
 * Reads measured results from named worksheets of ExcelWorkbook and turns them into formatted Word
 * tables in WordDoc for the channel 4 and channel 8 parts of the report. The Get methods copy
 * fixed cells into ref strings or into lists they clear first. The caller then passes those values
 * to a matching Make method. Each Make method adds a table at a bookmark range, sets widths and
 * borders, and makes the header rows bold and gray. It then fills the body and merges cells last.
 * Switches on TechType5GHz choose sheet rows and the frequency labels; an unlisted type shows a
 * message and is logged, but the method still returns true.
 */
using RadioCEReportMaker;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using System;
using System.Collections.Generic;

namespace RadioCEReportMaker
{
    partial class EN301_893_SISO : ReportBase
    {
        /// <summary>
        /// 데이터 시트에서 필요한 값을 읽어서 값을 채워줌
        /// </summary>
        bool GetOBData(string sheetName, TechType5GHz type, ref string data1, ref string data2)
        {
            // Nothing in this method sets bResult to false, so the caller always gets true, even
            // after the "No Expected Type" message.
            bool bResult = true;
            // The sheet is looked up by name. Columns L and P on the chosen row become data1 and
            // data2, which MakeTable writes into its two frequency columns.
            _Worksheet data = ExcelWorkbook.Sheets[sheetName];
            switch (type)
            {
                case TechType5GHz.A:
                    //11A
                    data1 = GetCellString_UnderPoint2(data, 92, "L");
                    data2 = GetCellString_UnderPoint2(data, 92, "P");
                    break;
                case TechType5GHz.N20:
                    //HT20
                    data1 = GetCellString_UnderPoint2(data, 93, "L");
                    data2 = GetCellString_UnderPoint2(data, 93, "P");
                    break;
                case TechType5GHz.N40:
                    //HT40
                    data1 = GetCellString_UnderPoint2(data, 98, "L");
                    data2 = GetCellString_UnderPoint2(data, 98, "P");
                    break;
                case TechType5GHz.AC80:
                    //VHT80
                    data1 = GetCellString_UnderPoint2(data, 103, "L");
                    data2 = GetCellString_UnderPoint2(data, 103, "P");
                    break;
                // For any type without a case here, such as AC20 or AC40, data1 and data2 keep
                // whatever the caller passed in.
                default:
                    System.Windows.MessageBox.Show("No Expected Type");
                    LogToFile("No Expected Type in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    break;
            }
            return bResult;
        }

        /// <summary>
        /// 시험 조건 값을 가진 테이블을 생성함
        /// </summary>
        bool MakeTable(string bookMark, TechType5GHz type, string data1, string data2)
        {
            // Returns false only when the bookmark range cannot be found; in that case no table is
            // added.
            bool bResult = true;

            object oMissing = System.Reflection.Missing.Value;

            // The table replaces the content at this range. A null result means the bookmark is
            // missing, and the method stops before touching the document.
            Microsoft.Office.Interop.Word.Range rng = GetBookMarkRange(bookMark, true);

            if (rng == null)
            {
                return false;
            }

            //3행 4열짜리 표 생성
            Table tbl = WordDoc.Tables.Add(rng, 3, 4, ref oMissing, ref oMissing);

            // The layout is three rows by four columns. Row 1 holds the headings and row 2 the two
            // test frequencies. Row 3 holds nominal temperature, nominal voltage and the two
            // bandwidth values.
            tbl.Rows.LeftIndent = 10;
            tbl.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;

            //외곽선 설정
            tbl.Borders.InsideLineStyle = WdLineStyle.wdLineStyleSingle;
            tbl.Borders.OutsideLineStyle = WdLineStyle.wdLineStyleSingle;

            //글꼴 및 크기
            tbl.Range.Font.Size = 10;

            //글자 셀 크기 설정
            tbl.Columns[1].Width = 96;
            tbl.Columns[2].Width = 96;
            tbl.Columns[3].Width = 140;
            tbl.Columns[4].Width = 140;

            // SetSubscript and SetFont format text already in the cell. Each one must come after
            // its Range.Text assignment, because setting Range.Text again replaces the text and
            // its formatting.
            tbl.Columns[1].Cells[1].Range.Text = "Test temp. (°C)";
            tbl.Columns[2].Cells[1].Range.Text = "Voltage (Vd.c.)";
            SetSubscript(tbl, 1, 2, "d.c.", 4);
            tbl.Columns[3].Cells[1].Range.Text = "Occupied Channel Bandwidth (㎒)";
            SetFont(tbl, 1, 3, "㎒", 1);

            // Only the row 2 labels in columns 3 and 4 depend on the type. A and N20 share the
            // same pair of frequencies.
            switch (type)
            {
                case TechType5GHz.A:
                    //11A
                    tbl.Columns[3].Cells[2].Range.Text = "Frequency\n(5 180 ㎒)";
                    tbl.Columns[4].Cells[2].Range.Text = "Frequency\n(5 500 ㎒)";
                    break;
                case TechType5GHz.N20:
                    //HT20
                    tbl.Columns[3].Cells[2].Range.Text = "Frequency\n(5 180 ㎒)";
                    tbl.Columns[4].Cells[2].Range.Text = "Frequency\n(5 500 ㎒)";
                    break;
                case TechType5GHz.N40:
                    //HT40
                    tbl.Columns[3].Cells[2].Range.Text = "Frequency\n(5 190 ㎒)";
                    tbl.Columns[4].Cells[2].Range.Text = "Frequency\n(5 510 ㎒)";
                    break;
                case TechType5GHz.AC80:
                    //VHT80
                    tbl.Columns[3].Cells[2].Range.Text = "Frequency\n(5 210 ㎒)";
                    tbl.Columns[4].Cells[2].Range.Text = "Frequency\n(5 530 ㎒)";
                    break;
                default:
                    System.Windows.MessageBox.Show("No Expected Type");
                    LogToFile("No Expected Type in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    break;
            }
            SetFont(tbl, 2, 3, "㎒", 1);
            SetFont(tbl, 2, 4, "㎒", 1);

            // Rows[1], Rows[2]의 글자 속성: Bold, 배경: 회색
            System.Drawing.Color gray = System.Drawing.Color.FromArgb(0xC0, 0xC0, 0xC0);
            // WdColor stores red in the low byte and blue in the high byte. For gray 0xC0 on each
            // channel the value is 192 + 256·192 + 65536·192 = 12632256.
            WdColor WinWdColor = (WdColor)(gray.R + (256 * gray.G) + (256 * 256 * gray.B));

            for (int i = 1; i <= 2; i++)
            {
                tbl.Rows[i].Range.Bold = 1;
                tbl.Rows[i].Range.Shading.BackgroundPatternColor = WinWdColor;
            }

            // The three-letter subscript "nom" is applied after these texts are set, as with the
            // header cells.
            tbl.Rows[3].Cells[1].Range.Text = "Tnom = 23";
            SetSubscript(tbl, 3, 1, "nom", 3);
            tbl.Rows[3].Cells[2].Range.Text = "Vnom = 14.4";
            SetSubscript(tbl, 3, 2, "nom", 3);
            // data1 and data2 are used as given, with only " MHz" appended. An empty string from
            // the sheet gives a cell reading " MHz".
            tbl.Rows[3].Cells[3].Range.Text = data1 + " MHz";
            tbl.Rows[3].Cells[4].Range.Text = data2 + " MHz";

            tbl.Rows[3].Height = 30;

            // Merges run after all text is written, because every Cells and Cell index above
            // assumes the unmerged 3×4 grid. Column 3 and 4 of row 1 join under the bandwidth
            // heading. Columns 1 and 2 of rows 1 and 2 join vertically.
            tbl.Cell(1, 3).Merge(tbl.Cell(1, 4));
            tbl.Cell(1, 2).Merge(tbl.Cell(2, 2));
            tbl.Cell(1, 1).Merge(tbl.Cell(2, 1));

            return bResult;
        }

        /// <summary>
        /// 기술관리서에 CH 4의 Power 값 넣음
        /// </summary>
        bool MakeCh4Table(string bookMark, TechType5GHz type, List<string> low, List<string> high, bool bHighChannel)
        {
            // Returns false only when the bookmark is missing; the low and high lists are not
            // checked.
            bool bResult = true;

            object oMissing = System.Reflection.Missing.Value;

            Microsoft.Office.Interop.Word.Range rng = GetBookMarkRange(bookMark, true);

            if (rng == null)
            {
                return false;
            }

            //5행 4열짜리 표 생성
            Table tbl = WordDoc.Tables.Add(rng, 5, 4, ref oMissing, ref oMissing);

            tbl.Rows.LeftIndent = 10;
            tbl.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;

            //외곽선 설정
            tbl.Borders.InsideLineStyle = WdLineStyle.wdLineStyleSingle;
            tbl.Borders.OutsideLineStyle = WdLineStyle.wdLineStyleSingle;

            //글꼴 및 크기
            tbl.Range.Font.Size = 10;

            //글자 셀 크기 설정
            tbl.Columns[1].Width = 96;
            tbl.Columns[2].Width = 96;
            tbl.Columns[3].Width = 150;
            tbl.Columns[4].Width = 150;

            tbl.Columns[1].Cells[1].Range.Text = "Test temp. (°C)";
            tbl.Columns[2].Cells[1].Range.Text = "Voltage (Vd.c.)";
            SetSubscript(tbl, 1, 2, "d.c.", 4);
            tbl.Columns[3].Cells[1].Range.Text = "RF output power (㏈m)";
            SetFont(tbl, 1, 3, "㏈", 1);

            // bHighChannel picks the frequency pair for the row 2 labels. For example, N40 with
            // bHighChannel false shows 5 190 and 5 310 ㎒.
            switch (type)
            {
                case TechType5GHz.A:
                case TechType5GHz.N20:
                case TechType5GHz.AC20:
                    if (bHighChannel)
                    {
                        tbl.Columns[3].Cells[2].Range.Text = "Frequency\n(5 500 ㎒)";
                        tbl.Columns[4].Cells[2].Range.Text = "Frequency\n(5 700 ㎒)";
                    }
                    else
                    {
                        tbl.Columns[3].Cells[2].Range.Text = "Frequency\n(5 180 ㎒)";
                        tbl.Columns[4].Cells[2].Range.Text = "Frequency\n(5 320 ㎒)";
                    }
                    break;
                case TechType5GHz.N40:
                case TechType5GHz.AC40:
                    if (bHighChannel)
                    {
                        tbl.Columns[3].Cells[2].Range.Text = "Frequency\n(5 510 ㎒)";
                        tbl.Columns[4].Cells[2].Range.Text = "Frequency\n(5 670 ㎒)";
                    }
                    else
                    {
                        tbl.Columns[3].Cells[2].Range.Text = "Frequency\n(5 190 ㎒)";
                        tbl.Columns[4].Cells[2].Range.Text = "Frequency\n(5 310 ㎒)";
                    }
                    break;
                case TechType5GHz.AC80:
                    if (bHighChannel)
                    {
                        tbl.Columns[3].Cells[2].Range.Text = "Frequency\n(5 530 ㎒)";
                        tbl.Columns[4].Cells[2].Range.Text = "Frequency\n(5 610 ㎒)";
                    }
                    else
                    {
                        tbl.Columns[3].Cells[2].Range.Text = "Frequency\n(5 210 ㎒)";
                        tbl.Columns[4].Cells[2].Range.Text = "Frequency\n(5 290 ㎒)";
                    }
                    break;
                default:
                    System.Windows.MessageBox.Show("No Expected Type");
                    LogToFile("No Expected Type in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    break;
            }
            SetFont(tbl, 2, 3, "㎒", 1);
            SetFont(tbl, 2, 4, "㎒", 1);

            // Rows[1], Rows[2]의 글자 속성: Bold, 배경: 회색
            System.Drawing.Color gray = System.Drawing.Color.FromArgb(0xC0, 0xC0, 0xC0);
            WdColor WinWdColor = (WdColor)(gray.R + (256 * gray.G) + (256 * 256 * gray.B));

            for (int i = 1; i <= 2; i++)
            {
                tbl.Rows[i].Range.Bold = 1;
                tbl.Rows[i].Range.Shading.BackgroundPatternColor = WinWdColor;
            }

            // The alignment {0,4} pads the number to four characters, so -20 becomes " -20" and 23
            // becomes "  23". This keeps the three temperature labels the same width.
            tbl.Rows[3].Cells[1].Range.Text = string.Format("Tnom = {0,4}", -20);
            SetSubscript(tbl, 3, 1, "nom", 3);
            tbl.Rows[4].Cells[1].Range.Text = string.Format("Tnom = {0,4}", 23);
            SetSubscript(tbl, 4, 1, "nom", 3);
            tbl.Rows[5].Cells[1].Range.Text = string.Format("Tnom = {0,4}", 70);
            SetSubscript(tbl, 5, 1, "nom", 3);
            // Only row 3 gets the voltage text, because rows 3 to 5 of column 2 are merged into
            // one cell below.
            tbl.Rows[3].Cells[2].Range.Text = "Vnom = 14.4";
            SetSubscript(tbl, 3, 2, "nom", 3);

            // i takes the values 0, 2 and 4, so i / 2 + sRow gives rows 3, 4 and 5. Each row uses
            // one pair of entries: index i is the P value and index i + 1 the AV value. Both low
            // and high therefore need at least six entries, which GetPowerCh4 supplies.
            int sRow = 3;
            for (int i = 0; i < 6; i += 2)
            {
                // The arguments are strings, so the 5F part of the format has no effect. Only the
                // width 6 applies, which right-aligns the value: "12.34" becomes " 12.34".
                tbl.Rows[i / 2 + sRow].Cells[3].Range.Text = string.Format("P = {0,6:5F} ㏈m\n", low[i]) +
                                                             string.Format("AV = {0,6:5F} ㏈m", low[i + 1]);

                tbl.Rows[i / 2 + sRow].Cells[4].Range.Text = string.Format("P = {0,6:5F} ㏈m\n", high[i]) +
                                                             string.Format("AV = {0,6:5F} ㏈m", high[i + 1]);

                SetFont(tbl, i / 2 + sRow, 3, "㏈", 1);
                SetFont(tbl, i / 2 + sRow, 4, "㏈", 1);


            }

            // Merges come after all cell writes so that the Rows[i].Cells[j] indices above still
            // refer to the plain 5×4 grid. The voltage cell spans rows 3 to 5.
            tbl.Cell(1, 3).Merge(tbl.Cell(1, 4));
            tbl.Cell(3, 2).Merge(tbl.Cell(5, 2));
            tbl.Cell(1, 1).Merge(tbl.Cell(2, 1));
            tbl.Cell(1, 2).Merge(tbl.Cell(2, 2));


            return bResult;
        }


        /// <summary>
        /// 채널 넘버 다른 버전, 시험결과서 버전 차이
        /// </summary>
        bool MakeCh4SingleFreqTable(string bookMark, TechType5GHz type, List<string> data1, List<string> data2, bool bHighChannel)
        {
            // Returns false only when the bookmark is missing. Only data1 is read below, and it
            // needs at least six entries.
            bool bResult = true;

            object oMissing = System.Reflection.Missing.Value;

            Microsoft.Office.Interop.Word.Range rng = GetBookMarkRange(bookMark, true);

            if (rng == null)
            {
                return false;
            }

            //8행 3열짜리 표 생성
            Table tbl = WordDoc.Tables.Add(rng, 8, 3, ref oMissing, ref oMissing);

            tbl.Rows.LeftIndent = 10;
            tbl.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;

            //외곽선 설정
            tbl.Borders.InsideLineStyle = WdLineStyle.wdLineStyleSingle;
            tbl.Borders.OutsideLineStyle = WdLineStyle.wdLineStyleSingle;

            //글꼴 및 크기
            tbl.Range.Font.Size = 10;

            //글자 셀 크기 설정
            tbl.Columns[1].Width = 96;
            tbl.Columns[2].Width = 96;
            tbl.Columns[3].Width = 300;

            tbl.Columns[1].Cells[1].Range.Text = "Test temp. (°C)";
            tbl.Columns[2].Cells[1].Range.Text = "Voltage (Vd.c.)";
            SetSubscript(tbl, 1, 2, "d.c.", 4);
            tbl.Columns[3].Cells[1].Range.Text = "RF output power (㏈m)";
            SetFont(tbl, 1, 3, "㏈", 1);

            // Unlike MakeCh4Table, this table has a single frequency column, and its label is
            // chosen by the type alone.
            switch (type)
            {
                case TechType5GHz.A:
                    tbl.Columns[3].Cells[2].Range.Text = "Frequency\n(5 500 ㎒)";
                    break;
                case TechType5GHz.N20:
                    tbl.Columns[3].Cells[2].Range.Text = "Frequency\n(5 500 ㎒)";
                    break;
                case TechType5GHz.N40:
                    tbl.Columns[3].Cells[2].Range.Text = "Frequency\n(5 510 ㎒)";
                    break;
                case TechType5GHz.AC80:
                    tbl.Columns[3].Cells[2].Range.Text = "Frequency\n(5 530 ㎒)";
                    break;
                default:
                    System.Windows.MessageBox.Show("No Expected Type");
                    LogToFile("No Expected Type in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    break;
            }
            SetFont(tbl, 2, 3, "㎒", 1);

            // Rows[1], Rows[2]의 글자 속성: Bold, 배경: 회색
            System.Drawing.Color gray = System.Drawing.Color.FromArgb(0xC0, 0xC0, 0xC0);
            WdColor WinWdColor = (WdColor)(gray.R + (256 * gray.G) + (256 * 256 * gray.B));

            for (int i = 1; i <= 2; i++)
            {
                tbl.Rows[i].Range.Bold = 1;
                tbl.Rows[i].Range.Shading.BackgroundPatternColor = WinWdColor;
            }

            // The temperature labels go on rows 3, 5 and 7, which are the rows that receive the P
            // values below. Tabs separate the parts of each label instead of spaces.
            tbl.Rows[3].Cells[1].Range.Text = string.Format("Tnom\t=\t{0,4}", -20);
            SetSubscript(tbl, 3, 1, "nom", 3);
            tbl.Rows[5].Cells[1].Range.Text = string.Format("Tnom\t=\t{0,4}", 23);
            SetSubscript(tbl, 5, 1, "nom", 3);
            tbl.Rows[7].Cells[1].Range.Text = string.Format("Tnom\t=\t{0,4}", 70);
            SetSubscript(tbl, 7, 1, "nom", 3);
            tbl.Rows[3].Cells[2].Range.Text = "Vnom\t=\t14.4";
            SetSubscript(tbl, 3, 2, "nom", 3);

            // Entry i goes to row i + 3. Even i gives a P line on rows 3, 5 and 7; odd i gives an
            // AV line on rows 4, 6 and 8. For example, data1[1] lands on row 4 as the AV value for
            // -20.
            for (int i = 0; i < 6; i++)
            {
                if (i % 2 == 0)
                {
                    tbl.Rows[i + 3].Cells[3].Range.Text = string.Format("P\t=\t{0,6:5F}\t㏈m", data1[i]);
                }
                else
                {
                    tbl.Rows[i + 3].Cells[3].Range.Text = string.Format("AV\t=\t{0,6:5F}\t㏈m", data1[i]);
                }
            }

            // No cells are merged in this table, so column 2 below row 3 stays empty.
            return bResult;
        }

        /// <summary>
        /// Fills data1 and data2 with six consecutive rows starting at dataRow. For example,
        /// dataRow 60 reads rows 60 to 65. Both lists must be non-null, and they are cleared first
        /// so that repeated calls do not append.
        /// </summary>
        bool GetPowerCh4(string sheetName, int dataRow, ref List<string> data1, ref List<string> data2, bool bHighChannel)
        {
            bool bResult = true;
            _Worksheet data = ExcelWorkbook.Sheets[sheetName];

            data1.Clear();
            data2.Clear();

            // N and R are the low-channel columns; V and Z replace them when bHighChannel is true.
            // The result follows MakeCh4Table's layout: each list holds P,AV pairs for the three
            // temperatures.
            string col1 = "N";
            string col2 = "R";

            if (bHighChannel)
            {
                col1 = "V";
                col2 = "Z";
            }

            for (int i = 0; i < 6; i++)
            {
                // data1 always comes from the first column and data2 from the second. Callers pass
                // them as MakeCh4Table's low and high, which fill table columns 3 and 4.
                data1.Add(GetCellString(data, dataRow + i, col1, 2));
                data2.Add(GetCellString(data, dataRow + i, col2, 2));
            }
            return bResult;
        }

        /// <summary>
        /// CH4의 전력밀도 테이블 작성
        /// </summary>
        bool MakeCh4PowerDensityTable(Microsoft.Office.Interop.Word.Range range, TechType5GHz type, string data1, string data2, bool bHighChannel)
        {
            // Unlike the bookmark-based methods, this method takes the target range directly. It
            // returns false only when that range is null.
            bool bResult = true;

            object oMissing = System.Reflection.Missing.Value;

            if (range == null)
            {
                return false;
            }

            //4행 3열짜리 표 생성
            Table tbl = WordDoc.Tables.Add(range, 4, 3, ref oMissing, ref oMissing);

            tbl.Rows.LeftIndent = 10;
            tbl.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;

            //외곽선 설정
            tbl.Borders.InsideLineStyle = WdLineStyle.wdLineStyleSingle;
            tbl.Borders.OutsideLineStyle = WdLineStyle.wdLineStyleSingle;

            //글꼴 및 크기
            tbl.Range.Font.Size = 10;

            //셀 높이
            tbl.Rows.Height = 20;

            //글자 셀 크기 설정
            tbl.Columns[1].Width = 164;
            tbl.Columns[2].Width = 164;
            tbl.Columns[3].Width = 164;

            tbl.Columns[1].Cells[1].Range.Text = "Test";
            tbl.Columns[2].Cells[1].Range.Text = "Power Density";
            // The frequency pair depends only on bHighChannel; the type argument does not change
            // any label.
            if (bHighChannel)
            {
                tbl.Columns[2].Cells[2].Range.Text = "Frequency (5 500 ㎒)";
                tbl.Columns[3].Cells[2].Range.Text = "Frequency (5 700 ㎒)";
            }
            else
            {
                tbl.Columns[2].Cells[2].Range.Text = "Frequency (5 180 ㎒)";
                tbl.Columns[3].Cells[2].Range.Text = "Frequency (5 320 ㎒)";
            }
            SetFont(tbl, 2, 2, "㎒", 1);
            SetFont(tbl, 2, 3, "㎒", 1);

            // Rows[1], Rows[2]의 글자 속성: Bold, 배경: 회색
            System.Drawing.Color gray = System.Drawing.Color.FromArgb(0xC0, 0xC0, 0xC0);
            WdColor WinWdColor = (WdColor)(gray.R + (256 * gray.G) + (256 * 256 * gray.B));

            for (int i = 1; i <= 2; i++)
            {
                tbl.Rows[i].Range.Bold = 1;
                tbl.Rows[i].Range.Shading.BackgroundPatternColor = WinWdColor;
            }

            // Rows 3 and 4 are set to not bold explicitly, so that only the two header rows appear
            // bold.
            for (int i = 3; i <= 4; i++)
            {
                tbl.Rows[i].Range.Bold = 0;
            }

            tbl.Rows[3].Cells[1].Range.Text = "Maximum Power Density\n(㏈m/㎒)";
            tbl.Rows[4].Cells[1].Range.Text = "Power Density limit\n(㏈m/㎒)";

            SetFont(tbl, 3, 1, "㏈", 1);
            SetFont(tbl, 3, 1, "㎒", 1);
            SetFont(tbl, 4, 1, "㏈", 1);
            SetFont(tbl, 4, 1, "㎒", 1);

            // data1 and data2 go in as given, with no unit added. The unit appears in the column 1
            // label.
            tbl.Rows[3].Cells[2].Range.Text = data1;
            tbl.Rows[3].Cells[3].Range.Text = data2;
            // The limit row is fixed text, "10" under the first frequency and "7" under the
            // second, whichever channel set is chosen.
            tbl.Rows[4].Cells[2].Range.Text = "10";
            tbl.Rows[4].Cells[3].Range.Text = "7";

            // These two merges run last so that the writes above still address the unmerged 4×3
            // grid.
            tbl.Cell(1, 2).Merge(tbl.Cell(1, 3));
            tbl.Cell(1, 1).Merge(tbl.Cell(2, 1));

            return bResult;
        }

        /// <summary>
        /// 채널 4 용 - 전력 밀도 값 읽어옴
        /// </summary>
        bool GetCh4Density(string sheetName, TechType5GHz type, ref string data1, ref string data2, bool bHighChannel)
        {
            // Reads one density value for each of the two frequencies from the same row. The
            // columns are L and P, or T and X when bHighChannel is true.
            bool bResult = true;

            _Worksheet data = ExcelWorkbook.Sheets[sheetName];
            string col1 = "L";
            string col2 = "P";

            if (bHighChannel)
            {
                col1 = "T";
                col2 = "X";
            }

            // The row starts at 83 so that it has a value on every path. After the message for an
            // unlisted type, columns on row 83 are still read.
            int row = 83;
            
            switch (type)
            {
                case TechType5GHz.A:
                    row = 83;
                    break;
                case TechType5GHz.N20:
                    row = 84;
                    break;
                case TechType5GHz.AC20:
                    row = 85;
                    break;
                default:
                    System.Windows.MessageBox.Show("No Expected Type");
                    LogToFile("No Expected Type in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    break;
            }

            // Both values are read after the switch, so data1 and data2 are always overwritten,
            // unlike in GetOBData.
            data1 = GetCellString(data, row, col1, 2);
            data2 = GetCellString(data, row, col2, 2);

            return bResult;
        }

        //채널 8에서 사용됨
        bool ExtractPicFromExcel(int baseNum, string folderPath, _Worksheet sheet)
        {
            // Writes one PNG into folderPath for each chart shape. Pictures are skipped, and the
            // method returns true in every case.
            string filePath = string.Empty;
            object oMissing = System.Reflection.Missing.Value;
            
            // Shapes is 1-based. The chart is fetched from ChartObjects by the shape's name, as
            // its index there differs from i when a picture comes before it.
            for (int i = 1; i <= sheet.Shapes.Count; i++)
            {
                // Shapes.Count is read on each pass. The loop only reads shapes and exports
                // charts, so the count stays the same.
                Microsoft.Office.Interop.Excel.Shape shape = sheet.Shapes.Item(i);
                if (shape.Type == MsoShapeType.msoPicture)
                {
                }
                else if (shape.Type == MsoShapeType.msoChart)
                {
                    ChartObject chartObj = sheet.ChartObjects(shape.Name) as ChartObject;
                    chartObj.Select(System.Reflection.Missing.Value);
                    Microsoft.Office.Interop.Excel.Chart chart = chartObj.Chart;

                    // The file number uses the shape index i, so pictures still take up numbers.
                    // With baseNum 10 and shapes [picture, chart], the chart is saved as
                    // Chart12.png.
                    filePath = folderPath + "\\Chart" + (baseNum + i).ToString() + ".png";
                    // Export writes to the path as built, joined with a backslash. folderPath
                    // should therefore not end with one.
                    chart.Export(filePath, "PNG", oMissing);
                }
            }

            return true;
        }

        //채널 8에서 사용됨
        //문자열에 3번째 "_" 기호의 인덱스 반환 함수
        int IndexOfThird(string source)
        {
            // For "a_b_c_d" this returns 5. With fewer than three "_" the result is -1.
            int result = 0;
            // With no "_" at all this returns -1, and the next search starts again at index 0,
            // finding nothing. The guard on the third search keeps a -1 from the second one from
            // being passed on.
            result = source.IndexOf("_", result);
            result = source.IndexOf("_", result + 1);
            if (result >= 0) result = source.IndexOf("_", result + 1);
            return result;
        }

        //채널 8 포맷
        bool MakeCh8PowerDFSTable(string bookMark, List<string> modeList, List<string> freqList, List<string> dataList, bool bClosingTime)
        {
            // Returns false only when the bookmark is missing. modeList needs two entries, and
            // freqList and dataList need four each.
            bool bResult = true;
            object oMissing = System.Reflection.Missing.Value;

            Microsoft.Office.Interop.Word.Range rng = GetBookMarkRange(bookMark, true);

            if (rng == null)
            {
                return false;
            }

            //5행 4열짜리 표 생성
            Table tbl = WordDoc.Tables.Add(rng, 5, 4, ref oMissing, ref oMissing);

            tbl.Rows.LeftIndent = 10;
            tbl.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;

            //외곽선 설정
            tbl.Borders.InsideLineStyle = WdLineStyle.wdLineStyleSingle;
            tbl.Borders.OutsideLineStyle = WdLineStyle.wdLineStyleSingle;

            //글꼴 및 크기
            tbl.Range.Font.Size = 10;

            //셀 높이
            tbl.Rows.Height = 20;

            //글자 셀 크기 설정
            tbl.Columns[1].Width = 92;
            tbl.Columns[2].Width = 100;
            tbl.Columns[3].Width = 150;
            tbl.Columns[4].Width = 150;

            tbl.Columns[1].Cells[1].Range.Text = "Mode";
            tbl.Columns[2].Cells[1].Range.Text = "Frequency\n(㎒)";

            // The same table shows either closing transmission times or channel move times.
            // bClosingTime chooses the column 3 heading and the limit text in every data row.
            if (bClosingTime)
            {
                tbl.Columns[3].Cells[1].Range.Text = "Aggregate channel closing\ntransmission time (㎳)";
            }
            else
            {
                tbl.Columns[3].Cells[1].Range.Text = "Channel Move Time (sec)";
            }

            tbl.Columns[4].Cells[1].Range.Text = "Limit";

            SetFont(tbl, 1, 2, "㎒", 1);
            SetFont(tbl, 1, 3, "㎳", 1);

            // Rows[1]의 글자 속성: Bold, 배경: 회색
            System.Drawing.Color gray = System.Drawing.Color.FromArgb(0xC0, 0xC0, 0xC0);
            WdColor WinWdColor = (WdColor)(gray.R + (256 * gray.G) + (256 * 256 * gray.B));

            // This loop runs only for row 1, since the table has a single header row.
            for (int i = 1; i <= 1; i++)
            {
                tbl.Rows[i].Range.Bold = 1;
                tbl.Rows[i].Range.Shading.BackgroundPatternColor = WinWdColor;
            }

            // Each mode name is written only in the first of its two rows. The merges below
            // stretch it over the second row.
            tbl.Columns[1].Cells[2].Range.Text = modeList[0];
            tbl.Columns[1].Cells[4].Range.Text = modeList[1];

            for (int i = 2; i <= 5; i++)
            {
                if (bClosingTime)
                {
                    tbl.Columns[4].Cells[i].Range.Text = "Not exceed 1 000 ㎳";
                }
                else
                {
                    tbl.Columns[4].Cells[i].Range.Text = "Not exceed 10 sec";
                }
                
                // Row i takes entry i - 2 of each list. GetDataCh8 fills those lists in the order
                // of sheet rows 109, 111, 116 and 118, so table rows 2 to 5 follow that order.
                tbl.Columns[2].Cells[i].Range.Text = freqList[i - 2];
                tbl.Columns[3].Cells[i].Range.Text = dataList[i - 2];
            }

            // These merges run after every per-row write, so the column indices used in the loop
            // are still the unmerged ones.
            tbl.Cell(2, 1).Merge(tbl.Cell(3, 1));
            tbl.Cell(4, 1).Merge(tbl.Cell(5, 1));

            return bResult;
        }

        //톱니 모양 그래프 아래 부분 테이블
        bool MakeCh8SubTable(string bookMark, List<string> freqList, List<string> dataList)
        {
            // Returns false only when the bookmark is missing. freqList and dataList each need
            // four entries, and every dataList entry must convert to a number.
            bool bResult = true;
            object oMissing = System.Reflection.Missing.Value;

            Microsoft.Office.Interop.Word.Range rng = GetBookMarkRange(bookMark, true);

            if (rng == null)
            {
                return false;
            }

            //4행 2열짜리 표 생성
            Table tbl = WordDoc.Tables.Add(rng, 4, 2, ref oMissing, ref oMissing);

            tbl.Rows.LeftIndent = 10;
            tbl.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;

            //외곽선 설정
            tbl.Borders.InsideLineStyle = WdLineStyle.wdLineStyleSingle;
            tbl.Borders.OutsideLineStyle = WdLineStyle.wdLineStyleSingle;

            //글꼴 및 크기
            tbl.Range.Font.Size = 10;

            //글자 셀 크기 설정
            tbl.Columns[1].Width = 100;
            tbl.Columns[2].Width = 230;

            // The labels are fixed: rows 1 and 2 belong to "11a" and rows 3 and 4 to "11ac_VHT80",
            // matching the list order.
            tbl.Columns[1].Cells[1].Range.Text = "11a";
            tbl.Columns[1].Cells[3].Range.Text = "11ac_VHT80";

            for (int i = 0; i < 4; i++)
            {
                // The value is halved as a number, so "250" becomes "2 × 125 = 250" and "7"
                // becomes "2 × 3.5 = 7".
                tbl.Columns[2].Cells[i + 1].Range.Text = string.Format("{0} ㎒ : 2 ×\t{1}\t=\t{2}\t㎳",
                    freqList[i], Convert.ToDouble(dataList[i]) / 2, dataList[i]);
            }

            // The merges are done after the loop, which addresses column 2 cells by row number 1
            // to 4.
            tbl.Cell(1, 1).Merge(tbl.Cell(2, 1));
            tbl.Cell(3, 1).Merge(tbl.Cell(4, 1));

            return bResult;
        }

        //CH 8
        bool GetDataCh8(string sheetName, ref List<string> modeList, ref List<string> freqList, ref List<string> closingTimeList, ref List<string> chMoveTimeList)
        {
            // Reads six sheet cells for modes and frequencies and eight for the time values. Each
            // list is cleared first, so all four must be non-null.
            bool bResult = true;

            _Worksheet data = ExcelWorkbook.Sheets[sheetName];

            modeList.Clear(); freqList.Clear(); closingTimeList.Clear(); chMoveTimeList.Clear();

            string closeCol = "P";
            string moveCol = "R";
            // The mode names come from rows 109 and 116, the first row of each pair. Rows 111 and
            // 118 supply only the second frequency and its times.
            modeList.Add(GetCellString(data, 109, "B"));
            modeList.Add(GetCellString(data, 116, "B"));

            // Every list is filled in the same row order, 109, 111, 116, 118. Index k therefore
            // refers to the same measurement in freqList, closingTimeList and chMoveTimeList.
            freqList.Add(GetCellFreq(data, 109, "L", 0));
            freqList.Add(GetCellFreq(data, 111, "L", 0));
            freqList.Add(GetCellFreq(data, 116, "L", 0));
            freqList.Add(GetCellFreq(data, 118, "L", 0));

            // Closing times are read from column P with GetCellIntTypeString. Move times below are
            // read from column R with GetCellFreq, using 3 as the last argument instead of 0.
            closingTimeList.Add(GetCellIntTypeString(data, 109, closeCol));
            closingTimeList.Add(GetCellIntTypeString(data, 111, closeCol));
            closingTimeList.Add(GetCellIntTypeString(data, 116, closeCol));
            closingTimeList.Add(GetCellIntTypeString(data, 118, closeCol));

            chMoveTimeList.Add(GetCellFreq(data, 109, moveCol, 3));
            chMoveTimeList.Add(GetCellFreq(data, 111, moveCol, 3));
            chMoveTimeList.Add(GetCellFreq(data, 116, moveCol, 3));
            chMoveTimeList.Add(GetCellFreq(data, 118, moveCol, 3));

            return bResult;
        }
    }
}
