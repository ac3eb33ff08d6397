using System;
using System.Linq;
using System.Windows.Forms;
using DASY.Blocks;
using DASY.Parameters;
using DASY.UI.Controls;

namespace DASY.UI.Parameters
{
    /// <summary>
    /// Chooses which parameters of a method's model are its inputs and outputs. The method keeps
    /// them as parameter UIDs, and they are written back only on OK.
    /// </summary>
    internal partial class InputOutputParameters : Form
    {
        private const string Input = "Input";
        private const string Output = "Output";

        private readonly Method method;

        public InputOutputParameters(Method method)
        {
            InitializeComponent();

            this.method = method;

            // Every parameter the model's expressions use is offered, each in one row whose second
            // column says whether it is an input, an output or neither (empty).
            parametersListView.BeginUpdate();
            foreach (Parameter p in method.Model.GetParametersFromAllExpressions().SkipDummy())
            {
                string use = method.InputParameters.Contains(p.UID) ? Input
                    : method.OutputParameters.Contains(p.UID) ? Output : string.Empty;
                parametersListView.Items.Add(new ListViewItem(new[] { p.GetPathWithName(), use }) { Tag = p });
            }
            parametersListView.EndUpdate();
        }

        private void parametersListView_BeforeFieldEdit(object sender, BeforeFieldEditEventArgs e)
        {
            // Only the use column is edited, and only with the three choices.
            if (e.Column != 1)
            {
                e.FieldType = MyListView.FieldType.None;
                return;
            }
            e.FieldType = MyListView.FieldType.ComboBox;
            e.FieldItems = new[] { string.Empty, Input, Output };
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            var items = parametersListView.Items.Cast<ListViewItem>().ToList();

            method.InputParameters.Clear();
            foreach (ListViewItem lvi in items.Where(i => i.SubItems[1].Text == Input))
            {
                method.InputParameters.Add(((Parameter)lvi.Tag).UID);
            }

            method.OutputParameters.Clear();
            foreach (ListViewItem lvi in items.Where(i => i.SubItems[1].Text == Output))
            {
                method.OutputParameters.Add(((Parameter)lvi.Tag).UID);
            }

            DialogResult = DialogResult.OK;
        }

        private void parametersListView_Resize(object sender, EventArgs e)
        {
            parametersListView.Columns[0].Width = parametersListView.Width - parametersListView.Columns[1].Width - 30;
        }
    }
}
