using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DASY.Blocks;
using DASY.Parameters;
using DASY.UI.Controls;

namespace DASY.UI.Blocks
{
    /// <summary>
    /// Asks for each input parameter's range (minimum, maximum, number of grid points) and for the
    /// interpolation algorithm of a response surface. The answers are read from Ranges and
    /// InterpolationAlgorithm after OK.
    /// </summary>
    internal partial class ResponseSurfaceDefinitionDialog : Form
    {
        // Columns of the ranges list.
        private const int MinimumColumn = 1, MaximumColumn = 2, PointsColumn = 3;

        public ResponseSurfaceDefinitionDialog(IList<Parameter> parameters, Dictionary<Parameter, Tuple<double, double, int>> ranges, ResponseSurface.Algorithm interpolationAlgorithm)
        {
            InitializeComponent();

            // A parameter without a range starts from its limits, if it has them, and an empty
            // number of points.
            rangesListView.BeginUpdate();
            foreach (var p in parameters)
            {
                Tuple<double, double, int> range;
                string[] texts = ranges.TryGetValue(p, out range)
                    ? new[] { Global.FormatNumber(range.Item1), Global.FormatNumber(range.Item2), range.Item3.ToString() }
                    : p.HasLimits ? new[] { Global.FormatNumber(p.MinValue), Global.FormatNumber(p.MaxValue), string.Empty }
                    : new[] { string.Empty, string.Empty, string.Empty };
                rangesListView.Items.Add(new ListViewItem(new[] { p.Name }.Concat(texts).ToArray()) { Tag = p });
            }
            rangesListView.EndUpdate();

            algorithmComboBox.Items.AddRange(Enum.GetNames(typeof(ResponseSurface.Algorithm)));
            algorithmComboBox.SelectedItem = interpolationAlgorithm.ToString();

            Ranges = ranges;
            InterpolationAlgorithm = interpolationAlgorithm;
        }

        public ResponseSurface.Algorithm InterpolationAlgorithm { get; private set; }

        /// <summary>
        /// (minimum, maximum, number of grid points) of each input parameter. OK puts a new
        /// dictionary here.
        /// </summary>
        public Dictionary<Parameter, Tuple<double, double, int>> Ranges { get; private set; }

        private void okButton_Click(object sender, EventArgs e)
        {
            var ranges = new Dictionary<Parameter, Tuple<double, double, int>>();
            foreach (ListViewItem lvi in rangesListView.Items)
            {
                var p = (Parameter)lvi.Tag;
                double min, max;
                int points;
                if (!Global.TryParseDouble(lvi.SubItems[MinimumColumn].Text, out min) ||
                    !Global.TryParseDouble(lvi.SubItems[MaximumColumn].Text, out max) ||
                    !Global.TryParseInt(lvi.SubItems[PointsColumn].Text, out points))
                {
                    Global.Error("Response surface", string.Format("Minimum, maximum and number of points of \"{0}\" must be numbers.", p.Name), false, true);
                    return;
                }
                // A grid needs both ends of the range, so two points at least.
                if (max < min || points < 2)
                {
                    Global.Error("Response surface", string.Format("The range of \"{0}\" needs a maximum not below its minimum and two points at least.", p.Name), false, true);
                    return;
                }
                ranges.Add(p, Tuple.Create(min, max, points));
            }

            // The surface takes its grid from the limits of its variables, so the limits are set to
            // the ranges; the surface gives no values outside them anyway.
            foreach (var range in ranges)
            {
                range.Key.HasLimits = true;
                range.Key.MinValue = range.Value.Item1;
                range.Key.MaxValue = range.Value.Item2;
            }

            Ranges = ranges;
            InterpolationAlgorithm = (ResponseSurface.Algorithm)Enum.Parse(typeof(ResponseSurface.Algorithm), (string)algorithmComboBox.SelectedItem);
            DialogResult = DialogResult.OK;
        }

        private void rangesListView_BeforeFieldEdit(object sender, BeforeFieldEditEventArgs e)
        {
            // The parameter name is not edited.
            if (e.Column == 0)
            {
                e.FieldType = MyListView.FieldType.None;
            }
        }
    }
}
