using System.Windows.Forms;
using System.ComponentModel;

namespace DASY.UI.Parameters {
    partial class SetParameterLimitsDialog {
        private IContainer components;
        private Button okButton;
        private Button cancelButton;
        private Label valueLabel;
        private TextBox valueTextBox;
        private CheckBox hasLimitsCheckBox;
        private Label minValueLabel;
        private TextBox minValueTextBox;
        private Label maxValueLabel;
        private TextBox maxValueTextBox;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.valueLabel = new System.Windows.Forms.Label();
            this.valueTextBox = new System.Windows.Forms.TextBox();
            this.hasLimitsCheckBox = new System.Windows.Forms.CheckBox();
            this.minValueLabel = new System.Windows.Forms.Label();
            this.minValueTextBox = new System.Windows.Forms.TextBox();
            this.maxValueLabel = new System.Windows.Forms.Label();
            this.maxValueTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(86, 113);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(167, 113);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 8;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // valueLabel
            // 
            this.valueLabel.AutoSize = true;
            this.valueLabel.Location = new System.Drawing.Point(6, 9);
            this.valueLabel.Name = "valueLabel";
            this.valueLabel.Size = new System.Drawing.Size(74, 13);
            this.valueLabel.TabIndex = 0;
            this.valueLabel.Text = "Current value:";
            // 
            // valueTextBox
            // 
            this.valueTextBox.Location = new System.Drawing.Point(92, 6);
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.ReadOnly = true;
            this.valueTextBox.Size = new System.Drawing.Size(150, 20);
            this.valueTextBox.TabIndex = 1;
            // 
            // hasLimitsCheckBox
            // 
            this.hasLimitsCheckBox.AutoSize = true;
            this.hasLimitsCheckBox.Location = new System.Drawing.Point(9, 35);
            this.hasLimitsCheckBox.Name = "hasLimitsCheckBox";
            this.hasLimitsCheckBox.Size = new System.Drawing.Size(75, 17);
            this.hasLimitsCheckBox.TabIndex = 2;
            this.hasLimitsCheckBox.Text = "Has limits";
            this.hasLimitsCheckBox.UseVisualStyleBackColor = true;
            this.hasLimitsCheckBox.CheckedChanged += new System.EventHandler(this.hasLimitsCheckBox_CheckedChanged);
            // 
            // minValueLabel
            // 
            this.minValueLabel.AutoSize = true;
            this.minValueLabel.Location = new System.Drawing.Point(6, 61);
            this.minValueLabel.Name = "minValueLabel";
            this.minValueLabel.Size = new System.Drawing.Size(54, 13);
            this.minValueLabel.TabIndex = 3;
            this.minValueLabel.Text = "Minimum:";
            // 
            // minValueTextBox
            // 
            this.minValueTextBox.Enabled = false;
            this.minValueTextBox.Location = new System.Drawing.Point(92, 58);
            this.minValueTextBox.Name = "minValueTextBox";
            this.minValueTextBox.Size = new System.Drawing.Size(150, 20);
            this.minValueTextBox.TabIndex = 4;
            // 
            // maxValueLabel
            // 
            this.maxValueLabel.AutoSize = true;
            this.maxValueLabel.Location = new System.Drawing.Point(6, 87);
            this.maxValueLabel.Name = "maxValueLabel";
            this.maxValueLabel.Size = new System.Drawing.Size(57, 13);
            this.maxValueLabel.TabIndex = 5;
            this.maxValueLabel.Text = "Maximum:";
            // 
            // maxValueTextBox
            // 
            this.maxValueTextBox.Enabled = false;
            this.maxValueTextBox.Location = new System.Drawing.Point(92, 84);
            this.maxValueTextBox.Name = "maxValueTextBox";
            this.maxValueTextBox.Size = new System.Drawing.Size(150, 20);
            this.maxValueTextBox.TabIndex = 6;
            // 
            // SetParameterLimitsDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(248, 142);
            this.Controls.Add(this.maxValueTextBox);
            this.Controls.Add(this.maxValueLabel);
            this.Controls.Add(this.minValueTextBox);
            this.Controls.Add(this.minValueLabel);
            this.Controls.Add(this.hasLimitsCheckBox);
            this.Controls.Add(this.valueTextBox);
            this.Controls.Add(this.valueLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetParameterLimitsDialog";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parameter Limits";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
