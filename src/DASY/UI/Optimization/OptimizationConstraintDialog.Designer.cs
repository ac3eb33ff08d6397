using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace DASY.UI.Optimization {
    partial class OptimizationConstraintDialog {
        private IContainer components;
        private CheckBox limitMinCheckBox;
        private CheckBox limitMaxCheckBox;
        private Button okButton;
        private Button cancelButton;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.limitMinCheckBox = new System.Windows.Forms.CheckBox();
            this.limitMaxCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // limitMinCheckBox
            // 
            this.limitMinCheckBox.AutoSize = true;
            this.limitMinCheckBox.Checked = true;
            this.limitMinCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.limitMinCheckBox.Location = new System.Drawing.Point(12, 12);
            this.limitMinCheckBox.Name = "limitMinCheckBox";
            this.limitMinCheckBox.Size = new System.Drawing.Size(160, 17);
            this.limitMinCheckBox.TabIndex = 0;
            this.limitMinCheckBox.Text = "Limit by minimum value";
            this.limitMinCheckBox.UseVisualStyleBackColor = true;
            // 
            // limitMaxCheckBox
            // 
            this.limitMaxCheckBox.AutoSize = true;
            this.limitMaxCheckBox.Checked = true;
            this.limitMaxCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.limitMaxCheckBox.Location = new System.Drawing.Point(12, 35);
            this.limitMaxCheckBox.Name = "limitMaxCheckBox";
            this.limitMaxCheckBox.Size = new System.Drawing.Size(160, 17);
            this.limitMaxCheckBox.TabIndex = 1;
            this.limitMaxCheckBox.Text = "Limit by maximum value";
            this.limitMaxCheckBox.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(56, 65);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(137, 65);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // OptimizationConstraintDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(224, 100);
            this.Controls.Add(this.limitMinCheckBox);
            this.Controls.Add(this.limitMaxCheckBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptimizationConstraintDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Optimization constraint";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
