using System.Windows.Forms;
using System.ComponentModel;

namespace DASY.UI.Parameters {
    partial class SetParameterValueDialog {
        private IContainer components;
        private Button okButton;
        private Button cancelButton;
        private RadioButton valueRadioButton;
        private TextBox valueTextBox;
        private RadioButton constantRadioButton;
        private ComboBox constantComboBox;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.valueRadioButton = new System.Windows.Forms.RadioButton();
            this.valueTextBox = new System.Windows.Forms.TextBox();
            this.constantRadioButton = new System.Windows.Forms.RadioButton();
            this.constantComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(156, 63);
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
            this.cancelButton.Location = new System.Drawing.Point(237, 63);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // valueRadioButton
            // 
            this.valueRadioButton.AutoSize = true;
            this.valueRadioButton.Location = new System.Drawing.Point(9, 9);
            this.valueRadioButton.Name = "valueRadioButton";
            this.valueRadioButton.Size = new System.Drawing.Size(55, 17);
            this.valueRadioButton.TabIndex = 0;
            this.valueRadioButton.TabStop = true;
            this.valueRadioButton.Text = "Value:";
            this.valueRadioButton.UseVisualStyleBackColor = true;
            this.valueRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // valueTextBox
            // 
            this.valueTextBox.Location = new System.Drawing.Point(92, 8);
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.Size = new System.Drawing.Size(220, 20);
            this.valueTextBox.TabIndex = 1;
            // 
            // constantRadioButton
            // 
            this.constantRadioButton.AutoSize = true;
            this.constantRadioButton.Location = new System.Drawing.Point(9, 36);
            this.constantRadioButton.Name = "constantRadioButton";
            this.constantRadioButton.Size = new System.Drawing.Size(70, 17);
            this.constantRadioButton.TabIndex = 2;
            this.constantRadioButton.TabStop = true;
            this.constantRadioButton.Text = "Constant:";
            this.constantRadioButton.UseVisualStyleBackColor = true;
            this.constantRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // constantComboBox
            // 
            this.constantComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.constantComboBox.FormattingEnabled = true;
            this.constantComboBox.Location = new System.Drawing.Point(92, 35);
            this.constantComboBox.Name = "constantComboBox";
            this.constantComboBox.Size = new System.Drawing.Size(220, 21);
            this.constantComboBox.TabIndex = 3;
            this.constantComboBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.constantComboBox_Format);
            // 
            // SetParameterValueDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(318, 92);
            this.Controls.Add(this.constantComboBox);
            this.Controls.Add(this.constantRadioButton);
            this.Controls.Add(this.valueTextBox);
            this.Controls.Add(this.valueRadioButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetParameterValueDialog";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parameter Value";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
