// A stand-in for the XlCalculation enumeration of Microsoft.Office.Interop.Excel: the
// calculation modes that the stand-in Application keeps. Formulas are evaluated by ClosedXML
// whenever a cell is read, whatever the mode.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlCalculation
    {
        xlCalculationAutomatic,
        xlCalculationManual
    }
}
