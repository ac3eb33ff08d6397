// A stand-in for the _Worksheet type of Microsoft.Office.Interop.Excel: one worksheet of a
// ClosedXML workbook, giving its cells by address.
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class _Worksheet
    {
        private readonly IXLWorksheet sheet;

        internal _Worksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// The cell at an A1-style address such as "B2"; Cell2 is not used.
        /// </summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            return new Range(this.sheet.Cell((string)Cell1));
        }
    }
}
