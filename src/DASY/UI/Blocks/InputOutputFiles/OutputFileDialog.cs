/*
 * Edits an output file's path, its delete-before-each-computation flag and its list of read
 * parameters, keeping every change in the form until OK. The constructor fills one row per
 * parameter description. DescFromItem turns a row into a new description, or null if it is
 * invalid. The preview of each row's value, the check on each field edit, and OK all go through
 * it. OK writes back only when every row is valid and no name is used twice.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DASY.Blocks.InputOutputFiles;
using DASY.Parameters;
using DASY.UI.Controls;

namespace DASY.UI.Blocks.InputOutputFiles
{
    /// <summary>
    /// Edits an output file: its path, whether it is deleted before each computation, and where
    /// each output parameter is read in it. The file's text, a sample of what the program writes,
    /// shows the value each row finds. The file is changed only on OK.
    /// </summary>
    internal partial class OutputFileDialog : Form
    {
        // Columns of the parameters list.
        private const int NameColumn = 0, SearchStringColumn = 1, OccurrenceColumn = 2, SkipLinesColumn = 3, TokenColumn = 4, ValueColumn = 5;

        /// <summary>
        /// The file being edited; okButton_Click is the only method that writes to it.
        /// </summary>
        private readonly OutputFile outputFile;

        public OutputFileDialog(OutputFile outputFile)
        {
            InitializeComponent();

            this.outputFile = outputFile;
            pathTextBox.Text = outputFile.FullPath;
            deleteCheckBox.Checked = outputFile.DeleteBeforeEachIteration;
            textTextBox.Text = outputFile.Text ?? string.Empty;

            // Each row holds the description it was made from, so a parameter whose name is kept
            // keeps its parameter object.
            parametersListView.BeginUpdate();
            foreach (var desc in outputFile.Parameters)
            {
                // The six texts follow the column constants, and the value text starts empty until
                // UpdateValue fills it.
                var lvi = new ListViewItem(new[]
                {
                    desc.Name, desc.SearchString, desc.Occurrence.ToString(CultureInfo.InvariantCulture),
                    desc.SkipLines.ToString(CultureInfo.InvariantCulture), desc.Token.ToString(CultureInfo.InvariantCulture), string.Empty
                }) { Tag = desc };
                UpdateValue(lvi);
                parametersListView.Items.Add(lvi);
            }
            parametersListView.EndUpdate();
        }

        /// <summary>
        /// Builds a description from a row, or returns null after saying what is wrong with it.
        /// </summary>
        private OutputFile.OutputParameterDesc DescFromItem(ListViewItem lvi, bool showError)
        {
            // Rows are checked field by field in column order, and the first failure ends the
            // check, so a row reports one error at a time.
            string name = lvi.SubItems[NameColumn].Text;
            int occurrence, skipLines, token;
            string error = null;
            if (!Global.CheckParameterName(name))
                error = string.Format("\"{0}\" is not a valid parameter name.", name);
            else if (!Global.TryParseInt(lvi.SubItems[OccurrenceColumn].Text, out occurrence) || occurrence < 0)
                error = string.Format("Occurrence of \"{0}\" must be a whole number, 0 or more.", name);
            else if (!Global.TryParseInt(lvi.SubItems[SkipLinesColumn].Text, out skipLines) || skipLines < 0)
                error = string.Format("Lines to skip of \"{0}\" must be a whole number, 0 or more.", name);
            else if (!Global.TryParseInt(lvi.SubItems[TokenColumn].Text, out token) || token < 1)
                error = string.Format("Token of \"{0}\" must be a whole number, 1 or more.", name);
            else
            {
                // Tag is null for rows made by addButton_Click, so they get a new Parameter.
                // Renaming p1 to p2 also gives a new Parameter("p2"), while keeping p1 reuses the
                // old object.
                var old = lvi.Tag as OutputFile.OutputParameterDesc;
                return new OutputFile.OutputParameterDesc
                {
                    Name = name,
                    SearchString = lvi.SubItems[SearchStringColumn].Text,
                    Occurrence = occurrence,
                    SkipLines = skipLines,
                    Token = token,
                    Parameter = old != null && old.Parameter != null && old.Parameter.Name == name ? old.Parameter : new Parameter(name)
                };
            }

            // UpdateValue and the selection handler pass false, so previewing never shows a
            // message box.
            if (showError)
                Global.Error("Output file", error, false, true);
            return null;
        }

        /// <summary>
        /// Shows in the last column what the row reads from the file's text.
        /// </summary>
        private void UpdateValue(ListViewItem lvi)
        {
            var desc = DescFromItem(lvi, false);
            int start = 0, length = 0;
            // GetParameterValuePos returns null when it finds the value, along with its start and
            // length; any other string means it failed. An invalid row shows "?" without searching
            // the text.
            string error = desc != null ? desc.GetParameterValuePos(textTextBox.Text, out start, out length) : "?";
            lvi.SubItems[ValueColumn].Text = error == null ? textTextBox.Text.Substring(start, length) : "?";
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // Names are taken from the rows, not from the file, so the new name is unique among
            // rows that are not saved yet.
            var names = parametersListView.Items.Cast<ListViewItem>().Select(i => i.SubItems[NameColumn].Text).ToList();
            // The other fields shown come from the description's own initial values.
            var desc = new OutputFile.OutputParameterDesc { Name = Helper.GetUniqueName("p", names) };
            var lvi = new ListViewItem(new[]
            {
                desc.Name, desc.SearchString, desc.Occurrence.ToString(CultureInfo.InvariantCulture),
                desc.SkipLines.ToString(CultureInfo.InvariantCulture), desc.Token.ToString(CultureInfo.InvariantCulture), string.Empty
            });
            // This row has no Tag, so it gets a new Parameter on OK.
            UpdateValue(lvi);
            parametersListView.Items.Add(lvi);
            // Clearing first leaves the new row as the only selected one.
            parametersListView.SelectedItems.Clear();
            lvi.Selected = true;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            var descs = new List<OutputFile.OutputParameterDesc>();
            // The first invalid row stops OK with its error shown and leaves the file unchanged.
            foreach (ListViewItem lvi in parametersListView.Items)
            {
                var desc = DescFromItem(lvi, true);
                if (desc == null)
                    return;
                descs.Add(desc);
            }

            // Names are compared in upper case, so "P1" and "p1" count as the same parameter.
            var duplicate = descs.GroupBy(d => d.Name.ToUpper()).FirstOrDefault(g => g.Count() > 1);
            if (duplicate != null)
            {
                Global.Error("Output file", string.Format("Parameter \"{0}\" is read more than once.", duplicate.First().Name), false, true);
                return;
            }

            outputFile.FullPath = pathTextBox.Text.Trim();
            outputFile.DeleteBeforeEachIteration = deleteCheckBox.Checked;
            // The file's list is replaced in place. Descriptions of removed rows are dropped with
            // it.
            outputFile.Parameters.Clear();
            outputFile.Parameters.AddRange(descs);

            DialogResult = DialogResult.OK;
        }

        private void parametersListView_AfterFieldEdit(object sender, AfterFieldEditEventArgs e)
        {
            // The row is checked with the new text in place, which is put back if it is wrong.
            e.Item.SubItems[e.Column].Text = e.NewValue;
            // Passing true shows the row's error before the old text is put back.
            if (DescFromItem(e.Item, true) == null)
            {
                e.Item.SubItems[e.Column].Text = e.OldValue;
                e.Cancel = true;
            }
            // The value is recomputed whether the edit was kept or undone.
            UpdateValue(e.Item);
            // The selection handler runs again so the highlight in the text follows the edited
            // fields.
            parametersListView_SelectedIndexChanged(sender, e);
        }

        private void parametersListView_BeforeFieldEdit(object sender, BeforeFieldEditEventArgs e)
        {
            // The value column is only read from the text, so it cannot be edited.
            if (e.Column == ValueColumn)
                e.FieldType = MyListView.FieldType.None;
        }

        private void parametersListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The value read by the selected row is selected in the text, which keeps showing its
            // selection.
            var lvi = parametersListView.SelectedItems.Cast<ListViewItem>().FirstOrDefault();
            var desc = lvi != null ? DescFromItem(lvi, false) : null;
            int start = 0, length = 0;
            // The out values may have been set before a failure, so they are reset and nothing is
            // selected.
            if (desc == null || desc.GetParameterValuePos(textTextBox.Text, out start, out length) != null)
            {
                start = length = 0;
            }
            textTextBox.Select(start, length);
            // Scrolling brings the selected value into view in long sample texts.
            textTextBox.ScrollToCaret();
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            // Only the first selected row is removed.
            var lvi = parametersListView.SelectedItems.Cast<ListViewItem>().FirstOrDefault();
            if (lvi == null)
            {
                Global.Information("Remove parameter", "Select parameter to remove.", false, true);
                return;
            }
            parametersListView.Items.Remove(lvi);
        }
    }
}
