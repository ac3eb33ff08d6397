using System.Windows.Forms;

namespace DASY.UI.Optimization {
    /// <summary>
    /// Chooses which of a parameter's own limits an optimization constraint applies. The caller
    /// reads LimitMin and LimitMax after OK.
    /// </summary>
    internal partial class OptimizationConstraintDialog: Form {
        public OptimizationConstraintDialog() {
            InitializeComponent();
        }

        public bool LimitMin {
            get { return limitMinCheckBox.Checked; }
            set { limitMinCheckBox.Checked = value; }
        }

        public bool LimitMax {
            get { return limitMaxCheckBox.Checked; }
            set { limitMaxCheckBox.Checked = value; }
        }
    }
}
