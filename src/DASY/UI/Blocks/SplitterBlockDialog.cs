using System;
using System.Windows.Forms;
using DASY.Blocks;
using DASY.Parameters;

namespace DASY.UI.Blocks {
    /// <summary>
    /// Sets the number of a splitter's outputs. Outputs are added or removed at the end, so the
    /// outputs that stay keep their connections.
    /// </summary>
    internal partial class SplitterBlockDialog : Form {
        private readonly SplitterBlock block;

        public SplitterBlockDialog(SplitterBlock block) {
            InitializeComponent();

            this.block = block;
            outputsNumericUpDown.Value = Math.Max(outputsNumericUpDown.Minimum, block.NumberOfOutputs);
        }

        private void okButton_Click(object sender, EventArgs e) {
            int count = (int) outputsNumericUpDown.Value;

            // New outputs are made as the block's constructor makes them.
            while (block.RightParameters.Count < count) {
                block.RightParameters.Add(new Parameter(string.Empty) { Block = block, HasLimits = false });
            }
            while (block.RightParameters.Count > count) {
                block.RightParameters.RemoveAt(block.RightParameters.Count - 1);
            }

            DialogResult = DialogResult.OK;
        }
    }
}
