// Stand-in for the Office core types (Microsoft.Office.Core), compiled only off Windows: only the
// enum values RadioCEReportMaker calls. On Windows the real interop types are used instead.
namespace Microsoft.Office.Core
{
    public enum MsoShapeType { msoChart, msoPicture }
}
