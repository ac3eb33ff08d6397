// A stand-in for the Sheets collection of Microsoft.Office.Interop.Excel: the worksheets of a
// ClosedXML workbook.
using System;
using System.Globalization;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Sheets
    {
        private readonly XLWorkbook book;

        internal Sheets(XLWorkbook book)
        {
            this.book = book;
        }

        /// <summary>
        /// The worksheet at a 1-based position.
        /// </summary>
        public object this[object Index]
        {
            get { return new _Worksheet(this.book.Worksheet(Convert.ToInt32(Index, CultureInfo.InvariantCulture))); }
        }
    }
}
