using System;
using System.Windows.Forms;
using System.ComponentModel;
using DASY.UI.Controls;

namespace DASY.UI {
    partial class SettingsDialog {
        private IContainer components;
        private Button cancelButton;
        private Button okButton;
        private Label solverAlgorithmLabel;
        private ComboBox solverComboBox;
        private MyListView solverOptionsListView;
        private Label solverOptionsLabel;
        private ColumnHeader nameColumnHeader;
        private ColumnHeader valueColumnHeader;
        private TabControl tabControl;
        private TabPage solverTabPage;
        private TabPage customBlocksTabPage;
        private SplitContainer customBlocksSplitContainer;
        private MyListView customBlocksListView;
        private ColumnHeader blockColumnHeader;
        private MyListView customBlockOptionsListView;
        private ColumnHeader customBlockOptionNameColumnHeader;
        private ColumnHeader customBlockOptionValueColumnHeader;
        private TabPage miscTabPage;
        private CheckBox xmlCompatibilityModeCheckBox;
        private TabPage libraryTabPage;
        private TextBox serverTextBox;
        private Label serverLabel;
        private TextBox serverPortTextBox;
        private Label serverPortLabel;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.solverOptionsLabel = new System.Windows.Forms.Label();
            this.solverComboBox = new System.Windows.Forms.ComboBox();
            this.solverAlgorithmLabel = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.solverTabPage = new System.Windows.Forms.TabPage();
            this.solverOptionsListView = new DASY.UI.Controls.MyListView();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.valueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.customBlocksTabPage = new System.Windows.Forms.TabPage();
            this.customBlocksSplitContainer = new System.Windows.Forms.SplitContainer();
            this.customBlocksListView = new DASY.UI.Controls.MyListView();
            this.blockColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.customBlockOptionsListView = new DASY.UI.Controls.MyListView();
            this.customBlockOptionNameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.customBlockOptionValueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.libraryTabPage = new System.Windows.Forms.TabPage();
            this.serverPortTextBox = new System.Windows.Forms.TextBox();
            this.serverPortLabel = new System.Windows.Forms.Label();
            this.serverTextBox = new System.Windows.Forms.TextBox();
            this.serverLabel = new System.Windows.Forms.Label();
            this.miscTabPage = new System.Windows.Forms.TabPage();
            this.xmlCompatibilityModeCheckBox = new System.Windows.Forms.CheckBox();
            this.tabControl.SuspendLayout();
            this.solverTabPage.SuspendLayout();
            this.customBlocksTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customBlocksSplitContainer)).BeginInit();
            this.customBlocksSplitContainer.Panel1.SuspendLayout();
            this.customBlocksSplitContainer.Panel2.SuspendLayout();
            this.customBlocksSplitContainer.SuspendLayout();
            this.libraryTabPage.SuspendLayout();
            this.miscTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(583, 383);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(502, 383);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // solverOptionsLabel
            // 
            this.solverOptionsLabel.AutoSize = true;
            this.solverOptionsLabel.Location = new System.Drawing.Point(6, 62);
            this.solverOptionsLabel.Margin = new System.Windows.Forms.Padding(3);
            this.solverOptionsLabel.Name = "solverOptionsLabel";
            this.solverOptionsLabel.Size = new System.Drawing.Size(46, 13);
            this.solverOptionsLabel.TabIndex = 8;
            this.solverOptionsLabel.Text = "Options:";
            // 
            // solverComboBox
            // 
            this.solverComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.solverComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.solverComboBox.FormattingEnabled = true;
            this.solverComboBox.Location = new System.Drawing.Point(6, 25);
            this.solverComboBox.Name = "solverComboBox";
            this.solverComboBox.Size = new System.Drawing.Size(632, 21);
            this.solverComboBox.TabIndex = 7;
            this.solverComboBox.SelectedIndexChanged += new System.EventHandler(this.solverComboBox_SelectedIndexChanged);
            // 
            // solverAlgorithmLabel
            // 
            this.solverAlgorithmLabel.AutoSize = true;
            this.solverAlgorithmLabel.Location = new System.Drawing.Point(6, 6);
            this.solverAlgorithmLabel.Margin = new System.Windows.Forms.Padding(3);
            this.solverAlgorithmLabel.Name = "solverAlgorithmLabel";
            this.solverAlgorithmLabel.Size = new System.Drawing.Size(53, 13);
            this.solverAlgorithmLabel.TabIndex = 6;
            this.solverAlgorithmLabel.Text = "Algorithm:";
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.solverTabPage);
            this.tabControl.Controls.Add(this.customBlocksTabPage);
            this.tabControl.Controls.Add(this.libraryTabPage);
            this.tabControl.Controls.Add(this.miscTabPage);
            this.tabControl.Location = new System.Drawing.Point(6, 6);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(652, 371);
            this.tabControl.TabIndex = 3;
            // 
            // solverTabPage
            // 
            this.solverTabPage.Controls.Add(this.solverOptionsListView);
            this.solverTabPage.Controls.Add(this.solverAlgorithmLabel);
            this.solverTabPage.Controls.Add(this.solverOptionsLabel);
            this.solverTabPage.Controls.Add(this.solverComboBox);
            this.solverTabPage.Location = new System.Drawing.Point(4, 22);
            this.solverTabPage.Name = "solverTabPage";
            this.solverTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.solverTabPage.Size = new System.Drawing.Size(644, 345);
            this.solverTabPage.TabIndex = 0;
            this.solverTabPage.Text = "Solver";
            this.solverTabPage.UseVisualStyleBackColor = true;
            // 
            // solverOptionsListView
            // 
            this.solverOptionsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.solverOptionsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader,
            this.valueColumnHeader});
            this.solverOptionsListView.EditInPlace = true;
            this.solverOptionsListView.FullRowSelect = true;
            this.solverOptionsListView.HideSelection = false;
            this.solverOptionsListView.Location = new System.Drawing.Point(6, 81);
            this.solverOptionsListView.Name = "solverOptionsListView";
            this.solverOptionsListView.Size = new System.Drawing.Size(632, 258);
            this.solverOptionsListView.SortByColumn = 0;
            this.solverOptionsListView.Sorted = false;
            this.solverOptionsListView.TabIndex = 9;
            this.solverOptionsListView.UseCompatibleStateImageBehavior = false;
            this.solverOptionsListView.View = System.Windows.Forms.View.Details;
            this.solverOptionsListView.AfterFieldEdit += new MyListView.AfterFieldEditEventHandler(this.AfterOptionFieldEdit);
            this.solverOptionsListView.BeforeFieldEdit += new MyListView.BeforeFieldEditEventHandler(this.BeforeOptionFieldEdit);
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 460;
            // 
            // valueColumnHeader
            // 
            this.valueColumnHeader.Text = "Value";
            this.valueColumnHeader.Width = 150;
            // 
            // customBlocksTabPage
            // 
            this.customBlocksTabPage.Controls.Add(this.customBlocksSplitContainer);
            this.customBlocksTabPage.Location = new System.Drawing.Point(4, 22);
            this.customBlocksTabPage.Name = "customBlocksTabPage";
            this.customBlocksTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.customBlocksTabPage.Size = new System.Drawing.Size(644, 345);
            this.customBlocksTabPage.TabIndex = 1;
            this.customBlocksTabPage.Text = "Custom Blocks";
            this.customBlocksTabPage.UseVisualStyleBackColor = true;
            // 
            // customBlocksSplitContainer
            // 
            this.customBlocksSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customBlocksSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.customBlocksSplitContainer.Location = new System.Drawing.Point(3, 3);
            this.customBlocksSplitContainer.Name = "customBlocksSplitContainer";
            // 
            // customBlocksSplitContainer.Panel1
            // 
            this.customBlocksSplitContainer.Panel1.Controls.Add(this.customBlocksListView);
            // 
            // customBlocksSplitContainer.Panel2
            // 
            this.customBlocksSplitContainer.Panel2.Controls.Add(this.customBlockOptionsListView);
            this.customBlocksSplitContainer.Size = new System.Drawing.Size(638, 339);
            this.customBlocksSplitContainer.SplitterDistance = 149;
            this.customBlocksSplitContainer.TabIndex = 0;
            // 
            // customBlocksListView
            // 
            this.customBlocksListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.blockColumnHeader});
            this.customBlocksListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customBlocksListView.EditInPlace = false;
            this.customBlocksListView.FullRowSelect = true;
            this.customBlocksListView.Location = new System.Drawing.Point(0, 0);
            this.customBlocksListView.MultiSelect = false;
            this.customBlocksListView.Name = "customBlocksListView";
            this.customBlocksListView.Size = new System.Drawing.Size(149, 339);
            this.customBlocksListView.SortByColumn = 0;
            this.customBlocksListView.Sorted = true;
            this.customBlocksListView.TabIndex = 0;
            this.customBlocksListView.UseCompatibleStateImageBehavior = false;
            this.customBlocksListView.View = System.Windows.Forms.View.Details;
            this.customBlocksListView.SelectedIndexChanged += new System.EventHandler(this.customBlocksListView_SelectedIndexChanged);
            this.customBlocksListView.Resize += new System.EventHandler(this.blocksListView_Resize);
            // 
            // blockColumnHeader
            // 
            this.blockColumnHeader.Text = "Block";
            this.blockColumnHeader.Width = 123;
            // 
            // customBlockOptionsListView
            // 
            this.customBlockOptionsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.customBlockOptionNameColumnHeader,
            this.customBlockOptionValueColumnHeader});
            this.customBlockOptionsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customBlockOptionsListView.EditInPlace = true;
            this.customBlockOptionsListView.FullRowSelect = true;
            this.customBlockOptionsListView.HideSelection = false;
            this.customBlockOptionsListView.Location = new System.Drawing.Point(0, 0);
            this.customBlockOptionsListView.MultiSelect = false;
            this.customBlockOptionsListView.Name = "customBlockOptionsListView";
            this.customBlockOptionsListView.Size = new System.Drawing.Size(485, 339);
            this.customBlockOptionsListView.SortByColumn = 0;
            this.customBlockOptionsListView.Sorted = false;
            this.customBlockOptionsListView.TabIndex = 10;
            this.customBlockOptionsListView.UseCompatibleStateImageBehavior = false;
            this.customBlockOptionsListView.View = System.Windows.Forms.View.Details;
            this.customBlockOptionsListView.AfterFieldEdit += new MyListView.AfterFieldEditEventHandler(this.AfterOptionFieldEdit);
            this.customBlockOptionsListView.BeforeFieldEdit += new MyListView.BeforeFieldEditEventHandler(this.BeforeOptionFieldEdit);
            this.customBlockOptionsListView.Resize += new System.EventHandler(this.blockOptionsListView_Resize);
            // 
            // customBlockOptionNameColumnHeader
            // 
            this.customBlockOptionNameColumnHeader.Text = "Name";
            this.customBlockOptionNameColumnHeader.Width = 200;
            // 
            // customBlockOptionValueColumnHeader
            // 
            this.customBlockOptionValueColumnHeader.Text = "Value";
            this.customBlockOptionValueColumnHeader.Width = 262;
            // 
            // libraryTabPage
            // 
            this.libraryTabPage.Controls.Add(this.serverPortTextBox);
            this.libraryTabPage.Controls.Add(this.serverPortLabel);
            this.libraryTabPage.Controls.Add(this.serverTextBox);
            this.libraryTabPage.Controls.Add(this.serverLabel);
            this.libraryTabPage.Location = new System.Drawing.Point(4, 22);
            this.libraryTabPage.Name = "libraryTabPage";
            this.libraryTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.libraryTabPage.Size = new System.Drawing.Size(644, 345);
            this.libraryTabPage.TabIndex = 3;
            this.libraryTabPage.Text = "Library";
            this.libraryTabPage.UseVisualStyleBackColor = true;
            // 
            // serverPortTextBox
            // 
            this.serverPortTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.serverPortTextBox.Location = new System.Drawing.Point(598, 6);
            this.serverPortTextBox.Name = "serverPortTextBox";
            this.serverPortTextBox.Size = new System.Drawing.Size(40, 20);
            this.serverPortTextBox.TabIndex = 3;
            this.serverPortTextBox.Text = "80";
            // 
            // serverPortLabel
            // 
            this.serverPortLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.serverPortLabel.AutoSize = true;
            this.serverPortLabel.Location = new System.Drawing.Point(563, 9);
            this.serverPortLabel.Name = "serverPortLabel";
            this.serverPortLabel.Size = new System.Drawing.Size(29, 13);
            this.serverPortLabel.TabIndex = 2;
            this.serverPortLabel.Text = "Port:";
            // 
            // serverTextBox
            // 
            this.serverTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.serverTextBox.Location = new System.Drawing.Point(53, 6);
            this.serverTextBox.Name = "serverTextBox";
            this.serverTextBox.Size = new System.Drawing.Size(504, 20);
            this.serverTextBox.TabIndex = 1;
            this.serverTextBox.Text = "library.example";
            // 
            // serverLabel
            // 
            this.serverLabel.AutoSize = true;
            this.serverLabel.Location = new System.Drawing.Point(6, 9);
            this.serverLabel.Name = "serverLabel";
            this.serverLabel.Size = new System.Drawing.Size(41, 13);
            this.serverLabel.TabIndex = 0;
            this.serverLabel.Text = "Server:";
            // 
            // miscTabPage
            // 
            this.miscTabPage.Controls.Add(this.xmlCompatibilityModeCheckBox);
            this.miscTabPage.Location = new System.Drawing.Point(4, 22);
            this.miscTabPage.Name = "miscTabPage";
            this.miscTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.miscTabPage.Size = new System.Drawing.Size(644, 345);
            this.miscTabPage.TabIndex = 2;
            this.miscTabPage.Text = "Misc";
            this.miscTabPage.UseVisualStyleBackColor = true;
            // 
            // xmlCompatibilityModeCheckBox
            // 
            this.xmlCompatibilityModeCheckBox.AutoSize = true;
            this.xmlCompatibilityModeCheckBox.Location = new System.Drawing.Point(6, 6);
            this.xmlCompatibilityModeCheckBox.Name = "xmlCompatibilityModeCheckBox";
            this.xmlCompatibilityModeCheckBox.Size = new System.Drawing.Size(399, 17);
            this.xmlCompatibilityModeCheckBox.TabIndex = 0;
            this.xmlCompatibilityModeCheckBox.Text = "XML compatibility mode (use this if you have troubles with openning old models)";
            this.xmlCompatibilityModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // SettingsDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(664, 412);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "SettingsDialog";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Resize += new System.EventHandler(this.SettingsDialog_Resize);
            this.tabControl.ResumeLayout(false);
            this.solverTabPage.ResumeLayout(false);
            this.solverTabPage.PerformLayout();
            this.customBlocksTabPage.ResumeLayout(false);
            this.customBlocksSplitContainer.Panel1.ResumeLayout(false);
            this.customBlocksSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.customBlocksSplitContainer)).EndInit();
            this.customBlocksSplitContainer.ResumeLayout(false);
            this.libraryTabPage.ResumeLayout(false);
            this.libraryTabPage.PerformLayout();
            this.miscTabPage.ResumeLayout(false);
            this.miscTabPage.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
