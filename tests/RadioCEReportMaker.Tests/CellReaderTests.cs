/*
 * Tests the cell readers that ReportBase gives every report, run against an in-memory fake
 * worksheet instead of Excel. Sheet keeps two values per address, the Value2 result and the
 * Value/get_Value result, keyed by column letters plus row. Its Cells property returns a root Cell
 * whose indexer builds a Cell for one address, and reading Value2, Value or get_Value on that Cell
 * looks the pair up in the sheet. Each test fills a few cells with Set and then compares what the
 * readers return with fixed strings or numbers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Office.Interop.Excel;
using RadioCEReportMaker;
using Xunit;

namespace RadioCEReportMaker.Tests
{
    /// <summary>
    /// ReportBase's cell readers, which every report's chapters read the measurement workbook
    /// with, on a worksheet that holds what Excel hands out: Value2 is a double, string, bool or
    /// error code, get_Value a date or decimal for date and currency cells.
    /// </summary>
    public class CellReaderTests
    {
        /// <summary>
        /// Wraps ReportBase's cell readers as public methods so the tests can call them;
        /// GetExcelCellData and FindLastRow are called on the reader directly and need no wrapper.
        /// </summary>
        class Reader : ReportBase
        {
            public string Freq(_Worksheet s, int row, string col, int sub) { return GetCellFreq(s, row, col, sub); }
            public string Str(_Worksheet s, int row, string col, int sub) { return GetCellString(s, row, col, sub); }
            public string Int(_Worksheet s, int row, string col) { return GetCellIntTypeString(s, row, col); }
            public double Data(_Worksheet s, int row, string col) { return GetCellData(s, row, col); }
        }

        readonly Reader reader = new Reader();
        readonly Sheet sheet = new Sheet();

        public CellReaderTests()
        {
            // The expected strings use "." as the decimal point, so the culture is fixed to
            // invariant. xUnit makes a new instance for each test, so this runs before every test.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void NumbersKeepTheirDigitsAndHalvesRoundAwayFromZero()
        {
            sheet.Set(1, "A", 5787.654321);
            sheet.Set(2, "A", 1234.5678);
            sheet.Set(3, "A", 1234567.891);
            sheet.Set(4, "A", -2.7);
            sheet.Set(5, "A", 2.5);

            // Expected formatting: 5787.654321 with 6 decimals becomes "5 787.654321", so
            // thousands are grouped with a space, while GetExcelCellData gives 1234567.891 with no
            // grouping.
            Assert.Equal("5 787.654321", reader.Freq(sheet, 1, "A", 6));
            Assert.Equal("1 234.5678", reader.Str(sheet, 2, "A", 4));
            Assert.Equal("1234567.891", reader.GetExcelCellData(sheet, 3, "A"));
            // Half-way and negative values: -2.7 is expected as "-3" and 2.5 as "3", so halves
            // round away from zero rather than to even.
            Assert.Equal("-3", reader.Int(sheet, 4, "A"));
            Assert.Equal("3", reader.Int(sheet, 5, "A"));
        }

        [Fact]
        public void BooleanAndErrorCellsReadAsText()
        {
            sheet.Set(1, "B", true);
            // Excel hands out error cells in Value2 as an int code, and the test expects that
            // code's digits as text.
            sheet.Set(2, "B", -2146826281);     // #DIV/0!

            Assert.Equal("True", reader.Freq(sheet, 1, "B", 2));
            Assert.Equal("True", reader.Int(sheet, 1, "B"));
            Assert.Equal("-2146826281", reader.GetExcelCellData(sheet, 2, "B"));
        }

        [Fact]
        public void DateAndCurrencyCellsReadAsTheirNumbers()
        {
            // Value2 holds the serial number and get_Value a DateTime or decimal, yet GetCellData
            // is expected to return the plain number in both cases.
            sheet.Set(1, "C", 45000.0, new DateTime(2023, 3, 15));
            sheet.Set(2, "C", 12.5, 12.5m);

            Assert.Equal(45000.0, reader.Data(sheet, 1, "C"));
            Assert.Equal(12.5, reader.Data(sheet, 2, "C"));
            // Row 3 was never set, so both of its values are null, and GetCellData is expected to
            // give -9999 for an empty cell.
            Assert.Equal(-9999, reader.Data(sheet, 3, "C"));
        }

        [Fact]
        public void FindLastRowGivesTheRowBeforeTheFirstEmptyOrTheStopRow()
        {
            // With rows 10 to 14 filled, FindLastRow should give 14 in three cases: when the stop
            // row is 14, when the first empty row is 15 (stop 20), and when the start row 15 is
            // itself empty.
            for (int row = 10; row <= 14; row++)
                sheet.Set(row, "D", "x");

            Assert.Equal(14, reader.FindLastRow(sheet, 10, 14, "D"));
            Assert.Equal(14, reader.FindLastRow(sheet, 10, 20, "D"));
            Assert.Equal(14, reader.FindLastRow(sheet, 15, 20, "D"));
        }

        public class Sheet : _Worksheet
        {
            readonly Dictionary<string, object[]> cells = new Dictionary<string, object[]>();

            public void Set(int row, string col, object value2, object value = null)
            {
                // For example, Set(12, "D", 1.5) stores the key "D12". When no separate value is
                // passed, get_Value returns the same object as Value2.
                cells[col + row] = new[] { value2, value ?? value2 };
            }

            /// <summary>
            /// Gives a root Cell with no address; it is only useful through its indexer.
            /// </summary>
            public Range Cells { get { return new Cell(this, null); } }

            internal object[] Get(string address)
            {
                object[] v;
                // An address that was never set gives a pair of nulls, the same as an empty Excel
                // cell.
                return cells.TryGetValue(address, out v) ? v : new object[2];
            }

            public string Name { get; set; }
            /// <summary>
            /// Members the readers should not touch throw, so a reader that used them would make
            /// its test fail.
            /// </summary>
            public Range Rows { get { throw new NotSupportedException(); } }
            public Range Columns { get { throw new NotSupportedException(); } }
            public RangeSelector Range { get { throw new NotSupportedException(); } }
            public Shapes Shapes { get { throw new NotSupportedException(); } }
            public dynamic ChartObjects(object Index = null) { throw new NotSupportedException(); }
            public void Activate() { }
            public void Unprotect(object Password = null) { }
            public void Protect(object Password = null) { }
        }

        public class Cell : Range
        {
            readonly Sheet sheet;
            readonly string address;

            public Cell(Sheet sheet, string address) { this.sheet = sheet; this.address = address; }

            public dynamic this[object RowIndex, object ColumnIndex = null]
            {
                // Builds the key as column plus row, so the column must be a string such as "D"; a
                // numeric column index fails this cast with InvalidCastException.
                get { return new Cell(sheet, (string)ColumnIndex + RowIndex); }
                set { throw new NotSupportedException(); }
            }
            public dynamic Value2 { get { return sheet.Get(address)[0]; } set { throw new NotSupportedException(); } }
            public dynamic Value { get { return sheet.Get(address)[1]; } set { throw new NotSupportedException(); } }
            /// <summary>
            /// Ignores the data-type argument and returns the stored Value.
            /// </summary>
            public dynamic get_Value(object RangeValueDataType = null) { return Value; }

            public dynamic Text { get { throw new NotSupportedException(); } }
            public dynamic ColumnWidth { get; set; }
            public dynamic RowHeight { get; set; }
            public dynamic Hidden { get; set; }
            public dynamic Width { get { throw new NotSupportedException(); } }
            public int Row { get { throw new NotSupportedException(); } }
            public int Column { get { throw new NotSupportedException(); } }
            Range Range.Cells { get { throw new NotSupportedException(); } }
            public Range Rows { get { throw new NotSupportedException(); } }
            public Range Columns { get { throw new NotSupportedException(); } }
            public Range EntireRow { get { throw new NotSupportedException(); } }
            public Range EntireColumn { get { throw new NotSupportedException(); } }
            public Borders Borders { get { throw new NotSupportedException(); } }
            public Font Font { get { throw new NotSupportedException(); } }
            public dynamic Merge(object Across = null) { throw new NotSupportedException(); }
            public dynamic Copy(object Destination = null) { throw new NotSupportedException(); }
            public dynamic PasteSpecial(XlPasteType Paste = XlPasteType.xlPasteAll, XlPasteSpecialOperation Operation = XlPasteSpecialOperation.xlPasteSpecialOperationNone, object SkipBlanks = null, object Transpose = null) { throw new NotSupportedException(); }
            public dynamic Select() { throw new NotSupportedException(); }
            public dynamic Delete(object Shift = null) { throw new NotSupportedException(); }
        }
    }
}
