/*
 * Declares a private six-value enum nested in EN301_893_MIMO, so only code inside that class can
 * use it.
 */
using Microsoft.Office.Interop.Excel;
using RadioReport;

namespace RadioCEReportMaker
{
    internal partial class EN301_893_MIMO : ReportBase
    {
        private enum TechType5GHz
        {
            A,
            N20,
            N40,
            AC20,
            AC40,
            AC80
        }
    }
}
