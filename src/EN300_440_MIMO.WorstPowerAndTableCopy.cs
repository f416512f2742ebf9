using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RadioCEReportMaker
{
    partial class EN300_440_MIMO : ReportBase
    {
        /// <summary>
        /// Extract channel and power from excel to report
        /// </summary>
        /// <param name="channelList">Channel List</param>
        /// <param name="PowerList">Measured power list</param>
        /// <param name="sheetName">xls sheet name</param>
        /// <returns>false if any reading is empty</returns>
        private bool GetWorstPower(ref List<string> channelList, ref List<string> PowerList, string sheetName)
        {
            bool res = true;
            _Worksheet sheet = ExcelWorkbook.Sheets[sheetName];
            //Clear list for store readings
            channelList.Clear();
            PowerList.Clear();
            //Read predefined colcells
            string chanCol = "H";
            string powCol = "I";
            int rowStart = 6;
            int rowEnd = 18;

            for (int i = rowStart; i <= rowEnd; i++)
            {
                channelList.Add(GetCellString(sheet, i, chanCol));
                // Power goes through the under-point-2 reader, while the channel is read as plain
                // text.
                PowerList.Add(GetCellString_UnderPoint2(sheet, i, powCol));
            }
            // An empty cell does not stop the read. All 13 entries are still added, and the method
            // only returns false afterwards.
            foreach (string s in PowerList)//break/return if null
                if (s == "" || s == string.Empty)
                    res = false;
            foreach (string s in channelList)//break/return if null
                if (s == "" || s == string.Empty)
                    res = false;
            return res;
        }

        private void ResizeTable(Microsoft.Office.Interop.Word.Range range)
        {
            int attemptNum = 5;
            LogDebug("Resizing Added Table");
            for (int i = 0; i < attemptNum; i++)//and re try max attemptNum times
                try
                {
                    Table tb = range.Tables[1];
                    tb.Range.Font.Size = 10;
                    // The preferred width is in points, and the font size of 10 applies to every
                    // cell of the table.
                    tb.PreferredWidth = 492;
                    break; //if the code didn't wait to the exception it breaks from the loop
                }
                catch (Exception)//if code failed to resize the table
                {
                    // The wait grows with each attempt: 0, 500, 1000, 1500 and 2000 ms. The first
                    // retry therefore runs at once. After five failures the table keeps its pasted
                    // size and nothing is thrown or logged.
                    System.Threading.Thread.Sleep(i * 500);
                    continue;
                }
        }


        /// <summary>
        /// Copy cell of range from Excel sheet to word formatted
        /// </summary>
        /// <param name="range">Word Range</param>
        /// <param name="sheetName">Sheet Name</param>
        /// <param name="rowStart">Start Row</param>
        /// <param name="rowEnd">End Row</param>
        /// <param name="colStart">Start Col</param>
        /// <param name="colEnd">End Col</param>
        /// <param name="cellWidth">Column width</param>
        private void CopyExcelTable(Microsoft.Office.Interop.Word.Range range, string sheetName, int rowStart, int rowEnd,
                                                        string colStart, string colEnd, double cellWidth)
        {
            try
            {
                //Set Excel sheet protection off
                _Worksheet sheet = ExcelWorkbook.Sheets[sheetName];
                // Sheet protection is lifted first because the width and border changes below
                // modify the sheet.
                sheet.Unprotect("300328");
                System.Threading.Thread.Sleep(500);
                {
                    //set column with
                    sheet.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                    //Set cell borders
                    string celStart = string.Format("{0}{1}", colStart, rowStart), celEnd = string.Format("{0}{1}", colEnd, rowEnd);
                    // Borders are set before the copy so that they are carried into the Word
                    // table.
                    sheet.Range[celStart, celEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                    //specific the cell to be copied
                    dynamic cellsTable = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];
                    // The copy goes through the clipboard, so the paste below must follow it with
                    // no other clipboard use in between.
                    cellsTable.Copy();
                    //Choose active window and paste there
                    range.Select();
                    range.Paste();
                    // The resize looks for the first table inside the given Word range, so the
                    // paste has to land within that range.
                    ResizeTable(range);
                }
            }
            catch (Exception)//call rejected by callee exception sometimes occur we need re try then
            {
                LogWarning("Call rejected by Callee. Rery.");
                System.Threading.Thread.Sleep(500);
                try
                {
                    //Set Excel sheet protection off
                    _Worksheet sheet = ExcelWorkbook.Sheets[sheetName];
                    sheet.Unprotect("300328");
                    System.Threading.Thread.Sleep(500);
                    {
                        //set column with
                        sheet.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                        //Set cell borders
                        string celStart = string.Format("{0}{1}", colStart, rowStart), celEnd = string.Format("{0}{1}", colEnd, rowEnd);
                        sheet.Range[celStart, celEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                        //specific the cell to be copied
                        dynamic cellsTable = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];
                        cellsTable.Copy();
                        //Choose active window and paste there
                        range.Select();
                        range.Paste();
                        ResizeTable(range);
                    }
                }
                catch (Exception)
                {
                    LogWarning("Call rejected by Callee. Rery.");
                    System.Threading.Thread.Sleep(1000);
                    try
                    {
                        //Set Excel sheet protection off
                        _Worksheet sheet = ExcelWorkbook.Sheets[sheetName];
                        sheet.Unprotect("300328");
                        System.Threading.Thread.Sleep(500);
                        {
                            //set column with
                            sheet.Columns[colStart + ":" + colEnd].ColumnWidth = (float)cellWidth;
                            //Set cell borders
                            string celStart = string.Format("{0}{1}", colStart, rowStart), celEnd = string.Format("{0}{1}", colEnd, rowEnd);
                            sheet.Range[celStart, celEnd].Borders.LineStyle = XlLineStyle.xlContinuous;
                            //specific the cell to be copied
                            dynamic cellsTable = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];
                            cellsTable.Copy();
                            //Choose active window and paste there
                            range.Select();
                            range.Paste();
                            ResizeTable(range);
                        }
                    }
                    catch (Exception ex)
                    {
                        // After the third failure the error is only logged, so the caller carries
                        // on with no table in the report.
                        LogError(ex.ToString());
                    }
                }
            }
        }
    }
}
