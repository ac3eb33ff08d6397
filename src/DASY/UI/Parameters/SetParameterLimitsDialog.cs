/*
 * Setters store each double and show it through Global.FormatNumber, while getters return the
 * stored double, so text typed into the bound boxes reaches MinValue and MaxValue only through the
 * OK handler. The check box enables both bound boxes, whether changed in code or by a click. OK
 * keeps the dialog open after Helper.Error when a bound does not parse or the minimum exceeds the
 * maximum.
 */
using System;
using System.Windows.Forms;

namespace DASY.UI.Parameters {
    /// <summary>
    /// Edits a parameter's limits. The caller sets the properties before showing the dialog and
    /// reads them back after OK; Value is only shown.
    /// </summary>
    internal partial class SetParameterLimitsDialog : Form {
        /// <summary>
        /// These hold the values, apart from the text boxes. Typed bounds are copied in only by a
        /// successful OK.
        /// </summary>
        private double value;
        private double minValue;
        private double maxValue;

        public SetParameterLimitsDialog() {
            InitializeComponent();
        }

        public double Value {
            get { return value; }
            set {
                this.value = value;
                valueTextBox.Text = Global.FormatNumber(value);
            }
        }

        public bool HasLimits {
            get { return hasLimitsCheckBox.Checked; }
            set {
                hasLimitsCheckBox.Checked = value;
                // Setting Checked to its current value raises no CheckedChanged, so the boxes are
                // synced here directly.
                UpdateControls();
            }
        }

        public double MinValue {
            get { return minValue; }
            set {
                minValue = value;
                minValueTextBox.Text = Global.FormatNumber(value);
            }
        }

        public double MaxValue {
            get { return maxValue; }
            set {
                maxValue = value;
                maxValueTextBox.Text = Global.FormatNumber(value);
            }
        }

        private void UpdateControls() {
            minValueTextBox.Enabled = hasLimitsCheckBox.Checked;
            maxValueTextBox.Enabled = hasLimitsCheckBox.Checked;
        }

        private void hasLimitsCheckBox_CheckedChanged(object sender, EventArgs e) {
            UpdateControls();
        }

        private void okButton_Click(object sender, EventArgs e) {
            // Bounds are read only with limits on; without them the old bounds are kept.
            if (hasLimitsCheckBox.Checked) {
                double min, max;
                // The || skips the max parse once min fails, so both bounds are set past this
                // check.
                if (!Global.TryParseDouble(minValueTextBox.Text, out min) || !Global.TryParseDouble(maxValueTextBox.Text, out max)) {
                    Helper.Error("Parameter limits", "Limits must be numbers.", false, true);
                    return;
                }
                // Equal bounds pass, e.g. 2 and 2; 3 and 2 are refused.
                if (min > max) {
                    Helper.Error("Parameter limits", "Minimum is greater than maximum.", false, true);
                    return;
                }
                minValue = min;
                maxValue = max;
            }

            DialogResult = DialogResult.OK;
        }
    }
}
