using System.Windows.Forms;
using DASY.UI.Controls;

namespace DASY.UI.Blocks.InputOutputFiles
{
    partial class OutputFileDialog
    {
        private System.ComponentModel.IContainer components = null;
        private Label pathLabel;
        private TextBox pathTextBox;
        private CheckBox deleteCheckBox;
        private Label textLabel;
        private MyRichTextBox textTextBox;
        private Label parametersLabel;
        private MyListView parametersListView;
        private ColumnHeader nameColumnHeader;
        private ColumnHeader searchStringColumnHeader;
        private ColumnHeader occurrenceColumnHeader;
        private ColumnHeader skipLinesColumnHeader;
        private ColumnHeader tokenColumnHeader;
        private ColumnHeader valueColumnHeader;
        private Button addButton;
        private Button removeButton;
        private Button okButton;
        private Button cancelButton;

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
            this.pathLabel = new System.Windows.Forms.Label();
            this.pathTextBox = new System.Windows.Forms.TextBox();
            this.deleteCheckBox = new System.Windows.Forms.CheckBox();
            this.textLabel = new System.Windows.Forms.Label();
            this.textTextBox = new DASY.UI.Controls.MyRichTextBox();
            this.parametersLabel = new System.Windows.Forms.Label();
            this.parametersListView = new DASY.UI.Controls.MyListView();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.searchStringColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.occurrenceColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.skipLinesColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.tokenColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.valueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pathLabel
            // 
            this.pathLabel.AutoSize = true;
            this.pathLabel.Location = new System.Drawing.Point(6, 9);
            this.pathLabel.Name = "pathLabel";
            this.pathLabel.Size = new System.Drawing.Size(26, 13);
            this.pathLabel.TabIndex = 0;
            this.pathLabel.Text = "File:";
            // 
            // pathTextBox
            // 
            this.pathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pathTextBox.Location = new System.Drawing.Point(45, 6);
            this.pathTextBox.Name = "pathTextBox";
            this.pathTextBox.Size = new System.Drawing.Size(549, 20);
            this.pathTextBox.TabIndex = 1;
            // 
            // deleteCheckBox
            // 
            this.deleteCheckBox.AutoSize = true;
            this.deleteCheckBox.Location = new System.Drawing.Point(45, 32);
            this.deleteCheckBox.Name = "deleteCheckBox";
            this.deleteCheckBox.Size = new System.Drawing.Size(230, 17);
            this.deleteCheckBox.TabIndex = 2;
            this.deleteCheckBox.Text = "Delete the file before each computation";
            this.deleteCheckBox.UseVisualStyleBackColor = true;
            // 
            // textLabel
            // 
            this.textLabel.AutoSize = true;
            this.textLabel.Location = new System.Drawing.Point(6, 56);
            this.textLabel.Name = "textLabel";
            this.textLabel.Size = new System.Drawing.Size(200, 13);
            this.textLabel.TabIndex = 3;
            this.textLabel.Text = "Text (the selected parameter's value is highlighted):";
            // 
            // textTextBox
            // 
            this.textTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textTextBox.DetectUrls = false;
            this.textTextBox.Font = new System.Drawing.Font("Courier New", 9F);
            this.textTextBox.HideSelection = false;
            this.textTextBox.Location = new System.Drawing.Point(6, 73);
            this.textTextBox.Name = "textTextBox";
            this.textTextBox.ReadOnly = true;
            this.textTextBox.Size = new System.Drawing.Size(588, 220);
            this.textTextBox.TabIndex = 4;
            this.textTextBox.WordWrap = false;
            // 
            // parametersLabel
            // 
            this.parametersLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.parametersLabel.AutoSize = true;
            this.parametersLabel.Location = new System.Drawing.Point(6, 300);
            this.parametersLabel.Name = "parametersLabel";
            this.parametersLabel.Size = new System.Drawing.Size(63, 13);
            this.parametersLabel.TabIndex = 5;
            this.parametersLabel.Text = "Parameters:";
            // 
            // parametersListView
            // 
            this.parametersListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.parametersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader,
            this.searchStringColumnHeader,
            this.occurrenceColumnHeader,
            this.skipLinesColumnHeader,
            this.tokenColumnHeader,
            this.valueColumnHeader});
            this.parametersListView.EditInPlace = true;
            this.parametersListView.FullRowSelect = true;
            this.parametersListView.HideSelection = false;
            this.parametersListView.Location = new System.Drawing.Point(6, 317);
            this.parametersListView.MultiSelect = false;
            this.parametersListView.Name = "parametersListView";
            this.parametersListView.Size = new System.Drawing.Size(588, 150);
            this.parametersListView.SortByColumn = 0;
            this.parametersListView.Sorted = false;
            this.parametersListView.TabIndex = 6;
            this.parametersListView.UseCompatibleStateImageBehavior = false;
            this.parametersListView.View = System.Windows.Forms.View.Details;
            this.parametersListView.AfterFieldEdit += new DASY.UI.Controls.MyListView.AfterFieldEditEventHandler(this.parametersListView_AfterFieldEdit);
            this.parametersListView.BeforeFieldEdit += new DASY.UI.Controls.MyListView.BeforeFieldEditEventHandler(this.parametersListView_BeforeFieldEdit);
            this.parametersListView.SelectedIndexChanged += new System.EventHandler(this.parametersListView_SelectedIndexChanged);
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Parameter";
            this.nameColumnHeader.Width = 110;
            // 
            // searchStringColumnHeader
            // 
            this.searchStringColumnHeader.Text = "Search string";
            this.searchStringColumnHeader.Width = 150;
            // 
            // occurrenceColumnHeader
            // 
            this.occurrenceColumnHeader.Text = "Occurrence";
            this.occurrenceColumnHeader.Width = 70;
            // 
            // skipLinesColumnHeader
            // 
            this.skipLinesColumnHeader.Text = "Skip lines";
            this.skipLinesColumnHeader.Width = 65;
            // 
            // tokenColumnHeader
            // 
            this.tokenColumnHeader.Text = "Token";
            this.tokenColumnHeader.Width = 50;
            // 
            // valueColumnHeader
            // 
            this.valueColumnHeader.Text = "Value";
            this.valueColumnHeader.Width = 110;
            // 
            // addButton
            // 
            this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addButton.Location = new System.Drawing.Point(6, 473);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(75, 23);
            this.addButton.TabIndex = 7;
            this.addButton.Text = "Add";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeButton.Location = new System.Drawing.Point(87, 473);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(75, 23);
            this.removeButton.TabIndex = 8;
            this.removeButton.Text = "Remove";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(438, 473);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 9;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(519, 473);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 10;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // OutputFileDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(600, 502);
            this.Controls.Add(this.pathLabel);
            this.Controls.Add(this.pathTextBox);
            this.Controls.Add(this.deleteCheckBox);
            this.Controls.Add(this.textLabel);
            this.Controls.Add(this.textTextBox);
            this.Controls.Add(this.parametersLabel);
            this.Controls.Add(this.parametersListView);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "OutputFileDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Output File";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
