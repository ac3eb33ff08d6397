using System.Windows.Forms;

namespace DASY.UI.Optimization {
    /// <summary>
    /// Asks for the direction of one optimization objective. It closes with Yes for minimize, No
    /// for maximize and Cancel to leave the objective as it is; the caller sets Text.
    /// </summary>
    internal partial class OptimizationObjectiveDialog: Form {
        public OptimizationObjectiveDialog() {
            InitializeComponent();
        }
    }
}
