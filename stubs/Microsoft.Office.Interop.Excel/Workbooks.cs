// A stand-in for the Workbooks collection of Microsoft.Office.Interop.Excel: Open loads an .xlsx
// (or .xlsm) file with ClosedXML. The old binary .xls format cannot be read.
using System.Collections.Generic;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        private readonly Application application;

        internal Workbooks(Application application)
        {
            this.application = application;
            this.Opened = new List<Workbook>();
        }

        internal List<Workbook> Opened { get; private set; }

        /// <summary>
        /// Only Filename is used; the other arguments are accepted as the program passes them
        /// (Missing.Value) and have no effect.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            Workbook workbook = new Workbook(this, new XLWorkbook(Filename));
            this.Opened.Add(workbook);
            return workbook;
        }
    }
}
