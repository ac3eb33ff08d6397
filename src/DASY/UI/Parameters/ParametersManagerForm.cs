/*
 * Lets the user edit a model's parameters on a clone of the model and writes the results back to
 * the original only when OK passes the limit checks. The constructor clones the model, wraps the
 * clone in a ModelHelper, indexes the original model's expression parameters by UID and fills the
 * block tree. The list view is rebuilt from GetListOfParametersToShow on tree selection, filter
 * changes, check changes and reset. ModelHelper.ParameterStatus keeps each parameter's known flag
 * across those rebuilds. OK syncs the visible checkboxes into that map, validates limits, then
 * copies every edited field and value onto the original parameters, matched by UID.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DASY.Blocks;
using DASY.Expressions;
using DASY.Models;
using DASY.Parameters;
using DASY.UI.Controls;
using Tuple = System.Tuple;

namespace DASY.UI.Parameters
{
    internal partial class ParametersManagerForm : Form
    {
        /// <summary>
        /// Original-model parameters keyed by UID, so that OK can map each cloned parameter back to
        /// the object it must update; a repeated UID would make the constructor's Add throw.
        /// </summary>
        private readonly Dictionary<String, Parameter> parameters = new Dictionary<String, Parameter>();
        private readonly Model model;
        /// <summary>
        /// Every edit in the dialog lands on this clone, so Cancel leaves the original model
        /// untouched.
        /// </summary>
        private readonly Model modelCopy;
        private readonly ModelHelper modelHelper;
        /// <summary>
        /// True while UpdateParametersList rebuilds the rows, so the check handlers ignore the
        /// ItemCheck and ItemChecked events that adding pre-checked items raises.
        /// </summary>
        private Boolean updatingList;

        /// <summary>
        /// If ModelHelper.New returns null, the constructor stops early: the parameter index, tree
        /// and column sizing are all skipped and the form opens empty.
        /// </summary>
        public ParametersManagerForm(Model model)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.model = model;
            modelCopy = (Model)model.Clone();
            modelHelper = ModelHelper.New(modelCopy);
            if (modelHelper == null) return;

            foreach (Parameter p in model.GetParametersFromAllExpressions())
                parameters.Add(p.UID, p);

            BuildModelTree();

            ResizeListView();
        }

        /// <summary>
        /// Операция была отменена
        /// </summary>
        public Boolean Canceled { get; private set; }

        /// <summary>
        /// Fills the tree with one node per non-splitter block of the clone, each tagged with its
        /// Block, and selects the first node so that modelTreeView_AfterSelect loads that block's
        /// parameters.
        /// </summary>
        private void BuildModelTree()
        {
            modelTreeView.Nodes.Clear();

            modelTreeView.Nodes.AddRange(
                modelCopy.Blocks
                    .Where(b => !(b is SplitterBlock))
                    .Select(GetBlockTreeNode)
                    .ToArray()
                );

            // An empty model leaves nothing selected, and the list stays empty.
            if (modelTreeView.Nodes.Count > 0)
            {
                modelTreeView.SelectedNode = modelTreeView.Nodes[0];
            }
        }

        private TreeNode GetBlockTreeNode(Block block)
        {
            return new TreeNode(block.Name)
                {
                    Tag = block
                };
        }

        /// <summary>
        /// Picks the rows to show from the two checkboxes: all blocks or only the selected tree
        /// block, and expression parameters or the blocks' own parameters.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private List<Parameter> GetListOfParametersToShow()
        {
            var list = new List<Parameter>();

            // All-blocks mode ignores the tree, which is why the checkbox handler disables it.
            if (showParametersFromAllBlocksCheckBox.Checked)
            {
                if (showParametersFromExpressionsCheckBox.Checked)
                {
                    foreach (Expression expression in modelHelper.BlocksExpressions)
                    {
                        foreach (Parameter parameter in expression.GetParameters().SkipDummy())
                        {
                            // Expression parameters can be shared by several expressions, so
                            // duplicates are dropped here; the dummy parameter is excluded by UID
                            // as well.
                            if (!list.Contains(parameter) && !parameter.UID.Equals(Global.DummyParameter.UID))
                                list.Add(parameter);
                        }
                    }
                }
                else
                {
                    foreach (Block block in modelCopy.Blocks
                        .Where(b => !(b is SplitterBlock)))
                    {
                        // Block-parameter mode skips entries in HideParameters but does not
                        // deduplicate.
                        list.AddRange(
                            block.Parameters
                                .Where(p => !modelHelper.HideParameters.Contains(p))
                            );
                    }
                }
            }
            else
            {
                TreeNode selectedNode = modelTreeView.SelectedNode;

                // With no tree selection there is no block to read, and an empty list is returned.
                if (selectedNode == null)
                {
                    updatingList = false;
                    return list;
                }

                var block = (Block)selectedNode.Tag;

                if (showParametersFromExpressionsCheckBox.Checked)
                {
                    foreach (Expression expression in block.Expressions)
                    {
                        foreach (Parameter parameter in expression.GetParameters().SkipDummy())
                        {
                            if (!list.Contains(parameter) && !parameter.UID.Equals(Global.DummyParameter.UID))
                                list.Add(parameter);
                        }
                    }
                }
                else
                {
                    list.AddRange(
                        block.Parameters
                            .Where(p => !modelHelper.HideParameters.Contains(p))
                        );
                }
            }

            return list;
        }

        /// <summary>
        /// For example, min 0 and max 1.5 give "[0; 1.5]", formatted with the invariant culture so
        /// the decimal point doesn't depend on the user's locale.
        /// </summary>
        private String GetParameterLimitsString(Parameter parameter)
        {
            if (!parameter.HasLimits)
                return "No Limits";
            else
                return String.Format(
                        "[{0}; {1}]",
                        parameter.MinValue.ToString(CultureInfo.InvariantCulture),
                        parameter.MaxValue.ToString(CultureInfo.InvariantCulture)
                    );
        }

        /// <summary>
        /// Shows the parameter's current value in the clone, or, if it is bound to a constant, the
        /// constant's name and value, such as "g = " followed by the formatted value.
        /// </summary>
        private String GetParameterValueString(Parameter parameter)
        {
            // The full value map is fetched on every call, so rebuilding the list does this once
            // per row; the indexer below throws if the parameter is missing from the map.
            Dictionary<Parameter, Double> values = modelCopy.GetAllParameterValues();

            if (parameter.Constant == null)
                return Global.FormatNumber(values[parameter]);
            else
                return String.Format(
                        "{0} = {1}",
                        parameter.Constant.Name,
                        Global.FormatNumber(parameter.Constant.Value)
                    );
        }

        /// <summary>
        /// Gives the Description column whatever width is left. With the designer sizes (list 750,
        /// columns 120+80+60+60+100) it gets 750 − 420 − 32 = 298.
        /// </summary>
        private void ResizeListView()
        {
            parametersListView.Columns[5].Width =
                parametersListView.Width -
                parametersListView.Columns[0].Width -
                parametersListView.Columns[1].Width -
                parametersListView.Columns[2].Width -
                parametersListView.Columns[3].Width -
                parametersListView.Columns[4].Width -
                32;
        }

        /// <summary>
        /// Copies the checkbox state of each shown row into ParameterStatus; call it before any
        /// rebuild or commit, or the latest clicks are lost.
        /// </summary>
        private void UpdateParametersData()
        {
            // Update parameters info.
            foreach (ListViewItem item in parametersListView.Items)
            {
                // Only the rows currently shown are read. Statuses of parameters outside the
                // current view keep their stored value. A parameter bound to a constant stays
                // known even where the list ignores the NewValue set in ItemCheck (Mono).
                modelHelper.ParameterStatus[(Parameter)item.Tag] = item.Checked || ((Parameter)item.Tag).Constant != null;
            }
        }

        /// <summary>
        /// Rebuilds every row from scratch; with restorePosition set, the scroll offset from before
        /// the clear is put back, so a row moving between groups doesn't make the view jump.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void UpdateParametersList(Boolean restorePosition = false)
        {
            updatingList = true;

            List<Parameter> parameters = GetListOfParametersToShow();

            countLabel.Text = parameters.Count.ToString(CultureInfo.InvariantCulture);

            Int32[] scrollPosition = parametersListView.GetScrollPosition();

            parametersListView.BeginUpdate();
            parametersListView.Items.Clear();

            foreach (Parameter parameter in parameters)
            {
                // Group 0 is "Known" and group 1 is "Unknown", in the order the designer adds
                // them. Every shown parameter must already have an entry in ParameterStatus, or
                // the indexer throws.
                ListViewGroup group = parametersListView.Groups[modelHelper.ParameterStatus[parameter] ? 0 : 1];

                String limitsString = GetParameterLimitsString(parameter);
                String valueString = GetParameterValueString(parameter);

                var item = new ListViewItem(new[]
                        {
                            parameter.Name,
                            valueString,
                            parameter.Units,
                            limitsString,
                            parameter.GetPathToBlock(),
                            parameter.Description
                        })
                    {
                        Tag = parameter,
                        Checked = modelHelper.ParameterStatus[parameter],
                        Group = group
                    };

                parametersListView.Items.Add(item);
            }

            parametersListView.EndUpdate();

            // Scrolling is restored only after EndUpdate, once the new rows exist.
            if (restorePosition) parametersListView.SetScrollPosition(scrollPosition[0], scrollPosition[1]);

            updatingList = false;
        }

        /// <summary>
        /// Writes the currently shown parameters to a text file, grouped by owning block, with
        /// separate known and unknown sections per block.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void buttonExport_Click(Object sender, EventArgs e)
        {
            // Fetch block-parameter model.
            var parameters = GetListOfParametersToShow();
            var allParameters = new Dictionary<Block, Tuple<List<Parameter>, List<Parameter>>>();
            foreach (Parameter parameter in parameters)
            {
                // A block's own parameters are searched first, then parameters used in its
                // expressions; the first matching block in the clone wins.
                Block block = modelCopy.Blocks.FirstOrDefault(b => b.Parameters.Contains(parameter))
                              ?? modelCopy.Blocks.FirstOrDefault(b => b.Expressions.Any(ex => ex.GetParameters().SkipDummy().Contains(parameter)));

                // A single parameter that can't be placed aborts the whole export before any file
                // dialog is shown.
                if (block == null)
                {
                    Global.Error("Export parameters", $"Can not get block for parameter '{parameter.Name}'", true, true);
                    return;
                }

                Tuple<List<Parameter>, List<Parameter>> list;
                if (!allParameters.TryGetValue(block, out list))
                {
                    list = Tuple.Create(new List<Parameter>(), new List<Parameter>());
                    allParameters.Add(block, list);
                }

                // The split uses the parameter's IsKnown property rather than the dialog's
                // ParameterStatus map.
                if (parameter.IsKnown) list.Item1.Add(parameter);
                else list.Item2.Add(parameter);
            }

            // Fetch values.
            var values = modelCopy.GetAllParameterValues();

            // Create the final string.
            var separator = new string('/', 50);
            bool first = true;
            var stringBuilder = new StringBuilder();

            foreach (var parametersAndBlock in allParameters)
            {
                // Blocks after the first are preceded by AppendLine("\n"), which writes two line
                // breaks, leaving a blank line between sections.
                if (first) first = false;
                else stringBuilder.AppendLine("\n");

                stringBuilder.AppendLine(separator);
                stringBuilder.AppendFormat("// {0}\n", parametersAndBlock.Key.Name);
                stringBuilder.AppendLine(separator);

                stringBuilder.AppendLine();
                stringBuilder.AppendLine("Known parameters:");

                foreach (var parameter in parametersAndBlock.Value.Item1)
                {
                    // Each line is "name<tab>= value<tab>// description"; the value is formatted
                    // by AppendFormat with the current culture.
                    stringBuilder.AppendFormat("{0}\t= {1}\t// {2}\n", parameter.Name, values[parameter], parameter.Description);
                }

                stringBuilder.AppendLine();
                stringBuilder.AppendLine("Unknown parameters:");

                foreach (var parameter in parametersAndBlock.Value.Item2)
                {
                    stringBuilder.AppendFormat("{0}\t= {1}\t// {2}\n", parameter.Name, values[parameter], parameter.Description);
                }
            }

            var dialog = new SaveFileDialog
                {
                    Title = "Export parameters",
                    Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*"
                };
            try
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string fileName = dialog.FileName;
                    try
                    {
                        using (var file = new System.IO.StreamWriter(fileName))
                            file.Write(stringBuilder.ToString());
                    }
                    catch (Exception)
                    {
                        // The error is shown and the export ends there; the finally block
                        // disposes the dialog either way.
                        Global.Error("Export parameters", $"Can not save parameters to file: {fileName}", true, true);
                    }
                }
            }
            finally
            {
                dialog.Dispose();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private void modelTreeView_AfterSelect(Object sender, TreeViewEventArgs e)
        {
            UpdateParametersList();
        }

        /// <summary>
        /// Commits the dialog. Nothing reaches the original model unless every known, limited
        /// parameter is within its range.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void okButton_Click(Object sender, EventArgs e)
        {
            UpdateParametersData();
            // Values are read once from the clone and used for both the validation pass and the
            // copy pass.
            Dictionary<Parameter, Double> values = modelCopy.GetAllParameterValues();

            foreach (KeyValuePair<Parameter, Boolean> keyValuePair in modelHelper.ParameterStatus)
            {
                Parameter parameter = keyValuePair.Key;

                // Limits are checked only for known parameters; an unknown parameter may hold any
                // value.
                if (parameter.HasLimits && modelHelper.ParameterStatus[parameter])
                {
                    if (values[parameter] < parameter.MinValue)
                    {
                        String message = String.Format(
                                "Value of parameter \"{0}\" (in block \"{1}\") is less than defined minimum.",
                                parameter.Name,
                                parameter.GetPathToBlock()
                            );
                        // Stops at the first violation and leaves the form open, since
                        // DialogResult is not set.
                        Helper.Error("Min value", message, false, true);
                        return;
                    }

                    if (values[parameter] > parameter.MaxValue)
                    {
                        String message = String.Format(
                                "Value of parameter \"{0}\" (in block \"{1}\") is grater than defined maximum.",
                                parameter.Name,
                                parameter.GetPathToBlock()
                            );
                        Helper.Error("Max value", message, false, true);
                        return;
                    }
                }
            }

            // Every entry in ParameterStatus is copied back, including parameters not currently
            // shown in the list.
            foreach (KeyValuePair<Parameter, Boolean> keyValuePair in modelHelper.ParameterStatus)
            {
                Parameter param = keyValuePair.Key;

                Parameter p;
                // A clone parameter whose UID isn't in the original index is reported and skipped;
                // the rest are still applied.
                if (!parameters.TryGetValue(param.UID, out p))
                {
                    Helper.Error("Wrong parameter UID", "Can not update parameter. It's UID is missing in the original list of parameters.", true, true);
                    continue;
                }

                p.IsKnown = keyValuePair.Value;
                p.Constant = param.Constant;
                p.Units = param.Units;
                p.HasLimits = param.HasLimits;
                p.MinValue = param.MinValue;
                p.MaxValue = param.MaxValue;
                p.Description = param.Description;

                // A constant-bound parameter takes the constant's value; any other takes the value
                // it has in the clone.
                model.TrySetParameterValue(p, param.Constant != null ? param.Constant.Value : values[param]);
            }

            model.Modified = true;

            // Setting DialogResult closes the modal form with OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Units (column 2) and Description (column 5) are stored on the cloned parameter, then
        /// fall through to case 1 to resync statuses from the checkboxes.
        /// </summary>
        private void parametersListView_AfterFieldEdit(Object sender, AfterFieldEditEventArgs e)
        {
            var parameter = (Parameter)e.Item.Tag;

            switch (e.Column)
            {
                case 2:
                    parameter.Units = e.NewValue;
                    goto case 1;

                case 5:
                    parameter.Description = e.NewValue;
                    goto case 1;

                case 1:
                    UpdateParametersData();
                    break;
            }
        }

        /// <summary>
        /// Decides how each column is edited: Value and Limits open dialogs and suppress inline
        /// editing, Units and Description get a text box, and the remaining columns are read-only.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void parametersListView_BeforeFieldEdit(Object sender, BeforeFieldEditEventArgs e)
        {
            var parameter = (Parameter)e.Item.Tag;

            switch (e.Column)
            {
                case 1:
                    e.FieldType = MyListView.FieldType.None;

                    // The dialog edits the clone's parameter and gets the original model's
                    // constants to choose from.
                    using (var dialog = new SetParameterValueDialog(parameter, modelCopy, model.Constants))
                    {
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            e.Item.SubItems[1].Text = GetParameterValueString(parameter);

                            // Binding a constant forces the parameter to known, and the list is
                            // rebuilt so the row moves to the Known group with the scroll position
                            // kept.
                            if (!e.Item.Checked && parameter.Constant != null)
                            {
                                modelHelper.ParameterStatus[parameter] = true;
                                UpdateParametersList(true);
                            }
                        }
                    }
                    break;

                case 3:
                    e.FieldType = MyListView.FieldType.None;

                    Double value;
                    // Limits can be edited only when the clone yields a current value, which is
                    // passed to the limits dialog.
                    if (modelCopy.TryGetParameterValue(parameter, out value))
                    {
                        if (ParameterHelper.SetLimitsDialog(parameter, value))
                            e.Item.SubItems[3].Text = GetParameterLimitsString(parameter);
                    }
                    break;

                case 2:
                case 5:
                    e.FieldType = MyListView.FieldType.TextBox;
                    break;

                default:
                    e.FieldType = MyListView.FieldType.None;
                    break;
            }
        }

        /// <summary>
        /// Refuses to uncheck a constant-bound parameter by forcing the new state back to Checked
        /// before the change applies.
        /// </summary>
        private void parametersListView_ItemCheck(Object sender, ItemCheckEventArgs e)
        {
            if (!updatingList)
            {
                var parameter = (Parameter)parametersListView.Items[e.Index].Tag;

                if (parameter.Constant != null && e.NewValue != CheckState.Checked)
                {
                    Helper.Information("Constant parameter", "This parameter is assigned a value of constant, so it can not be unknown.", false, true);
                    e.NewValue = CheckState.Checked;
                }
            }
        }

        /// <summary>
        /// Each user check change is saved to ParameterStatus and the list is rebuilt, so the row
        /// moves to the matching group while the scroll position stays.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private void parametersListView_ItemChecked(Object sender, ItemCheckedEventArgs e)
        {
            if (!updatingList)
            {
                UpdateParametersData();
                UpdateParametersList(true);
            }
        }

        private void parametersListView_Resize(Object sender, EventArgs e)
        {
            ResizeListView();
        }

        /// <summary>
        /// Marks every parameter in ParameterStatus unknown, shown or not. Constant-bound rows
        /// become known again on the next UpdateParametersData.
        /// </summary>
        private void resetButton_Click(Object sender, EventArgs e)
        {
            // Сначала создаем копию, иначе будет исключение, что коллекция изменилась
            var list = new List<Parameter>(modelHelper.ParameterStatus.Keys);
            foreach (var parameter in list)
                modelHelper.ParameterStatus[parameter] = false;

            UpdateParametersList();
        }

        /// <summary>
        /// The tree is disabled in all-blocks mode because the selected block is then ignored.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private void showParametersFromAllBlocksCheckBox_CheckedChanged(Object sender, EventArgs e)
        {
            modelTreeView.Enabled = !showParametersFromAllBlocksCheckBox.Checked;
            UpdateParametersList();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private void showParametersFromExpressionsCheckBox_CheckedChanged(Object sender, EventArgs e)
        {
            UpdateParametersList();
        }
    }
}
