// A stand-in for the Workbook and _Workbook types of Microsoft.Office.Interop.Excel: a workbook
// held in memory by ClosedXML.
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Workbook
    {
        Sheets Sheets { get; }

        void Close(object SaveChanges, object Filename, object RouteWorkbook);

        void Save();
    }

    public class Workbook : _Workbook
    {
        private readonly Workbooks workbooks;
        private readonly XLWorkbook book;

        internal Workbook(Workbooks workbooks, XLWorkbook book)
        {
            this.workbooks = workbooks;
            this.book = book;
            this.Sheets = new Sheets(book);
        }

        public Sheets Sheets { get; private set; }

        /// <summary>
        /// Saves to the file the workbook was opened from only when SaveChanges is true; a missing
        /// value discards the changes, as with alerts turned off. Filename and RouteWorkbook are
        /// not used.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                this.Save();
            }

            this.workbooks.Opened.Remove(this);
            this.book.Dispose();
        }

        public void Save()
        {
            this.book.Save();
        }

        internal void Recalculate()
        {
            this.book.RecalculateAllFormulas();
        }
    }
}
