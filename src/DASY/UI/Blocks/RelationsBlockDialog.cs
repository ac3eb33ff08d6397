/*
 * Edits a relations block in a modal dialog: the user types relations as text lines and sorts the
 * parameters they use into a left and a right list. Parameters are not typed in by hand;
 * ParseRelations parses and simplifies the non-comment lines, then brings both lists in line with
 * the parameters the remaining equations mention. It runs when the Parameters tab is selected and
 * again on OK. Each list item holds its Parameter in Tag, and drag-and-drop moves those items
 * between the lists. The block's expressions, relation text and parameter lists are written only
 * when OK succeeds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using DASY.Expressions;
using DASY.Parameters;
using DASY.Blocks;
using DASY.UI.Controls;

namespace DASY.UI.Blocks {
    /// <summary>
    /// Both list views share one set of handlers, so each handler tells the two lists apart by its
    /// sender rather than by field.
    /// </summary>
    sealed class RelationsBlockDialog : Form {
        /// <summary>
        /// Carries the source list as well as the items, so the drop can remove them from it and
        /// drag-over can reject dropping back onto it.
        /// </summary>
        private class ParameterDragDropData {
            public List<ListViewItem> Items { get; set; }
            public ListView ListView { get; set; }
        }

        /// <summary>
        /// The block being edited; the constructor reads from it, ParseRelations reads the model's
        /// parameter values through its ParentModel, and OK writes the results back into it.
        /// </summary>
        private readonly RelationsBlock block;

        /// <summary>
        /// Matches optional leading whitespace followed by two slashes, anchored at the start of
        /// the line; it is shared by every dialog instance.
        /// </summary>
        private static Regex commentRegex = new Regex(@"^\s*//");

        #region Controls

        private System.ComponentModel.IContainer components;
        private Button okButton;
        private Button cancelButton;
        private TabControl tabControl1;
        private TabPage parametersTabPage;
        private TabPage relationsTabPage;
        private SplitContainer parametersSplitContainer;
        private Label leftParametersLabel;
        private ColumnHeader leftNameColumnHeader;
        private ColumnHeader leftUnitsColumnHeader;
        private ColumnHeader leftDescriptionColumnHeader;
        private Label rightParametersLabel;
        private ColumnHeader rightNameColumnHeader;
        private ColumnHeader rightUnitscolumnHeader;
        private ColumnHeader rightDescriptionColumnHeader;
        private MyListView leftParametersListView;
        private MyListView rightParametersListView;
        private TextBox relationsTextBox;
        private Label noteLabel;

        #endregion // Controls

        #region Properties

        /// <summary>
        /// Rebuilt from the current items on every read, so it reflects drags, removals and
        /// parameters added by ParseRelations. The name being edited is still in the list under its
        /// old text.
        /// </summary>
        private List<string> ParameterNames {
            get {
                List<string> parameterNames = new List<string>();
                // Names from both lists are upper-cased so duplicate checks ignore case.
                parameterNames.AddRange(leftParametersListView.Items.Cast<ListViewItem>().Select(lvi => lvi.Text.ToUpper()));
                parameterNames.AddRange(rightParametersListView.Items.Cast<ListViewItem>().Select(lvi => lvi.Text.ToUpper()));
                return parameterNames;
            }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Blank lines and lines whose first non-space characters are // are not relations; //
        /// later in a line does not count.
        /// </summary>
        private bool IsRelation(string str) {
            // Null, empty and whitespace-only lines return false here, before the regex is tried.
            if (string.IsNullOrWhiteSpace(str)) {
                return false;
            }
            Match m = commentRegex.Match(str);
            return !m.Success;
        }

        #endregion // Methods

        #region Event handlers

        /// <summary>
        /// Raised by either list after an in-place edit; setting e.Cancel rejects the new text.
        /// </summary>
        private void OnAfterFieldEdit(object sender, AfterFieldEditEventArgs e) {
            switch (e.Column) {
                // Only the name column is validated; units and descriptions take any text.
                case 0:
                    break;
                default:
                    return;
            }
            // A name that Global.CheckParameterName refuses cancels the edit; no message is shown
            // from this method in that case.
            if (!Global.CheckParameterName(e.NewValue, false)) {
                e.Cancel = true;
                return;
            }
            // Names are compared in upper case, so "x" and "X" clash with each other. A rename
            // that only changes case is allowed because the old name matches itself.
            if (ParameterNames.Contains(e.NewValue.ToUpper()) && !e.NewValue.ToUpper().Equals(e.OldValue.ToUpper())) {
                Helper.Error("Duplicate parameter name", string.Format("Parameter with name {0} already exists in this block.", e.NewValue), false, true);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The sender is the target list; data.ListView is the list the drag started from.
        /// </summary>
        private void OnParameterDragDrop(object sender, DragEventArgs e) {
            if (e.Data.GetDataPresent(typeof(ParameterDragDropData))) {
                ParameterDragDropData data = (ParameterDragDropData)e.Data.GetData(typeof(ParameterDragDropData));
                if (data != null) {
                    ListView lv = sender as ListView;
                    if (lv == null) {
                        return;
                    }
                    // Clears the target's earlier selection before the moved items arrive.
                    lv.SelectedItems.Clear();
                    // The items must leave the source list before being added, because a
                    // ListViewItem can belong to only one ListView at a time. The same objects
                    // move, so their Tag, check state and edited text go with them.
                    data.Items.ForEach(lvi => data.ListView.Items.Remove(lvi));
                    data.Items.ForEach(lvi => lv.Items.Add(lvi));
                }
            }
        }

        /// <summary>
        /// The effect is only ever set to Move here, matching the Move allowed by DoDragDrop; in
        /// every other case the effect is left as it was.
        /// </summary>
        private void OnParameterDragOver(object sender, DragEventArgs e) {
            if (e.Data.GetDataPresent(typeof(ParameterDragDropData))) {
                ParameterDragDropData data = (ParameterDragDropData)e.Data.GetData(typeof(ParameterDragDropData));
                // Dropping onto the list the drag came from leaves the effect as None, so it is
                // rejected.
                if (data != null && sender != data.ListView) {
                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        /// <summary>
        /// Only left-button drags with at least one selected item start a move.
        /// </summary>
        private void OnParameterItemDrag(object sender, ItemDragEventArgs e) {
            if (e.Button != MouseButtons.Left) {
                return;
            }
            ListView lv = sender as ListView;
            if (lv == null) {
                return;
            }
            ListView.SelectedListViewItemCollection selectedItems = lv.SelectedItems;
            if (selectedItems.Count == 0) {
                return;
            }
            // The selection is copied to a list because SelectedItems is live and would change as
            // the items are removed from the source during the drop.
            ParameterDragDropData data = new ParameterDragDropData() {
                ListView = lv,
                Items = selectedItems.Cast<ListViewItem>().ToList<ListViewItem>()
            };
            // DoDragDrop returns only after the drop ends or is cancelled; the move itself is done
            // by OnParameterDragDrop on the target.
            DoDragDrop(data, DragDropEffects.Move);
        }

        /// <summary>
        /// Returns the equations that still hold unknowns, or null after an error has been shown.
        /// On success it also changes both lists: if they hold a, b and c and the kept equations
        /// mention a, b and d, then c is removed and d is added to the left list.
        /// </summary>
        private IList<Expression> ParseRelations() {
            // parse and simplify all relations
            List<string> relations = new List<string>(relationsTextBox.Lines.Where(IsRelation));
            List<Parameter> parameters = new List<Parameter>();

            // Items whose Tag is not a Parameter are skipped.
            IEnumerable<Parameter> leftParameters = leftParametersListView.Items.Cast<ListViewItem>().Select(lvi => lvi.Tag as Parameter).Where(p => p != null);
            IEnumerable<Parameter> rightParameters = rightParametersListView.Items.Cast<ListViewItem>().Select(lvi => lvi.Tag as Parameter).Where(p => p != null);
            parameters.AddRange(leftParameters);
            parameters.AddRange(rightParameters);
            // Values of every parameter in the model are passed in so simplification can fold
            // known quantities.
            Dictionary<Parameter, double> values = block.ParentModel.GetAllParameterValues();

            // The parser is given the parameters already listed; any parameter in the results that
            // is not among them is treated as new further down.
            Parser parser = new Parser(parameters);
            List<Expression> equations = new List<Expression>();
            foreach (string relation in relations) {
                Expression expression = parser.Parse(relation);
                if (expression == null) {
                    // A parse failure gives null; the whole parse is abandoned and the lists are
                    // left as they were.
                    return null;
                }
                Expression simplified;
                // Simplify reports a problem as a non-empty string and hands the simplified
                // expression back through the out argument.
                string error = expression.Simplify(values, out simplified);
                if (!string.IsNullOrEmpty(error)) {
                    Helper.Error("Relations block", error, true, true);
                    return null;
                }
                equations.Add(simplified);
            }
            IList<Expression> complexEquations, solutions;
            // Splits the simplified equations into complexEquations, which are still to be solved,
            // and solutions; a false return means the helper has already reported the error.
            if (!ExpressionHelper.SimplifyExpressions(equations, values, out complexEquations, out solutions, false, false, false)) {
                // error already shown
                return null;
            }
            // Fails when simplification left nothing, or left a single equation with at most one
            // parameter, since the other equations reduced to solutions and nothing stays unknown.
            if (complexEquations.Count == 0 || (complexEquations.Count == 1 && complexEquations[0].GetParameters().Count() <= 1)) {
                // there were only solutions
                Helper.Error("Relations block", "There are no unknowns. Please, check the relations.", false, true);
                return null;
            }
            // check that all equations have unknowns
            foreach (Expression exp in complexEquations) {
                // Each kept equation must still tie together two or more parameters; an equation
                // with one or none has no unknowns.
                if (exp.GetParameters().Count() <= 1) {
                    Helper.Error("Relations block", string.Format("There are no unknowns in expression:\n{0}", exp.OriginalExpression), false, true);
                    return null;
                }
            }

            // Collects every parameter used by the kept equations; this becomes the new set of
            // parameters for the block.
            List<Parameter> newParameters = new List<Parameter>();
            foreach (Expression exp in complexEquations) {
                newParameters.AddRange(exp.GetParameters());
            }
            // An equation may share parameters with others, so each parameter is listed once.
            newParameters = newParameters.Distinct().ToList();
            
            // parameters that should be removed
            IEnumerable<Parameter> removeParameters = parameters.Where(p => !newParameters.Contains(p));
            // parameters that should be added
            List<Parameter> addParameters = newParameters.Where(p => !parameters.Contains(p)).ToList();
            // Only parameters not yet listed are attached to this block; existing ones keep their
            // Block.
            foreach (Parameter p in addParameters) {
                p.Block = block;
            }
            // Items whose parameter no longer appears in any kept equation are taken out of the
            // left list and then the right list.
            var leftItems = leftParametersListView.Items.Cast<ListViewItem>().Where(lvi => removeParameters.Contains(lvi.Tag));
            foreach (ListViewItem lvi in leftItems) {
                leftParametersListView.Items.Remove(lvi);
            }
            var rightItems = rightParametersListView.Items.Cast<ListViewItem>().Where(lvi => removeParameters.Contains(lvi.Tag));
            foreach (ListViewItem lvi in rightItems) {
                rightParametersListView.Items.Remove(lvi);
            }
            // Parameters that appear for the first time always go to the left list; the user can
            // drag them to the right afterwards.
            leftParametersListView.Items.AddRange(addParameters.Select(p => {
                // New items are built the same way as in the constructor: name, units and
                // description columns, the Parameter in Tag, and the check box from ShowInBlock.
                ListViewItem lvi = new ListViewItem(new string[] { p.Name, p.Units, p.Description });
                lvi.Tag = p;
                lvi.Checked = p.ShowInBlock;
                return lvi;
            }).ToArray());
            // Only equations that still have unknowns are returned; the solutions found are not
            // kept.
            return complexEquations;
        }

        /// <summary>
        /// Called on every form resize so the description columns keep filling their lists.
        /// </summary>
        private void RelationsDialog_Resize(object sender, EventArgs e) {
            ResizeListViews();
        }

        /// <summary>
        /// Each description column gets the list width minus the name and units columns and 32 more
        /// pixels. For example, a 375-wide list with name 80 and units 60 gives 375 - 80 - 60 - 32
        /// = 203.
        /// </summary>
        private void ResizeListViews() {
            // resize description columns
            leftParametersListView.Columns[2].Width = leftParametersListView.Width
                - leftParametersListView.Columns[0].Width - leftParametersListView.Columns[1].Width - 32;
            rightParametersListView.Columns[2].Width = rightParametersListView.Width
                - rightParametersListView.Columns[0].Width - rightParametersListView.Columns[1].Width - 32;
        }

        #endregion // Event handlers

        #region Constructor

        /// <summary>
        /// Fills the controls from the block without parsing, so the Parameters tab first shows the
        /// saved lists exactly as stored.
        /// </summary>
        public RelationsBlockDialog(RelationsBlock block) {
            InitializeComponent();
            // assign block & set up controls
            this.block = block;
            // The stored lines are loaded as they are, comments and blank lines included.
            relationsTextBox.Lines = block.Relations.ToArray();
            // Both lists are sorted on the name column, so the order of the items added here does
            // not fix the order shown.
            leftParametersListView.Items.Clear();
            leftParametersListView.Items.AddRange(block.LeftParameters.Select(p => {
                ListViewItem lvi = new ListViewItem(new string[] { p.Name, p.Units, p.Description });
                lvi.Tag = p;
                lvi.Checked = p.ShowInBlock;
                return lvi;
            }).ToArray());
            rightParametersListView.Items.Clear();
            rightParametersListView.Items.AddRange(block.RightParameters.Select(p => {
                ListViewItem lvi = new ListViewItem(new string[] { p.Name, p.Units, p.Description });
                lvi.Tag = p;
                lvi.Checked = p.ShowInBlock;
                return lvi;
            }).ToArray());
        }

        #endregion // Constructor

        /// <summary>
        /// Both lists have this handler: a parameter's name comes from the relations and is not
        /// changed here, so the name column takes no edit.
        /// </summary>
        private void leftParametersListView_BeforeFieldEdit(object sender, BeforeFieldEditEventArgs e) {
            // name column not editable
            if (e.Column == 0) {
                e.FieldType = MyListView.FieldType.None;
            }
        }

        #region OK button handlers

        /// <summary>
        /// The block is changed only after the relations parse; on failure the dialog stays open.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e) {
            // The same parse runs here as on the tab switch, because the relations may have been
            // edited after the Parameters tab was last shown.
            var equations = ParseRelations();
            if (equations == null) {
                // error message already shown
                return;
            }
            // copy equations to the list of equations
            block.Expressions.Clear();
            // The block's expressions are replaced, not merged, by the equations that still hold
            // unknowns.
            foreach (Expression expr in equations) {
                block.Expressions.Add(expr);
            }
            // Every line of the text box is stored, comments and blanks included, so the text
            // reappears unchanged when the dialog is next opened.
            block.Relations.Clear();
            foreach (string line in relationsTextBox.Lines) {
                block.Relations.Add(line);
            }

            // copy parameters & values
            block.LeftParameters.Clear();
            // The list each item ends up in decides whether its parameter goes into LeftParameters
            // or RightParameters.
            foreach (ListViewItem lvi in leftParametersListView.Items) {
                // Every item's Tag is a Parameter, set in the constructor or in ParseRelations.
                // Units, descriptions and visibility are written back only here.
                Parameter p = (Parameter)lvi.Tag;
                p.ShowInBlock = lvi.Checked;
                p.Units = lvi.SubItems[1].Text;
                p.Description = lvi.SubItems[2].Text;
                block.LeftParameters.Add(p);
            }
            block.RightParameters.Clear();
            // Same write-back as for the left list: check state, units and description.
            foreach (ListViewItem lvi in rightParametersListView.Items) {
                Parameter p = (Parameter)lvi.Tag;
                p.ShowInBlock = lvi.Checked;
                p.Units = lvi.SubItems[1].Text;
                p.Description = lvi.SubItems[2].Text;
                block.RightParameters.Add(p);
            }

            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        #endregion // OK button handlers

        /// <summary>
        /// Keeps the description columns sized to the lists when the user moves the splitter.
        /// </summary>
        private void parametersSplitContainer_SplitterMoved(object sender, SplitterEventArgs e) {
            ResizeListViews();
        }

        /// <summary>
        /// Index 0 is the Parameters tab. Moving to Relations is never checked; moving to
        /// Parameters is cancelled when parsing fails, so the user stays on the relations text.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e) {
            // check can go to "Parameters"
            if (e.TabPageIndex != 0) {
                return;
            }
            if (ParseRelations() == null) {
                e.Cancel = true;
            }
        }

        #region Designer

        /// <summary>
        /// Disposes the designer component container when one exists, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the layout. Enter would normally trigger OK through AcceptButton, but
        /// the relations box accepts Return, so Enter adds a line there. Esc and Cancel close the
        /// dialog through DialogResult.Cancel without writing anything to the block.
        /// </summary>
        private void InitializeComponent() {
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.tabControl1 = new TabControl();
            this.parametersTabPage = new TabPage();
            this.parametersSplitContainer = new SplitContainer();
            this.leftParametersLabel = new Label();
            this.leftParametersListView = new MyListView();
            this.leftNameColumnHeader = new ColumnHeader();
            this.leftUnitsColumnHeader = new ColumnHeader();
            this.leftDescriptionColumnHeader = new ColumnHeader();
            this.rightParametersLabel = new Label();
            this.rightParametersListView = new MyListView();
            this.rightNameColumnHeader = new ColumnHeader();
            this.rightUnitscolumnHeader = new ColumnHeader();
            this.rightDescriptionColumnHeader = new ColumnHeader();
            this.relationsTabPage = new TabPage();
            this.relationsTextBox = new TextBox();
            this.noteLabel = new Label();
            this.tabControl1.SuspendLayout();
            this.parametersTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.parametersSplitContainer)).BeginInit();
            this.parametersSplitContainer.Panel1.SuspendLayout();
            this.parametersSplitContainer.Panel2.SuspendLayout();
            this.parametersSplitContainer.SuspendLayout();
            this.relationsTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.Location = new Point(622, 433);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new Point(703, 433);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.parametersTabPage);
            this.tabControl1.Controls.Add(this.relationsTabPage);
            this.tabControl1.Location = new Point(6, 6);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(772, 421);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.Selecting += new TabControlCancelEventHandler(this.tabControl1_Selecting);
            // 
            // parametersTabPage
            // 
            this.parametersTabPage.Controls.Add(this.parametersSplitContainer);
            this.parametersTabPage.Location = new Point(4, 22);
            this.parametersTabPage.Name = "parametersTabPage";
            this.parametersTabPage.Padding = new Padding(3);
            this.parametersTabPage.Size = new Size(764, 395);
            this.parametersTabPage.TabIndex = 0;
            this.parametersTabPage.Text = "Parameters";
            this.parametersTabPage.UseVisualStyleBackColor = true;
            // 
            // parametersSplitContainer
            // 
            this.parametersSplitContainer.Dock = DockStyle.Fill;
            this.parametersSplitContainer.Location = new Point(3, 3);
            this.parametersSplitContainer.Name = "parametersSplitContainer";
            this.parametersSplitContainer.Panel1.Controls.Add(this.leftParametersLabel);
            this.parametersSplitContainer.Panel1.Controls.Add(this.leftParametersListView);
            this.parametersSplitContainer.Panel2.Controls.Add(this.rightParametersLabel);
            this.parametersSplitContainer.Panel2.Controls.Add(this.rightParametersListView);
            this.parametersSplitContainer.Size = new Size(758, 389);
            this.parametersSplitContainer.SplitterDistance = 375;
            this.parametersSplitContainer.TabIndex = 0;
            this.parametersSplitContainer.SplitterMoved += new SplitterEventHandler(this.parametersSplitContainer_SplitterMoved);
            // 
            // leftParametersLabel
            // 
            this.leftParametersLabel.AutoSize = true;
            this.leftParametersLabel.Location = new Point(3, 0);
            this.leftParametersLabel.Name = "leftParametersLabel";
            this.leftParametersLabel.Size = new Size(28, 13);
            this.leftParametersLabel.TabIndex = 1;
            this.leftParametersLabel.Text = "Left:";
            // 
            // leftParametersListView
            // 
            this.leftParametersListView.AllowDrop = true;
            this.leftParametersListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.leftParametersListView.CheckBoxes = true;
            this.leftParametersListView.Columns.AddRange(new ColumnHeader[] {
                this.leftNameColumnHeader,
                this.leftUnitsColumnHeader,
                this.leftDescriptionColumnHeader});
            this.leftParametersListView.EditInPlace = true;
            this.leftParametersListView.FullRowSelect = true;
            this.leftParametersListView.HideSelection = false;
            this.leftParametersListView.Location = new Point(0, 16);
            this.leftParametersListView.Name = "leftParametersListView";
            this.leftParametersListView.Size = new Size(375, 373);
            this.leftParametersListView.SortByColumn = 0;
            this.leftParametersListView.Sorted = true;
            this.leftParametersListView.TabIndex = 0;
            this.leftParametersListView.UseCompatibleStateImageBehavior = false;
            this.leftParametersListView.View = View.Details;
            this.leftParametersListView.AfterFieldEdit += new MyListView.AfterFieldEditEventHandler(this.OnAfterFieldEdit);
            this.leftParametersListView.BeforeFieldEdit += new MyListView.BeforeFieldEditEventHandler(this.leftParametersListView_BeforeFieldEdit);
            this.leftParametersListView.ItemDrag += new ItemDragEventHandler(this.OnParameterItemDrag);
            this.leftParametersListView.DragDrop += new DragEventHandler(this.OnParameterDragDrop);
            this.leftParametersListView.DragOver += new DragEventHandler(this.OnParameterDragOver);
            // 
            // leftNameColumnHeader
            // 
            this.leftNameColumnHeader.Text = "Name";
            this.leftNameColumnHeader.Width = 80;
            // 
            // leftUnitsColumnHeader
            // 
            this.leftUnitsColumnHeader.Text = "Units";
            // 
            // leftDescriptionColumnHeader
            // 
            this.leftDescriptionColumnHeader.Text = "Description";
            this.leftDescriptionColumnHeader.Width = 206;
            // 
            // rightParametersLabel
            // 
            this.rightParametersLabel.AutoSize = true;
            this.rightParametersLabel.Location = new Point(3, 0);
            this.rightParametersLabel.Name = "rightParametersLabel";
            this.rightParametersLabel.Size = new Size(35, 13);
            this.rightParametersLabel.TabIndex = 3;
            this.rightParametersLabel.Text = "Right:";
            // 
            // rightParametersListView
            // 
            this.rightParametersListView.AllowDrop = true;
            this.rightParametersListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.rightParametersListView.CheckBoxes = true;
            this.rightParametersListView.Columns.AddRange(new ColumnHeader[] {
                this.rightNameColumnHeader,
                this.rightUnitscolumnHeader,
                this.rightDescriptionColumnHeader});
            this.rightParametersListView.EditInPlace = true;
            this.rightParametersListView.FullRowSelect = true;
            this.rightParametersListView.HideSelection = false;
            this.rightParametersListView.Location = new Point(0, 16);
            this.rightParametersListView.Name = "rightParametersListView";
            this.rightParametersListView.Size = new Size(379, 373);
            this.rightParametersListView.SortByColumn = 0;
            this.rightParametersListView.Sorted = true;
            this.rightParametersListView.TabIndex = 2;
            this.rightParametersListView.UseCompatibleStateImageBehavior = false;
            this.rightParametersListView.View = View.Details;
            this.rightParametersListView.AfterFieldEdit += new MyListView.AfterFieldEditEventHandler(this.OnAfterFieldEdit);
            this.rightParametersListView.BeforeFieldEdit += new MyListView.BeforeFieldEditEventHandler(this.leftParametersListView_BeforeFieldEdit);
            this.rightParametersListView.ItemDrag += new ItemDragEventHandler(this.OnParameterItemDrag);
            this.rightParametersListView.DragDrop += new DragEventHandler(this.OnParameterDragDrop);
            this.rightParametersListView.DragOver += new DragEventHandler(this.OnParameterDragOver);
            // 
            // rightNameColumnHeader
            // 
            this.rightNameColumnHeader.Text = "Name";
            this.rightNameColumnHeader.Width = 80;
            // 
            // rightUnitscolumnHeader
            // 
            this.rightUnitscolumnHeader.Text = "Units";
            // 
            // rightDescriptionColumnHeader
            // 
            this.rightDescriptionColumnHeader.Text = "Description";
            this.rightDescriptionColumnHeader.Width = 213;
            // 
            // relationsTabPage
            // 
            this.relationsTabPage.Controls.Add(this.relationsTextBox);
            this.relationsTabPage.Location = new Point(4, 22);
            this.relationsTabPage.Name = "relationsTabPage";
            this.relationsTabPage.Padding = new Padding(3);
            this.relationsTabPage.Size = new Size(764, 395);
            this.relationsTabPage.TabIndex = 1;
            this.relationsTabPage.Text = "Relations";
            this.relationsTabPage.UseVisualStyleBackColor = true;
            // 
            // relationsTextBox
            // 
            this.relationsTextBox.AcceptsReturn = true;
            this.relationsTextBox.BorderStyle = BorderStyle.FixedSingle;
            this.relationsTextBox.Dock = DockStyle.Fill;
            this.relationsTextBox.Location = new Point(3, 3);
            this.relationsTextBox.MaxLength = 100000000;
            this.relationsTextBox.Multiline = true;
            this.relationsTextBox.Name = "relationsTextBox";
            this.relationsTextBox.ScrollBars = ScrollBars.Both;
            this.relationsTextBox.Size = new Size(758, 389);
            this.relationsTextBox.TabIndex = 0;
            this.relationsTextBox.WordWrap = false;
            // 
            // noteLabel
            // 
            this.noteLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.noteLabel.AutoSize = true;
            this.noteLabel.Location = new Point(6, 430);
            this.noteLabel.Name = "noteLabel";
            this.noteLabel.Size = new Size(272, 13);
            this.noteLabel.TabIndex = 3;
            this.noteLabel.Text = "Note: Parameters are added automatically from relations.";
            // 
            // RelationsBlockDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(784, 462);
            this.Controls.Add(this.noteLabel);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(500, 200);
            this.Name = "RelationsBlockDialog";
            this.Padding = new Padding(3);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Relations";
            this.Resize += new EventHandler(this.RelationsDialog_Resize);
            this.tabControl1.ResumeLayout(false);
            this.parametersTabPage.ResumeLayout(false);
            this.parametersSplitContainer.Panel1.ResumeLayout(false);
            this.parametersSplitContainer.Panel1.PerformLayout();
            this.parametersSplitContainer.Panel2.ResumeLayout(false);
            this.parametersSplitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.parametersSplitContainer)).EndInit();
            this.parametersSplitContainer.ResumeLayout(false);
            this.relationsTabPage.ResumeLayout(false);
            this.relationsTabPage.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion // Designer
    }
}
