/*
 * Drives Excel and Word through COM interop to build a report: one Excel instance and one Word
 * instance start when the object is created, a workbook and a Word template are opened, and
 * worksheet ranges, pictures, text, tables and template files are placed into the Word document at
 * bookmarks or at its end. OpenWord must succeed before the Word methods run, since it sets
 * WordDoc and the template folder they read; OpenExcel sets ExcelWorkbook, which CloseExcel saves,
 * closes and then deletes. The workbook fields and the Excel application are shared by all
 * methods, and the close methods set them to null so ReleaseObject closes workbooks and quits
 * Excel only while they are still set. Progress and errors are written through the main window's
 * log methods.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;

namespace RadioCEReportMaker
{
    partial class ReportBase
    {
        /// <summary>
        /// Both Office applications are started as soon as a ReportBase is constructed, not when a
        /// file is first opened, so every instance holds an Excel and a Word process until
        /// ReleaseObject runs.
        /// </summary>
        protected Excel.Application ExcelApp = new Excel.Application();
        protected Word.Application WordApp = new Word.Application();
        protected Workbook ExcelWorkbook;
        /// <summary>
        /// A second workbook, closed without saving alongside ExcelWorkbook by CloseExcel,
        /// CloseExcelAx and ReleaseObject.
        /// </summary>
        protected Workbook AxWorkbook;
        /// <summary>
        /// The report being built; set by OpenWord and read by every bookmark, table and insert
        /// method, which fail if it is still null.
        /// </summary>
        protected _Document WordDoc;

        /// <summary>
        /// Receives every log call and shows the message boxes when a file cannot be opened.
        /// </summary>
        private MainWindow mainWnd;
        private string templateFolder;     // HeaderFooter.docx 를 연 폴더: 표지와 챕터 템플릿도 여기서 읽는다

        public ReportBase(MainWindow wnd)
        {
            mainWnd = wnd;
        }

        /// <summary>
        /// With alerts off, Excel does not stop to ask questions, for example before SaveAs
        /// overwrites an existing file.
        /// </summary>
        public void SetAlert(bool bEnable)
        {
            ExcelApp.DisplayAlerts = bEnable;
        }

        /// <summary>
        /// Returns false after showing the exception and logging it to file; ExcelWorkbook then
        /// keeps its previous value.
        /// </summary>
        public bool OpenExcel( string filePath )
        {
            try
            {
                LogTitle("Open Excel Worksheet");
                LogDebug( filePath );

                ExcelWorkbook = ExcelApp.Workbooks.Open(filePath);
            }
            catch ( Exception ex)
            {
                mainWnd.ShowMessageBox(ex.ToString(), "Open Excel", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                LogToFile("ErrorCatch[[[[" + ex.ToString() + "]]]]] in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Word is kept hidden while the report is built. The template's folder is stored before
        /// the open call, so it is already set even if that call then fails.
        /// </summary>
        public bool OpenWord( string filePath)
        {
            try
            {
                LogTitle("Open Word Report");
                LogDebug(filePath);

                WordApp.Visible = false;
                templateFolder = Path.GetDirectoryName(filePath);
                WordDoc = WordApp.Documents.Open(filePath);
            }
            catch (Exception ex)
            {
                mainWnd.ShowMessageBox(ex.ToString(), "Open Word", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                LogToFile("ErrorCatch[[[[" + ex.ToString() + "]]]]] in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                return false;
            }
            return true;
        }

        public void CloseExcelAx()
        {
            LogTitle("Excel Close");

            // Closes whichever workbooks are open and clears them, so ReleaseObject does not close
            // them again; after this call ExcelApp is null and OpenExcel cannot be used again on
            // this instance.
            if (ExcelWorkbook != null)
                ExcelWorkbook.Close(false);
            if (AxWorkbook != null)
                AxWorkbook.Close(false);
            ExcelWorkbook = null;
            AxWorkbook = null;
            LogDebug("ExclApp Close");
            ExcelApp.Quit();
            ExcelApp = null;

        }

        /// <summary>
        /// Saves the workbook under the given name, shuts Excel down and then deletes that saved
        /// file, so nothing is left on disk. After this call ExcelApp is null and the instance
        /// cannot open another workbook.
        /// </summary>
        public bool CloseExcel( string strNewName )
        {
            // Square brackets are removed before saving, and the same cleaned name is used for the
            // delete, so both steps refer to the same file; for example "a[1].xlsx" becomes
            // "a1.xlsx".
            strNewName = strNewName.Replace("[", "");
            strNewName = strNewName.Replace("]", "");

            LogTitle("Excel Close");

            LogDebug("Save to temp File :" + strNewName);

            ExcelWorkbook.SaveAs(strNewName);
            ExcelWorkbook.Close(false);
            ExcelWorkbook = null;
            // An extra workbook still open is closed too, so Quit leaves no workbook behind.
            if (AxWorkbook != null)
                AxWorkbook.Close(false);
            AxWorkbook = null;

            LogDebug("ExclApp Close");
            ExcelApp.Quit();
            ExcelApp = null;


            // The collection and the wait for finalizers run after Quit and before the delete, so
            // that interop wrappers still pointing at the workbook are finalized before the file
            // is removed.
            LogDebug("Guarbage Collection Perforem");
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            LogDebug("Temp file Delete");
            File.Delete(strNewName);

            return true;
        }

        /// <summary>
        /// Deletes the worksheet copies a report made; an empty name stands for a copy not made.
        /// </summary>
        protected void DeleteCopies(params string[] copies)
        {
            // Each name is deleted independently, so any number of copies can be passed in one
            // call.
            foreach (string copy in copies)
                if (copy != "")
                    File.Delete(copy);
        }

        /// <summary>
        /// Creates the target folder when it is missing, saves the document there and then shows
        /// Word; the document stays open afterwards and is not closed here.
        /// </summary>
        public bool CloseWord( string targetWord )
        {
            LogTitle("Saving Report Word");
            LogDebug("Target Path: " + targetWord);


            string fullpath = Path.GetDirectoryName(targetWord);
            DirectoryInfo dir = new DirectoryInfo(fullpath);

            if (!dir.Exists)
            {
                MakeDirectory(fullpath);
            }
            WordDoc.SaveAs(targetWord);

            WordApp.Visible = true;
            
            return true;
        }

        /// <summary>
        /// Only workbooks and an Excel application that are still set are closed, so this is safe
        /// to call after CloseExcel or CloseExcelAx. Word is quit without saving, so CloseWord must
        /// run first for the report to be kept.
        /// </summary>
        public void ReleaseObject()
        {
            if (ExcelWorkbook != null)
                ExcelWorkbook.Close(false); 
            if ( AxWorkbook != null)
                AxWorkbook.Close(false);
            if (ExcelApp != null)
                ExcelApp.Quit();
            ReleaseOfficeObject(ExcelApp);

            ((Word._Application)WordApp).Quit(false);
            ReleaseOfficeObject(WordApp);

        }

        /// <summary>
        /// Releases the interop wrapper and then forces a garbage collection in the finally block,
        /// which runs whether or not the release throws; any exception is passed on to the caller.
        /// </summary>
        private static void ReleaseOfficeObject(object obj)
        {
            try
            {
                if (obj != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                    obj = null;
                }
            }
            catch (Exception ex)
            {
                obj = null;
                throw ex;
            }
            finally
            {
                GC.Collect();
            }
        }

        void LoadConfig()
        {
        }


        /// <summary>
        /// Tries to create the folder up to five times, rebuilding the DirectoryInfo after each
        /// Create so that Exists reflects the disk again.
        /// </summary>
        public void MakeDirectory( string dirName)
        {
            int count = 5;
            DirectoryInfo dir = new DirectoryInfo(dirName);
            while (dir.Exists == false && count > 0)
            {
                count--;
                dir.Create();
                dir = new DirectoryInfo(dirName);
            }

            // The count reaches zero only after the fifth Create call, and in that case a failure
            // title is logged; no exception is raised for the caller.
            if (count == 0)
            {
                LogTitle("폴더 생성 실패");
            }
        }

        /// <summary>
        /// Removes the line above the bookmark. HomeKey moves the selection to the start of the
        /// bookmark's line, MoveUp extends it one line up, and Delete removes that selected text. A
        /// missing bookmark does nothing and logs nothing.
        /// </summary>
        public void BackspaceBookmark(string bookmark)
        {
            object Unit;
            object Extend;
            object times = 1;
            object Unit2;
            object Extend2;

            Unit = WdUnits.wdLine;
            Extend = Missing.Value;

            Unit2 = WdUnits.wdCharacter;
            Extend2 = WdMovementType.wdExtend;


            Word.Range bmrange = GetBookMarkRange(bookmark, false);
            if (bmrange != null)
            {
                bmrange.Select();
                Word.Selection curSel = WordApp.Selection;
                curSel.HomeKey(ref Unit, ref Extend);
                curSel.MoveUp(ref Unit, ref times, ref Extend2);
                curSel.Delete(ref Unit2, ref Extend);
            }
        }

        /// <summary>
        /// Removes the bookmark's own line. HomeKey moves the selection to the start of the line,
        /// MoveDown extends it to the start of the next line, and Delete removes it. A missing
        /// bookmark is silently ignored.
        /// </summary>
        public void DeleteBookmark(string bookmark)
        {

            object Unit;
            object Extend;
            object times = 1;
            object Unit2;
            object Extend2;

            Unit = WdUnits.wdLine;
            Extend = Missing.Value;

            Unit2 = WdUnits.wdCharacter;
            Extend2 = WdMovementType.wdExtend;

            Word.Range bmrange = GetBookMarkRange(bookmark, false);
            if (bmrange != null)
            {
                bmrange.Select();
                Word.Selection curSel = WordApp.Selection;
                curSel.HomeKey(ref Unit, ref Extend);
                curSel.MoveDown(ref Unit, ref times, ref Extend2);
                curSel.Delete(ref Unit2, ref Extend);
            }
        }

        /// <summary>
        /// Places each file of the folder, skipping Thumbs.db, at a bookmark named BookMark
        /// followed by a running index, and returns the next free index. For example, with BookMark
        /// "Img", imgIdx 1 and three files, the pictures go to Img1, Img2 and Img3 and 4 is
        /// returned.
        /// </summary>
        public int PastePictureInDirectory(string dirPath, int imgIdx, string BookMark)
        {

            DirectoryInfo d = new DirectoryInfo(dirPath);
            foreach (FileInfo fi in d.GetFiles())
            {
                if (fi.Name == "Thumbs.db")
                    continue;

                string filepath = dirPath + "\\" + fi.Name;
                LogDebug("Picture path : " + filepath);

                Word.Range ImgRange = GetBookMarkRange(BookMark + imgIdx.ToString(), true);
                // A missing bookmark stops the loop and returns -1; pictures already placed stay
                // in the document.
                if (ImgRange == null)
                    return -1;
                ImgRange.InlineShapes.AddPicture(filepath);

                imgIdx++;
            }

            return imgIdx;
        }

        /// <summary>
        /// Copies the block between colStart/rowStart and colEnd/rowEnd, with columns given as
        /// letters, into Word at range. The pasted table is then fitted to the page width. The
        /// whole sequence is tried up to three times, each retry after a one-second pause, and only
        /// the third failure is logged; the caller is never told that the copy failed.
        /// </summary>
        public void CopyExcelTable(Word.Range range, _Worksheet sheet, int rowStart, int rowEnd, string colStart, string colEnd, bool drawTable = false, string lockPassword = "300328")
        {
            try
            {
                sheet.Unprotect(lockPassword);

                string axrangeStart;
                string axrangeEnd;
                // 테이블 테두리 선 넣기
                if (drawTable)
                {
                    // When requested, the outer edges of the block get continuous borders before
                    // the copy, so the pasted table carries them; inner cell borders are left
                    // unchanged.
                    System.Threading.Thread.Sleep(1000);
                    axrangeStart = String.Format("{0}{1}", colStart, rowStart);
                    axrangeEnd = String.Format("{0}{1}", colEnd, rowEnd);
                    sheet.Range[axrangeStart, axrangeEnd].Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                    sheet.Range[axrangeStart, axrangeEnd].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                    sheet.Range[axrangeStart, axrangeEnd].Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                    sheet.Range[axrangeStart, axrangeEnd].Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
                }

                // Excel's Cells accepts a column letter as well as a number, so for example row 5
                // with column "B" addresses cell B5.
                Excel.Range axSelect = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];
                axSelect.Copy();

                //워드에 붙여넣기
                range.Select();
                range.Paste();

                // Takes the first table in the range after the paste; if the paste produced no
                // table this throws, and the whole sequence is tried again.
                Word.Table newTable = range.Tables[1];
                newTable.AutoFitBehavior(WdAutoFitBehavior.wdAutoFitWindow);
            }
            catch (Exception)
            {
                try
                {
                    System.Threading.Thread.Sleep(1000);
                    sheet.Unprotect(lockPassword);

                    string axrangeStart;
                    string axrangeEnd;
                    // 테이블 테두리 선 넣기
                    if (drawTable)
                    {
                        System.Threading.Thread.Sleep(1000);
                        axrangeStart = String.Format("{0}{1}", colStart, rowStart);
                        axrangeEnd = String.Format("{0}{1}", colEnd, rowEnd);
                        sheet.Range[axrangeStart, axrangeEnd].Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                        sheet.Range[axrangeStart, axrangeEnd].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                        sheet.Range[axrangeStart, axrangeEnd].Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                        sheet.Range[axrangeStart, axrangeEnd].Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
                    }

                    Excel.Range axSelect = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];
                    axSelect.Copy();

                    //워드에 붙여넣기
                    range.Select();
                    range.Paste();

                    Word.Table newTable = range.Tables[1];
                    newTable.AutoFitBehavior(WdAutoFitBehavior.wdAutoFitWindow);

                }
                catch (Exception)
                {
                    try
                    {
                        System.Threading.Thread.Sleep(1000);
                        sheet.Unprotect(lockPassword);

                        string axrangeStart;
                        string axrangeEnd;
                        // 테이블 테두리 선 넣기
                        if (drawTable)
                        {
                            System.Threading.Thread.Sleep(1000);
                            axrangeStart = String.Format("{0}{1}", colStart, rowStart);
                            axrangeEnd = String.Format("{0}{1}", colEnd, rowEnd);
                            sheet.Range[axrangeStart, axrangeEnd].Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                            sheet.Range[axrangeStart, axrangeEnd].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                            sheet.Range[axrangeStart, axrangeEnd].Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                            sheet.Range[axrangeStart, axrangeEnd].Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
                        }

                        Excel.Range axSelect = sheet.Range[sheet.Cells[rowStart, colStart], sheet.Cells[rowEnd, colEnd]];
                        axSelect.Copy();

                        //워드에 붙여넣기
                        range.Select();
                        range.Paste();

                        Word.Table newTable = range.Tables[1];
                        newTable.AutoFitBehavior(WdAutoFitBehavior.wdAutoFitWindow);
                    }
                    catch (Exception ex2)
                    {
                        LogError("-----" + ex2.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Each log level is forwarded unchanged to the main window.
        /// </summary>
        public void LogTitle(string msg)   { mainWnd.LogTitle(msg); }
        public void LogDebug(string msg)   { mainWnd.LogDebug(msg); }
        public void LogWarning(string msg) { mainWnd.LogWarning(msg); }
        public void LogError(string msg)   { mainWnd.LogError(msg); }
        public void LogToFile(string msg)  { mainWnd.LogToFile(msg); }

        /// <summary>
        /// Inserts a template file of the template folder at the end of WordDoc; false (and a log
        /// line) when the file cannot be inserted.
        /// </summary>
        protected bool InsertTemplateFile(string fileName)
        {
            // templateFolder is set by OpenWord, so this path is only valid after a Word template
            // has been opened.
            string filePath = templateFolder + "\\" + fileName;
            LogDebug("Insert : " + filePath);
            try
            {
                Word.Range range = WordDoc.Content;
                object collapseEnd = WdCollapseDirection.wdCollapseEnd;
                // Collapsing the whole content to its end makes InsertFile append the template
                // after everything already in the document.
                range.Collapse(ref collapseEnd);
                range.InsertFile(filePath);
            }
            catch (Exception ex)
            {
                LogError("Cannot insert " + filePath + " : " + ex.Message);
                LogToFile("ErrorCatch[[[[" + ex.ToString() + "]]]]] in " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                return false;
            }
            return true;
        }

        public bool AddChapterCover(string fileName)
        {
            LogTitle("Cover");
            return InsertTemplateFile(fileName);
        }

        /// <summary>
        /// Adds a table of contents after the cover, titled in the given font and size; UpdateIndex
        /// fills it once every chapter is in.
        /// </summary>
        public Word.TableOfContents InsertIndex(string font, int size)
        {
            LogTitle("Insert Index");
            object collapseEnd = WdCollapseDirection.wdCollapseEnd;
            Word.Range range = WordDoc.Content;
            range.Collapse(ref collapseEnd);
            range.InsertAfter("Contents");
            range.Font.Name = font;
            range.Font.Size = size;
            range.Font.Bold = 1;
            range.InsertParagraphAfter();

            range = WordDoc.Content;
            range.Collapse(ref collapseEnd);
            range.Font.Bold = 0;
            Word.TableOfContents toc = WordDoc.TablesOfContents.Add(range);

            range = WordDoc.Content;
            range.Collapse(ref collapseEnd);
            range.InsertBreak(WdBreakType.wdPageBreak);
            return toc;
        }

        /// <summary>
        /// Returns the bookmark's range, or null when the document has no bookmark of that name;
        /// the missing bookmark is logged only when bLog is true.
        /// </summary>
        public Word.Range GetBookMarkRange(string bookMark, bool bLog)
        {
            if (WordDoc.Bookmarks.Exists(bookMark))
                return WordDoc.Bookmarks[bookMark].Range;
            if (bLog)
                LogError("Bookmark not found : " + bookMark);
            return null;
        }

        /// <summary>
        /// Writes text at a bookmark; false (and a log line) when the document has none.
        /// </summary>
        public bool SetBookMarkText(string bookMark, string text)
        {
            Word.Range range = GetBookMarkRange(bookMark, true);
            if (range == null)
                return false;
            range.Text = text;
            return true;
        }

        /// <summary>
        /// Table at a bookmark: a header row ("Mode" when modeNames is given, channel, powerHeader)
        /// and one row per worst-case entry of a supported mode; entry k comes from row 6 + k, and
        /// mode i's rows start at modeFirstRows[i]. Null (and a log line) when the document has no
        /// such bookmark.
        /// </summary>
        public Word.Table AddChannelPowerTable(string bookMark, string powerHeader, List<string> channelList, List<string> powerList, bool[] modes, int[] modeFirstRows, string[] modeNames = null)
        {
            Word.Range range = GetBookMarkRange(bookMark, true);
            if (range == null)
                return null;

            LogDebug("Worst case channel and power table");
            int col = modeNames == null ? 1 : 2;     // the channel column
            object oMissing = Missing.Value;
            Word.Table table = WordDoc.Tables.Add(range, 1, col + 1, ref oMissing, ref oMissing);
            table.Borders.InsideLineStyle = WdLineStyle.wdLineStyleSingle;
            table.Borders.OutsideLineStyle = WdLineStyle.wdLineStyleSingle;
            table.Range.Font.Size = 10;
            if (modeNames != null)
                table.Cell(1, 1).Range.Text = "Mode";
            table.Cell(1, col).Range.Text = "Channel";
            table.Cell(1, col + 1).Range.Text = powerHeader;

            for (int k = 0; k < channelList.Count; k++)
            {
                // Picks the last mode whose first row is at or before the entry's sheet row, which
                // is the mode containing that row when modeFirstRows is in ascending order. For
                // example, with modeFirstRows {6, 10, 14} and k = 5, row 11 gives mode 1.
                int mode = Array.FindLastIndex(modeFirstRows, row => row <= 6 + k);
                if (modes[mode] == false)
                    continue;

                Word.Row newRow = table.Rows.Add();
                if (modeNames != null)
                    newRow.Cells[1].Range.Text = modeNames[mode];
                newRow.Cells[col].Range.Text = channelList[k];
                newRow.Cells[col + 1].Range.Text = powerList[k];
            }
            return table;
        }

        /// <summary>
        /// Hides rows firstRows[i] to firstRows[i + 1] - 1 of every mode i up to lastRow whose flag is
        /// false, so a copy of the sheet leaves them out.
        /// </summary>
        protected void HideModeRows(_Worksheet sheet, bool[] modes, int[] firstRows, int lastRow)
        {
            // The sheet is unprotected with the same fixed password that CopyExcelTable uses by
            // default, because row visibility cannot be changed on a protected sheet.
            sheet.Unprotect("300328");
            for (int i = 0; i < firstRows.Length - 1 && firstRows[i] <= lastRow; i++)
            {
                if (modes[i] == false)
                    sheet.Rows[String.Format("{0}:{1}", firstRows[i], firstRows[i + 1] - 1)].EntireRow.Hidden = true;
            }
        }

        /// <summary>
        /// Sets the font of count characters of text, where text first stands in the cell.
        /// </summary>
        public void SetFont(Word.Table table, int row, int col, string text, int count, string font = "바탕")
        {
            Word.Range chars = FindInCell(table, row, col, text, count);
            if (chars != null)
                chars.Font.Name = font;
        }

        /// <summary>
        /// Lowers (or with bSubscript false raises) count characters of text, where text first
        /// stands in the cell.
        /// </summary>
        public void SetSubscript(Word.Table table, int row, int col, string text, int count, bool bSubscript = true)
        {
            Word.Range chars = FindInCell(table, row, col, text, count);
            if (chars == null)
                return;
            if (bSubscript)
                chars.Font.Subscript = 1;
            else
                chars.Font.Superscript = 1;
        }

        /// <summary>
        /// Finds the first occurrence of text in the cell's text and returns a document range of
        /// count characters starting there. For example, with cell text "Pmax", text "max" and
        /// count 3, the range runs from cell start + 1 to cell start + 4.
        /// </summary>
        private Word.Range FindInCell(Word.Table table, int row, int col, string text, int count)
        {
            Word.Range cell = table.Cell(row, col).Range;
            // IndexOf returns -1 when text is absent, and that case is logged and returns null so
            // the callers leave the cell untouched.
            int pos = cell.Text.IndexOf(text);
            if (pos < 0)
            {
                LogDebug("\"" + text + "\" not in cell (" + row + ", " + col + ")");
                return null;
            }
            return WordDoc.Range(cell.Start + pos, cell.Start + pos + count);
        }

        /// <summary>
        /// Maps a column number to a single character by adding it to 64, so 1 gives "A" and 3
        /// gives "C"; numbers above 26 still give one character that is not a letter.
        /// </summary>
        protected string ColumnLetter(int number)
        {
            string Endmark = "";
            char lastChar = (char)(64 + number);
            Endmark = String.Format("{0}", lastChar);
            return Endmark;
        }

    }
}
