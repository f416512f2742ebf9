/*
 * Defines a ReportBase subclass whose constructor only hands the window to the base class. It adds
 * nested holder types for derived reports: paired arrays of cell strings and CEAction entries, and
 * a two-integer paper size.
 */
using Microsoft.Office.Interop.Excel;
using RadioReport;
using Microsoft.Win32;

namespace RadioCEReportMaker
{
    class CEAbres_OphReportBase : ReportBase
    {
        public CEAbres_OphReportBase(MainWindow wnd) : base(wnd)
        {
        }

        protected class Bilan
        {
            public string[] cell_to_mod;
            public CEAction[] tab_action;
            public Bilan()
            {
                // Both arrays get 23 slots that start null, so indexes must stay between 0 and 22.
                tab_action = new CEAction[23];
                cell_to_mod = new string[23];
            }
        }

        protected class Conclusion
        {
            public string[] cell_to_mod;
            public CEAction[] tab_action;
            public void Clear()
            {
                // Conclusion never allocates its arrays, so either may still be null; Clear nulls
                // each entry but keeps the arrays and their lengths.
                if (cell_to_mod != null)
                {
                    for (int i = 0; i < cell_to_mod.Length; i++)
                    {
                        cell_to_mod[i] = null;
                    }
                }
                if (tab_action != null)
                {
                    for (int i = 0; i < tab_action.Length; i++)
                    {
                        tab_action[i] = null;
                    }
                }
            }
        }

        protected class TaillePapier
        {
            public int hauteur;
            public int largeur;
        }
    }
}
