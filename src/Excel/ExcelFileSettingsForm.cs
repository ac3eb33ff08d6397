/*
 * Edits a list of worksheet cells for an Excel workbook, together with the workbook path and four
 * option flags, in a modal dialog. Callers fill it through Cells, ExcelFile and the flag
 * properties, show it, and read the same properties back after OK. Rows come from the Cells
 * setter, from a blank Add item, or in bulk from Add Range, which can start a hidden Excel
 * instance through interop to read parameter names from a second column. okButton_Click checks
 * every row before it sets the OK result, and the Cells getter depends on those checks to parse
 * sheet numbers. The list view is the only store of the rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DASY.UI.Controls;
using ExcelInterop = Microsoft.Office.Interop.Excel;

namespace Excel
{
	public class ExcelFileSettingsForm : Form
	{
		private readonly AddRangeForm addRangeForm;

		private IContainer components;

		/// <summary>
		/// Each row has four subitems: 0 is the sheet number, 1 the cell reference, 2 the parameter
		/// name and 3 the type text "Write" or "Read". Every method that reads rows indexes
		/// subitems by these positions.
		/// </summary>
		private MyListView cellsListView;

		private Button cancelButton;

		private Button okButton;

		private ColumnHeader cellColumnHeader;

		private ColumnHeader parameterColumnHeader;

		private ColumnHeader typeColumnHeader;

		private ContextMenuStrip contextMenuStrip;

		private ToolStripMenuItem addToolStripMenuItem;

		private ToolStripMenuItem deleteToolStripMenuItem;

		private Label excelFileLabel;

		private TextBox excelFileTextBox;

		private Button browseButton;

		private ToolStripSeparator toolStripMenuItem1;

		private ToolStripMenuItem addRangeToolStripMenuItem;

		private ColumnHeader sheetColumnHeader;

		private Label numberOfCellsLabel;

		private CheckBox sortByCellCheckBox;

		private CheckBox useResponseSurfaceCheckBox;

		private CheckBox allowNaNCheckBox;

		private CheckBox saveFileCheckBox;

		/// <summary>
		/// Each get builds a new array from the rows as they stand in the list view's Items
		/// collection, so edits made in place since the last get are included.
		/// </summary>
		public ExcelCell[] Cells
		{
			get
			{
				// int.Parse throws on a non-integer sheet. okButton_Click rejects such rows before
				// the dialog returns OK. Any type text other than "Write" maps to Read.
				return (from lvi in this.cellsListView.Items.Cast<ListViewItem>()
				select new ExcelCell
				{
					Worksheet = int.Parse(lvi.SubItems[0].Text),
					Cell = lvi.SubItems[1].Text,
					Parameter = lvi.SubItems[2].Text,
					Type = (int)((lvi.SubItems[3].Text == "Write") ? ExcelCellType.Write : ExcelCellType.Read)
				}).ToArray<ExcelCell>();
			}
			// Replaces every row rather than merging, so setting an array of 3 cells over 5
			// existing rows leaves 3.
			set
			{
				this.cellsListView.BeginUpdate();
				this.cellsListView.Items.Clear();
				// A null array leaves the list empty and the count at 0.
				if (value != null)
				{
					// Invariant formatting keeps the sheet number readable by int.Parse in the
					// getter.
					this.cellsListView.Items.AddRange((from c in value
					select new ListViewItem(new string[]
					{
						c.Worksheet.ToString(CultureInfo.InvariantCulture),
						c.Cell,
						c.Parameter,
						(c.Type == (int)ExcelCellType.Write) ? "Write" : "Read"
					})).ToArray<ListViewItem>());
				}
				this.cellsListView.EndUpdate();
				// The count label is rewritten here and after each add or delete. The list view
				// does not update it by itself.
				this.numberOfCellsLabel.Text = string.Format("Cells: {0}", this.cellsListView.Items.Count);
			}
		}

		public string ExcelFile
		{
			get
			{
				return this.excelFileTextBox.Text;
			}
			set
			{
				// Null becomes an empty string, which okButton_Click treats as no file selected.
				this.excelFileTextBox.Text = (value ?? string.Empty);
			}
		}

		/// <summary>
		/// This flag and the three after it only mirror check boxes. The form reads none of them
		/// itself.
		/// </summary>
		public bool SortByCellName
		{
			get
			{
				return this.sortByCellCheckBox.Checked;
			}
			set
			{
				this.sortByCellCheckBox.Checked = value;
			}
		}

		public bool SaveFile
		{
			get
			{
				return this.saveFileCheckBox.Checked;
			}
			set
			{
				this.saveFileCheckBox.Checked = value;
			}
		}

		public bool UseResponseSurface
		{
			get
			{
				return this.useResponseSurfaceCheckBox.Checked;
			}
			set
			{
				this.useResponseSurfaceCheckBox.Checked = value;
			}
		}

		public bool AllowNaN
		{
			get
			{
				return this.allowNaNCheckBox.Checked;
			}
			set
			{
				this.allowNaNCheckBox.Checked = value;
			}
		}

		public ExcelFileSettingsForm()
		{
			this.InitializeComponent();
			this.addRangeForm = new AddRangeForm();
			// This overrides the 0 set in InitializeComponent, so column 1 (Cell) is the one in
			// effect.
			this.cellsListView.SortByColumn = 1;
		}

		/// <summary>
		/// A row is a duplicate when its sheet text equals the invariant form of sheet and its cell
		/// text matches cell ignoring case. On a duplicate a message is shown and nothing is added.
		/// Example: with a row sheet "1", cell "b2", AddCell(1, "B2", ...) is refused.
		/// </summary>
		private void AddCell(int sheet, string cell, string parameter, ExcelCellType type)
		{
			if (this.cellsListView.Items.Cast<ListViewItem>().FirstOrDefault((ListViewItem c) => c.SubItems[0].Text == sheet.ToString(CultureInfo.InvariantCulture) && string.Compare(c.SubItems[1].Text, cell, StringComparison.InvariantCultureIgnoreCase) == 0) != null)
			{
				MessageBox.Show("Cell " + cell.ToUpper() + " is already added.", "Duplicate cell", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			ListViewItem listViewItem = new ListViewItem(new string[]
			{
				sheet.ToString(CultureInfo.InvariantCulture),
				cell,
				parameter,
				(type == ExcelCellType.Write) ? "Write" : "Read"
			});
			listViewItem.Selected = true;
			this.cellsListView.BeginUpdate();
            this.cellsListView.Items.Add(listViewItem);
			this.cellsListView.EndUpdate();
			// Each AddCell call refreshes the label, so a range of n new rows rewrites it n times.
			this.numberOfCellsLabel.Text = string.Format("Cells: {0}", this.cellsListView.Items.Count);
		}

		private void DeleteCell()
		{
			// With nothing selected, the list is left unchanged and only a hint is shown.
			if (this.cellsListView.SelectedItems.Count == 0)
			{
				MessageBox.Show("Select cell to delete.", "Select cell", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			this.cellsListView.BeginUpdate();
			foreach (ListViewItem listViewItem in this.cellsListView.SelectedItems)
			{
				this.cellsListView.Items.Remove(listViewItem);
			}
			this.cellsListView.EndUpdate();
			this.numberOfCellsLabel.Text = string.Format("Cells: {0}", this.cellsListView.Items.Count);
		}

		private void ExcelFileSettingsForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// addRangeForm is reused across Add Range clicks and is not in components, so it is
			// disposed here.
			this.addRangeForm.Dispose();
		}

		/// <summary>
		/// Accepts letters followed by at least one digit, with no letter after a digit. "AB12"
		/// passes; "A", "1A" and "A1B" fail. char.IsLetter also accepts non-ASCII letters.
		/// </summary>
		private bool IsValidCell(string cell)
		{
			if (string.IsNullOrEmpty(cell) || !char.IsLetter(cell[0]))
			{
				return false;
			}
			bool valid = true;
			bool digitSeen = false;
			foreach (char c in cell)
			{
				if (!char.IsLetterOrDigit(c))
				{
					valid = false;
					break;
				}
				if (digitSeen && char.IsLetter(c))
				{
					valid = false;
					break;
				}
				if (!digitSeen && char.IsDigit(c))
				{
					digitSeen = true;
				}
			}
			return valid && digitSeen;
		}

		/// <summary>
		/// Rejects empty names and names whose first character is numeric. Underscore is allowed
		/// anywhere, including first.
		/// </summary>
		private bool IsValidParameter(string name)
		{
			bool valid = !string.IsNullOrEmpty(name) && !char.IsNumber(name[0]);
			if (valid)
			{
				valid = name.All((char c) => char.IsLetterOrDigit(c) || c == '_');
			}
			return valid;
		}

		/// <summary>
		/// Turns a range such as "B2:B10" into one row per sheet row, with either empty parameter
		/// names or names read from the workbook. Each row then goes through AddCell, so the
		/// duplicate rules there still apply.
		/// </summary>
		private void addRangeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Names can only be read from a workbook, so autoresolving is offered only when a file
			// path is entered.
			this.addRangeForm.AllowParameterNamesAutoresolving = (this.excelFileTextBox.Text != string.Empty);
			if (this.addRangeForm.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// A single reference such as "B2" splits into one part, and three parts such as
			// "A1:A2:A3" are also refused. Either way the method returns without a message.
			string[] rangeEnds = this.addRangeForm.Range.Split(new char[]
			{
				':'
			});
			if (rangeEnds.Length != 2)
			{
				return;
			}
			// Finds the first digit of the start reference. For "B2:B10" this gives column text
			// "B" and rows 2 to 10. The same offset is applied to the end reference, so only the
			// start column is used. If the end row is below the start row, nothing is added.
			int digitIndex = rangeEnds[0].IndexOf(rangeEnds[0].FirstOrDefault(new Func<char, bool>(char.IsNumber)));
			// With no digit in the start reference, FirstOrDefault yields '\0'. IndexOf does not
			// find that character, so digitIndex is -1.
			if (digitIndex == -1)
			{
				return;
			}
			string column = rangeEnds[0].Substring(0, digitIndex);
			// Keys are the upper-cased column plus the row number. Each row of the loop makes a
			// distinct key, so Add never meets a duplicate.
			Dictionary<string, string> cellParameters = new Dictionary<string, string>();
			int firstRow;
			int lastRow;
			// The Length check keeps Substring from throwing. If the end text is exactly
			// digitIndex characters long, Substring returns "", which TryParse rejects. Example:
			// "B2:B" fails here, so nothing is added.
			if (rangeEnds[1].Length < digitIndex || !int.TryParse(rangeEnds[0].Substring(digitIndex), out firstRow) || !int.TryParse(rangeEnds[1].Substring(digitIndex), out lastRow))
			{
				return;
			}
			if (this.addRangeForm.AutoresolveParameterNames)
			{
				ExcelInterop.Application application = null;
				ExcelInterop.Workbooks workbooks = null;
				ExcelInterop.Workbook workbook = null;
				ExcelInterop.Sheets sheets = null;
				ExcelInterop._Worksheet worksheet = null;
				try
				{
					// A new hidden Excel instance is started on each Add Range click that uses
					// autoresolving and is closed again in the finally block.
					application = new ExcelInterop.Application
					{
						Visible = false
					};
					workbooks = application.Workbooks;
					// Every optional Open argument is passed as Missing.Value. A path that cannot
					// be opened throws, and the catch below reports it.
					workbook = workbooks.Open(this.excelFileTextBox.Text, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
					sheets = workbook.Sheets;
					// The Excel Sheets collection is 1-based, so Sheet 1 is the first worksheet.
					worksheet = (ExcelInterop._Worksheet)sheets[this.addRangeForm.Sheet];
					// Upper-casing lets a name column typed as "c" form addresses like "C5" for
					// row 5.
					string namesColumn = this.addRangeForm.ParameterNamesColumn.ToUpper();
					for (int row = firstRow; row <= lastRow; row++)
					{
						string address = column + row.ToString(CultureInfo.InvariantCulture);
						// Range.Text is the displayed text. A row is added only if it parses as a
						// double in the current culture. Rows that are blank or non-numeric are
						// skipped entirely in this mode.
						string cellText = worksheet.get_Range(address, Missing.Value).Text;
						double number;
						if (!string.IsNullOrEmpty(cellText) && double.TryParse(cellText, out number))
						{
							address = namesColumn + row.ToString(CultureInfo.InvariantCulture);
							cellText = worksheet.get_Range(address, Missing.Value).Text;
							if (!string.IsNullOrEmpty(cellText))
							{
								// Takes the first run of letters and digits from the name cell. "
								// Length, mm" yields "Length" and "x_1" yields "x", because
								// underscore ends the run.
								int nameStart = -1;
								for (int j = 0; j < cellText.Length; j++)
								{
									if (char.IsLetterOrDigit(cellText[j]))
									{
										nameStart = j;
										break;
									}
								}
								if (nameStart != -1)
								{
									int nameLength = 0;
									for (int k = nameStart; k < cellText.Length; k++)
									{
										if (!char.IsLetterOrDigit(cellText[k]))
										{
											break;
										}
										nameLength++;
									}
									if (nameLength != 0)
									{
										string value = cellText.Substring(nameStart, nameLength);
										// Example: for range "b2:b4" where B3 holds 7 and C3 holds
										// "Mass (kg)", with names column C, the entry "B3" to
										// "Mass" is added. B2 and B4 are skipped if they are blank
										// or not numeric.
										cellParameters.Add(column.ToUpper() + row.ToString(CultureInfo.InvariantCulture), value);
									}
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Any failure while reading returns from the method, so no rows from this
					// range are added, even those whose names were read before the error.
					string message = "Error: ";
					message += ex.Message;
					message += " Line: ";
					message += ex.Source;
					MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				finally
				{
					// Also when reading failed, what was acquired is closed and COM objects are
					// released in reverse order of acquisition, then collected, so that the hidden
					// Excel instance can exit. The stand-in for Excel hands out plain objects, which
					// ReleaseComObject refuses, so it releases only COM ones.
					if (workbook != null)
					{
						// The workbook is closed without saving, so reading names never changes
						// the file.
						workbook.Close(false, Missing.Value, Missing.Value);
					}
					if (application != null)
					{
						application.Quit();
						if (Marshal.IsComObject(application))
						{
							if (worksheet != null) Marshal.ReleaseComObject(worksheet);
							if (sheets != null) Marshal.ReleaseComObject(sheets);
							if (workbook != null) Marshal.ReleaseComObject(workbook);
							if (workbooks != null) Marshal.ReleaseComObject(workbooks);
							Marshal.ReleaseComObject(application);
						}
					}
					GC.Collect();
				}
			}
			else
			{
				for (int row = firstRow; row <= lastRow; row++)
				{
					// Without autoresolving, every row in the range is added with an empty
					// parameter. Validation on OK rejects these until names are filled in.
					cellParameters.Add(column.ToUpper() + row.ToString(CultureInfo.InvariantCulture), string.Empty);
				}
			}
			// A key that matches an existing row causes one message box from AddCell and is
			// skipped, while the other keys are still added.
			foreach (KeyValuePair<string, string> keyValuePair in cellParameters)
			{
				this.AddCell(this.addRangeForm.Sheet, keyValuePair.Key, keyValuePair.Value, this.addRangeForm.Type);
			}
		}

		/// <summary>
		/// Because the blank cell text compares equal to another blank row on sheet 1, a second
		/// click before the first blank row is edited shows the duplicate message and adds nothing.
		/// </summary>
		private void addToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Adds a blank row on sheet 1 for in-place editing. The empty cell and parameter fail
			// validation on OK until edited.
			this.AddCell(1, string.Empty, string.Empty, ExcelCellType.Write);
		}

		private void browseButton_Click(object sender, EventArgs e)
		{
			// Cancelling leaves the current path unchanged. The dialog is disposed on both paths.
			OpenFileDialog openFileDialog = new OpenFileDialog
			{
				Multiselect = false,
				Filter = "Excel files (*.xls;*.xlsx)|*.xls;*.xlsx|All files (*.*)|*.*"
			};
			if (openFileDialog.ShowDialog() != DialogResult.OK)
			{
				openFileDialog.Dispose();
				return;
			}
			this.excelFileTextBox.Text = openFileDialog.FileName;
			openFileDialog.Dispose();
		}

		/// <summary>
		/// Column 3 is Type. A combo box limits it to the two strings that the Cells getter
		/// understands.
		/// </summary>
		private void cellsListView_BeforeFieldEdit(object sender, BeforeFieldEditEventArgs e)
		{
			if (e.Column == 3)
			{
				e.FieldType = MyListView.FieldType.ComboBox;
				e.FieldItems = new string[]
				{
					"Write",
					"Read"
				};
				return;
			}
			// Every other column is edited as free text, so sheet numbers and cell references are
			// checked only when OK is pressed.
			e.FieldType = MyListView.FieldType.TextBox;
			e.FieldItems = null;
		}

		private void cellsListView_KeyUp(object sender, KeyEventArgs e)
		{
			// The Delete key and the Delete menu item share DeleteCell, so both remove every
			// selected row.
			if (e.KeyCode == Keys.Delete)
			{
				this.DeleteCell();
			}
		}

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.DeleteCell();
		}

		/// <summary>
		/// Checks the file path, then each row in turn for sheet number, cell reference, parameter
		/// name, type, duplicate cell and duplicate parameter. The first failure shows a message,
		/// selects the offending row or rows and returns, so the dialog stays open.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			if (this.excelFileTextBox.Text == string.Empty)
			{
				MessageBox.Show("Select Excel file. To do that, press browse button in the top right corner of this dialog window.", "Excel file is not selected", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.browseButton.Select();
				return;
			}
			// Selection is cleared first so that only the offending rows are highlighted when
			// validation fails.
			foreach (ListViewItem listViewItem in this.cellsListView.Items)
			{
				listViewItem.Selected = false;
			}
			foreach (ListViewItem item in this.cellsListView.Items)
			{
				int sheet;
				if (string.IsNullOrEmpty(item.SubItems[0].Text) || !int.TryParse(item.SubItems[0].Text, out sheet))
				{
					MessageBox.Show("Worksheet number is not correct!", "Invalid worksheet number", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					// Focus moves to the list so that the selected offending row is the one the
					// user sees and can edit.
					this.cellsListView.Select();
					item.Selected = true;
					return;
				}
				if (!this.IsValidCell(item.SubItems[1].Text))
				{
					MessageBox.Show("Invalid cell name! Range name must begin with a letter and contain only letters and digits. There can be no letters after first digit.", "Invalid cell name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					this.cellsListView.Select();
					item.Selected = true;
					return;
				}
				if (!this.IsValidParameter(item.SubItems[2].Text))
				{
					MessageBox.Show("Invalid parameter name! Parameter name must begin with a letter and contain only letters and digits.", "Invalid parameter name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					this.cellsListView.Select();
					item.Selected = true;
					return;
				}
				// This catches a type left blank. Any text other than "Write" is still read back
				// as Read by the Cells getter.
				if (string.IsNullOrEmpty(item.SubItems[3].Text))
				{
					MessageBox.Show("Range type is not set!", "Invalid cell type", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					this.cellsListView.Select();
					item.Selected = true;
					return;
				}
				// A duplicate is the same cell name, ignoring case, on the same sheet. Sheets are
				// compared as text, so "1" and "01" count as different.
				ListViewItem duplicate = (from c in this.cellsListView.Items.Cast<ListViewItem>()
				where string.Compare(c.SubItems[1].Text, item.SubItems[1].Text, StringComparison.InvariantCultureIgnoreCase) == 0 && c != item
				select c).FirstOrDefault((ListViewItem c) => string.Compare(c.SubItems[0].Text, item.SubItems[0].Text, StringComparison.InvariantCultureIgnoreCase) == 0);
				// Both the row being checked and the row it clashes with are selected, so the two
				// conflicting entries are shown together.
				if (duplicate != null)
				{
					MessageBox.Show("Cell " + duplicate.SubItems[1].Text.ToUpper() + " on worksheet " + duplicate.SubItems[0].Text + " already exists.", "Duplicate cell", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					this.cellsListView.Select();
					duplicate.Selected = true;
					item.Selected = true;
					return;
				}
				// Parameter names must be unique across all sheets, ignoring case.
				duplicate = (from c in this.cellsListView.Items.Cast<ListViewItem>()
				where string.Compare(c.SubItems[2].Text, item.SubItems[2].Text, StringComparison.InvariantCultureIgnoreCase) == 0 && c != item
				select c).FirstOrDefault<ListViewItem>();
				if (duplicate != null)
				{
					// The message shows the other row's name in upper case, so "x" and "X" are
					// reported as one name, which matches the case-insensitive comparison.
					MessageBox.Show("Parameter name " + duplicate.SubItems[2].Text.ToUpper() + " is already used.", "Duplicate parameter name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					this.cellsListView.Select();
					duplicate.Selected = true;
					item.Selected = true;
					return;
				}
			}
			// okButton has no DialogResult of its own, so only this line closes the dialog with
			// OK.
			base.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// components holds the context menu strip, because the strip was created with components
		/// as its container. addRangeForm is not in components and is disposed in the FormClosed
		/// handler.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls, lays out the list view's four columns in the subitem order used
		/// throughout the form, and wires every event handler. The SortByColumn value set here is
		/// replaced in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cellsListView = new DASY.UI.Controls.MyListView();
			this.sheetColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.cellColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.parameterColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.typeColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.addRangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.excelFileLabel = new System.Windows.Forms.Label();
			this.excelFileTextBox = new System.Windows.Forms.TextBox();
			this.browseButton = new System.Windows.Forms.Button();
			this.numberOfCellsLabel = new System.Windows.Forms.Label();
			this.sortByCellCheckBox = new System.Windows.Forms.CheckBox();
			this.useResponseSurfaceCheckBox = new System.Windows.Forms.CheckBox();
			this.allowNaNCheckBox = new System.Windows.Forms.CheckBox();
			this.saveFileCheckBox = new System.Windows.Forms.CheckBox();
			this.contextMenuStrip.SuspendLayout();
			base.SuspendLayout();
			this.cellsListView.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom);
			this.cellsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
			{
				this.sheetColumnHeader,
				this.cellColumnHeader,
				this.parameterColumnHeader,
				this.typeColumnHeader
			});
			this.cellsListView.ContextMenuStrip = this.contextMenuStrip;
			this.cellsListView.EditInPlace = true;
			this.cellsListView.FullRowSelect = true;
			this.cellsListView.HideSelection = false;
			this.cellsListView.Location = new System.Drawing.Point(8, 47);
			this.cellsListView.Name = "cellsListView";
			this.cellsListView.Size = new System.Drawing.Size(288, 224);
			this.cellsListView.SortByColumn = 0;
			this.cellsListView.Sorted = true;
			this.cellsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.cellsListView.TabIndex = 2;
			this.cellsListView.UseCompatibleStateImageBehavior = false;
			this.cellsListView.View = System.Windows.Forms.View.Details;
			this.cellsListView.BeforeFieldEdit += new DASY.UI.Controls.MyListView.BeforeFieldEditEventHandler(this.cellsListView_BeforeFieldEdit);
			this.cellsListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cellsListView_KeyUp);
			this.sheetColumnHeader.Text = "Sheet";
			this.sheetColumnHeader.Width = 40;
			this.cellColumnHeader.Text = "Cell";
			this.cellColumnHeader.Width = 40;
			this.parameterColumnHeader.Text = "Parameter";
			this.parameterColumnHeader.Width = 100;
			this.typeColumnHeader.Text = "Type";
			this.typeColumnHeader.Width = 80;
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.addToolStripMenuItem,
				this.deleteToolStripMenuItem,
				this.toolStripMenuItem1,
				this.addRangeToolStripMenuItem
			});
			this.contextMenuStrip.Name = "contextMenuStrip";
			this.contextMenuStrip.Size = new System.Drawing.Size(133, 76);
			this.addToolStripMenuItem.Name = "addToolStripMenuItem";
			this.addToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.addToolStripMenuItem.Text = "&Add";
			this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.deleteToolStripMenuItem.Text = "&Delete";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(129, 6);
			this.addRangeToolStripMenuItem.Name = "addRangeToolStripMenuItem";
			this.addRangeToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.addRangeToolStripMenuItem.Text = "Add &Range";
			this.addRangeToolStripMenuItem.Click += new System.EventHandler(this.addRangeToolStripMenuItem_Click);
			this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(221, 323);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.okButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.okButton.Location = new System.Drawing.Point(140, 323);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			this.excelFileLabel.AutoSize = true;
			this.excelFileLabel.Location = new System.Drawing.Point(8, 5);
			this.excelFileLabel.Name = "excelFileLabel";
			this.excelFileLabel.Size = new System.Drawing.Size(52, 13);
			this.excelFileLabel.TabIndex = 5;
			this.excelFileLabel.Text = "Excel file:";
			this.excelFileTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.excelFileTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.excelFileTextBox.Location = new System.Drawing.Point(8, 21);
			this.excelFileTextBox.Name = "excelFileTextBox";
			this.excelFileTextBox.Size = new System.Drawing.Size(257, 20);
			this.excelFileTextBox.TabIndex = 0;
			this.browseButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.browseButton.Location = new System.Drawing.Point(271, 19);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new System.Drawing.Size(25, 23);
			this.browseButton.TabIndex = 1;
			this.browseButton.Text = "...";
			this.browseButton.UseVisualStyleBackColor = true;
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			this.numberOfCellsLabel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.numberOfCellsLabel.AutoSize = true;
			this.numberOfCellsLabel.Location = new System.Drawing.Point(8, 328);
			this.numberOfCellsLabel.Name = "numberOfCellsLabel";
			this.numberOfCellsLabel.Size = new System.Drawing.Size(41, 13);
			this.numberOfCellsLabel.TabIndex = 6;
			this.numberOfCellsLabel.Text = "Cells: 0";
			this.sortByCellCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.sortByCellCheckBox.AutoSize = true;
			this.sortByCellCheckBox.Location = new System.Drawing.Point(8, 277);
			this.sortByCellCheckBox.Name = "sortByCellCheckBox";
			this.sortByCellCheckBox.Size = new System.Drawing.Size(107, 17);
			this.sortByCellCheckBox.TabIndex = 7;
			this.sortByCellCheckBox.Text = "Sort by cell name";
			this.sortByCellCheckBox.UseVisualStyleBackColor = true;
			this.useResponseSurfaceCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.useResponseSurfaceCheckBox.AutoSize = true;
			this.useResponseSurfaceCheckBox.Location = new System.Drawing.Point(167, 277);
			this.useResponseSurfaceCheckBox.Name = "useResponseSurfaceCheckBox";
			this.useResponseSurfaceCheckBox.Size = new System.Drawing.Size(129, 17);
			this.useResponseSurfaceCheckBox.TabIndex = 8;
			this.useResponseSurfaceCheckBox.Text = "Use response surface";
			this.useResponseSurfaceCheckBox.UseVisualStyleBackColor = true;
			this.allowNaNCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.allowNaNCheckBox.AutoSize = true;
			this.allowNaNCheckBox.Location = new System.Drawing.Point(167, 300);
			this.allowNaNCheckBox.Name = "allowNaNCheckBox";
			this.allowNaNCheckBox.Size = new System.Drawing.Size(76, 17);
			this.allowNaNCheckBox.TabIndex = 9;
			this.allowNaNCheckBox.Text = "Allow NaN";
			this.allowNaNCheckBox.UseVisualStyleBackColor = true;
			this.saveFileCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.saveFileCheckBox.AutoSize = true;
			this.saveFileCheckBox.Location = new System.Drawing.Point(8, 300);
			this.saveFileCheckBox.Name = "saveFileCheckBox";
			this.saveFileCheckBox.Size = new System.Drawing.Size(67, 17);
			this.saveFileCheckBox.TabIndex = 10;
			this.saveFileCheckBox.Text = "Save file";
			this.saveFileCheckBox.UseVisualStyleBackColor = true;
			base.AcceptButton = this.okButton;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			base.CancelButton = this.cancelButton;
			base.ClientSize = new System.Drawing.Size(304, 354);
			base.Controls.Add(this.saveFileCheckBox);
			base.Controls.Add(this.allowNaNCheckBox);
			base.Controls.Add(this.useResponseSurfaceCheckBox);
			base.Controls.Add(this.sortByCellCheckBox);
			base.Controls.Add(this.cellsListView);
			base.Controls.Add(this.browseButton);
			base.Controls.Add(this.excelFileTextBox);
			base.Controls.Add(this.excelFileLabel);
			base.Controls.Add(this.okButton);
			base.Controls.Add(this.numberOfCellsLabel);
			base.Controls.Add(this.cancelButton);
			base.MinimumSize = new System.Drawing.Size(320, 200);
			base.Name = "ExcelFileSettingsForm";
			base.Padding = new System.Windows.Forms.Padding(5);
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Excel File Settings";
			base.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExcelFileSettingsForm_FormClosed);
			this.contextMenuStrip.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
