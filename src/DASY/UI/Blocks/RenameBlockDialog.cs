using System;
using System.Windows.Forms;
using DASY.Blocks;

namespace DASY.UI.Blocks {
    /// <summary>
    /// Renames a block on OK. The caller reads nothing back, so the block and its model are
    /// changed here.
    /// </summary>
    internal partial class RenameBlockDialog : Form {
        private readonly Block block;

        public RenameBlockDialog(Block block) {
            InitializeComponent();

            this.block = block;
            nameTextBox.Text = block.Name;
        }

        private void okButton_Click(object sender, EventArgs e) {
            string name = nameTextBox.Text.Trim();

            // A block must have a name: the constructor and loading from XML reject an empty one.
            if (name.Length == 0) {
                Helper.Error("Rename block", "Block name can not be empty.", false, true);
                return;
            }

            if (name != block.Name) {
                block.Name = name;
                if (block.ParentModel != null) {
                    block.ParentModel.Modified = true;
                }
            }

            DialogResult = DialogResult.OK;
        }
    }
}
