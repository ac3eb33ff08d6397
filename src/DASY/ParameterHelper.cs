/*
 * Shows the limit dialog for one parameter and copies back only the fields the user changed,
 * returning whether any field changed.
 */
using System;
using System.Windows.Forms;
using DASY.Parameters;
namespace DASY
{
    internal static class ParameterHelper
    {
        #region Methods
        /// <summary>
        /// value is only displayed in the dialog and is never written to the parameter; a cancelled
        /// dialog returns false.
        /// </summary>
        public static bool SetLimitsDialog(Parameter parameter, double value)
        {
            bool changed = false;
            using (var form = new UI.Parameters.SetParameterLimitsDialog
            {
                Text = string.Format("Parameter Limit: {0}", parameter.Name),
                Value = value,
                HasLimits = parameter.HasLimits,
                MinValue = parameter.MinValue,
                MaxValue = parameter.MaxValue
            })
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (parameter.HasLimits != form.HasLimits)
                    {
                        parameter.HasLimits = form.HasLimits;
                        changed = true;
                    }
                    // The 1E-20 tolerance keeps a value that comes back unchanged from being
                    // counted as an edit.
                    if (Math.Abs(parameter.MinValue - form.MinValue) > 1E-20)
                    {
                        parameter.MinValue = form.MinValue;
                        changed = true;
                    }
                    if (Math.Abs(parameter.MaxValue - form.MaxValue) > 1E-20)
                    {
                        parameter.MaxValue = form.MaxValue;
                        changed = true;
                    }
                }
            }
            return changed;
        }
        #endregion
    }
}
