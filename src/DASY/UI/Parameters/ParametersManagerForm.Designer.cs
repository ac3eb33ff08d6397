using DASY.UI.Controls;

namespace DASY.UI.Parameters
{
    internal partial class ParametersManagerForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer mainSplitContainer;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private MyTreeView modelTreeView;
        private MyListView parametersListView;
        private System.Windows.Forms.ColumnHeader parameterColumnHeader;
        private System.Windows.Forms.ColumnHeader valueColumnHeader;
        private System.Windows.Forms.ColumnHeader unitsColumnHeader;
        private System.Windows.Forms.ColumnHeader descriptionColumnHeader;
        private System.Windows.Forms.Label noteLabel;
        private System.Windows.Forms.CheckBox showParametersFromAllBlocksCheckBox;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.ColumnHeader blockColumnHeader;
        private System.Windows.Forms.ColumnHeader limitsColumnHeader;
        private System.Windows.Forms.Label countLabel;
        private System.Windows.Forms.CheckBox showParametersFromExpressionsCheckBox;
        private System.Windows.Forms.Button buttonExport;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewGroup listViewGroup137 = new System.Windows.Forms.ListViewGroup("Known", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup138 = new System.Windows.Forms.ListViewGroup("Unknown", System.Windows.Forms.HorizontalAlignment.Left);
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.showParametersFromExpressionsCheckBox = new System.Windows.Forms.CheckBox();
            this.showParametersFromAllBlocksCheckBox = new System.Windows.Forms.CheckBox();
            this.parametersListView = new DASY.UI.Controls.MyListView();
            this.parameterColumnHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.valueColumnHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.unitsColumnHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.limitsColumnHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.blockColumnHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.descriptionColumnHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.noteLabel = new System.Windows.Forms.Label();
            this.resetButton = new System.Windows.Forms.Button();
            this.countLabel = new System.Windows.Forms.Label();
            this.buttonExport = new System.Windows.Forms.Button();
            this.modelTreeView = new DASY.UI.Controls.MyTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).BeginInit();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainSplitContainer
            // 
            this.mainSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mainSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.mainSplitContainer.Location = new System.Drawing.Point(6, 6);
            this.mainSplitContainer.Name = "mainSplitContainer";
            // 
            // mainSplitContainer.Panel1
            // 
            this.mainSplitContainer.Panel1.Controls.Add(this.showParametersFromExpressionsCheckBox);
            this.mainSplitContainer.Panel1.Controls.Add(this.showParametersFromAllBlocksCheckBox);
            this.mainSplitContainer.Panel1.Controls.Add(this.modelTreeView);
            // 
            // mainSplitContainer.Panel2
            // 
            this.mainSplitContainer.Panel2.Controls.Add(this.parametersListView);
            this.mainSplitContainer.Size = new System.Drawing.Size(1014, 589);
            this.mainSplitContainer.SplitterDistance = 260;
            this.mainSplitContainer.TabIndex = 0;
            // 
            // showParametersFromExpressionsCheckBox
            // 
            this.showParametersFromExpressionsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.showParametersFromExpressionsCheckBox.AutoSize = true;
            this.showParametersFromExpressionsCheckBox.Location = new System.Drawing.Point(3, 569);
            this.showParametersFromExpressionsCheckBox.Name = "showParametersFromExpressionsCheckBox";
            this.showParametersFromExpressionsCheckBox.Size = new System.Drawing.Size(189, 17);
            this.showParametersFromExpressionsCheckBox.TabIndex = 2;
            this.showParametersFromExpressionsCheckBox.Text = "Show parameters from expressions";
            this.showParametersFromExpressionsCheckBox.UseVisualStyleBackColor = true;
            this.showParametersFromExpressionsCheckBox.CheckedChanged += new System.EventHandler(this.showParametersFromExpressionsCheckBox_CheckedChanged);
            // 
            // showParametersFromAllBlocksCheckBox
            // 
            this.showParametersFromAllBlocksCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.showParametersFromAllBlocksCheckBox.AutoSize = true;
            this.showParametersFromAllBlocksCheckBox.Location = new System.Drawing.Point(3, 546);
            this.showParametersFromAllBlocksCheckBox.Name = "showParametersFromAllBlocksCheckBox";
            this.showParametersFromAllBlocksCheckBox.Size = new System.Drawing.Size(178, 17);
            this.showParametersFromAllBlocksCheckBox.TabIndex = 1;
            this.showParametersFromAllBlocksCheckBox.Text = "Show parameters from all blocks";
            this.showParametersFromAllBlocksCheckBox.UseVisualStyleBackColor = true;
            this.showParametersFromAllBlocksCheckBox.CheckedChanged += new System.EventHandler(this.showParametersFromAllBlocksCheckBox_CheckedChanged);
            // 
            // parametersListView
            // 
            this.parametersListView.CheckBoxes = true;
            this.parametersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.parameterColumnHeader,
            this.valueColumnHeader,
            this.unitsColumnHeader,
            this.limitsColumnHeader,
            this.blockColumnHeader,
            this.descriptionColumnHeader});
            this.parametersListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.parametersListView.EditInPlace = true;
            this.parametersListView.FullRowSelect = true;
            listViewGroup137.Header = "Known";
            listViewGroup137.Name = "knownListViewGroup";
            listViewGroup138.Header = "Unknown";
            listViewGroup138.Name = "unknownListViewGroup";
            this.parametersListView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup137,
            listViewGroup138});
            this.parametersListView.HideSelection = false;
            this.parametersListView.Location = new System.Drawing.Point(0, 0);
            this.parametersListView.MultiSelect = false;
            this.parametersListView.Name = "parametersListView";
            this.parametersListView.Size = new System.Drawing.Size(750, 589);
            this.parametersListView.SortByColumn = 0;
            this.parametersListView.Sorted = true;
            this.parametersListView.TabIndex = 0;
            this.parametersListView.UseCompatibleStateImageBehavior = false;
            this.parametersListView.View = System.Windows.Forms.View.Details;
            this.parametersListView.AfterFieldEdit += new DASY.UI.Controls.MyListView.AfterFieldEditEventHandler(this.parametersListView_AfterFieldEdit);
            this.parametersListView.BeforeFieldEdit += new DASY.UI.Controls.MyListView.BeforeFieldEditEventHandler(this.parametersListView_BeforeFieldEdit);
            this.parametersListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.parametersListView_ItemCheck);
            this.parametersListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.parametersListView_ItemChecked);
            this.parametersListView.Resize += new System.EventHandler(this.parametersListView_Resize);
            // 
            // parameterColumnHeader
            // 
            this.parameterColumnHeader.Text = "Parameter";
            this.parameterColumnHeader.Width = 120;
            // 
            // valueColumnHeader
            // 
            this.valueColumnHeader.Text = "Value";
            this.valueColumnHeader.Width = 80;
            // 
            // unitsColumnHeader
            // 
            this.unitsColumnHeader.Text = "Units";
            // 
            // limitsColumnHeader
            // 
            this.limitsColumnHeader.Text = "Limits";
            // 
            // blockColumnHeader
            // 
            this.blockColumnHeader.Text = "Block";
            this.blockColumnHeader.Width = 100;
            // 
            // descriptionColumnHeader
            // 
            this.descriptionColumnHeader.Text = "Description";
            this.descriptionColumnHeader.Width = 301;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(864, 601);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(945, 601);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // noteLabel
            // 
            this.noteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.noteLabel.AutoSize = true;
            this.noteLabel.Location = new System.Drawing.Point(599, 606);
            this.noteLabel.Name = "noteLabel";
            this.noteLabel.Size = new System.Drawing.Size(253, 13);
            this.noteLabel.TabIndex = 7;
            this.noteLabel.Text = "Note: Use checkboxes to define known parameters.";
            // 
            // resetButton
            // 
            this.resetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.resetButton.Location = new System.Drawing.Point(6, 601);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(75, 23);
            this.resetButton.TabIndex = 8;
            this.resetButton.Text = "Reset";
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // countLabel
            // 
            this.countLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.countLabel.AutoSize = true;
            this.countLabel.Location = new System.Drawing.Point(216, 606);
            this.countLabel.Name = "countLabel";
            this.countLabel.Size = new System.Drawing.Size(13, 13);
            this.countLabel.TabIndex = 9;
            this.countLabel.Text = "0";
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonExport.Location = new System.Drawing.Point(270, 601);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(75, 23);
            this.buttonExport.TabIndex = 10;
            this.buttonExport.Text = "Export";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // modelTreeView
            // 
            this.modelTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.modelTreeView.HideSelection = false;
            this.modelTreeView.Location = new System.Drawing.Point(0, 0);
            this.modelTreeView.Name = "modelTreeView";
            this.modelTreeView.Size = new System.Drawing.Size(260, 540);
            this.modelTreeView.Sorted = true;
            this.modelTreeView.TabIndex = 0;
            this.modelTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.modelTreeView_AfterSelect);
            // 
            // ParametersManagerForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(1026, 630);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.countLabel);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.noteLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.mainSplitContainer);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(700, 420);
            this.Name = "ParametersManagerForm";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parameters Manager";
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel1.PerformLayout();
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).EndInit();
            this.mainSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
