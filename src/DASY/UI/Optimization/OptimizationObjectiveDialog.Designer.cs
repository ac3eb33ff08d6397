using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace DASY.UI.Optimization {
    partial class OptimizationObjectiveDialog {
        private IContainer components;
        private Label questionLabel;
        private Button minimizeButton;
        private Button maximizeButton;
        private Button cancelButton;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.questionLabel = new System.Windows.Forms.Label();
            this.minimizeButton = new System.Windows.Forms.Button();
            this.maximizeButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // questionLabel
            // 
            this.questionLabel.AutoSize = true;
            this.questionLabel.Location = new System.Drawing.Point(12, 15);
            this.questionLabel.Name = "questionLabel";
            this.questionLabel.Size = new System.Drawing.Size(183, 13);
            this.questionLabel.TabIndex = 0;
            this.questionLabel.Text = "Minimize or maximize this objective?";
            // 
            // minimizeButton
            // 
            this.minimizeButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.minimizeButton.Location = new System.Drawing.Point(15, 45);
            this.minimizeButton.Name = "minimizeButton";
            this.minimizeButton.Size = new System.Drawing.Size(75, 23);
            this.minimizeButton.TabIndex = 1;
            this.minimizeButton.Text = "Minimize";
            this.minimizeButton.UseVisualStyleBackColor = true;
            // 
            // maximizeButton
            // 
            this.maximizeButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.maximizeButton.Location = new System.Drawing.Point(96, 45);
            this.maximizeButton.Name = "maximizeButton";
            this.maximizeButton.Size = new System.Drawing.Size(75, 23);
            this.maximizeButton.TabIndex = 2;
            this.maximizeButton.Text = "Maximize";
            this.maximizeButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(177, 45);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // OptimizationObjectiveDialog
            // 
            this.AcceptButton = this.minimizeButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(267, 80);
            this.Controls.Add(this.questionLabel);
            this.Controls.Add(this.minimizeButton);
            this.Controls.Add(this.maximizeButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptimizationObjectiveDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Optimization objective";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
