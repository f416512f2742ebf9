// Stand-in for Microsoft Word's interop types (Microsoft.Office.Interop.Word), compiled only off
// Windows. Word is a host program that no package registry serves; this declares just the types,
// members and enum values that RadioCEReportMaker calls. Nothing here starts Word: opening a
// document throws, and OpenWord reports that. On Windows the real interop types are used instead.
using System;

namespace Microsoft.Office.Interop.Word
{
    public partial interface _Application
    {
        void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null);
    }

    public class Application : _Application
    {
        public bool Visible { get; set; }
        public Documents Documents { get; } = new NotInstalledDocuments();
        /// <summary>
        /// Selection has no setter and is never assigned, so it is always null here, whereas Word
        /// returns the current selection.
        /// </summary>
        public Selection Selection { get; }

        /// <summary>
        /// Quit has an empty body here, whereas Word's Quit closes the running Word instance.
        /// </summary>
        public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
        }

        class NotInstalledDocuments : Documents
        {
            public Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null)
            {
                // Every call throws InvalidOperationException in this stub, whereas Word's
                // Documents.Open opens the file and returns its Document.
                throw new InvalidOperationException("Microsoft Word is not installed: cannot open " + FileName);
            }
        }
    }

    public partial interface Documents
    {
        Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null);
    }

    public partial interface _Document
    {
        Paragraphs Paragraphs { get; }
        Tables Tables { get; }
        Range Content { get; }
        Bookmarks Bookmarks { get; }
        TablesOfContents TablesOfContents { get; }
        Range Range(object Start = null, object End = null);
        void SaveAs(object FileName);
    }

    public partial interface Document : _Document
    {
    }

    public partial interface Range
    {
        string Text { get; set; }
        int Start { get; set; }
        int End { get; set; }
        int Bold { get; set; }
        Font Font { get; }
        ParagraphFormat ParagraphFormat { get; }
        Paragraphs Paragraphs { get; }
        Shading Shading { get; }
        Tables Tables { get; }
        Rows Rows { get; }
        Cells Cells { get; }
        InlineShapes InlineShapes { get; }
        void Select();
        void Paste();
        void Collapse(ref object Direction);
        void InsertAfter(string Text);
        void InsertBefore(string Text);
        void InsertParagraphAfter();
        void InsertBreak(object Type = null);
        void InsertFile(string FileName, object Range = null, object ConfirmConversions = null, object Link = null, object Attachment = null);
    }

    public partial interface Selection
    {
        Range Range { get; }
        int HomeKey(ref object Unit, ref object Extend);
        int EndKey(ref object Unit, ref object Extend);
        int MoveUp(ref object Unit, ref object Count, ref object Extend);
        int MoveDown(ref object Unit, ref object Count, ref object Extend);
        int Delete(ref object Unit, ref object Count);
    }

    public partial interface Tables
    {
        int Count { get; }
        Table this[int Index] { get; }
        Table Add(Range Range, int NumRows, int NumColumns, ref object DefaultTableBehavior, ref object AutoFitBehavior);
    }

    public partial interface Table
    {
        Range Range { get; }
        Rows Rows { get; }
        Columns Columns { get; }
        Borders Borders { get; }
        float LeftPadding { get; set; }
        float RightPadding { get; set; }
        float PreferredWidth { get; set; }
        Cell Cell(int Row, int Column);
        void AutoFitBehavior(WdAutoFitBehavior Behavior);
    }

    public partial interface Rows
    {
        int Count { get; }
        Row this[int Index] { get; }
        float LeftIndent { get; set; }
        float Height { get; set; }
        WdRowAlignment Alignment { get; set; }
        Row Add(object BeforeRow = null);
    }

    public partial interface Row
    {
        Range Range { get; }
        Cells Cells { get; }
        float Height { get; set; }
    }

    public partial interface Columns
    {
        int Count { get; }
        Column this[int Index] { get; }
    }

    public partial interface Column
    {
        float Width { get; set; }
        Cells Cells { get; }
    }

    public partial interface Cells
    {
        int Count { get; }
        Cell this[int Index] { get; }
        void Merge(object MergeTo = null);
    }

    public partial interface Cell
    {
        Range Range { get; }
        Shading Shading { get; }
        float Width { get; set; }
        void Merge(Cell MergeTo);
    }

    public partial interface Borders
    {
        WdLineStyle OutsideLineStyle { get; set; }
        WdLineStyle InsideLineStyle { get; set; }
    }

    public partial interface Font
    {
        string Name { get; set; }
        float Size { get; set; }
        int Bold { get; set; }
        int Subscript { get; set; }
        int Superscript { get; set; }
    }

    public partial interface ParagraphFormat
    {
        WdParagraphAlignment Alignment { get; set; }
    }

    public partial interface Shading
    {
        WdColor BackgroundPatternColor { get; set; }
    }

    public partial interface Paragraphs
    {
        int Count { get; }
        Paragraph this[int Index] { get; }
        float SpaceAfter { get; set; }
    }

    public partial interface Paragraph
    {
        Range Range { get; }
    }

    public partial interface InlineShapes
    {
        InlineShape AddPicture(string FileName, object LinkToFile = null, object SaveWithDocument = null, object Range = null);
    }

    public partial interface InlineShape
    {
    }

    public partial interface Bookmarks
    {
        bool Exists(string Name);
        Bookmark this[object Index] { get; }
    }

    public partial interface Bookmark
    {
        Range Range { get; }
    }

    public partial interface TablesOfContents
    {
        TableOfContents Add(Range Range, object UseHeadingStyles = null, object UpperHeadingLevel = null, object LowerHeadingLevel = null);
    }

    public partial interface TableOfContents
    {
        Range Range { get; }
        void Update();
    }

    /// <summary>
    /// These enum members are numbered from zero, not with the constants Word's interop gives them,
    /// so their numeric values differ from Word's.
    /// </summary>
    public enum WdLineStyle { wdLineStyleNone, wdLineStyleSingle }
    public enum WdColor { wdColorAutomatic, wdColorGray15 }
    public enum WdParagraphAlignment { wdAlignParagraphLeft, wdAlignParagraphCenter }
    public enum WdAutoFitBehavior { wdAutoFitWindow }
    public enum WdCollapseDirection { wdCollapseStart, wdCollapseEnd }
    public enum WdRowAlignment { wdAlignRowCenter }
    public enum WdUnits { wdCharacter, wdLine, wdStory }
    public enum WdMovementType { wdMove, wdExtend }
    public enum WdBreakType { wdPageBreak }
}
