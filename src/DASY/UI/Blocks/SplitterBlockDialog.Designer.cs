using System.Windows.Forms;
using System.ComponentModel;

namespace DASY.UI.Blocks {
    partial class SplitterBlockDialog {
        private IContainer components;
        private Button okButton;
        private Button cancelButton;
        private Label outputsLabel;
        private NumericUpDown outputsNumericUpDown;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.outputsLabel = new System.Windows.Forms.Label();
            this.outputsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.outputsNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(56, 41);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(137, 41);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // outputsLabel
            // 
            this.outputsLabel.AutoSize = true;
            this.outputsLabel.Location = new System.Drawing.Point(6, 11);
            this.outputsLabel.Name = "outputsLabel";
            this.outputsLabel.Size = new System.Drawing.Size(99, 13);
            this.outputsLabel.TabIndex = 0;
            this.outputsLabel.Text = "Number of outputs:";
            // 
            // outputsNumericUpDown
            // 
            this.outputsNumericUpDown.Location = new System.Drawing.Point(137, 9);
            this.outputsNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.outputsNumericUpDown.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.outputsNumericUpDown.Name = "outputsNumericUpDown";
            this.outputsNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.outputsNumericUpDown.TabIndex = 1;
            this.outputsNumericUpDown.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // SplitterBlockDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(218, 70);
            this.Controls.Add(this.outputsNumericUpDown);
            this.Controls.Add(this.outputsLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplitterBlockDialog";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Splitter";
            ((System.ComponentModel.ISupportInitialize)(this.outputsNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
