/*
 * Adds a private three-member enum, TechType, to the partial report class.
 */
using System.Windows;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using RadioReport;

namespace RadioCEReportMaker
{
    partial class EN300_328_MIMO : ReportBase
    {
        enum TechType { B, AG, N };
    }
}
