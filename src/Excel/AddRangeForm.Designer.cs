using System.ComponentModel;
using System.Windows.Forms;

namespace Excel
{
    partial class AddRangeForm
    {
        private IContainer components = null;
        private Label rangeLabel;
        private TextBox rangeTextBox;
        private Label sheetLabel;
        private NumericUpDown sheetNumericUpDown;
        private Label typeLabel;
        private ComboBox typeComboBox;
        private CheckBox autoresolveCheckBox;
        private Label parameterNamesColumnLabel;
        private TextBox parameterNamesColumnTextBox;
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
            this.rangeLabel = new System.Windows.Forms.Label();
            this.rangeTextBox = new System.Windows.Forms.TextBox();
            this.sheetLabel = new System.Windows.Forms.Label();
            this.sheetNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.typeLabel = new System.Windows.Forms.Label();
            this.typeComboBox = new System.Windows.Forms.ComboBox();
            this.autoresolveCheckBox = new System.Windows.Forms.CheckBox();
            this.parameterNamesColumnLabel = new System.Windows.Forms.Label();
            this.parameterNamesColumnTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.sheetNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // rangeLabel
            // 
            this.rangeLabel.AutoSize = true;
            this.rangeLabel.Location = new System.Drawing.Point(8, 11);
            this.rangeLabel.Name = "rangeLabel";
            this.rangeLabel.Size = new System.Drawing.Size(96, 13);
            this.rangeLabel.TabIndex = 0;
            this.rangeLabel.Text = "Range (e.g. B2:B9):";
            // 
            // rangeTextBox
            // 
            this.rangeTextBox.Location = new System.Drawing.Point(136, 8);
            this.rangeTextBox.Name = "rangeTextBox";
            this.rangeTextBox.Size = new System.Drawing.Size(112, 20);
            this.rangeTextBox.TabIndex = 1;
            // 
            // sheetLabel
            // 
            this.sheetLabel.AutoSize = true;
            this.sheetLabel.Location = new System.Drawing.Point(8, 37);
            this.sheetLabel.Name = "sheetLabel";
            this.sheetLabel.Size = new System.Drawing.Size(61, 13);
            this.sheetLabel.TabIndex = 2;
            this.sheetLabel.Text = "Worksheet:";
            // 
            // sheetNumericUpDown
            // 
            this.sheetNumericUpDown.Location = new System.Drawing.Point(136, 34);
            this.sheetNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.sheetNumericUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.sheetNumericUpDown.Name = "sheetNumericUpDown";
            this.sheetNumericUpDown.Size = new System.Drawing.Size(112, 20);
            this.sheetNumericUpDown.TabIndex = 3;
            this.sheetNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // typeLabel
            // 
            this.typeLabel.AutoSize = true;
            this.typeLabel.Location = new System.Drawing.Point(8, 63);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new System.Drawing.Size(34, 13);
            this.typeLabel.TabIndex = 4;
            this.typeLabel.Text = "Type:";
            // 
            // typeComboBox
            // 
            this.typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeComboBox.Items.AddRange(new object[] { "Write", "Read" });
            this.typeComboBox.Location = new System.Drawing.Point(136, 60);
            this.typeComboBox.Name = "typeComboBox";
            this.typeComboBox.Size = new System.Drawing.Size(112, 21);
            this.typeComboBox.TabIndex = 5;
            this.typeComboBox.SelectedIndex = 0;
            // 
            // autoresolveCheckBox
            // 
            this.autoresolveCheckBox.AutoSize = true;
            this.autoresolveCheckBox.Location = new System.Drawing.Point(8, 89);
            this.autoresolveCheckBox.Name = "autoresolveCheckBox";
            this.autoresolveCheckBox.Size = new System.Drawing.Size(198, 17);
            this.autoresolveCheckBox.TabIndex = 6;
            this.autoresolveCheckBox.Text = "Take parameter names from the file";
            this.autoresolveCheckBox.UseVisualStyleBackColor = true;
            // 
            // parameterNamesColumnLabel
            // 
            this.parameterNamesColumnLabel.AutoSize = true;
            this.parameterNamesColumnLabel.Location = new System.Drawing.Point(8, 115);
            this.parameterNamesColumnLabel.Name = "parameterNamesColumnLabel";
            this.parameterNamesColumnLabel.Size = new System.Drawing.Size(111, 13);
            this.parameterNamesColumnLabel.TabIndex = 7;
            this.parameterNamesColumnLabel.Text = "Names column (e.g. A):";
            // 
            // parameterNamesColumnTextBox
            // 
            this.parameterNamesColumnTextBox.Location = new System.Drawing.Point(136, 112);
            this.parameterNamesColumnTextBox.Name = "parameterNamesColumnTextBox";
            this.parameterNamesColumnTextBox.Size = new System.Drawing.Size(112, 20);
            this.parameterNamesColumnTextBox.TabIndex = 8;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(92, 145);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 9;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(173, 145);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 10;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // AddRangeForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(256, 176);
            this.Controls.Add(this.rangeLabel);
            this.Controls.Add(this.rangeTextBox);
            this.Controls.Add(this.sheetLabel);
            this.Controls.Add(this.sheetNumericUpDown);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.typeComboBox);
            this.Controls.Add(this.autoresolveCheckBox);
            this.Controls.Add(this.parameterNamesColumnLabel);
            this.Controls.Add(this.parameterNamesColumnTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddRangeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Range";
            ((System.ComponentModel.ISupportInitialize)(this.sheetNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
