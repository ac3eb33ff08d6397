// A stand-in for the Range type of Microsoft.Office.Interop.Excel, for a single cell of a
// ClosedXML workbook. Reading a cell that holds a formula evaluates the formula with the
// workbook's current values, so a written input shows at once in the cells that depend on it.
using System;
using System.Globalization;
using ClosedXML.Excel;
using ExcelNumberFormat;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        private readonly IXLCell cell;

        internal Range(IXLCell cell)
        {
            this.cell = cell;
        }

        /// <summary>
        /// The text shown in the cell: the value formatted with the cell's number format in the
        /// current culture, or an error value such as "#VALUE!".
        /// </summary>
        public string Text
        {
            get
            {
                if (!this.cell.HasFormula)
                {
                    return this.cell.GetFormattedString();
                }

                object value = this.Value2;
                if (value is double)
                {
                    string format = this.cell.Style.NumberFormat.Format;
                    return new NumberFormat(string.IsNullOrEmpty(format) ? "General" : format).Format(value, CultureInfo.CurrentCulture);
                }

                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// The value: a double for a number or a date, a string for text, a bool, null for an
        /// empty cell. A formula that cannot be evaluated gives "#VALUE!", one whose result is not
        /// a finite number gives "#NUM!". Setting a number or text replaces a formula in the cell.
        /// </summary>
        public object Value2
        {
            get
            {
                object value;
                try
                {
                    value = this.cell.Value;
                }
                catch (Exception)
                {
                    return "#VALUE!";
                }

                if (value is DateTime)
                {
                    return ((DateTime)value).ToOADate();
                }

                if (value is double && (double.IsNaN((double)value) || double.IsInfinity((double)value)))
                {
                    return "#NUM!";
                }

                if (value is string && ((string)value).Length == 0)
                {
                    return null;
                }

                return value;
            }

            set
            {
                if (value is double)
                {
                    this.cell.SetValue((double)value);
                }
                else
                {
                    this.cell.Value = value;
                }
            }
        }
    }
}
