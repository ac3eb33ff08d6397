using System.Windows.Forms;
using DASY.UI.Controls;

namespace DASY.UI.Blocks
{
    partial class ResponseSurfaceDefinitionDialog
    {
        private System.ComponentModel.IContainer components = null;
        private MyListView rangesListView;
        private ColumnHeader parameterColumnHeader;
        private ColumnHeader minimumColumnHeader;
        private ColumnHeader maximumColumnHeader;
        private ColumnHeader pointsColumnHeader;
        private Label algorithmLabel;
        private ComboBox algorithmComboBox;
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
            this.rangesListView = new DASY.UI.Controls.MyListView();
            this.parameterColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.minimumColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.maximumColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.pointsColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.algorithmLabel = new System.Windows.Forms.Label();
            this.algorithmComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rangesListView
            // 
            this.rangesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rangesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.parameterColumnHeader,
            this.minimumColumnHeader,
            this.maximumColumnHeader,
            this.pointsColumnHeader});
            this.rangesListView.EditInPlace = true;
            this.rangesListView.FullRowSelect = true;
            this.rangesListView.Location = new System.Drawing.Point(6, 6);
            this.rangesListView.MultiSelect = false;
            this.rangesListView.Name = "rangesListView";
            this.rangesListView.Size = new System.Drawing.Size(412, 220);
            this.rangesListView.SortByColumn = 0;
            this.rangesListView.Sorted = false;
            this.rangesListView.TabIndex = 0;
            this.rangesListView.UseCompatibleStateImageBehavior = false;
            this.rangesListView.View = System.Windows.Forms.View.Details;
            this.rangesListView.BeforeFieldEdit += new DASY.UI.Controls.MyListView.BeforeFieldEditEventHandler(this.rangesListView_BeforeFieldEdit);
            // 
            // parameterColumnHeader
            // 
            this.parameterColumnHeader.Text = "Parameter";
            this.parameterColumnHeader.Width = 150;
            // 
            // minimumColumnHeader
            // 
            this.minimumColumnHeader.Text = "Minimum";
            this.minimumColumnHeader.Width = 85;
            // 
            // maximumColumnHeader
            // 
            this.maximumColumnHeader.Text = "Maximum";
            this.maximumColumnHeader.Width = 85;
            // 
            // pointsColumnHeader
            // 
            this.pointsColumnHeader.Text = "Points";
            this.pointsColumnHeader.Width = 60;
            // 
            // algorithmLabel
            // 
            this.algorithmLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.algorithmLabel.AutoSize = true;
            this.algorithmLabel.Location = new System.Drawing.Point(6, 237);
            this.algorithmLabel.Name = "algorithmLabel";
            this.algorithmLabel.Size = new System.Drawing.Size(70, 13);
            this.algorithmLabel.TabIndex = 1;
            this.algorithmLabel.Text = "Interpolation:";
            // 
            // algorithmComboBox
            // 
            this.algorithmComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.algorithmComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.algorithmComboBox.Location = new System.Drawing.Point(82, 233);
            this.algorithmComboBox.Name = "algorithmComboBox";
            this.algorithmComboBox.Size = new System.Drawing.Size(121, 21);
            this.algorithmComboBox.TabIndex = 2;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(262, 232);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(343, 232);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ResponseSurfaceDefinitionDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(424, 261);
            this.Controls.Add(this.rangesListView);
            this.Controls.Add(this.algorithmLabel);
            this.Controls.Add(this.algorithmComboBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(350, 200);
            this.Name = "ResponseSurfaceDefinitionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Response Surface";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
