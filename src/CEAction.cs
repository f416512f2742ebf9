namespace RadioReport
{
    /// <summary>
    /// One action slot of CEAbres_OphReportBase's Bilan and Conclusion tables.
    /// </summary>
    public class CEAction
    {
    }
}
