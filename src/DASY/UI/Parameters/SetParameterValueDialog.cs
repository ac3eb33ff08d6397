/*
 * Lets the user give a parameter either a typed number or one of the supplied constants. The
 * constructor fills both inputs from the model and the parameter's current constant. The radio
 * buttons switch which input is enabled. The OK handler checks the chosen input before anything is
 * written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DASY.Models;
using DASY.Parameters;

namespace DASY.UI.Parameters {
    /// <summary>
    /// Gives a parameter either its own value or a constant. On OK the parameter and the model's
    /// value are changed; the caller reads only the dialog result.
    /// </summary>
    internal partial class SetParameterValueDialog : Form {
        private readonly Parameter parameter;
        private readonly Model model;

        public SetParameterValueDialog(Parameter parameter, Model model, IList<Constant> constants) {
            InitializeComponent();

            this.parameter = parameter;
            this.model = model;
            Text = string.Format("Parameter Value: {0}", parameter.Name);

            double value;
            // When the model has no value for the parameter, the text box keeps the text it was
            // created with.
            if (model.TryGetParameterValue(parameter, out value)) {
                valueTextBox.Text = Global.FormatNumber(value);
            }

            constantComboBox.Items.AddRange(constants.Cast<object>().ToArray());
            // With an empty list the constant option cannot be chosen, and the lookup below finds
            // nothing, so value mode is selected.
            constantRadioButton.Enabled = constants.Count > 0;
            // The constant is found by UID, since the parameter may come from a copy of the model.
            Constant constant = parameter.Constant == null ? null : constants.FirstOrDefault(c => c.UID == parameter.Constant.UID);
            // A constant the parameter refers to that is not in the list leaves value mode
            // selected. The parameter keeps that constant until OK is pressed in value mode.
            if (constant != null) {
                constantComboBox.SelectedItem = constant;
                constantRadioButton.Checked = true;
            } else {
                valueRadioButton.Checked = true;
            }
            UpdateControls();
        }

        /// <summary>
        /// Only the input of the checked option can be edited; for example, with the constant
        /// option checked the text box is disabled.
        /// </summary>
        private void UpdateControls() {
            valueTextBox.Enabled = valueRadioButton.Checked;
            constantComboBox.Enabled = constantRadioButton.Checked;
        }

        /// <summary>
        /// Each constant is listed as its name, " = " and its value as Global.FormatNumber writes
        /// it, so a constant g of 9.81 shows as "g = " followed by that text.
        /// </summary>
        private void constantComboBox_Format(object sender, ListControlConvertEventArgs e) {
            var constant = (Constant) e.ListItem;
            e.Value = string.Format("{0} = {1}", constant.Name, Global.FormatNumber(constant.Value));
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e) {
            UpdateControls();
        }

        private void okButton_Click(object sender, EventArgs e) {
            if (valueRadioButton.Checked) {
                double value;
                // On a bad number the handler returns before DialogResult is set, so the dialog
                // stays open and neither the parameter nor the model is changed.
                if (!Global.TryParseDouble(valueTextBox.Text, out value)) {
                    Helper.Error("Parameter value", "Value must be a number.", false, true);
                    return;
                }
                // Clearing Constant detaches the parameter from any constant it followed before
                // the typed value is stored.
                parameter.Constant = null;
                model.TrySetParameterValue(parameter, value);
            } else {
                var constant = constantComboBox.SelectedItem as Constant;
                if (constant == null) {
                    Helper.Error("Parameter value", "Select a constant.", false, true);
                    return;
                }
                parameter.Constant = constant;
                model.TrySetParameterValue(parameter, constant.Value);
            }

            // Setting DialogResult closes the modal dialog. Each error path above returns before
            // this line, which keeps the dialog open.
            DialogResult = DialogResult.OK;
        }
    }
}
