/*
 * Shows a settings dialog that edits clones of the solver and custom block options and copies them
 * back only on OK. The constructor clones every option listed in Settings and records each clone
 * with its original. Selecting the solver in the combo box and clicking a custom block refill the
 * option list views, whose items carry the cloned Option in Tag. In-place edits change only those
 * clones. OK parses the port, runs the selected solver's CheckOptions, copies all clone values to
 * the originals, stores the remaining fields and calls Settings.Save; Cancel leaves the originals
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DASY.Solver;
using DASY.UI.Controls;
using System.Globalization;

namespace DASY.UI {
    internal partial class SettingsDialog: Form {
        /// <summary>
        /// Keyed by the CadSystemsOptionsList keys; these same list objects become the Tag of the
        /// items in the custom blocks list view.
        /// </summary>
        private readonly Dictionary<string, List<Option>> customBlocksOptions = new Dictionary<string, List<Option>>();
        /// <summary>
        /// Each pair is (clone, original); okButton_Click copies Item1.Value into Item2.Value.
        /// </summary>
        private readonly List<Tuple<Option, Option>> options = new List<Tuple<Option, Option>>();
        /// <summary>
        /// Kept in the same order as Settings.SolversTypesList and the combo box items, so one
        /// combo index selects both a solver type and its cloned options.
        /// </summary>
        private readonly List<List<Option>> solversOptions = new List<List<Option>>();
        /// <summary>
        /// Stays -1 until the first SelectedIndexChanged, which skips the CheckOptions step while
        /// it is -1.
        /// </summary>
        private int selectedSolver = -1;

        public SettingsDialog() {
            InitializeComponent();

            // Init solver options
            foreach (Type s in Settings.SolversTypesList) {
                List<Option> clones = new List<Option>();

                foreach (Option o in Settings.SolversOptionsList[s]) {
                    Option clone = (Option) o.Clone();

                    clones.Add(clone);
                    options.Add(new Tuple<Option, Option>(clone, o));
                }

                solversOptions.Add(clones);
            }

            // Init custom block options
            foreach (KeyValuePair<string, List<Option>> kv in Settings.CadSystemsOptionsList) {
                List<Option> clones = new List<Option>();

                foreach (Option o in kv.Value) {
                    Option clone = (Option) o.Clone();

                    clones.Add(clone);
                    options.Add(new Tuple<Option, Option>(clone, o));
                }

                customBlocksOptions.Add(kv.Key, clones);
            }

            // Fill controls
            solverComboBox.Items.AddRange(new List<object>(Settings.SolversTypesList.Select(s => Settings.SolversNamesList[s])).ToArray());

            // IndexOf gives -1 when SolverType is not in the list; the test below turns that into
            // 0, the first solver.
            int index = Settings.SolversTypesList.IndexOf(Settings.SolverType);

            if (index <= 0) {
                index = 0;
            }

            // Setting the index raises SelectedIndexChanged, which sets selectedSolver;
            // UpdateOptionsList below indexes solversOptions with it.
            solverComboBox.SelectedIndex = index;

            UpdateOptionsList();
            CreateCustomBlocksList();

            xmlCompatibilityModeCheckBox.Checked = Settings.XmlCompatibilityMode;
            serverTextBox.Text = Settings.LibraryServer;
            serverPortTextBox.Text = Settings.LibraryServerPort.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Column 1 is the value column; Tag holds the cloned Option, so the edit reaches the
        /// original only when OK is clicked.
        /// </summary>
        private void AfterOptionFieldEdit(object sender, AfterFieldEditEventArgs e) {
            if (e.Column == 1) {
                Option option = (Option) e.Item.Tag;
                option.Value = e.NewValue;
            }
        }

        /// <summary>
        /// The name column is made read-only with FieldType None; a value whose option IsList is
        /// edited with a combo box of its ValuesList, and any other value keeps the default editor.
        /// </summary>
        private void BeforeOptionFieldEdit(object sender, BeforeFieldEditEventArgs e) {
            if (e.Column == 1) {
                Option o = (Option) e.Item.Tag;

                if (o.IsList) {
                    e.FieldItems = o.ValuesList.ToArray();
                    e.FieldType = MyListView.FieldType.ComboBox;
                }
            } else {
                e.FieldType = MyListView.FieldType.None;
            }
        }

        private void CreateCustomBlocksList() {
            customBlocksListView.BeginUpdate();

            customBlocksListView.Items.Clear();
            // Each item's Tag is the cloned option list for that block, which
            // UpdateCustomBlockOptionsList reads back.
            customBlocksListView.Items.AddRange(Settings.CadSystemsOptionsList.Select(kv => new ListViewItem(kv.Key) {Tag = customBlocksOptions[kv.Key]}).ToArray());

            customBlocksListView.EndUpdate();
        }

        private void SettingsDialog_Resize(object sender, EventArgs e) {
            // The name column takes the width the value column leaves, minus a 30 px margin; for
            // example a 632 px list with a 150 px value column gives 452 px.
            solverOptionsListView.Columns[0].Width = solverOptionsListView.Width - solverOptionsListView.Columns[1].Width - 30;
        }

        /// <summary>
        /// Call when custom block was changed
        /// </summary>
        private void UpdateCustomBlockOptionsList() {
            customBlockOptionsListView.BeginUpdate();
            customBlockOptionsListView.Items.Clear();

            // MultiSelect is off, so at most one item is selected; with none selected the options
            // list stays empty.
            if (customBlocksListView.SelectedItems.Count > 0) {
                IList<Option> blockOptions = (IList<Option>) customBlocksListView.SelectedItems[0].Tag;
                customBlockOptionsListView.Items.AddRange(blockOptions.Select(o => new ListViewItem(new[] {o.Name, o.Value}) {Tag = o}).ToArray());
            }

            customBlockOptionsListView.EndUpdate();
        }

        /// <summary>
        /// Call when solver was changed
        /// </summary>
        private void UpdateOptionsList() {
            solverOptionsListView.BeginUpdate();

            solverOptionsListView.Items.Clear();
            solverOptionsListView.Items.AddRange(solversOptions[selectedSolver].Select(o => new ListViewItem(new[] {o.Name, o.Value}) {Tag = o}).ToArray());

            solverOptionsListView.EndUpdate();
        }

        private void blockOptionsListView_Resize(object sender, EventArgs e) {
            customBlockOptionsListView.Columns[1].Width = customBlockOptionsListView.Width - customBlockOptionsListView.Columns[0].Width - 30;
        }

        private void blocksListView_Resize(object sender, EventArgs e) {
            customBlocksListView.Columns[0].Width = customBlocksListView.Width - 30;
        }

        private void customBlocksListView_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateCustomBlockOptionsList();
        }

        private void okButton_Click(object sender, EventArgs e) {
            int port;

            // A port that does not parse stops here before anything is written, and the dialog
            // stays open because DialogResult is not set.
            if (!Global.TryParseInt(serverPortTextBox.Text, out port)) {
                Helper.Error("Settings", "Wrong port number.", true, true);
                return;
            }

            SolverAlgorithmBase s = (SolverAlgorithmBase) Activator.CreateInstance(Settings.SolversTypesList[selectedSolver]);

            // When CheckOptions rejects the options, nothing is written and the dialog stays open.
            if (!s.CheckOptions(solversOptions[selectedSolver])) {
                return;
            }

            Settings.SolverType = Settings.SolversTypesList[selectedSolver];

            // Copies every clone, including those of the solvers that are not selected and of all
            // custom blocks.
            foreach (Tuple<Option, Option> t in options) {
                t.Item2.Value = t.Item1.Value;
            }

            Settings.XmlCompatibilityMode = xmlCompatibilityModeCheckBox.Checked;
            Settings.LibraryServer = serverTextBox.Text;
            Settings.LibraryServerPort = port;

            Settings.Save();

            DialogResult = DialogResult.OK;
        }

        private void solverComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            int i = solverComboBox.SelectedIndex;

            // The options of the solver being left are checked before switching. If they fail, the
            // selection is set back, which raises this handler again with i equal to
            // selectedSolver, so the check is skipped and the list is refilled.
            if (selectedSolver != -1 && selectedSolver != i) {
                SolverAlgorithmBase s = (SolverAlgorithmBase) Activator.CreateInstance(Settings.SolversTypesList[selectedSolver]);

                if (!s.CheckOptions(solversOptions[selectedSolver])) {
                    solverComboBox.SelectedIndex = selectedSolver;
                    return;
                }
            }

            selectedSolver = i;

            UpdateOptionsList();
        }
    }
}
