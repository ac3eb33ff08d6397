using System.Windows.Forms;

namespace Excel
{
    /// <summary>
    /// Asks for a column range of cells such as "B2:B10", the worksheet it is on and the cell type
    /// to give them; optionally also a column to take parameter names from, row by row.
    /// </summary>
    public partial class AddRangeForm : Form
    {
        public AddRangeForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Names can only be read from a workbook, so without one the option is turned off.
        /// </summary>
        public bool AllowParameterNamesAutoresolving
        {
            get { return this.autoresolveCheckBox.Enabled; }
            set { this.autoresolveCheckBox.Enabled = value; }
        }

        public bool AutoresolveParameterNames
        {
            get { return this.autoresolveCheckBox.Enabled && this.autoresolveCheckBox.Checked; }
        }

        public string ParameterNamesColumn
        {
            get { return this.parameterNamesColumnTextBox.Text; }
        }

        public string Range
        {
            get { return this.rangeTextBox.Text; }
        }

        /// <summary>
        /// 1-based worksheet number.
        /// </summary>
        public int Sheet
        {
            get { return (int)this.sheetNumericUpDown.Value; }
        }

        public ExcelCellType Type
        {
            get { return this.typeComboBox.SelectedIndex == 1 ? ExcelCellType.Read : ExcelCellType.Write; }
        }
    }
}
