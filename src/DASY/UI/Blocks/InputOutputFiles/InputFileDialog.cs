using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DASY.Blocks.InputOutputFiles;

namespace DASY.UI.Blocks.InputOutputFiles
{
    /// <summary>
    /// Edits an input file: where it is written and the template text whose &lt;%name%&gt; and
    /// &lt;%name:format%&gt; places get the parameter values. The file is changed only on OK.
    /// </summary>
    internal partial class InputFileDialog : Form
    {
        private static readonly Regex parameterRegex = new Regex(InputOutputFilesBlock.ParameterRegex);

        private readonly InputFile inputFile;
        private bool highlighting;

        public InputFileDialog(InputFile inputFile)
        {
            InitializeComponent();

            this.inputFile = inputFile;
            pathTextBox.Text = inputFile.FullPath;
            // Setting the text raises TextChanged, which colours the parameters.
            textTextBox.Text = inputFile.Text ?? string.Empty;
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            using (var saveFileDialog = new SaveFileDialog { Title = "Input File", FileName = pathTextBox.Text, OverwritePrompt = false })
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    pathTextBox.Text = saveFileDialog.FileName;
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (!InputFile.CheckParametersNames(textTextBox.Text))
            {
                Global.Error("Input file", "Every name between <% and %> must be a letter or '_' followed by letters, digits or '_'.", false, true);
                return;
            }

            // An empty path is left empty, so that adding a new file asks where to save it.
            inputFile.FullPath = pathTextBox.Text.Trim();
            // The setter updates the file's parameters: names that stay keep their parameter.
            inputFile.Text = textTextBox.Text;

            DialogResult = DialogResult.OK;
        }

        private void textTextBox_TextChanged(object sender, EventArgs e)
        {
            // Colouring changes the selection, which must not come back here.
            if (highlighting)
            {
                return;
            }
            highlighting = true;

            var matches = parameterRegex.Matches(textTextBox.Text).Cast<Match>().ToList();

            int start = textTextBox.SelectionStart, length = textTextBox.SelectionLength;
            textTextBox.BeginUpdate();
            textTextBox.SelectAll();
            textTextBox.SelectionColor = textTextBox.ForeColor;
            foreach (Match match in matches)
            {
                textTextBox.Select(match.Index, match.Length);
                textTextBox.SelectionColor = Color.Blue;
            }
            textTextBox.Select(start, length);
            textTextBox.SelectionColor = textTextBox.ForeColor;
            textTextBox.EndUpdate();

            highlighting = false;
        }
    }
}
