/*
 * Collects the set-up for one optimization run in a modal dialog: which model parameters are
 * varied, which are minimized or maximized, which are held within their limits, and the
 * algorithm's option values. Four stores hold this state: the variables, objectives and
 * constraints lists, and an options dictionary inside OptimizationOptions. After each change, the
 * Update*List methods rebuild the list views from those stores instead of editing rows one by one.
 * Parameters reach the objectives and constraints lists by drag and drop from the parameters list,
 * and check boxes there mark variables. Save and Start copy the lists into OptimizationOptions
 * first, while Load merges a file into them and then rebuilds all four views.
 */
namespace DASY.UI.Optimization
{
    using DASY.Expressions;
    using DASY.Models;
    using DASY.Optimization;
    using DASY.Parameters;
    using DASY.UI;
    using DASY.UI.Controls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog that gathers variables, objectives, constraints and algorithm options for one run. It
    /// closes with OK only from the Start button, after its checks pass; the caller then reads
    /// OptimizationOptions.
    /// </summary>
    internal sealed class OptimizationForm : Form
    {
        /// <summary>
        /// Constraints in the order they were added. After UpdateOptimizationOptions,
        /// OptimizationOptions.Constraints refers to this same list, so later edits in the form
        /// change both.
        /// </summary>
        readonly List<OptimizationConstraint> constraints = new List<OptimizationConstraint>();
        /// <summary>
        /// Drag and drop cannot add a second objective for a parameter. The objectives list accepts
        /// rows only from the parameters list, and objective parameters are left out of that list.
        /// </summary>
        readonly List<OptimizationObjective> objectives = new List<OptimizationObjective>();
        /// <summary>
        /// Used to look up a parameter's current value before the limits dialog opens, and to
        /// resolve the parameters named in a loaded file.
        /// </summary>
        readonly Model model;
        /// <summary>
        /// Its BlocksExpressions supply every row of the parameters list.
        /// </summary>
        readonly ModelHelper modelHelper;
        /// <summary>
        /// Changed by ItemCheck and by Load. Each rebuild of the parameters list reads the check
        /// states from it, so it must hold exactly the ticked parameters.
        /// </summary>
        readonly List<Parameter> variables = new List<Parameter>();
        /// <summary>
        /// Set while the parameters list is rebuilt so that ItemCheck and ItemChecked ignore the
        /// check states the rebuild assigns. Without it, those handlers would change the variables
        /// list and call UpdateParametersList again.
        /// </summary>
        bool updatingList;
        /// <summary>
        /// Supplies the title, the option rows and their default values. This form only reads it.
        /// </summary>
        OptimizationAlgorithmBase algorithm;

        /// <summary>
        /// Owns the two context menus so that Dispose can release them.
        /// </summary>
        IContainer components;
        /// <summary>
        /// Rows are tagged with their OptimizationObjective.
        /// </summary>
        MyListView optimizationObjectivesListView;
        Label optimizationObjectivesLabel;
        Label variablesLabel;
        /// <summary>
        /// Check boxes mark variables, and each row is tagged with its Parameter.
        /// </summary>
        MyListView parametersListView;
        SplitContainer splitContainer1;
        Button cancelButton;
        Button startButton;
        ColumnHeader nameColumnHeader;
        ColumnHeader minMaxColumnHeader;
        /// <summary>
        /// Rows are tagged with their Option, and the Value column is editable in place.
        /// </summary>
        MyListView optionsListView;
        ColumnHeader optionColumnHeader;
        ColumnHeader valueColumnHeader;
        Label optionsLabel;
        SplitContainer splitContainer2;
        ColumnHeader parameterColumnHeader;
        ColumnHeader blockColumnHeader;
        ContextMenuStrip objectivesContextMenuStrip;
        ToolStripMenuItem deleteObjectiveToolStripMenuItem;
        ToolStripMenuItem editObjectiveToolStripMenuItem;
        Label noteLabel;
        ColumnHeader limitsColumnHeader;
        SplitContainer splitContainer3;
        Label optimizationConstraintsLabel;
        /// <summary>
        /// Rows are tagged with their OptimizationConstraint.
        /// </summary>
        MyListView optimizationConstraintsListView;
        ColumnHeader constraintsNameColumnHeader;
        ColumnHeader constraintLimitMinColumnHeader;
        ColumnHeader constraintLimitMaxColumnHeader;
        ContextMenuStrip constraintsContextMenuStrip;
        ToolStripMenuItem editConstraintToolStripMenuItem;
        ToolStripMenuItem deleteConstraintToolStripMenuItem;
        Button saveOptionsButton;
        /// <summary>
        /// Its state goes into OptimizationOptions.WriteLog on Save and Start, and Load sets it
        /// from the file.
        /// </summary>
        CheckBox writeLogCheckBox;
        Button loadOptionsButton;

        /// <summary>
        /// Once a helper exists, a non-null algorithm is needed, since its Name and Options are
        /// read below.
        /// </summary>
        public OptimizationForm(Model model, OptimizationAlgorithmBase algorithm)
        {
            // Builds the controls before any list is filled, because the Update*List methods write
            // into them.
            InitializeComponent();
            this.model = model;
            this.algorithm = algorithm;

            // When no helper can be made for the model, the constructor stops here: the lists stay
            // empty and OptimizationOptions is not set.
            this.modelHelper = ModelHelper.New(this.model);
            if (this.modelHelper == null)
                return;

            // For example, an algorithm named X gives the title Optimization (X).
            this.Text = string.Format("Optimization ({0})", algorithm.Name);

            // Copies the algorithm's defaults into a dictionary keyed by option name, which
            // ToDictionary requires to be unique. Edits and loads change this dictionary, not the
            // algorithm's Option objects.
            this.OptimizationOptions = new OptimizationOptions
            {
                Options = algorithm.Options.ToDictionary(
                    p => p.Name,
                    p => p.Value)
            };

            // All three stores start empty, so these calls show every candidate parameter unticked
            // and leave the objectives and constraints lists empty.
            UpdateParametersList();
            UpdateConstraintsList();
            UpdateObjectivesList();
            // Must run after OptimizationOptions is assigned, because the value column is read
            // from it.
            UpdateOptionsList();
        }

        /// <summary>
        /// Rows follow the algorithm's option order, because optionsListView has Sorted turned off.
        /// Every option name is a key in the dictionary: the constructor adds them all, and edits
        /// and loads only overwrite existing keys, so the indexer below finds each one.
        /// </summary>
        void UpdateOptionsList()
        {
            // Cleared first so that a later call replaces the rows instead of adding to them.
            this.optionsListView.Items.Clear();
            // The value shown comes from OptimizationOptions, not from Option.Value, so edited or
            // loaded values appear. Tag keeps the Option so the edit handlers can find its name.
            this.optionsListView.Items.AddRange(
                this.algorithm.Options.Select(
                    p => { var i = new ListViewItem(new string[] { p.Name, this.OptimizationOptions.Options[p.Name] }); i.Tag = p; return i; })
                    .ToArray());
        }

        /// <summary>
        /// Null when no model helper exists. Otherwise it is created in the constructor, and its
        /// Variables, Constraints, Objectives and WriteLog are filled only by
        /// UpdateOptimizationOptions.
        /// </summary>
        public OptimizationOptions OptimizationOptions { get; private set; }


        /// <summary>
        /// Each row's Tag is the constraint itself, so the edit and delete handlers act on the same
        /// object held in the list.
        /// </summary>
        void UpdateConstraintsList()
        {
            // BeginUpdate and EndUpdate stop the list from redrawing after each added row.
            this.optimizationConstraintsListView.BeginUpdate();
            this.optimizationConstraintsListView.Items.Clear();
            foreach (var constraint in this.constraints)
            {
                // Shows the parameter's current bounds, so later limit edits show up here. The
                // flag only chooses whether that side applies. Invariant culture writes 0.5 rather
                // than 0,5.
                var limitMin = constraint.LimitMin ? constraint.Parameter.MinValue.ToString(CultureInfo.InvariantCulture) : "No";
                // For example, a constraint with LimitMin true and LimitMax false on a parameter
                // bounded by [0.5; 2] shows 0.5 and No.
                var limitMax = constraint.LimitMax ? constraint.Parameter.MaxValue.ToString(CultureInfo.InvariantCulture) : "No";
                var item = new ListViewItem(new string[] { constraint.Parameter.Name, limitMin, limitMax })
                {
                    Tag = constraint
                };
                this.optimizationConstraintsListView.Items.Add(item);
            }
            this.optimizationConstraintsListView.EndUpdate();
        }


        /// <summary>
        /// Rebuilds the objective rows from the objectives list, each tagged with its objective for
        /// the edit, delete and field-edit handlers.
        /// </summary>
        void UpdateObjectivesList()
        {
            this.optimizationObjectivesListView.BeginUpdate();
            this.optimizationObjectivesListView.Items.Clear();
            foreach (OptimizationObjective objective in this.objectives)
            {
                Parameter parameter = objective.Parameter;
                // MinMax 1 is shown as Min and any other value as Max.
                ListViewItem item = new ListViewItem(new string[] { parameter.Name, (objective.MinMax == 1) ? "Min" : "Max" }) {
                    Tag = objective
                };
                this.optimizationObjectivesListView.Items.Add(item);
            }
            this.optimizationObjectivesListView.EndUpdate();
        }

        /// <summary>
        /// Hands over the form's own lists, not copies. Called before Save and Start so the options
        /// match what the form shows.
        /// </summary>
        void UpdateOptimizationOptions()
        {
            this.OptimizationOptions.Variables = this.variables;
            this.OptimizationOptions.Constraints = this.constraints;
            this.OptimizationOptions.Objectives = this.objectives;
            // The check box is read only here, so its state counts only when Save or Start runs.
            this.OptimizationOptions.WriteLog = this.writeLogCheckBox.Checked;
        }

        /// <summary>
        /// Candidates are the parameters of every block expression, minus dummies and objective
        /// parameters, collected in first-seen order. The list view is then set to sort them by its
        /// first column.
        /// </summary>
        void UpdateParametersList()
        {
            this.updatingList = true;
            this.parametersListView.Items.Clear();

            // Kept as a list rather than a set so that the first-seen order is preserved.
            var parameters = new List<Parameter>();
            // Parameters already used as objectives are left out, so an objective can never be
            // ticked as a variable.
            var objectiveParameters = new HashSet<Parameter>(objectives.Select(o => o.Parameter));
            foreach (Expression expression in this.modelHelper.BlocksExpressions)
            {
                foreach (Parameter parameter in Global.SkipDummy(expression.GetParameters()))
                {
                    // A parameter used by several block expressions is listed only once.
                    if (!(parameters.Contains(parameter) || objectiveParameters.Contains(parameter)))
                        parameters.Add(parameter);
                }
            }

            foreach (Parameter parameter in parameters)
            {
                // Every row goes into the first group; the second group is left empty here.
                ListViewGroup group = this.parametersListView.Groups[0];
                // Check state is rebuilt from the variables list, which is the single record of
                // what is ticked.
                bool isVariable = this.variables.Contains(parameter);
                // string.Format uses the current culture here. A comma-decimal culture therefore
                // shows [0,5; 2], while the constraints list always uses a point.
                string limits = parameter.HasLimits ? string.Format("[{0}; {1}]", parameter.MinValue, parameter.MaxValue) : "No Limits";
                // The third column is the parameter's block path. The Parameter tag lets the
                // check, edit and drag handlers read the parameter back.
                ListViewItem lvi = new ListViewItem(new string[] { parameter.Name, limits, parameter.GetPathToBlock() })
                {
                    Tag = parameter,
                    Checked = isVariable,
                    Group = group
                };

                this.parametersListView.Items.Add(lvi);
            }
            this.updatingList = false;
        }

        /// <summary>
        /// Only the selected row is affected, and nothing changes when no row is selected.
        /// </summary>
        void deleteConstraintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.optimizationConstraintsListView.SelectedItems.Count == 0)
            {
                Helper.Information("Delete optimization constraint", "Select optimization constraint to delete.", false, true);
                return;
            }
            // MultiSelect is off, so SelectedItems[0] is the single selected row.
            OptimizationConstraint tag = (OptimizationConstraint)this.optimizationConstraintsListView.SelectedItems[0].Tag;
            // Removing a constraint lets the parameter be ticked as a variable again.
            this.constraints.Remove(tag);
            // The parameters list needs no rebuild, because constrained parameters keep their rows
            // there.
            this.UpdateConstraintsList();
        }

        void deleteObjectiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.optimizationObjectivesListView.SelectedItems.Count == 0)
            {
                Helper.Information("Delete optimization objective", "Select optimization objective to delete.", false, true);
                return;
            }
            OptimizationObjective tag = (OptimizationObjective)this.optimizationObjectivesListView.SelectedItems[0].Tag;
            this.objectives.Remove(tag);
            // Rebuilding the parameters list brings the parameter back as a candidate variable.
            this.UpdateParametersList();
            this.UpdateObjectivesList();
        }

        /// <summary>
        /// Runs both from the Edit menu item and when a row of the constraints list is activated.
        /// </summary>
        void editConstraintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.optimizationConstraintsListView.SelectedItems.Count == 0)
            {
                Helper.Information("Edit optimization constraint", "Edit optimization constraint to delete.", false, true);
                return;
            }
            ListViewItem item = this.optimizationConstraintsListView.SelectedItems[0];
            OptimizationConstraint tag = (OptimizationConstraint)item.Tag;
            // The dialog starts from the constraint's current flags, so pressing OK without
            // changes keeps them.
            using (OptimizationConstraintDialog dialog = new OptimizationConstraintDialog())
            {
                dialog.LimitMin = tag.LimitMin;
                dialog.LimitMax = tag.LimitMax;
                // Cancel leaves the constraint as it was.
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Changes the constraint in place. It is the same instance the constraints list
                // holds, so only a redraw is needed.
                tag.LimitMin = dialog.LimitMin;
                tag.LimitMax = dialog.LimitMax;
            }
            this.UpdateConstraintsList();
        }

        /// <summary>
        /// Reached from the Edit menu item and from a double click on a selected objective row.
        /// </summary>
        void editObjectiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.optimizationObjectivesListView.SelectedItems.Count == 0)
            {
                Helper.Information("Edit optimization objective", "Select optimization objective to edit.", false, true);
            }
            else
            {
                ListViewItem item = this.optimizationObjectivesListView.SelectedItems[0];
                OptimizationObjective tag = (OptimizationObjective)item.Tag;
                using (OptimizationObjectiveDialog dialog = new OptimizationObjectiveDialog {
                    Text = $"Edit optimization objective: {tag.Parameter.Name}"
                })
                {
                    // Yes means minimize (1) and No means maximize (-1). Any other result keeps
                    // the current direction.
                    DialogResult result = dialog.ShowDialog();
                    if (result == DialogResult.Yes)
                    {
                        tag.MinMax = 1;
                    }
                    else if (result == DialogResult.No)
                    {
                        tag.MinMax = -1;
                    }
                    this.UpdateObjectivesList();
                }
            }
        }

        /// <summary>
        /// Accepts a row from the parameters list or from the objectives list. Rules: one
        /// constraint per parameter, no constraint on a variable, and the parameter must have
        /// limits.
        /// </summary>
        void optimizationConstraintsListView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                // The payload is the dragged row itself, from either the parameters list or the
                // objectives list, and its Tag tells which.
                ListViewItem data = (ListViewItem)e.Data.GetData(typeof(ListViewItem));
                Parameter tag = data.Tag as Parameter;
                if (tag == null)
                {
                    OptimizationObjective objective = data.Tag as OptimizationObjective;
                    if (objective == null)
                    {
                        return;
                    }
                    tag = objective.Parameter;
                }
                // A set of the constrained parameters makes the duplicate test a single lookup.
                HashSet<Parameter> constrainedParameters = new HashSet<Parameter>(this.constraints.Select(c => c.Parameter));
                if (constrainedParameters.Contains(tag))
                {
                    Global.Information("Duplicate constraint", $"Parameter {tag.Name} is already added to constraints.", false, true);
                    return;
                }
                // A variable is already bounded by its own limits. ItemCheck enforces the reverse
                // case.
                if (this.variables.Contains(tag))
                {
                    string message = $"Parameter {tag.Name} is checked as optimization variable. Use limits to constrain it.";
                    Global.Information("Variable", message, false, true);
                    return;
                }
                if (!tag.HasLimits)
                {
                    Global.Information("No Limits", $"Parameter {tag.Name} has no limits, define limits first.", false, true);
                    double parameterValue;
                    // The limits dialog is offered only when the model gives a current value for
                    // the parameter.
                    if (this.model.TryGetParameterValue(tag, out parameterValue) && ParameterHelper.SetLimitsDialog(tag, parameterValue))
                    {
                        this.UpdateParametersList();
                    }
                    // Checked again because the dialog may have been cancelled or never shown.
                    if (!tag.HasLimits)
                    {
                        return;
                    }
                }
                // Unlike editing, this dialog starts with its own default flags because no
                // constraint exists yet.
                using (OptimizationConstraintDialog dialog = new OptimizationConstraintDialog())
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    // The two flags choose which of the parameter's own bounds the constraint
                    // uses.
                    this.constraints.Add(new OptimizationConstraint(tag) {
                        LimitMin = dialog.LimitMin,
                        LimitMax = dialog.LimitMax
                    });
                }
                // The parameters list is not rebuilt, since a constrained parameter keeps its row
                // there.
                this.UpdateConstraintsList();
            }
        }



        void optimizationConstraintsListView_DragOver(object sender, DragEventArgs e)
        {
            // Must accept the same tags that DragDrop handles; anything else is refused.
            e.Effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem data = (ListViewItem)e.Data.GetData(typeof(ListViewItem));
                // An objective row can be dropped here. That adds a constraint on its parameter
                // and leaves the objective in place.
                if ((data.Tag is Parameter) || (data.Tag is OptimizationObjective))
                {
                    // Move only sets the cursor effect. DragDrop never removes the source row.
                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        void optimizationObjectivesListView_AfterFieldEdit(object sender, AfterFieldEditEventArgs e)
        {
            // Only the Min/Max column is handled. The new value is the text chosen from the combo
            // box offered by BeforeFieldEdit.
            if (e.Column == 1)
            {
                OptimizationObjective tag = (OptimizationObjective)e.Item.Tag;
                tag.MinMax = e.NewValue.Equals("Min") ? -1 : 1;
            }
        }

        /// <summary>
        /// Column 1 gets a combo box limited to Min and Max, and every other column is made
        /// read-only.
        /// </summary>
        void optimizationObjectivesListView_BeforeFieldEdit(object sender, BeforeFieldEditEventArgs e)
        {
            if (e.Column != 1)
            {
                e.FieldType = MyListView.FieldType.None;
            }
            else
            {
                e.FieldItems = new string[] { "Min", "Max" };
                e.FieldType = MyListView.FieldType.ComboBox;
            }
        }

        void optimizationObjectivesListView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem data = (ListViewItem)e.Data.GetData(typeof(ListViewItem));
                // The direct cast relies on DragOver accepting only Parameter tags, so objective
                // rows cannot be dropped on their own list.
                Parameter tag = (Parameter)data.Tag;
                using (OptimizationObjectiveDialog dialog = new OptimizationObjectiveDialog {
                    Text = $"Add optimization objective: {tag.Name}"
                })
                {
                    DialogResult result = dialog.ShowDialog();
                    dialog.Dispose();
                    // The objective is built before the result is checked, but it is added only on
                    // Yes or No.
                    OptimizationObjective objective = new OptimizationObjective(tag);
                    if (result == DialogResult.Yes)
                    {
                        objective.MinMax = 1;
                    }
                    else
                    {
                        // Closing the dialog without Yes or No adds nothing.
                        if (result != DialogResult.No)
                        {
                            return;
                        }
                        objective.MinMax = -1;
                    }
                    this.objectives.Add(objective);
                }
                // Unchecking fires ItemCheck, which removes the parameter from the variables list.
                // This has to happen before the rebuild, because the rebuild drops the row and its
                // check state with it.
                data.Checked = false;
                this.UpdateParametersList();
                this.UpdateObjectivesList();
            }
        }

        /// <summary>
        /// Rows of the constraints and objectives lists carry other tags and are refused, so only
        /// parameter rows can become objectives.
        /// </summary>
        void optimizationObjectivesListView_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem data = (ListViewItem)e.Data.GetData(typeof(ListViewItem));
                if (data.Tag is Parameter)
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        void optimizationObjectivesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Drags the ListViewItem itself; the drop handlers read it back by that type.
            base.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        void optimizationObjectivesListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.optimizationObjectivesListView.SelectedItems.Count > 0)
            {
                // A double click opens the same editor as the context menu.
                this.editObjectiveToolStripMenuItem_Click(sender, e);
            }
        }

        void optimizationObjectivesListView_Resize(object sender, EventArgs e)
        {
            // The name column takes the remaining width. For example, a 205 px list with a 60 px
            // Min/Max column gives 205 - 60 - 30 = 115.
            this.optimizationObjectivesListView.Columns[0].Width = (this.optimizationObjectivesListView.Width - this.optimizationObjectivesListView.Columns[1].Width) - 30;
        }

        /// <summary>
        /// Writes an edited Value cell back into the options dictionary, which Save and the caller
        /// read.
        /// </summary>
        void optionsListView_AfterFieldEdit(object sender, AfterFieldEditEventArgs e)
        {
            if (e.Column == 1)
            {
                Option tag = (Option)e.Item.Tag;
                // Values are stored as strings under the option's name.
                this.OptimizationOptions.Options[tag.Name] = e.NewValue;
            }
        }

        /// <summary>
        /// Options that are not lists keep whatever field type the event supplied for column 1.
        /// </summary>
        void optionsListView_BeforeFieldEdit(object sender, BeforeFieldEditEventArgs e)
        {
            if (e.Column != 1)
            {
                e.FieldType = MyListView.FieldType.None;
            }
            else
            {
                Option tag = (Option)e.Item.Tag;
                // Only list-type options get a combo box of their allowed values.
                if (tag.IsList)
                {
                    e.FieldItems = tag.ValuesList.ToArray();
                    e.FieldType = MyListView.FieldType.ComboBox;
                }
            }
        }

        /// <summary>
        /// Option takes the rest of the width. For example, a 618 px list with an 80 px Value
        /// column gives 618 - 80 - 30 = 508.
        /// </summary>
        void optionsListView_Resize(object sender, EventArgs e)
        {
            this.optionsListView.Columns[0].Width = (this.optionsListView.Width - this.optionsListView.Columns[1].Width) - 30;
        }

        void parametersListView_BeforeFieldEdit(object sender, BeforeFieldEditEventArgs e)
        {
            // In-place editing is turned off here; an edit on a parameter row opens the limits
            // dialog instead.
            e.FieldType = MyListView.FieldType.None;

            double value;
            Parameter parameter = (Parameter)e.Item.Tag;
            // Nothing is refreshed when the model gives no value or the dialog returns false.
            if (this.model.TryGetParameterValue(parameter, out value) && ParameterHelper.SetLimitsDialog(parameter, value))
            {
                this.UpdateParametersList();
            }
        }

        void parametersListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                // Only a change to the Parameter column re-fits the Block column.
                this.parametersListView_Resize(sender, new EventArgs());
            }
        }

        void parametersListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!this.updatingList)
            {
                // e.Index is the row being toggled, and its Tag is the Parameter set in
                // UpdateParametersList.
                Parameter parameter = (Parameter)this.parametersListView.Items[e.Index].Tag;
                // ItemCheck fires before the state changes, so an unchecked item is being checked.
                // When a constrained parameter is refused, the box still flips, but ItemChecked
                // then rebuilds the list from the variables list and clears it.
                if (!this.parametersListView.Items[e.Index].Checked)
                {
                    // Objectives never reach this check, because their parameters have no row in
                    // this list.
                    if (this.constraints.Select(c => c.Parameter).Contains(parameter))
                    {
                        string message = $"Parameter {parameter.Name} is constrained, so it cannot be used as optimization variable.";
                        Global.Information("Variable", message, false, true);
                        return;
                    }
                    // The row was unticked, and ticks are redrawn from variables, so the parameter
                    // is not in the list yet.
                    this.variables.Add(parameter);
                    return;
                }
                // Reached when a ticked row is being unticked, including the uncheck done by a
                // drop on the objectives list.
                this.variables.Remove(parameter);
            }
        }

        /// <summary>
        /// Runs after ItemCheck for the same toggle, so the rebuild sees the variables list already
        /// updated.
        /// </summary>
        void parametersListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (!this.updatingList)
            {
                this.UpdateParametersList();
            }
        }

        void parametersListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            base.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        void parametersListView_Resize(object sender, EventArgs e)
        {
            // Block takes the rest. For example, 409 - 120 - 60 - 25 = 204.
            this.parametersListView.Columns[2].Width = ((this.parametersListView.Width - this.parametersListView.Columns[0].Width) - this.parametersListView.Columns[1].Width) - 25;
        }

        void saveOptionsButton_Click(object sender, EventArgs e)
        {
            // Copied before the file dialog opens, so even a cancelled save leaves
            // OptimizationOptions holding the current lists and log setting.
            this.UpdateOptimizationOptions();

            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "XML files (*.xml)|*.xml|All Files (*.*)|*.*";
                dialog.Title = "Save Optimization Options";
                dialog.FileName = "OptimizationOptions.xml";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.OptimizationOptions.Save(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Start needs at least one objective, at least one variable and limits on every variable;
        /// constraints are optional. Setting DialogResult closes the modal form.
        /// </summary>
        void startButton_Click(object sender, EventArgs e)
        {
            // The checks run in this order, and the first failure stops with a message, so each
            // click reports only one problem.
            if (objectives.Count == 0)
            {
                Helper.Information("Optimization", "Can not start optimization without optimization objectives. Please, add some optimization objectives.", false, true);
                return;
            }
            if (!this.variables.Any())
            {
                Helper.Information("Optimization", "Can not start optimization without variables. Please, mark some parameters as variables.", false, true);
                return;
            }
            foreach (Parameter variable in this.variables)
            {
                if (!variable.HasLimits)
                {
                    string message = $"Optimization variable \"{variable.Name}\" (in block \"{variable.GetPathToBlock()}\") does not have limits. All optimization variables must have limits.";
                    Helper.Information("Optimization", message, false, true);
                    return;
                }
            }

            // Assigned only after every check has passed.
            this.UpdateOptimizationOptions();

            // Start has no DialogResult of its own, so only this line closes the form with OK.
            // Cancel closes through its button's own DialogResult, and because Start is the
            // AcceptButton, Enter runs these checks too.
            base.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Merges a saved set-up into the current one. Options found in the file overwrite current
        /// values, and missing ones keep theirs. Objectives, constraints and variables are appended
        /// to the lists already held, none of them twice.
        /// </summary>
        void loadOptionsButton_Click(object sender, EventArgs e)
        {
            OptimizationOptions options;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "XML files (*.xml)|*.xml|All Files (*.*)|*.*";
                dialog.Title = "Open Optimization Options";
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Parameters named in the file are matched against every parameter used by the
                // model's expressions.
                options = OptimizationOptions.FromFile(dialog.FileName, this.model.GetParametersFromAllExpressions());
            }
            // A null result leaves the form unchanged.
            if (options == null)
            {
                return;
            }
            // For example, if the algorithm has two options and the file holds only the first, one
            // warning is shown. The first option takes the file's value and the second keeps its
            // current value.
            if (this.algorithm.Options.Any(o => !options.Options.ContainsKey(o.Name)))
            {
                Global.Warning("Wrong optimization options", "Not all required optimization options were found. Default values will be used for missing optimization options.", true, true);
            }
            foreach (Option o in this.algorithm.Options)
            {
                string value;
                if (options.Options.TryGetValue(o.Name, out value))
                {
                    this.OptimizationOptions.Options[o.Name] = value;
                }
            }
            // An objective from the file is skipped when the form already holds one for the same
            // parameter.
            this.objectives.AddRange(options.Objectives.Where(o => !this.objectives.Any(held => held.Parameter == o.Parameter)));
            foreach (OptimizationConstraint constraint in options.Constraints)
            {
                // Constraints and variables without limits are dropped with a warning. No objective,
                // constraint or variable is added twice, and no parameter is both a constraint and
                // a variable.
                if (!constraint.Parameter.HasLimits)
                {
                    string message = $"Optimization constraint '{constraint.Parameter.Name}' will be ignored because it has no limits.";
                    Global.Warning("Wrong optimization constraint", message, true, true);
                }
                else if (!this.constraints.Any(c => c.Parameter == constraint.Parameter) && !this.variables.Contains(constraint.Parameter))
                {
                    this.constraints.Add(constraint);
                }
            }
            // Constraints are merged before variables. A parameter named as both in the file
            // therefore ends up as a constraint, unless the form already holds it as a variable.
            foreach (Parameter variable in options.Variables)
            {
                if (!variable.HasLimits)
                {
                    string message = $"Optimization variable '{variable.Name}' will be ignored because it has no limits.";
                    Global.Warning("Wrong optimization variable", message, true, true);
                }
                else if (!this.variables.Contains(variable) && !this.constraints.Any(c => c.Parameter == variable))
                {
                    this.variables.Add(variable);
                }
            }
            // WriteLog is taken from the file outright, not merged.
            this.writeLogCheckBox.Checked = options.WriteLog;
            // The lists are rebuilt only after every merge, so the check boxes reflect the loaded
            // variables.
            this.UpdateParametersList();
            this.UpdateConstraintsList();
            this.UpdateObjectivesList();
            // Redrawn last, because the dictionary values may have changed above.
            this.UpdateOptionsList();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the two context menus. The base class releases the child controls
            // through the form's control tree.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires every handler above. Only the parameters and options lists
        /// allow in-place edits, and activating a constraint row opens its edit dialog.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ListViewGroup independentListViewGroup = new ListViewGroup("Independent", HorizontalAlignment.Left);
            ListViewGroup dependentListViewGroup = new ListViewGroup("Dependent", HorizontalAlignment.Left);
            this.optimizationObjectivesLabel = new Label();
            this.variablesLabel = new Label();
            this.splitContainer1 = new SplitContainer();
            this.splitContainer3 = new SplitContainer();
            this.optimizationObjectivesListView = new MyListView();
            this.nameColumnHeader = new ColumnHeader();
            this.minMaxColumnHeader = new ColumnHeader();
            this.objectivesContextMenuStrip = new ContextMenuStrip(this.components);
            this.editObjectiveToolStripMenuItem = new ToolStripMenuItem();
            this.deleteObjectiveToolStripMenuItem = new ToolStripMenuItem();
            this.optimizationConstraintsLabel = new Label();
            this.optimizationConstraintsListView = new MyListView();
            this.constraintsNameColumnHeader = new ColumnHeader();
            this.constraintLimitMinColumnHeader = new ColumnHeader();
            this.constraintLimitMaxColumnHeader = new ColumnHeader();
            this.constraintsContextMenuStrip = new ContextMenuStrip(this.components);
            this.editConstraintToolStripMenuItem = new ToolStripMenuItem();
            this.deleteConstraintToolStripMenuItem = new ToolStripMenuItem();
            this.parametersListView = new MyListView();
            this.parameterColumnHeader = new ColumnHeader();
            this.limitsColumnHeader = new ColumnHeader();
            this.blockColumnHeader = new ColumnHeader();
            this.cancelButton = new Button();
            this.startButton = new Button();
            this.optionsLabel = new Label();
            this.splitContainer2 = new SplitContainer();
            this.optionsListView = new MyListView();
            this.optionColumnHeader = new ColumnHeader();
            this.valueColumnHeader = new ColumnHeader();
            this.noteLabel = new Label();
            this.saveOptionsButton = new Button();
            this.writeLogCheckBox = new CheckBox();
            this.loadOptionsButton = new Button();
            ((ISupportInitialize)this.splitContainer1).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)this.splitContainer3).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.objectivesContextMenuStrip.SuspendLayout();
            this.constraintsContextMenuStrip.SuspendLayout();
            ((ISupportInitialize)this.splitContainer2).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            this.optimizationObjectivesLabel.AutoSize = true;
            this.optimizationObjectivesLabel.Location = new Point(3, 0);
            this.optimizationObjectivesLabel.Name = "optimizationObjectivesLabel";
            this.optimizationObjectivesLabel.Size = new Size(0x76, 13);
            this.optimizationObjectivesLabel.TabIndex = 1;
            this.optimizationObjectivesLabel.Text = "Optimization objectives:";
            this.variablesLabel.AutoSize = true;
            this.variablesLabel.Location = new Point(3, 0);
            this.variablesLabel.Name = "variablesLabel";
            this.variablesLabel.Size = new Size(0x35, 13);
            this.variablesLabel.TabIndex = 2;
            this.variablesLabel.Text = "Variables:";
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Margin = new Padding(0, 0, 0, 5);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer3);
            this.splitContainer1.Panel2.Controls.Add(this.variablesLabel);
            this.splitContainer1.Panel2.Controls.Add(this.parametersListView);
            this.splitContainer1.Size = new Size(618, 0x18d);
            this.splitContainer1.SplitterDistance = 0xcd;
            this.splitContainer1.TabIndex = 4;
            this.splitContainer3.Dock = DockStyle.Fill;
            this.splitContainer3.Location = new Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.optimizationObjectivesLabel);
            this.splitContainer3.Panel1.Controls.Add(this.optimizationObjectivesListView);
            this.splitContainer3.Panel2.Controls.Add(this.optimizationConstraintsLabel);
            this.splitContainer3.Panel2.Controls.Add(this.optimizationConstraintsListView);
            this.splitContainer3.Size = new Size(0xcd, 0x18d);
            this.splitContainer3.SplitterDistance = 198;
            this.splitContainer3.TabIndex = 2;
            this.optimizationObjectivesListView.AllowDrop = true;
            this.optimizationObjectivesListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.optimizationObjectivesListView.Columns.AddRange(new ColumnHeader[] { this.nameColumnHeader, this.minMaxColumnHeader });
            this.optimizationObjectivesListView.ContextMenuStrip = this.objectivesContextMenuStrip;
            this.optimizationObjectivesListView.EditInPlace = false;
            this.optimizationObjectivesListView.FullRowSelect = true;
            this.optimizationObjectivesListView.Location = new Point(0, 0x10);
            this.optimizationObjectivesListView.Margin = new Padding(3, 3, 0, 3);
            this.optimizationObjectivesListView.MultiSelect = false;
            this.optimizationObjectivesListView.Name = "optimizationObjectivesListView";
            this.optimizationObjectivesListView.Size = new Size(0xcd, 0xb3);
            this.optimizationObjectivesListView.SortByColumn = 0;
            this.optimizationObjectivesListView.Sorted = true;
            this.optimizationObjectivesListView.TabIndex = 0;
            this.optimizationObjectivesListView.UseCompatibleStateImageBehavior = false;
            this.optimizationObjectivesListView.View = View.Details;
            this.optimizationObjectivesListView.AfterFieldEdit += new MyListView.AfterFieldEditEventHandler(this.optimizationObjectivesListView_AfterFieldEdit);
            this.optimizationObjectivesListView.BeforeFieldEdit += new MyListView.BeforeFieldEditEventHandler(this.optimizationObjectivesListView_BeforeFieldEdit);
            this.optimizationObjectivesListView.ItemDrag += new ItemDragEventHandler(this.optimizationObjectivesListView_ItemDrag);
            this.optimizationObjectivesListView.DragDrop += new DragEventHandler(this.optimizationObjectivesListView_DragDrop);
            this.optimizationObjectivesListView.DragOver += new DragEventHandler(this.optimizationObjectivesListView_DragOver);
            this.optimizationObjectivesListView.MouseDoubleClick += new MouseEventHandler(this.optimizationObjectivesListView_MouseDoubleClick);
            this.optimizationObjectivesListView.Resize += new EventHandler(this.optimizationObjectivesListView_Resize);
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 120;
            this.minMaxColumnHeader.Text = "Min/Max";
            this.objectivesContextMenuStrip.Items.AddRange(new ToolStripItem[] { this.editObjectiveToolStripMenuItem, this.deleteObjectiveToolStripMenuItem });
            this.objectivesContextMenuStrip.Name = "goalsContextMenuStrip";
            this.objectivesContextMenuStrip.Size = new Size(0x6c, 0x30);
            this.editObjectiveToolStripMenuItem.Name = "editObjectiveToolStripMenuItem";
            this.editObjectiveToolStripMenuItem.Size = new Size(0x6b, 0x16);
            this.editObjectiveToolStripMenuItem.Text = "Edit";
            this.editObjectiveToolStripMenuItem.Click += new EventHandler(this.editObjectiveToolStripMenuItem_Click);
            this.deleteObjectiveToolStripMenuItem.Name = "deleteObjectiveToolStripMenuItem";
            this.deleteObjectiveToolStripMenuItem.Size = new Size(0x6b, 0x16);
            this.deleteObjectiveToolStripMenuItem.Text = "Delete";
            this.deleteObjectiveToolStripMenuItem.Click += new EventHandler(this.deleteObjectiveToolStripMenuItem_Click);
            this.optimizationConstraintsLabel.AutoSize = true;
            this.optimizationConstraintsLabel.Location = new Point(3, 0);
            this.optimizationConstraintsLabel.Name = "optimizationConstraintsLabel";
            this.optimizationConstraintsLabel.Size = new Size(0x79, 13);
            this.optimizationConstraintsLabel.TabIndex = 3;
            this.optimizationConstraintsLabel.Text = "Optimization constraints:";
            this.optimizationConstraintsListView.AllowDrop = true;
            this.optimizationConstraintsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.optimizationConstraintsListView.Columns.AddRange(new ColumnHeader[] { this.constraintsNameColumnHeader, this.constraintLimitMinColumnHeader, this.constraintLimitMaxColumnHeader });
            this.optimizationConstraintsListView.ContextMenuStrip = this.constraintsContextMenuStrip;
            this.optimizationConstraintsListView.EditInPlace = false;
            this.optimizationConstraintsListView.FullRowSelect = true;
            this.optimizationConstraintsListView.Location = new Point(0, 0x10);
            this.optimizationConstraintsListView.Margin = new Padding(3, 3, 0, 3);
            this.optimizationConstraintsListView.MultiSelect = false;
            this.optimizationConstraintsListView.Name = "optimizationConstraintsListView";
            this.optimizationConstraintsListView.Size = new Size(0xcd, 0xb3);
            this.optimizationConstraintsListView.SortByColumn = 0;
            this.optimizationConstraintsListView.Sorted = true;
            this.optimizationConstraintsListView.TabIndex = 2;
            this.optimizationConstraintsListView.UseCompatibleStateImageBehavior = false;
            this.optimizationConstraintsListView.View = View.Details;
            this.optimizationConstraintsListView.ItemActivate += new EventHandler(this.editConstraintToolStripMenuItem_Click);
            this.optimizationConstraintsListView.DragDrop += new DragEventHandler(this.optimizationConstraintsListView_DragDrop);
            this.optimizationConstraintsListView.DragOver += new DragEventHandler(this.optimizationConstraintsListView_DragOver);
            this.constraintsNameColumnHeader.Text = "Name";
            this.constraintsNameColumnHeader.Width = 120;
            this.constraintLimitMinColumnHeader.Text = "Min";
            this.constraintLimitMinColumnHeader.Width = 0x23;
            this.constraintLimitMaxColumnHeader.Text = "Max";
            this.constraintLimitMaxColumnHeader.Width = 0x23;
            this.constraintsContextMenuStrip.Items.AddRange(new ToolStripItem[] { this.editConstraintToolStripMenuItem, this.deleteConstraintToolStripMenuItem });
            this.constraintsContextMenuStrip.Name = "goalsContextMenuStrip";
            this.constraintsContextMenuStrip.Size = new Size(0x6c, 0x30);
            this.editConstraintToolStripMenuItem.Name = "editConstraintToolStripMenuItem";
            this.editConstraintToolStripMenuItem.Size = new Size(0x6b, 0x16);
            this.editConstraintToolStripMenuItem.Text = "Edit";
            this.editConstraintToolStripMenuItem.Click += new EventHandler(this.editConstraintToolStripMenuItem_Click);
            this.deleteConstraintToolStripMenuItem.Name = "deleteConstraintToolStripMenuItem";
            this.deleteConstraintToolStripMenuItem.Size = new Size(0x6b, 0x16);
            this.deleteConstraintToolStripMenuItem.Text = "Delete";
            this.deleteConstraintToolStripMenuItem.Click += new EventHandler(this.deleteConstraintToolStripMenuItem_Click);
            this.parametersListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.parametersListView.CheckBoxes = true;
            this.parametersListView.Columns.AddRange(new ColumnHeader[] { this.parameterColumnHeader, this.limitsColumnHeader, this.blockColumnHeader });
            this.parametersListView.EditInPlace = true;
            this.parametersListView.FullRowSelect = true;
            independentListViewGroup.Header = "Independent";
            independentListViewGroup.Name = "independentListViewGroup";
            dependentListViewGroup.Header = "Dependent";
            dependentListViewGroup.Name = "dependentListViewGroup";
            this.parametersListView.Groups.AddRange(new ListViewGroup[] { independentListViewGroup, dependentListViewGroup });
            this.parametersListView.Location = new Point(0, 0x10);
            this.parametersListView.Margin = new Padding(0, 3, 3, 3);
            this.parametersListView.MultiSelect = false;
            this.parametersListView.Name = "parametersListView";
            this.parametersListView.Size = new Size(0x199, 0x17d);
            this.parametersListView.SortByColumn = 0;
            this.parametersListView.Sorted = true;
            this.parametersListView.TabIndex = 3;
            this.parametersListView.UseCompatibleStateImageBehavior = false;
            this.parametersListView.View = View.Details;
            this.parametersListView.BeforeFieldEdit += new MyListView.BeforeFieldEditEventHandler(this.parametersListView_BeforeFieldEdit);
            this.parametersListView.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.parametersListView_ColumnWidthChanged);
            this.parametersListView.ItemCheck += new ItemCheckEventHandler(this.parametersListView_ItemCheck);
            this.parametersListView.ItemChecked += new ItemCheckedEventHandler(this.parametersListView_ItemChecked);
            this.parametersListView.ItemDrag += new ItemDragEventHandler(this.parametersListView_ItemDrag);
            this.parametersListView.Resize += new EventHandler(this.parametersListView_Resize);
            this.parameterColumnHeader.Text = "Parameter";
            this.parameterColumnHeader.Width = 120;
            this.limitsColumnHeader.Text = "Limits";
            this.blockColumnHeader.Text = "Block";
            this.blockColumnHeader.Width = 200;
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(0x21f, 0x25a);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(0x4b, 0x17);
            this.cancelButton.TabIndex = 15;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.startButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.startButton.Location = new Point(0x1ce, 0x25a);
            this.startButton.Name = "startButton";
            this.startButton.Size = new Size(0x4b, 0x17);
            this.startButton.TabIndex = 0x10;
            this.startButton.Text = "Start";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new EventHandler(this.startButton_Click);
            this.optionsLabel.AutoSize = true;
            this.optionsLabel.Location = new Point(3, 1);
            this.optionsLabel.Name = "optionsLabel";
            this.optionsLabel.Size = new Size(0x2e, 13);
            this.optionsLabel.TabIndex = 20;
            this.optionsLabel.Text = "Options:";
            this.splitContainer2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer2.FixedPanel = FixedPanel.Panel2;
            this.splitContainer2.Location = new Point(3, 3);
            this.splitContainer2.Margin = new Padding(0, 0, 0, 3);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
            this.splitContainer2.Panel2.Controls.Add(this.optionsLabel);
            this.splitContainer2.Panel2.Controls.Add(this.optionsListView);
            this.splitContainer2.Size = new Size(618, 0x251);
            this.splitContainer2.SplitterDistance = 0x18d;
            this.splitContainer2.TabIndex = 0x15;
            this.optionsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.optionsListView.Columns.AddRange(new ColumnHeader[] { this.optionColumnHeader, this.valueColumnHeader });
            this.optionsListView.EditInPlace = true;
            this.optionsListView.FullRowSelect = true;
            this.optionsListView.Location = new Point(0, 0x11);
            this.optionsListView.MultiSelect = false;
            this.optionsListView.Name = "optionsListView";
            this.optionsListView.Size = new Size(0x26a, 0xac);
            this.optionsListView.SortByColumn = 0;
            this.optionsListView.Sorted = false;
            this.optionsListView.TabIndex = 0x13;
            this.optionsListView.UseCompatibleStateImageBehavior = false;
            this.optionsListView.View = View.Details;
            this.optionsListView.AfterFieldEdit += new MyListView.AfterFieldEditEventHandler(this.optionsListView_AfterFieldEdit);
            this.optionsListView.BeforeFieldEdit += new MyListView.BeforeFieldEditEventHandler(this.optionsListView_BeforeFieldEdit);
            this.optionsListView.Resize += new EventHandler(this.optionsListView_Resize);
            this.optionColumnHeader.Text = "Option";
            this.optionColumnHeader.Width = 0x1ff;
            this.valueColumnHeader.Text = "Value";
            this.valueColumnHeader.Width = 80;
            this.noteLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.noteLabel.AutoSize = true;
            this.noteLabel.Location = new Point(6, 0x25f);
            this.noteLabel.Name = "noteLabel";
            this.noteLabel.Size = new Size(0xd0, 13);
            this.noteLabel.TabIndex = 0x16;
            this.noteLabel.Text = "Note: Use checkboxes to define variables.";
            this.saveOptionsButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.saveOptionsButton.Location = new Point(0xe8, 0x25a);
            this.saveOptionsButton.Name = "saveOptionsButton";
            this.saveOptionsButton.Size = new Size(0x37, 0x17);
            this.saveOptionsButton.TabIndex = 0x17;
            this.saveOptionsButton.Text = "Save";
            this.saveOptionsButton.UseVisualStyleBackColor = true;
            this.saveOptionsButton.Click += new EventHandler(this.saveOptionsButton_Click);
            this.writeLogCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.writeLogCheckBox.AutoSize = true;
            this.writeLogCheckBox.Location = new Point(0x180, 0x25e);
            this.writeLogCheckBox.Name = "writeLogCheckBox";
            this.writeLogCheckBox.Size = new Size(0x48, 0x11);
            this.writeLogCheckBox.TabIndex = 0x18;
            this.writeLogCheckBox.Text = "Write Log";
            this.writeLogCheckBox.UseVisualStyleBackColor = true;
            this.loadOptionsButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.loadOptionsButton.Location = new Point(0x125, 0x25a);
            this.loadOptionsButton.Name = "loadOptionsButton";
            this.loadOptionsButton.Size = new Size(0x37, 0x17);
            this.loadOptionsButton.TabIndex = 0x19;
            this.loadOptionsButton.Text = "Load";
            this.loadOptionsButton.UseVisualStyleBackColor = true;
            this.loadOptionsButton.Click += new EventHandler(this.loadOptionsButton_Click);
            //
            // OptimizationForm
            //
            this.AcceptButton = this.startButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(0x270, 0x277);
            this.Controls.Add(this.loadOptionsButton);
            this.Controls.Add(this.writeLogCheckBox);
            this.Controls.Add(this.saveOptionsButton);
            this.Controls.Add(this.noteLabel);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "OptimizationForm";
            this.Padding = new Padding(3);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Optimization";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((ISupportInitialize)this.splitContainer1).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.Panel2.PerformLayout();
            ((ISupportInitialize)this.splitContainer3).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.objectivesContextMenuStrip.ResumeLayout(false);
            this.constraintsContextMenuStrip.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((ISupportInitialize)this.splitContainer2).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
