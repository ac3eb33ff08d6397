using System.Windows.Forms;

namespace DASY.UI.Blocks.InputOutputFiles
{
    partial class InputOutputFilesBlockDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.inputFilesLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.outputFilesPanel = new System.Windows.Forms.Panel();
            this.outputFilesListView = new DASY.UI.Controls.MyListView();
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.filesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outputFilesLabel = new System.Windows.Forms.Label();
            this.inputFilesPanel = new System.Windows.Forms.Panel();
            this.inputFilesListView = new DASY.UI.Controls.MyListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.commandsLabel = new System.Windows.Forms.Label();
            this.commandsTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.useResponseSurfaceCheckBox = new System.Windows.Forms.CheckBox();
            this.redirectOutputCheckBox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel.SuspendLayout();
            this.outputFilesPanel.SuspendLayout();
            this.filesContextMenuStrip.SuspendLayout();
            this.inputFilesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // inputFilesLabel
            // 
            this.inputFilesLabel.AutoSize = true;
            this.inputFilesLabel.Location = new System.Drawing.Point(3, 3);
            this.inputFilesLabel.Margin = new System.Windows.Forms.Padding(3);
            this.inputFilesLabel.Name = "inputFilesLabel";
            this.inputFilesLabel.Size = new System.Drawing.Size(149, 13);
            this.inputFilesLabel.TabIndex = 1;
            this.inputFilesLabel.Text = "Input files (output from DASY):";
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.Controls.Add(this.outputFilesPanel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.inputFilesPanel, 0, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(572, 237);
            this.tableLayoutPanel.TabIndex = 2;
            // 
            // outputFilesPanel
            // 
            this.outputFilesPanel.Controls.Add(this.outputFilesListView);
            this.outputFilesPanel.Controls.Add(this.outputFilesLabel);
            this.outputFilesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outputFilesPanel.Location = new System.Drawing.Point(0, 118);
            this.outputFilesPanel.Margin = new System.Windows.Forms.Padding(0);
            this.outputFilesPanel.Name = "outputFilesPanel";
            this.outputFilesPanel.Size = new System.Drawing.Size(572, 119);
            this.outputFilesPanel.TabIndex = 4;
            // 
            // outputFilesListView
            // 
            this.outputFilesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.outputFilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.outputFilesListView.ContextMenuStrip = this.filesContextMenuStrip;
            this.outputFilesListView.EditInPlace = false;
            this.outputFilesListView.FullRowSelect = true;
            this.outputFilesListView.HideSelection = false;
            this.outputFilesListView.Location = new System.Drawing.Point(3, 22);
            this.outputFilesListView.MultiSelect = false;
            this.outputFilesListView.Name = "outputFilesListView";
            this.outputFilesListView.Size = new System.Drawing.Size(566, 94);
            this.outputFilesListView.SortByColumn = 0;
            this.outputFilesListView.Sorted = true;
            this.outputFilesListView.TabIndex = 2;
            this.outputFilesListView.UseCompatibleStateImageBehavior = false;
            this.outputFilesListView.View = System.Windows.Forms.View.Details;
            this.outputFilesListView.ItemActivate += new System.EventHandler(this.outputFilesListView_ItemActivate);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "File";
            this.columnHeader2.Width = 440;
            // 
            // filesContextMenuStrip
            // 
            this.filesContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.editToolStripMenuItem,
            this.removeToolStripMenuItem});
            this.filesContextMenuStrip.Name = "filesContextMenuStrip";
            this.filesContextMenuStrip.Size = new System.Drawing.Size(118, 70);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // outputFilesLabel
            // 
            this.outputFilesLabel.AutoSize = true;
            this.outputFilesLabel.Location = new System.Drawing.Point(3, 3);
            this.outputFilesLabel.Margin = new System.Windows.Forms.Padding(3);
            this.outputFilesLabel.Name = "outputFilesLabel";
            this.outputFilesLabel.Size = new System.Drawing.Size(139, 13);
            this.outputFilesLabel.TabIndex = 1;
            this.outputFilesLabel.Text = "Output files (input to DASY):";
            // 
            // inputFilesPanel
            // 
            this.inputFilesPanel.Controls.Add(this.inputFilesLabel);
            this.inputFilesPanel.Controls.Add(this.inputFilesListView);
            this.inputFilesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputFilesPanel.Location = new System.Drawing.Point(0, 0);
            this.inputFilesPanel.Margin = new System.Windows.Forms.Padding(0);
            this.inputFilesPanel.Name = "inputFilesPanel";
            this.inputFilesPanel.Size = new System.Drawing.Size(572, 118);
            this.inputFilesPanel.TabIndex = 3;
            // 
            // inputFilesListView
            // 
            this.inputFilesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.inputFilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.inputFilesListView.ContextMenuStrip = this.filesContextMenuStrip;
            this.inputFilesListView.EditInPlace = false;
            this.inputFilesListView.FullRowSelect = true;
            this.inputFilesListView.HideSelection = false;
            this.inputFilesListView.Location = new System.Drawing.Point(3, 22);
            this.inputFilesListView.MultiSelect = false;
            this.inputFilesListView.Name = "inputFilesListView";
            this.inputFilesListView.Size = new System.Drawing.Size(566, 92);
            this.inputFilesListView.SortByColumn = 0;
            this.inputFilesListView.Sorted = true;
            this.inputFilesListView.TabIndex = 0;
            this.inputFilesListView.UseCompatibleStateImageBehavior = false;
            this.inputFilesListView.View = System.Windows.Forms.View.Details;
            this.inputFilesListView.ItemActivate += new System.EventHandler(this.inputFilesListView_ItemActivate);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "File";
            this.columnHeader1.Width = 440;
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer.Location = new System.Drawing.Point(6, 6);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.tableLayoutPanel);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.commandsLabel);
            this.splitContainer.Panel2.Controls.Add(this.commandsTextBox);
            this.splitContainer.Size = new System.Drawing.Size(572, 421);
            this.splitContainer.SplitterDistance = 237;
            this.splitContainer.TabIndex = 3;
            // 
            // commandsLabel
            // 
            this.commandsLabel.AutoSize = true;
            this.commandsLabel.Location = new System.Drawing.Point(3, 3);
            this.commandsLabel.Margin = new System.Windows.Forms.Padding(3);
            this.commandsLabel.Name = "commandsLabel";
            this.commandsLabel.Size = new System.Drawing.Size(62, 13);
            this.commandsLabel.TabIndex = 2;
            this.commandsLabel.Text = "Commands:";
            // 
            // commandsTextBox
            // 
            this.commandsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.commandsTextBox.Location = new System.Drawing.Point(3, 22);
            this.commandsTextBox.Multiline = true;
            this.commandsTextBox.Name = "commandsTextBox";
            this.commandsTextBox.Size = new System.Drawing.Size(566, 155);
            this.commandsTextBox.TabIndex = 0;
            this.commandsTextBox.Enter += new System.EventHandler(this.commandsTextBox_Enter);
            this.commandsTextBox.Leave += new System.EventHandler(this.commandsTextBox_Leave);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(422, 433);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(503, 433);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // useResponseSurfaceCheckBox
            // 
            this.useResponseSurfaceCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.useResponseSurfaceCheckBox.AutoSize = true;
            this.useResponseSurfaceCheckBox.Location = new System.Drawing.Point(6, 437);
            this.useResponseSurfaceCheckBox.Name = "useResponseSurfaceCheckBox";
            this.useResponseSurfaceCheckBox.Size = new System.Drawing.Size(129, 17);
            this.useResponseSurfaceCheckBox.TabIndex = 8;
            this.useResponseSurfaceCheckBox.Text = "Use response surface";
            this.useResponseSurfaceCheckBox.UseVisualStyleBackColor = true;
            // 
            // redirectOutputCheckBox
            // 
            this.redirectOutputCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.redirectOutputCheckBox.AutoSize = true;
            this.redirectOutputCheckBox.Location = new System.Drawing.Point(154, 437);
            this.redirectOutputCheckBox.Name = "redirectOutputCheckBox";
            this.redirectOutputCheckBox.Size = new System.Drawing.Size(101, 17);
            this.redirectOutputCheckBox.TabIndex = 9;
            this.redirectOutputCheckBox.Text = "Redirect Output";
            this.redirectOutputCheckBox.UseVisualStyleBackColor = true;
            // 
            // InputOutputFilesBlockDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(584, 462);
            this.Controls.Add(this.redirectOutputCheckBox);
            this.Controls.Add(this.useResponseSurfaceCheckBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.splitContainer);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "InputOutputFilesBlockDialog";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Input/Output Files Block";
            this.Resize += new System.EventHandler(this.InputOutputFilesBlockDialog_Resize);
            this.tableLayoutPanel.ResumeLayout(false);
            this.outputFilesPanel.ResumeLayout(false);
            this.outputFilesPanel.PerformLayout();
            this.filesContextMenuStrip.ResumeLayout(false);
            this.inputFilesPanel.ResumeLayout(false);
            this.inputFilesPanel.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        private System.Windows.Forms.Label inputFilesLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Panel outputFilesPanel;
        private System.Windows.Forms.Label outputFilesLabel;
        private System.Windows.Forms.Panel inputFilesPanel;
        private Controls.MyListView inputFilesListView;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Label commandsLabel;
        private System.Windows.Forms.TextBox commandsTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private Controls.MyListView outputFilesListView;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ContextMenuStrip filesContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private CheckBox useResponseSurfaceCheckBox;
        private CheckBox redirectOutputCheckBox;
    }
}
