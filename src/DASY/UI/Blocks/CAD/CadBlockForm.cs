/*
 * Edits a CAD block in a dialog: the user picks a CAD system, opens a model, and drags the model's
 * parameters between the CAD lists and the DASY Block lists, while paired check and text boxes
 * choose which mass properties to output and under which names. Writable model parameters can only
 * move between the two input lists, and read-only ones only between the two output lists. The
 * `dragDropData` field links the three drag handlers. `selectedCadSystem` must be set by the combo
 * box handler before any model is loaded. On OK, the form rebuilds the parameter lists, rejects
 * duplicates, and optionally samples a response surface; only after that does it write everything
 * back to the block.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

using DASY.Blocks;
using DASY.Blocks.CAD;
using DASY.Parameters;

namespace DASY.UI.Blocks.CAD
{
    internal partial class CadBlockForm : Form
    {
        /// <summary>
        /// The block being edited; its settings are only written back in okButton_Click.
        /// </summary>
        private readonly CadBlock cadBlock;
        /// <summary>
        /// Set only by cadSystemComboBox_SelectedIndexChanged; LoadParameters and openButton_Click
        /// rely on it being non-null.
        /// </summary>
        private CadSystem selectedCadSystem;

        /// <summary>
        /// One entry per mass property of the block, pairing the block's own property object with
        /// the check box and text box whose Tag equals the property's enum name.
        /// </summary>
        private readonly List<Tuple<CadMassProperty, CheckBox, TextBox>> massPropertiesControls =
            new List<Tuple<CadMassProperty, CheckBox, TextBox>>();

        /// <summary>
        /// Created by OnItemDrag, replaced or cleared by OnDragEnter; OnDragDrop does nothing while
        /// it is null, which is how rejected drops are ignored.
        /// </summary>
        private DragDropData dragDropData;

        /// <summary>
        /// InitializeComponent must run first because every later step reads or sets designer
        /// controls.
        /// </summary>
        public CadBlockForm(CadBlock cadBlock)
        {
            InitializeComponent();

            this.cadBlock = cadBlock;

            // The option check boxes start from the block's stored settings, so Cancel leaves the
            // block unchanged.
            ignoreUpdateErrorsCheckBox.Checked = this.cadBlock.IgnoreUpdateErrors;
            useCacheCheckBox.Checked = this.cadBlock.UseCache == CadBlock.CacheModes.UseCache;
            useResponseSurfaceCheckBox.Checked = this.cadBlock.UseResponseSurface;

            // Initialize mass properties controls
            List<Control> massControls = GetAllControls(this);

            // The mass controls sit inside group boxes, so the search walks every descendant
            // control, not only the form's direct children.
            var checkBoxes = massControls.Where(c => c is CheckBox).Cast<CheckBox>().ToArray();
            var textBoxes = massControls.Where(c => c is TextBox).Cast<TextBox>().ToArray();
        
            foreach (KeyValuePair<CadMassProperties.MassPropertyType, CadMassProperty> p in cadBlock.MassProperties)
            {
                // GetName returns null when the key is not a defined member of the enum; the
                // dialog then aborts.
                string name = Enum.GetName(typeof (CadMassProperties.MassPropertyType), p.Key);
                if (name == null)
                {
                    Helper.Error("Error in mass property name", "Error", true, true);
                    DialogResult = DialogResult.Abort;
                    return;
                }
                // First throws if no control carries the name as its Tag, so every mass property
                // type in the block needs a designer check box and text box tagged with that exact
                // name.
                var cb = checkBoxes.First(c => name.Equals(c.Tag));
                var tb = textBoxes.First(c => name.Equals(c.Tag));
                massPropertiesControls.Add(new Tuple<CadMassProperty, CheckBox, TextBox>(p.Value, cb, tb));

                // The tuple is added before Checked is set, so the CheckedChanged handler this can
                // raise finds it and enables the text box to match.
                cb.Checked = p.Value.Enabled;
                tb.Text = p.Value.Parameter;
            }

            // The combo box shows each system's Name through the DisplayMember set in the
            // designer.
            cadSystemComboBox.Items.AddRange(CadSystem.CadSystems.Cast<Object>().ToArray());
            if (cadBlock.CadSystem != null)
            {
                // If the block's system is not among the registered ones, nothing is selected and
                // the Open button stays disabled.
                if (!cadSystemComboBox.Items.Contains(cadBlock.CadSystem))
                {
                    Helper.Error("CAD System", "Requested CAD system is not known. May be required " +
                        "plugin is missing.", true, true);
                    return;
                }
                // Selecting the item raises SelectedIndexChanged, which clears the lists and sets
                // selectedCadSystem; LoadParameters below depends on that having happened.
                cadSystemComboBox.SelectedItem = this.cadBlock.CadSystem;

                // Load parameters if CAD model is already selected
                if (!string.IsNullOrEmpty(cadBlock.ModelFile.FullPath))
                {
                    // Set after the selection above, because its handler's ClearAll empties this
                    // text box.
                    fileTextBox.Text = cadBlock.ModelFile.FullPath;
                    if (!LoadParameters(cadBlock.ModelFile.FullPath))
                    {
                        Close();
                        return;
                    }
                    // Move CadBlock parameters to right listviews
                    foreach (Parameter p in cadBlock.LeftParameters)
                    {
                        // Names are matched case-insensitively, so a block parameter "Length"
                        // finds a model item "LENGTH".
                        ListViewItem i =
                            writableCadParametersListView.Items.Cast<ListViewItem>().FirstOrDefault(
                                li => li.Text.ToUpper().Equals(p.Name.ToUpper()));
                        if (i == null)
                        {
                            string msg = String.Format("Model does not have input parameter '{0}'. " +
                                                       "This parameter will be excluded from input prameters list.",
                                                       p.Name);
                            Helper.Error("CAD Model", msg, true, true);
                            continue;
                        }
                        // A ListViewItem can belong to only one ListView at a time, so it is
                        // removed before being added to the other list.
                        writableCadParametersListView.Items.Remove(i);
                        inputDasyParametersListView.Items.Add(i);
                    }
                    // Enabled mass property names are skipped because okButton_Click adds them to
                    // the outputs from the text boxes, not from the list views.
                    var massControlNames = new HashSet<String>(massPropertiesControls.
                        Where(t => t.Item1.Enabled).Select(t => t.Item1.Parameter.ToUpper()));
                    foreach (Parameter p in cadBlock.RightParameters)
                    {
                        if (massControlNames.Contains(p.Name.ToUpper()))
                            continue;
                        ListViewItem i =
                            readOnlyCadParametersListView.Items.Cast<ListViewItem>().FirstOrDefault(
                                li => li.Text.ToUpper().Equals(p.Name.ToUpper()));
                        if (i == null)
                        {
                            string msg = String.Format("Model does not have output parameter '{0}'. " +
                                                       "This parameter will be excluded from output prameters list.",
                                                       p.Name);
                            Helper.Error("CAD Model", msg, true, true);
                            continue;
                        }
                        readOnlyCadParametersListView.Items.Remove(i);
                        outputDasyParametersListView.Items.Add(i);
                    }
                }
            }
            else if (cadSystemComboBox.Items.Count > 0)
                cadSystemComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Leaves the mass property check and text boxes as they are; only the file name and the
        /// four parameter lists are reset.
        /// </summary>
        private void ClearAll()
        {
            fileTextBox.Text = string.Empty;

            writableCadParametersListView.BeginUpdate();
            writableCadParametersListView.Items.Clear();
            writableCadParametersListView.EndUpdate();

            inputDasyParametersListView.BeginUpdate();
            inputDasyParametersListView.Items.Clear();
            inputDasyParametersListView.EndUpdate();

            readOnlyCadParametersListView.BeginUpdate();
            readOnlyCadParametersListView.Items.Clear();
            readOnlyCadParametersListView.EndUpdate();

            outputDasyParametersListView.BeginUpdate();
            outputDasyParametersListView.Items.Clear();
            outputDasyParametersListView.EndUpdate();
        }

        /// <summary>
        /// Returns the parent's direct children first, followed by all deeper descendants; the
        /// parent itself is not included.
        /// </summary>
        List<Control> GetAllControls(Control parent)
        {
            List<Control> controls = parent.Controls.Cast<Control>().ToList();
            List<Control> descendants = new List<Control>();
            foreach (Control c in controls)
            {
                descendants.AddRange(GetAllControls(c));
            }
            controls.AddRange(descendants);
            return controls;
        }

        /// <summary>
        /// The subitems follow the designer's column order: Parameter, Value, Units, Description.
        /// The Tag keeps the CadParameter, which okButton_Click reads back from every item.
        /// </summary>
        private ListViewItem ListViewItemFromCadParameter(CadParameter parameter)
        {
            var r = new ListViewItem(
                new[] {
                    parameter.Name, Global.FormatNumber(parameter.Value),
                    parameter.Units, parameter.Description
                });
            r.Tag = parameter;
            return r;
        }

        /// <summary>
        /// Appends to the lists without clearing them, so callers run ClearAll first. Returns false
        /// after reporting the model's LastError when no parameter list could be read.
        /// </summary>
        private bool LoadParameters(string fileName)
        {
            // Open model

            var model = new CadModel(fileName, selectedCadSystem);

            // Get parameters list

            selectedCadSystem.CurrentStatus = String.Format("Getting parameters from {0} model ...",
                selectedCadSystem.Name);

            ReadOnlyCollection<CadParameter> parameters = null;
            // The lambda stores the list in the captured local, so success is judged by that
            // variable after Execute, not by the executor's own result.
            var exe = new ProcessExecutor<bool>(
                () => (parameters = model.GetParametersList()) != null, null, null,
                () => selectedCadSystem.CurrentStatus, selectedCadSystem.CurrentStatus);
            exe.Execute();
            if (parameters == null)
            {
                Helper.Error("Get Parameters",
                             String.Format("Cannot get parameters from CAD model:\n{0}",
                                           model.LastError), true, true);
                return false;
            }

            // Add parameters to writable CAD Parameters list view

            writableCadParametersListView.BeginUpdate();
            writableCadParametersListView.Items.AddRange(parameters.Where(p => p.IsReadOnly == false).
                Select(ListViewItemFromCadParameter).ToArray());
            writableCadParametersListView.EndUpdate();

            // Add parameters to readonly CAD Parameters list view

            readOnlyCadParametersListView.BeginUpdate();
            readOnlyCadParametersListView.Items.AddRange(parameters.Where(p => p.IsReadOnly).
                Select(ListViewItemFromCadParameter).ToArray());
            readOnlyCadParametersListView.EndUpdate();

            return true;
        }

        /// <summary>
        /// Moves every dragged item from its source list to the list it was dropped on; OnDragEnter
        /// has already checked that the target is allowed.
        /// </summary>
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            if (dragDropData == null)
                return;

            var toListView = (ListView) sender;
            foreach (ListViewItem item in dragDropData.Items)
            {
                dragDropData.FromListView.Items.Remove(item);
                toListView.Items.Add(item);
            }
        }

        /// <summary>
        /// Allows a drop only on a list other than the source and on the same side. Read-only items
        /// may go between readOnlyCad and outputDasy, and writable ones between writableCad and
        /// inputDasy. For example, dragging from writableCad onto outputDasy gives None and clears
        /// dragDropData, so the drop is ignored.
        /// </summary>
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof (DragDropData)))
            {
                dragDropData = null;
                return;
            }
            dragDropData = (DragDropData) e.Data.GetData(typeof (DragDropData));
            if (sender.Equals(dragDropData.FromListView))
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                if (dragDropData.ReadOnly
                    && (sender.Equals(readOnlyCadParametersListView) || sender.Equals(outputDasyParametersListView)))
                {
                    e.Effect = DragDropEffects.Move;
                }
                else if (!dragDropData.ReadOnly
                         && (sender.Equals(writableCadParametersListView) || sender.Equals(inputDasyParametersListView)))
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            if (e.Effect == DragDropEffects.None)
                dragDropData = null;
        }

        /// <summary>
        /// The ReadOnly flag comes from the source list, since both output lists only ever hold
        /// read-only model parameters.
        /// </summary>
        private void OnItemDrag(object sender, ItemDragEventArgs e)
        {
            var dropFrom = (ListView) sender;
            if (dropFrom.SelectedItems.Count == 0)
                return;

            dragDropData = new DragDropData
                               {
                                   ReadOnly = dropFrom == readOnlyCadParametersListView ||
                                              dropFrom == outputDasyParametersListView,
                                   FromListView = dropFrom,
                                   Items = dropFrom.SelectedItems.Cast<ListViewItem>()
                               };

            // DoDragDrop blocks until the drop finishes or is cancelled.
            DoDragDrop(dragDropData, DragDropEffects.Move);
        }

        /// <summary>
        /// The selected system sets the Available flags on the block's mass property objects, which
        /// are the same objects held in massPropertiesControls. An unavailable property has both
        /// controls disabled, and a text box is only enabled when its box is also checked.
        /// </summary>
        private void UpdateAvailableMassProperties()
        {
            if (selectedCadSystem != null)
                selectedCadSystem.SetAvailableMassProperties(cadBlock.MassProperties);
            foreach (Tuple<CadMassProperty, CheckBox, TextBox> t in massPropertiesControls)
            {
                t.Item2.Enabled = t.Item1.Available;
                t.Item3.Enabled = t.Item1.Available && t.Item2.Checked;
            }
        }

        /// <summary>
        /// The Description column takes the remaining width. With a list width of 380 and the
        /// column widths 100, 60 and 60, it gets 380 - 100 - 60 - 60 - 30 = 130. The code assumes
        /// exactly four columns.
        /// </summary>
        private void UpdateListViewSize(ListView listView)
        {
            // Last column doesn't resize automatically :( Use direct manipuation instead

            listView.BeginUpdate();
            listView.Columns[3].Width = listView.Width - listView.Columns[0].Width - listView.Columns[1].Width -
                                        listView.Columns[2].Width - 30;
            listView.EndUpdate();
        }

        #region Events

        /// <summary>
        /// Any change of system throws away the loaded model and parameter lists, because they
        /// belong to the previous system.
        /// </summary>
        private void cadSystemComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            openButton.Enabled = cadSystemComboBox.SelectedIndex != -1;
            ClearAll();
            selectedCadSystem = (CadSystem) cadSystemComboBox.SelectedItem;
            UpdateAvailableMassProperties();
        }

        private void inputDasyParametersListView_Resize(object sender, EventArgs e)
        {
            UpdateListViewSize(inputDasyParametersListView);
        }

        /// <summary>
        /// The width check stops the two panel handlers from setting each other's splitter back and
        /// forth without end.
        /// </summary>
        private void inputSplitContainer_Panel1_Resize(object sender, EventArgs e)
        {
            // Make output splitter to have exactly same position as input

            if (outputSplitContainer.Panel1.Width != inputSplitContainer.Panel1.Width)
            {
                outputSplitContainer.SplitterDistance = inputSplitContainer.SplitterDistance;
            }
        }

        /// <summary>
        /// Senders that are not in massPropertiesControls are ignored; this also covers any event
        /// raised before the constructor has added a check box's tuple.
        /// </summary>
        private void massPropertyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Tuple<CadMassProperty, CheckBox, TextBox> t =
                massPropertiesControls.FirstOrDefault(x => x.Item2.Equals(sender));
            if (t == null)
                return;
            t.Item3.Enabled = t.Item2.Checked;
        }

        /// <summary>
        /// The file name is shown only after a successful load, so a failed load leaves the text
        /// box empty and OK refuses to continue.
        /// </summary>
        private void openButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog {Title = "Open CAD Model", Filter = selectedCadSystem.FileNameFilter})
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                string fileName = dialog.FileName;
                if (!File.Exists(fileName))
                {
                    Helper.Error("Open CAD Model", String.Format("File does not exists:\n{0}", fileName), true, true);
                    return;
                }
                ClearAll();
                if (!LoadParameters(fileName))
                    return;
                fileTextBox.Text = fileName;
            }
        }

        /// <summary>
        /// Nothing is written to the block until every check has passed and, if chosen, the
        /// response surface has been built; any early return leaves the block unchanged and the
        /// dialog open.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (selectedCadSystem == null || string.IsNullOrEmpty(fileTextBox.Text))
            {
                Helper.Information("CAD Model", "Select CAD system and open CAD model.");
                return;
            }

            // A mass property is output only when it is both checked and available for the
            // selected system.
            var enabledMass = massPropertiesControls.Where(t => t.Item2.Checked && t.Item1.Available).ToList();
            // Stops at the first invalid name.
            if (enabledMass.Any(t => !Global.CheckParameterName(t.Item3.Text, true)))
                return;

            // Parameters already in the block are kept by name, so their connections stay.
            List<Parameter> blockParameters = cadBlock.Parameters.ToList();
            // Pairs each name with its model value, reusing the block's existing Parameter with a
            // case-insensitive name match, or creating one with the given units and description.
            Func<string, string, string, double, Tuple<Parameter, double>> getParameter = (name, units, description, value) =>
                Tuple.Create(blockParameters.FirstOrDefault(p => p.Name.ToUpper().Equals(name.ToUpper())) ??
                             new Parameter(name) {Units = units, Description = description}, value);
            // Each item's Tag holds the CadParameter set by ListViewItemFromCadParameter.
            Func<ListView, List<Tuple<Parameter, double>>> fromListView = listView => listView.Items.Cast<ListViewItem>().
                Select(i => (CadParameter) i.Tag).Select(p => getParameter(p.Name, p.Units, p.Description, p.Value)).ToList();
            List<Tuple<Parameter, double>> inputParameters = fromListView(inputDasyParametersListView);
            List<Tuple<Parameter, double>> outputParameters = fromListView(outputDasyParametersListView);
            // Mass property outputs start at 0.0 with no units or description.
            outputParameters.AddRange(enabledMass.Select(t => getParameter(t.Item3.Text, string.Empty, string.Empty, 0.0)));

            // Compares names case-insensitively across inputs and outputs. For example, input
            // "Len" and output "LEN" are reported once, as "Len", the first in input-then-output
            // order.
            string[] duplicate = inputParameters.Concat(outputParameters).GroupBy(t => t.Item1.Name.ToUpper()).
                Where(g => g.Count() > 1).Select(g => g.First().Item1.Name).ToArray();
            if (duplicate.Any())
            {
                Helper.Information("Parameters", string.Format("Duplicate parameters:\n\n{0}", string.Join(", ", duplicate)));
                return;
            }

            // The block's mass properties change only at the end, so a cancelled response surface
            // leaves them as they were.
            var massProperties = (CadMassProperties) cadBlock.MassProperties.Clone();
            // Each original property is matched to its controls by reference, and the resulting
            // settings go into the copy, not the block.
            foreach (KeyValuePair<CadMassProperties.MassPropertyType, CadMassProperty> p in cadBlock.MassProperties)
            {
                Tuple<CadMassProperty, CheckBox, TextBox> t = massPropertiesControls.First(c => c.Item1 == p.Value);
                massProperties[p.Key].Enabled = enabledMass.Contains(t);
                massProperties[p.Key].Parameter = t.Item3.Text;
            }

            // The response surface is optional; without it, the block's stored surface is set to
            // null.
            if (useResponseSurfaceCheckBox.Checked)
            {
                // The surface is sampled from the dialog's choices, not the block's saved state.
                string fileName = fileTextBox.Text;
                CadSystem cadSystem = selectedCadSystem;
                bool ignoreUpdateErrors = ignoreUpdateErrorsCheckBox.Checked;
                List<Parameter> outputs = outputParameters.Select(t => t.Item1).ToList();
                var helper = new ResponseSurfaceHelper(inputParameters.Select(t => t.Item1).ToList(), outputs,
                    cadBlock.ResponseSurface, delegate(Dictionary<Parameter, double> variables, out Dictionary<Parameter, double> results)
                    {
                        // Every output starts at 0.0 so that Update has an entry to fill for each
                        // output. The delegate returns null on success, or the model's error text.
                        results = outputs.ToDictionary(p => p, p => 0.0);
                        var model = new CadModel(fileName, cadSystem);
                        return model.Update(variables, results, massProperties, ignoreUpdateErrors) ? null : model.LastError;
                    });
                ResponseSurface responseSurface = helper.GenerateResponseSurface();
                // A null surface leaves the dialog open and the block untouched.
                if (responseSurface == null)
                    return;
                cadBlock.ResponseSurface = responseSurface;
            }
            else
                cadBlock.ResponseSurface = null;
            // From here on, all edits are applied to the block together.
            cadBlock.UseResponseSurface = useResponseSurfaceCheckBox.Checked;

            cadBlock.CadSystem = selectedCadSystem;
            cadBlock.ModelFile.FullPath = fileTextBox.Text;
            cadBlock.IgnoreUpdateErrors = ignoreUpdateErrorsCheckBox.Checked;
            cadBlock.UseCache = useCacheCheckBox.Checked ? CadBlock.CacheModes.UseCache : CadBlock.CacheModes.DoNotUseCache;
            cadBlock.MassProperties = massProperties;
            cadBlock.UpdateParameters(inputParameters.ToDictionary(t => t.Item1, t => t.Item2),
                                      outputParameters.ToDictionary(t => t.Item1, t => t.Item2), false);

            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }

        private void outputDasyParametersListView_Resize(object sender, EventArgs e)
        {
            UpdateListViewSize(outputDasyParametersListView);
        }

        private void outputSplitContainer_Panel1_Resize(object sender, EventArgs e)
        {
            // Make input splitter to have exactly same position as output

            if (outputSplitContainer.Panel1.Width != inputSplitContainer.Panel1.Width)
            {
                inputSplitContainer.SplitterDistance = outputSplitContainer.SplitterDistance;
            }
        }

        private void readOnlyCadParametersListView_Resize(object sender, EventArgs e)
        {
            UpdateListViewSize(readOnlyCadParametersListView);
        }

        private void writableCadParametersListView_Resize(object sender, EventArgs e)
        {
            UpdateListViewSize(writableCadParametersListView);
        }

        #endregion Events

        /// <summary>
        /// Travels as the drag's data object and is also kept in the dragDropData field;
        /// OnDragEnter accepts only drags that carry this type.
        /// </summary>
        private class DragDropData
        {
            public ListView FromListView { get; set; }

            public IEnumerable<ListViewItem> Items { get; set; }

            public bool ReadOnly { get; set; }
        }
    }
}
