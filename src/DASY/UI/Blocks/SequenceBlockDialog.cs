/*
 * Edits a SequenceBlock in a modal form: the lower-left list has one row per step, each row tagged
 * with a clone of that step, and selecting a row shows the clone's top-level model in the model
 * view on the right. Block types can be dragged from the library tree above the list. Renaming,
 * the confirmation flag and the parameter and input/output dialogs all act on the selected clone
 * through selectedStep, which the selection handler sets and UpdateControls reads. The block is
 * written only in the OK handler, which replaces its steps with the clones in list order, rebuilds
 * its parameters from the steps' chosen inputs and outputs, and can regenerate a response surface.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using DASY.Blocks;
using DASY.Blocks.Sequence;
using DASY.Parameters;
using DASY.UI.Parameters;
using DASY.UI.Controls;

namespace DASY.UI.Blocks
{
    public partial class SequenceBlockDialog : Form
    {
        /// <summary>
        /// The tag clone of the selected row, or null when no row is selected; only the selection
        /// handler assigns it.
        /// </summary>
        SequenceStep selectedStep = null;
        /// <summary>
        /// The block being edited; only okButton_Click writes to it.
        /// </summary>
        readonly SequenceBlock block;

        private IContainer components;
        private SplitContainer splitContainer;
        private Button cancelButton;
        private Button okButton;
        private SplitContainer splitContainer1;
        private MyTreeView blocksTreeView;
        private MyListView stepsListView;
        private ColumnHeader stepsColumnHeader;
        private ContextMenuStrip stepsContextMenuStrip;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem upToolStripMenuItem;
        private ToolStripMenuItem downToolStripMenuItem;
        private Button parametersManagerButton;
        private ModelView modelView;
        private ColumnHeader confirmColumnHeader;
        private Button inputOutputButton;
        private CheckBox useResponseSurfaceCheckBox;

        public SequenceBlockDialog(SequenceBlock block)
            : base()
        {
            // InitializeComponent must run first, because every later step uses the controls it
            // creates.
            InitializeComponent();
            UpdateBlocksTree();

            this.block = block;
            // BeginUpdate and EndUpdate make the list redraw once rather than once for each added
            // row.
            stepsListView.BeginUpdate();
            foreach (var s in block.Steps)
            {
                var lvi = StepToListViewItem(s);
                stepsListView.Items.Add(lvi);
            }
            stepsListView.EndUpdate();
            useResponseSurfaceCheckBox.Checked = block.UseResponseSurface;

            // No row is selected yet, so this starts the dialog with the editing controls
            // disabled.
            UpdateControls();
        }

        /// <summary>
        /// The two texts fill the Steps and Confirmation columns, in the order the column headers
        /// were added.
        /// </summary>
        static ListViewItem StepToListViewItem(SequenceStep step)
        {
            // The tag holds a clone, so every edit made in this dialog goes to the copy and leaves
            // the step in block.Steps unchanged. The row text is read from the step passed in.
            return new ListViewItem(new string[] { 
                    step.Method.Model.Name, 
                    step.WaitForUserConfirmation ? "Yes" : "No"})
            {
                Tag = step.Clone(),
            };
        }

        /// <summary>
        /// Rebuilds the library tree from Global.BlockTypes, with each block's Type as the tag of
        /// its leaf; blocksTreeView_ItemDrag reads that tag.
        /// </summary>
        void UpdateBlocksTree()
        {
            blocksTreeView.BeginUpdate();
            // The tree is cleared first, so a second call does not duplicate the groups.
            blocksTreeView.Nodes.Clear();

            var types = Global.BlockTypes.Values;
            // The standard group is always added, even when empty. The plugin group is added only
            // when at least one plugin type exists.
            var standardNode = blocksTreeView.Nodes.Add("Standart");
            foreach (var t in types.Where(t => !t.IsPlugin))
            {
                var node = new TreeNode(t.Name) { Tag = t.Type };
                standardNode.Nodes.Add(node);
            }
            // ToArray evaluates the filter once, since the result is read both by Any and by the
            // loop.
            var pluginTypes = types.Where(t => t.IsPlugin).ToArray();
            if (pluginTypes.Any())
            {
                var pluginsNode = blocksTreeView.Nodes.Add("Plugins");
                foreach (var t in pluginTypes)
                {
                    var node = new TreeNode(t.Name) { Tag = t.Type };
                    pluginsNode.Nodes.Add(node);
                }
            }

            // The nodes are expanded after all children are added, so both groups open with their
            // blocks visible.
            foreach (TreeNode tn in blocksTreeView.Nodes)
            {
                tn.Expand();
            }

            blocksTreeView.EndUpdate();
        }
        /// <summary>
        /// Called after every change of selection, addition or removal, so that the enabled state
        /// and the model view follow selectedStep.
        /// </summary>
        void UpdateControls()
        {
            // The library tree, model view and both step buttons need a selected step. With none,
            // they stay disabled, and the button handlers rely on this when they read
            // selectedStep.
            var stepSelected = (selectedStep != null);
            blocksTreeView.Enabled = stepSelected;
            modelView.Enabled = stepSelected;
            parametersManagerButton.Enabled = stepSelected;
            inputOutputButton.Enabled = stepSelected;

            // The stack is reset to the selected step's top-level model, so switching steps never
            // keeps a nested model open from the previous one.
            modelView.ModelsStack.Clear();
            if (stepSelected)
            {
                modelView.ModelsStack.Add(selectedStep.Method.Model);
            }
            modelView.Refresh();
        }

        /// <summary>
        /// Appends a step at the end of the list and selects its row, so it can be renamed and
        /// edited at once.
        /// </summary>
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var s = new SequenceStep();
            // The name is set before the row is built, because the row text and the cloned tag are
            // both taken from this step.
            s.Method.Model.Name = "new_step";

            var lvi = StepToListViewItem(s);

            stepsListView.BeginUpdate();
            stepsListView.Items.Add(lvi);
            stepsListView.SelectedItems.Clear();
            lvi.Selected = true;
            stepsListView.EndUpdate();

            UpdateControls();
        }
        /// <summary>
        /// Starts a drag from the library tree carrying the dragged block's type.
        /// </summary>
        private void blocksTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            var tn = e.Item as TreeNode;
            if (tn == null)
            {
                return;
            }

            // Only leaf nodes carry a Type in their tag. The group nodes have none, so dragging a
            // group starts nothing.
            var t = tn.Tag as Type;
            if (t == null)
            {
                return;
            }

            // Copy is the only allowed effect, so the library entry stays in the tree; the drop
            // target receives the BlockFromLibrary kind and the type.
            DoDragDrop(new BlockDragDropData(DragDropType.BlockFromLibrary, t), DragDropEffects.Copy);
        }
        /// <summary>
        /// Moves the selected row one place down. For example, with three rows and row 1 selected,
        /// rows 1 and 2 swap; with the last row selected nothing happens.
        /// </summary>
        private void downToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (stepsListView.Items.Count < 2 || stepsListView.SelectedIndices.Count == 0)
            {
                return;
            }

            // MultiSelect is off, so index 0 is the only selected row.
            int i = stepsListView.SelectedIndices[0];
            if (i == stepsListView.Items.Count - 1)
            {
                return;
            }

            // ListView has no move operation. The rows are swapped in an array and the whole list
            // is rebuilt inside one update. The same is done in the up handler.
            var items = stepsListView.Items.Cast<ListViewItem>().ToArray();
            ListHelper.Swap(items, i, i + 1);

            stepsListView.BeginUpdate();
            stepsListView.Items.Clear();
            stepsListView.Items.AddRange(items);
            stepsListView.EndUpdate();
        }

        /// <summary>
        /// The form gets the clone's Method, so its changes reach the block only through the OK
        /// handler.
        /// </summary>
        private void inputOutputButton_Click(object sender, EventArgs e)
        {
            using (var form = new InputOutputParameters(selectedStep.Method))
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Commits the dialog. Steps come first, because the parameter pass below reads them from
        /// block.Steps.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // The edited clones become the block's steps, in the order of the list.
            block.Steps.Clear();
            foreach (ListViewItem lvi in stepsListView.Items)
            {
                block.Steps.Add((SequenceStep)lvi.Tag);
            }

            // Each chosen input and output of a step becomes a block parameter with the same name
            // and UID, because Compute finds the step's parameter by UID. A block parameter whose
            // UID is still chosen is kept, with its connections.
            var inputParameters = new Dictionary<Parameter, double>();
            var outputParameters = new Dictionary<Parameter, double>();
            foreach (var step in block.Steps)
            {
                // SkipDummy filters the model's parameters before they are turned into block
                // parameters.
                foreach (var p in step.Method.Model.GetParametersFromAllExpressions().SkipDummy())
                {
                    var blockParameter = new Parameter(p.Name) { UID = p.UID, Units = p.Units, Description = p.Description };
                    // Because this is an if/else-if, a UID found in both sets becomes only an
                    // input; a UID in neither set is left out.
                    if (step.Method.InputParameters.Contains(p.UID))
                    {
                        inputParameters.Add(blockParameter, 0.0);
                    }
                    else if (step.Method.OutputParameters.Contains(p.UID))
                    {
                        outputParameters.Add(blockParameter, 0.0);
                    }
                }
            }
            block.UpdateParameters(inputParameters, outputParameters, false);

            // The surface is built from the block as updated above, and the old one is offered
            // to the helper, which keeps it when the ranges are unchanged. Without a surface the
            // block computes its steps.
            var oldResponseSurface = block.ResponseSurface;
            // Both are reset before any attempt, so if no surface is requested or generation
            // fails, the block ends up without one.
            block.UseResponseSurface = false;
            block.ResponseSurface = null;
            if (useResponseSurfaceCheckBox.Checked)
            {
                // block.Compute is passed while UseResponseSurface is false, so the helper samples
                // the steps themselves.
                var helper = new ResponseSurfaceHelper(block.LeftParameters, block.RightParameters, oldResponseSurface, block.Compute);
                var responseSurface = helper.GenerateResponseSurface();
                if (responseSurface == null)
                {
                    // The dialog still closes with OK after this message; only the surface is
                    // dropped.
                    Global.Error("Response surface", "Block was updated, but response surface will not be used.", true, true);
                }
                else
                {
                    block.ResponseSurface = responseSurface;
                    block.UseResponseSurface = true;
                }
            }

            // Setting DialogResult on a modal form closes it and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Opens the parameters manager on the selected clone's model; the button is enabled only
        /// when selectedStep is set.
        /// </summary>
        private void parametersManagerButton_Click(object sender, EventArgs e)
        {
            using (var form = new ParametersManagerForm(selectedStep.Method.Model))
            {
                // ShowDialog on a disposed form throws, so a form that disposed itself while being
                // built is skipped.
                if (!form.IsDisposed)
                {
                    form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Drops the selected row together with its clone; the step leaves the block only when OK
        /// rebuilds block.Steps.
        /// </summary>
        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (stepsListView.SelectedItems.Count == 0)
            {
                Helper.Information("Remove step", "Select step to remove.", false, true);
                return;
            }

            // With MultiSelect off, index 0 is the single selected row.
            stepsListView.Items.Remove(stepsListView.SelectedItems[0]);
            // Called directly so the controls match the list even without a selection change
            // event.
            UpdateControls();
        }

        /// <summary>
        /// Applies an in-place edit to selectedStep, so it depends on the edited row being the
        /// selected one.
        /// </summary>
        private void stepsListView_AfterFieldEdit(object sender, AfterFieldEditEventArgs e)
        {
            switch (e.Column)
            {
                case 0:
                    // A name rejected by CheckModelName cancels the edit, and the model keeps its
                    // old name.
                    if (!Global.CheckModelName(e.NewValue))
                    {
                        e.Cancel = true;
                        break;
                    }
                    selectedStep.Method.Model.Name = e.NewValue;
                    break;
                case 1:
                    // The value can only be "Yes" or "No", because the editor for column 1 is a
                    // combo box limited to those two items.
                    selectedStep.WaitForUserConfirmation = (e.NewValue == "Yes");
                    break;
            }
        }

        /// <summary>
        /// Only column 1 gets a combo box; column 0 keeps the list's default editor.
        /// </summary>
        private void stepsListView_BeforeFieldEdit(object sender, BeforeFieldEditEventArgs e)
        {
            if (e.Column == 1)
            {
                e.FieldType = MyListView.FieldType.ComboBox;
                e.FieldItems = new string[] { "Yes", "No" };
            }
        }
        private void stepsListView_Resize(object sender, EventArgs e)
        {
            // Column 0 takes the width left after column 1 and a 30-pixel margin. For example, a
            // 275-pixel list with column 1 at its default 60 pixels gives 275 - 60 - 30 = 185.
            stepsListView.Columns[0].Width =
                stepsListView.Width -
                stepsListView.Columns[1].Width - 30;
        }

        /// <summary>
        /// The step is reset to null first, so an empty selection leaves no step from the previous
        /// row.
        /// </summary>
        private void stepsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedStep = null;
            if (stepsListView.SelectedItems.Count != 0)
            {
                selectedStep = (SequenceStep)stepsListView.SelectedItems[0].Tag;
            }

            UpdateControls();
        }

        /// <summary>
        /// Mirror of the down handler: swaps the selected row with the one above. For example, row
        /// 2 of three swaps with row 1; the top row stays where it is.
        /// </summary>
        private void upToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (stepsListView.Items.Count < 2 || stepsListView.SelectedIndices.Count == 0)
            {
                return;
            }

            int i = stepsListView.SelectedIndices[0];
            if (i == 0)
            {
                return;
            }

            var items = stepsListView.Items.Cast<ListViewItem>().ToArray();
            ListHelper.Swap(items, i, i - 1);

            stepsListView.BeginUpdate();
            stepsListView.Items.Clear();
            stepsListView.Items.AddRange(items);
            stepsListView.EndUpdate();
        }

        /// <summary>
        /// components owns the steps context menu, which was created with it; the child controls
        /// are disposed by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. An outer split has a fixed 275-pixel left panel holding an inner
        /// horizontal split, with the library tree above the steps list, and the model view on the
        /// right. The buttons and the checkbox sit along the bottom. Enter triggers OK through
        /// AcceptButton, while Cancel closes the form through its DialogResult without running any
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.splitContainer = new SplitContainer();
            this.splitContainer1 = new SplitContainer();
            this.stepsContextMenuStrip = new ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new ToolStripMenuItem();
            this.removeToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.upToolStripMenuItem = new ToolStripMenuItem();
            this.downToolStripMenuItem = new ToolStripMenuItem();
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.parametersManagerButton = new Button();
            this.inputOutputButton = new Button();
            this.stepsListView = new MyListView();
            this.stepsColumnHeader = new ColumnHeader();
            this.confirmColumnHeader = new ColumnHeader();
            this.blocksTreeView = new MyTreeView();
            this.modelView = new ModelView();
            this.useResponseSurfaceCheckBox = new CheckBox();
            ((ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.stepsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer.FixedPanel = FixedPanel.Panel1;
            this.splitContainer.Location = new Point(6, 6);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.splitContainer1);
            this.splitContainer.Panel2.Controls.Add(this.modelView);
            this.splitContainer.Size = new Size(1097, 727);
            this.splitContainer.SplitterDistance = 275;
            this.splitContainer.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.blocksTreeView);
            this.splitContainer1.Panel2.Controls.Add(this.stepsListView);
            this.splitContainer1.Size = new Size(275, 727);
            this.splitContainer1.SplitterDistance = 358;
            this.splitContainer1.TabIndex = 1;
            // 
            // stepsContextMenuStrip
            // 
            this.stepsContextMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.addToolStripMenuItem,
                this.removeToolStripMenuItem,
                this.toolStripSeparator1,
                this.upToolStripMenuItem,
                this.downToolStripMenuItem});
            this.stepsContextMenuStrip.Name = "stepsContextMenuStrip";
            this.stepsContextMenuStrip.Size = new Size(118, 98);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new Size(117, 22);
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.Click += new EventHandler(this.addToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new Size(117, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(114, 6);
            // 
            // upToolStripMenuItem
            // 
            this.upToolStripMenuItem.Name = "upToolStripMenuItem";
            this.upToolStripMenuItem.Size = new Size(117, 22);
            this.upToolStripMenuItem.Text = "Up";
            this.upToolStripMenuItem.Click += new EventHandler(this.upToolStripMenuItem_Click);
            // 
            // downToolStripMenuItem
            // 
            this.downToolStripMenuItem.Name = "downToolStripMenuItem";
            this.downToolStripMenuItem.Size = new Size(117, 22);
            this.downToolStripMenuItem.Text = "Down";
            this.downToolStripMenuItem.Click += new EventHandler(this.downToolStripMenuItem_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(1028, 739);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.Location = new Point(947, 739);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // parametersManagerButton
            // 
            this.parametersManagerButton.Location = new Point(6, 739);
            this.parametersManagerButton.Name = "parametersManagerButton";
            this.parametersManagerButton.Size = new Size(130, 23);
            this.parametersManagerButton.TabIndex = 2;
            this.parametersManagerButton.Text = "Parameters Manager";
            this.parametersManagerButton.UseVisualStyleBackColor = true;
            this.parametersManagerButton.Click += new EventHandler(this.parametersManagerButton_Click);
            // 
            // inputOutputButton
            // 
            this.inputOutputButton.Location = new Point(142, 739);
            this.inputOutputButton.Name = "inputOutputButton";
            this.inputOutputButton.Size = new Size(100, 23);
            this.inputOutputButton.TabIndex = 3;
            this.inputOutputButton.Text = "Input / Output";
            this.inputOutputButton.UseVisualStyleBackColor = true;
            this.inputOutputButton.Click += new EventHandler(this.inputOutputButton_Click);
            // 
            // stepsListView
            // 
            this.stepsListView.Columns.AddRange(new ColumnHeader[] {
                this.stepsColumnHeader,
                this.confirmColumnHeader});
            this.stepsListView.ContextMenuStrip = this.stepsContextMenuStrip;
            this.stepsListView.Dock = DockStyle.Fill;
            this.stepsListView.EditInPlace = true;
            this.stepsListView.FullRowSelect = true;
            this.stepsListView.Location = new Point(0, 0);
            this.stepsListView.MultiSelect = false;
            this.stepsListView.Name = "stepsListView";
            this.stepsListView.Size = new Size(275, 365);
            this.stepsListView.SortByColumn = 0;
            this.stepsListView.Sorted = false;
            this.stepsListView.TabIndex = 0;
            this.stepsListView.UseCompatibleStateImageBehavior = false;
            this.stepsListView.View = View.Details;
            this.stepsListView.AfterFieldEdit += new MyListView.AfterFieldEditEventHandler(this.stepsListView_AfterFieldEdit);
            this.stepsListView.BeforeFieldEdit += new MyListView.BeforeFieldEditEventHandler(this.stepsListView_BeforeFieldEdit);
            this.stepsListView.SelectedIndexChanged += new EventHandler(this.stepsListView_SelectedIndexChanged);
            this.stepsListView.Resize += new EventHandler(this.stepsListView_Resize);
            // 
            // stepsColumnHeader
            // 
            this.stepsColumnHeader.Text = "Steps";
            this.stepsColumnHeader.Width = 187;
            // 
            // confirmColumnHeader
            // 
            this.confirmColumnHeader.Text = "Confirmation";
            // 
            // blocksTreeView
            // 
            this.blocksTreeView.Dock = DockStyle.Fill;
            this.blocksTreeView.Location = new Point(0, 0);
            this.blocksTreeView.Name = "blocksTreeView";
            this.blocksTreeView.Size = new Size(275, 358);
            this.blocksTreeView.Sorted = true;
            this.blocksTreeView.TabIndex = 0;
            this.blocksTreeView.ItemDrag += new ItemDragEventHandler(this.blocksTreeView_ItemDrag);
            // 
            // modelView
            // 
            this.modelView.AllowDrop = true;
            this.modelView.AutoScroll = true;
            this.modelView.AutoScrollMargin = new Size(20, 20);
            this.modelView.BackColor = Color.White;
            this.modelView.BorderStyle = BorderStyle.FixedSingle;
            this.modelView.Dock = DockStyle.Fill;
            this.modelView.Location = new Point(0, 0);
            this.modelView.Name = "modelView";
            this.modelView.Size = new Size(818, 727);
            this.modelView.TabIndex = 0;
            this.modelView.TabStop = true;
            // 
            // useResponseSurfaceCheckBox
            // 
            this.useResponseSurfaceCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.useResponseSurfaceCheckBox.AutoSize = true;
            this.useResponseSurfaceCheckBox.Location = new Point(285, 743);
            this.useResponseSurfaceCheckBox.Name = "useResponseSurfaceCheckBox";
            this.useResponseSurfaceCheckBox.Size = new Size(129, 17);
            this.useResponseSurfaceCheckBox.TabIndex = 4;
            this.useResponseSurfaceCheckBox.Text = "Use response surface";
            this.useResponseSurfaceCheckBox.UseVisualStyleBackColor = true;
            // 
            // SequenceBlockDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(1109, 768);
            this.Controls.Add(this.useResponseSurfaceCheckBox);
            this.Controls.Add(this.inputOutputButton);
            this.Controls.Add(this.parametersManagerButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.splitContainer);
            this.MinimumSize = new Size(600, 400);
            this.Name = "SequenceBlockDialog";
            this.Padding = new Padding(3);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Sequence";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.stepsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
