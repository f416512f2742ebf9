// Stand-in for Microsoft Excel's interop types (Microsoft.Office.Interop.Excel), compiled only off
// Windows. Excel is a host program that no package registry serves; this declares just the types,
// members and enum values that RadioCEReportMaker calls. Nothing here starts Excel: opening a
// workbook throws, and OpenExcel reports that. On Windows the real interop types are used instead.
using System;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public bool DisplayAlerts { get; set; }
        /// <summary>
        /// Visible is only a stored flag here; in Excel, setting it shows or hides the application
        /// window.
        /// </summary>
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; } = new NotInstalledWorkbooks();

        /// <summary>
        /// Quit has an empty body here, whereas Excel's Quit shuts down the running Excel instance.
        /// </summary>
        public void Quit()
        {
        }

        class NotInstalledWorkbooks : Workbooks
        {
            public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
                object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
                object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
                object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
            {
                // Every call throws InvalidOperationException in this stub, whereas Excel's
                // Workbooks.Open loads the file and returns its Workbook.
                throw new InvalidOperationException("Microsoft Excel is not installed: cannot open " + Filename);
            }
        }
    }

    public partial interface Workbooks
    {
        Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null);
    }

    public partial interface Workbook
    {
        Sheets Sheets { get; }
        void SaveAs(object Filename);
        void Close(object SaveChanges = null);
    }

    public partial interface Sheets
    {
        dynamic this[object Index] { get; }
        int Count { get; }
        dynamic Add(object Before = null, object After = null, object Count = null, object Type = null);
    }

    public partial interface RangeSelector
    {
        Range this[object Cell1, object Cell2 = null] { get; }
    }

    public partial interface _Worksheet
    {
        string Name { get; set; }
        Range Cells { get; }
        Range Rows { get; }
        Range Columns { get; }
        RangeSelector Range { get; }
        Shapes Shapes { get; }
        dynamic ChartObjects(object Index = null);
        void Activate();
        void Unprotect(object Password = null);
        void Protect(object Password = null);
    }

    public partial interface Worksheet : _Worksheet
    {
    }

    public partial interface Range
    {
        dynamic this[object RowIndex, object ColumnIndex = null] { get; set; }
        dynamic Value { get; set; }
        dynamic Value2 { get; set; }
        dynamic Text { get; }
        dynamic ColumnWidth { get; set; }
        dynamic RowHeight { get; set; }
        dynamic Hidden { get; set; }
        dynamic Width { get; }
        int Row { get; }
        int Column { get; }
        Range Cells { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range EntireRow { get; }
        Range EntireColumn { get; }
        Borders Borders { get; }
        Font Font { get; }
        dynamic Merge(object Across = null);
        dynamic Copy(object Destination = null);
        dynamic PasteSpecial(XlPasteType Paste = XlPasteType.xlPasteAll, XlPasteSpecialOperation Operation = XlPasteSpecialOperation.xlPasteSpecialOperationNone, object SkipBlanks = null, object Transpose = null);
        dynamic Select();
        dynamic Delete(object Shift = null);
        dynamic get_Value(object RangeValueDataType = null);
    }

    public partial interface Borders
    {
        Border this[XlBordersIndex Index] { get; }
        dynamic LineStyle { get; set; }
        dynamic Weight { get; set; }
    }

    public partial interface Border
    {
        dynamic LineStyle { get; set; }
        dynamic Weight { get; set; }
    }

    public partial interface Font
    {
        dynamic Bold { get; set; }
        dynamic Size { get; set; }
        dynamic Name { get; set; }
    }

    public partial interface Shapes
    {
        int Count { get; }
        Shape Item(object Index);
    }

    public partial interface Shape
    {
        string Name { get; }
        Microsoft.Office.Core.MsoShapeType Type { get; }
        void CopyPicture(object Appearance = null, object Format = null);
        void Copy();
    }

    public partial interface ChartObject
    {
        string Name { get; }
        Chart Chart { get; }
        dynamic Select(object Replace = null);
    }

    public partial interface Chart
    {
        bool Export(string Filename, object FilterName = null, object Interactive = null);
    }

    /// <summary>
    /// These enum members are numbered from zero, not with the constants Excel's interop gives
    /// them, so their numeric values differ from Excel's.
    /// </summary>
    public enum XlLineStyle { xlContinuous }
    public enum XlBorderWeight { xlThin, xlThick }
    public enum XlBordersIndex { xlEdgeLeft, xlEdgeTop, xlEdgeBottom, xlEdgeRight }
    public enum XlPasteType { xlPasteAll, xlPasteValuesAndNumberFormats }
    public enum XlPasteSpecialOperation { xlPasteSpecialOperationNone }
}
