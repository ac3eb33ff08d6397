using System.Windows.Forms;
using DASY.UI.Controls;

namespace DASY.UI.Parameters
{
    partial class InputOutputParameters
    {
        private System.ComponentModel.IContainer components = null;
        private MyListView parametersListView;
        private ColumnHeader parameterColumnHeader;
        private ColumnHeader useColumnHeader;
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
            this.parametersListView = new DASY.UI.Controls.MyListView();
            this.parameterColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.useColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // parametersListView
            // 
            this.parametersListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.parametersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.parameterColumnHeader,
            this.useColumnHeader});
            this.parametersListView.EditInPlace = true;
            this.parametersListView.FullRowSelect = true;
            this.parametersListView.Location = new System.Drawing.Point(6, 6);
            this.parametersListView.MultiSelect = false;
            this.parametersListView.Name = "parametersListView";
            this.parametersListView.Size = new System.Drawing.Size(372, 320);
            this.parametersListView.SortByColumn = 0;
            this.parametersListView.Sorted = true;
            this.parametersListView.TabIndex = 0;
            this.parametersListView.UseCompatibleStateImageBehavior = false;
            this.parametersListView.View = System.Windows.Forms.View.Details;
            this.parametersListView.BeforeFieldEdit += new DASY.UI.Controls.MyListView.BeforeFieldEditEventHandler(this.parametersListView_BeforeFieldEdit);
            this.parametersListView.Resize += new System.EventHandler(this.parametersListView_Resize);
            // 
            // parameterColumnHeader
            // 
            this.parameterColumnHeader.Text = "Parameter";
            this.parameterColumnHeader.Width = 260;
            // 
            // useColumnHeader
            // 
            this.useColumnHeader.Text = "Use as";
            this.useColumnHeader.Width = 80;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(222, 332);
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
            this.cancelButton.Location = new System.Drawing.Point(303, 332);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // InputOutputParameters
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(384, 361);
            this.Controls.Add(this.parametersListView);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "InputOutputParameters";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Input / Output Parameters";
            this.ResumeLayout(false);
        }
    }
}
