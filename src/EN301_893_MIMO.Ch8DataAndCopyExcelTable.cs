/*
 * Builds the section 8 pieces of an EN 301 893 MIMO Word report from Excel worksheets. GetDataCh8
 * reads four frequency rows into three parallel lists. MakeCh8SubTable then turns a frequency list
 * and a data list into a 4 x 2 Word table at a bookmark, with two modes in merged cells.
 * CopyExcelTable pastes a bordered block of worksheet cells into a Word range through the
 * clipboard. It retries up to three times when the Excel call fails.
 */
using System;
using System.Collections.Generic;

namespace RadioCEReportMaker
{
    internal partial class EN301_893_MIMO : ReportBase
    {
        /// <summary>
        /// 8.x - 프로토타입 bookMark에 4 x 2 테이블 생성<br/>
        /// Freq(㎒) : 2 × Data/2 = Data(㎳)
        /// </summary>
        private bool MakeCh8SubTable(string bookMark, List<string> modeList, List<string> freqList, List<string> dataList)
        {
            // Stays true; the method returns false only when the bookmark cannot be resolved.
            bool bRet = true;
            
            // Type.Missing fills the optional interop arguments, leaving Word's defaults for table
            // behaviour.
            object nullObj = Type.Missing;

            //테이블 생성
            Microsoft.Office.Interop.Word.Range range = GetBookMarkRange(bookMark, true);
            // Without a range there is nowhere to insert the table, so the caller gets false.
            if (range == null)
            {
                return false;
            }
            // The table is fixed at four rows and two columns, matching the four readings
            // GetDataCh8 produces per list.
            Microsoft.Office.Interop.Word.Table tbl = WordDoc.Tables.Add(range, 4, 2, ref nullObj, ref nullObj);

            //테이블 크기 조정/스타일 설정
            tbl.Rows.LeftIndent = 10;
            tbl.Range.ParagraphFormat.Alignment =
                Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;
            tbl.Borders.InsideLineStyle = Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleSingle;
            tbl.Borders.OutsideLineStyle = Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleSingle;
            tbl.Range.Font.Size = 10;
            tbl.Columns[1].Width = 100;
            tbl.Columns[2].Width = 250;

            //데이터 입력
            int nTotalRows = 4;
            for (int i = 0; i < nTotalRows; i++)
            {
                // Each row i gets "freq ㎒ : 2 × half = data ㎳", e.g. data "120" prints "2 × 60 =
                // 120" and "7" prints "2 × 3.5 = 7".
                tbl.Columns[2].Cells[i + 1].Range.Text = string.Format("{0} ㎒ : 2 × {1}\t=\t{2}\t㎳",
                    freqList[i], Convert.ToDouble(dataList[i]) / 2, dataList[i]);
            }
            // Two iterations cover the four rows: modes go into column 1, and rows 1-2 and 3-4 are
            // merged into one cell each, so modeList needs at least two entries.
            for (int i = 0; i < (nTotalRows / 2); i++)
            {
                tbl.Columns[1].Cells[i + 1].Range.Text = modeList[i];
                // For i = 1 this merges cells (3,1) and (4,1), so each mode spans two frequency
                // rows.
                tbl.Cell(i * 2 + 1, 1).Merge(tbl.Cell(i * 2 + 2, 1));
            }
            // The table already lives in the document.
            return bRet;
        }

        /// <summary>
        /// 8.x - Frequency 및 Result 2개 데이터 및 FileName 가져오기
        /// </summary>
        private bool GetDataCh8(
            Microsoft.Office.Interop.Excel._Worksheet sheet1, 
            Microsoft.Office.Interop.Excel._Worksheet sheet_ax, 
            ref List<string> freqList, ref List<string> data1List, ref List<string> data2List)
        {
            // Always true; no step here reports failure.
            bool bRet = true;

            // Column letters for frequency (N), a whole-number value (R) and a value read through
            // GetCellFreq (T).
            string sFieldFre = "N";
            string sFieldR   = "R";
            string sField    = "T";

            // Rows 132, 134, 136 and 138 are read in the same order for all three lists, so index
            // i refers to one row. Entries are appended, not replacing existing contents.
            freqList.Add(GetCellString(sheet1,  132, sFieldFre));
            freqList.Add(GetCellString(sheet1,  134, sFieldFre));
            freqList.Add(GetCellString(sheet1,  136, sFieldFre));
            freqList.Add(GetCellString(sheet1,  138, sFieldFre));
            data1List.Add(GetCellIntTypeString(sheet1, 132, sFieldR));
            data1List.Add(GetCellIntTypeString(sheet1, 134, sFieldR));
            data1List.Add(GetCellIntTypeString(sheet1, 136, sFieldR));
            data1List.Add(GetCellIntTypeString(sheet1, 138, sFieldR));
            // The 3 is passed through to GetCellFreq as given.
            data2List.Add(GetCellFreq(sheet1, 132, sField, 3));
            data2List.Add(GetCellFreq(sheet1, 134, sField, 3));
            data2List.Add(GetCellFreq(sheet1, 136, sField, 3));
            data2List.Add(GetCellFreq(sheet1, 138, sField, 3));

            return bRet;
        }

        /// <summary>
        /// <para>복제/붙여넣기 프로시져(영역 단위) : Borders 설정 포함</para>
        /// </summary>
        private void CopyExcelTable(
            Microsoft.Office.Interop.Word.Range range,
            string sheetName, int rowStart, int rowEnd, string colStart, string colEnd, double cellWidth)
        {
            try
            {
                // The sheet is reached through dynamic, so errors in any of these calls surface as
                // exceptions caught below.
                dynamic tblSheet = ExcelWorkbook.Sheets[sheetName];
                // The sheet is unprotected before its widths and borders are changed.
                tblSheet.Unprotect("300328");
                System.Threading.Thread.Sleep(500);
                tblSheet.Columns[colStart + ":" + colEnd].ColumnWidth = cellWidth;
                // Builds A1-style corners, e.g. colStart "B" and rowStart 5 give "B5".
                string sRange = string.Format("{0}{1}", colStart, rowStart);
                string eRange = string.Format("{0}{1}", colEnd, rowEnd);
                // Continuous borders are applied to the whole block so they appear in the pasted
                // copy.
                tblSheet.Range[sRange, eRange].Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                dynamic tblSheetRange = tblSheet.Range[tblSheet.Cells[rowStart, colStart], tblSheet.Cells[rowEnd, colEnd]];
                // The copy goes through the clipboard, and pasting at the Word range places the
                // cells there.
                tblSheetRange.Copy();
                range.Select();
                range.Paste();
            }
            catch (Exception)
            {
                // First failure: wait 500 ms and redo every step from the start. Rerunning width
                // and border setting only sets the same values again.
                LogWarning("Call rejected by Callee. Rery.");
                System.Threading.Thread.Sleep(500);
                try
                {
                    dynamic tblSheet = ExcelWorkbook.Sheets[sheetName];
                    tblSheet.Unprotect("300328");
                    System.Threading.Thread.Sleep(500);
                    tblSheet.Columns[colStart + ":" + colEnd].ColumnWidth = cellWidth;
                    
                    string sRange = string.Format("{0}{1}", colStart, rowStart);
                    string eRange = string.Format("{0}{1}", colEnd, rowEnd);
                    tblSheet.Range[sRange, eRange].Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    
                    dynamic tblSheetRange = tblSheet.Range[tblSheet.Cells[rowStart, colStart], tblSheet.Cells[rowEnd, colEnd]];
                    tblSheetRange.Copy();
                    range.Select();
                    range.Paste();
                }
                catch (Exception)
                {
                    // Second failure: wait 1000 ms before the third and last attempt.
                    LogWarning("Call rejected by Callee. Rery.");
                    System.Threading.Thread.Sleep(1000);
                    try
                    {
                        dynamic tblSheet = ExcelWorkbook.Sheets[sheetName];
                        tblSheet.Unprotect("300328");
                        System.Threading.Thread.Sleep(500);
                        tblSheet.Columns[colStart + ":" + colEnd].ColumnWidth = cellWidth;
                        
                        string sRange = string.Format("{0}{1}", colStart, rowStart);
                        string eRange = string.Format("{0}{1}", colEnd, rowEnd);
                        tblSheet.Range[sRange, eRange].Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;

                        dynamic tblSheetRange = tblSheet.Range[tblSheet.Cells[rowStart, colStart], tblSheet.Cells[rowEnd, colEnd]];

                        tblSheetRange.Copy();
                        range.Select();
                        range.Paste();
                    }
                    catch (Exception ex)
                    {
                        // A third failure is logged as an error and not rethrown, so the caller
                        // continues without the table.
                        LogError(ex.ToString());
                    }
                }

            }
        }
    }
}
