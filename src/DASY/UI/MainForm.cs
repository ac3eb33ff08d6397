/*
 * Runs the main window: on load it fills the block library tree and opens one new model tab, then
 * routes menu commands to the model view on the selected tab. The code that reads a tab's view
 * (ActiveModelView, Refresh, CloseModel, the New handler) casts the page's first control to
 * ModelView, which holds because AddModelView adds the view as that control. Save and close go
 * through CloseModel and SaveModel, so a modified root model is offered for saving before its tab
 * goes. AddLogEntry and UpdateGui hand their work to the window's thread, so other threads may
 * write the log or retitle tabs.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DASY.Blocks;
using DASY.Models;
using DASY.Optimization;
using DASY.Optimization.GeneticAlgorithm;
using DASY.UI.Blocks;
using DASY.UI.Controls;
using DASY.UI.Parameters;

namespace DASY.UI
{
    /// <summary>
    /// Main window: the block library, one model view per open model in tabs, and the log.
    /// </summary>
    internal partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only enables the edit commands; the model view sets it while painting.
        /// </summary>
        public bool CanCopyCutDelete
        {
            set
            {
                copyToolStripMenuItem.Enabled = value;
                cutToolStripMenuItem.Enabled = value;
                deleteToolStripMenuItem.Enabled = value;
            }
        }

        public bool CanPaste
        {
            set { pasteToolStripMenuItem.Enabled = value; }
        }

        private ModelView ActiveModelView
        {
            // Null when no tab is open, which is why each command handler checks it before use.
            get { return modelsTabControl.SelectedTab == null ? null : (ModelView) modelsTabControl.SelectedTab.Controls[0]; }
        }

        /// <summary>
        /// May be called from any thread; the entry is added on the window's thread.
        /// </summary>
        public void AddLogEntry(string text, Color color)
        {
            // Off the window's thread the method posts itself with BeginInvoke and returns at
            // once, so the entry is written later by the re-entered call.
            if (logRichTextBox.InvokeRequired)
            {
                logRichTextBox.BeginInvoke((MethodInvoker) (() => AddLogEntry(text, color)));
                return;
            }

            // Putting an empty selection at the end before setting SelectionColor makes the color
            // apply only to the appended text, so earlier entries keep their colors.
            logRichTextBox.SelectionStart = logRichTextBox.TextLength;
            logRichTextBox.SelectionLength = 0;
            logRichTextBox.SelectionColor = color;
            logRichTextBox.AppendText(text + Environment.NewLine);
            logRichTextBox.ScrollToCaret();
        }

        public override void Refresh()
        {
            // Each tab title is rebuilt from its root model, so handlers that change a model call
            // Refresh afterwards to bring the titles up to date.
            foreach (TabPage page in modelsTabControl.TabPages)
                page.Text = Helper.GetModelModifiedName(((ModelView) page.Controls[0]).RootModel);
            base.Refresh();
        }

        public void UpdateGui()
        {
            // BeginInvoke does not wait, so a caller on a worker thread returns before the titles
            // change.
            if (InvokeRequired)
                BeginInvoke((MethodInvoker) Refresh);
            else
                Refresh();
        }

        internal ModelView OpenModel(string fileName)
        {
            Model model = Model.LoadFromFile(fileName);
            // A null model means loading failed; no tab is added and the caller gets null.
            if (model == null)
                return null;

            ModelView view = AddModelView(model);
            view.UpdateFullPaths(model.Blocks, true);
            return view;
        }

        private ModelView AddModelView(Model model)
        {
            var view = new ModelView(model) { Dock = DockStyle.Fill };
            var page = new TabPage(Helper.GetModelModifiedName(model));
            page.Controls.Add(view);
            modelsTabControl.TabPages.Add(page);
            // Selecting the new page makes its view the ActiveModelView, so the next command acts
            // on the model just created or opened.
            modelsTabControl.SelectedTab = page;
            return view;
        }

        /// <summary>
        /// Asks to save a modified model first; false when the user cancels or saving fails.
        /// </summary>
        private bool CloseModel(TabPage page)
        {
            Model model = ((ModelView) page.Controls[0]).RootModel;
            if (model.NeedToSave)
            {
                DialogResult result = Helper.YesNoCancelQuestion("Close model",
                    string.Format("Model '{0}' has been modified. Do you want to save it?", model.Name));
                // Cancel keeps the tab and returns false; No falls through and closes without
                // saving; Yes closes only if SaveModel returns true, otherwise the tab stays.
                if (result == DialogResult.Cancel || (result == DialogResult.Yes && !SaveModel(model, false)))
                    return false;
            }

            modelsTabControl.TabPages.Remove(page);
            // Removing the page from the tab control does not dispose it, so it is disposed here
            // along with the view it holds.
            page.Dispose();
            return true;
        }

        private bool SaveModel(Model model, bool saveAs)
        {
            // A model that already has a file name is saved in place unless Save As was chosen;
            // otherwise a name is asked for, and cancelling the dialog returns false.
            if (!saveAs && !string.IsNullOrEmpty(model.FileName))
                return model.Save();

            string fileName = Helper.SaveFileDialog("Save model as", Model.FileNameFilter, null);
            if (fileName == null)
                return false;
            model.SaveAs(fileName);
            // Refresh runs before the check so the tab title reflects the new file at once.
            Refresh();
            // Success is read from the model's Modified flag after SaveAs, not from a return
            // value.
            return !model.Modified;
        }

        private void FillBlocksTree()
        {
            blocksTreeView.BeginUpdate();
            TreeNode standard = blocksTreeView.Nodes.Add("Standard");
            TreeNode plugins = null;
            foreach (BlockType blockType in Global.BlockTypes.Values)
            {
                // The Plugins node is created only when the first plugin type is met, so no empty
                // group appears when there are none.
                if (blockType.IsPlugin && plugins == null)
                    plugins = blocksTreeView.Nodes.Add("Plugins");
                (blockType.IsPlugin ? plugins : standard).Nodes.Add(new TreeNode(blockType.Name) { Tag = blockType.Type });
            }
            blocksTreeView.ExpandAll();
            blocksTreeView.EndUpdate();
        }

        private void Optimize(OptimizationAlgorithmBase algorithm)
        {
            if (ActiveModelView == null)
                return;
            // Optimizing, checking, solving and parameter editing work on the view's Model,
            // whereas saving and closing use RootModel.
            new OptimizationHelper(ActiveModelView.Model).Optimize(algorithm);
            Refresh();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            FillBlocksTree();
            // Reusing the New handler makes the window start with one empty, uniquely named model.
            newToolStripMenuItem_Click(sender, e);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The pages are copied to a list because CloseModel removes them during the loop; the
            // first refusal cancels the exit, and tabs already closed stay closed.
            foreach (TabPage page in modelsTabControl.TabPages.Cast<TabPage>().ToList())
            {
                if (!CloseModel(page))
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        private void blocksTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Group nodes have no Tag, so the cast gives null and dragging them does nothing.
            var type = ((TreeNode) e.Item).Tag as Type;
            if (type != null)
                DoDragDrop(new BlockDragDropData(DragDropType.BlockFromLibrary, type), DragDropEffects.Copy);
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The root model names of all open tabs are collected so GetUniqueName can choose a
            // name not already in use.
            var names = modelsTabControl.TabPages.Cast<TabPage>().Select(p => ((ModelView) p.Controls[0]).RootModel.Name).ToList();
            AddModelView(new Model { Name = Helper.GetUniqueName("Model", names) });
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string fileName = Helper.OpenFileDialog("Open model", Model.FileNameFilter, null);
            if (fileName != null)
                OpenModel(fileName);
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveModelView != null)
                SaveModel(ActiveModelView.RootModel, false);
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveModelView != null)
                SaveModel(ActiveModelView.RootModel, true);
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (modelsTabControl.SelectedTab != null)
                CloseModel(modelsTabControl.SelectedTab);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveModelView != null)
                ActiveModelView.Copy();
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveModelView != null)
                ActiveModelView.Cut();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveModelView != null)
                ActiveModelView.Paste();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveModelView != null)
                ActiveModelView.DeleteSelected();
        }

        private void checkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The success message appears only when Check returns true; Refresh runs in either
            // case.
            if (ActiveModelView != null && ActiveModelView.Model.Check())
                Helper.Information("Check model", "Model check completed successfully.", true);
            Refresh();
        }

        private void parametersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveModelView == null)
                return;
            using (var form = new ParametersManagerForm(ActiveModelView.Model))
                form.ShowDialog(this);
            Refresh();
        }

        private void solveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveModelView == null)
                return;
            SolutionHelper.Solve(ActiveModelView.Model);
            Refresh();
        }

        private void spea2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Optimize(new SPEA2());
        }

        private void spea2PlusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Optimize(new SPEA2Plus());
        }

        private void loadOptimizationResultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveModelView == null)
                return;
            new OptimizationHelper(ActiveModelView.Model).Load();
            Refresh();
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new SettingsDialog())
                dialog.ShowDialog(this);
        }
    }
}
