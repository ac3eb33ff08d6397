using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DASY.UI {
    /// <summary>
    /// Collects the directories in which missing files are looked for. The list stays while the
    /// form lives, so a dialog shown again starts with the directories given before.
    /// </summary>
    internal partial class DirectoriesListDialog : Form {
        public DirectoriesListDialog() {
            InitializeComponent();
        }

        public IEnumerable<string> GetDirectoriesList() {
            return directoriesListBox.Items.Cast<string>().ToList();
        }

        private void addButton_Click(object sender, EventArgs e) {
            using (var dialog = new FolderBrowserDialog { Description = "Directory to search for missing files" }) {
                if (dialog.ShowDialog(this) == DialogResult.OK && !directoriesListBox.Items.Contains(dialog.SelectedPath)) {
                    directoriesListBox.Items.Add(dialog.SelectedPath);
                }
            }
        }

        private void removeButton_Click(object sender, EventArgs e) {
            foreach (string directory in directoriesListBox.SelectedItems.Cast<string>().ToList()) {
                directoriesListBox.Items.Remove(directory);
            }
        }
    }
}
