/*
 * Declares TechType5GHz, a private six-member enumeration shared by the partial declarations of
 * EN301_893_SISO.
 */
using System.Windows;



using Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using BriroTroRadioReport;



namespace RadioCEReportMaker
{
    internal partial class EN301_893_SISO : ReportBase
    {
        private enum TechType5GHz
        {
            A, N20, N40, AC20, AC40, AC80
        }
    }
}
