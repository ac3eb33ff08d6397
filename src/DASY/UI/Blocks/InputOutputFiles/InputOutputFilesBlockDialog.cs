/*
 * Edits an InputOutputFilesBlock through two list views of files, a multiline commands box and two
 * check boxes. The constructor loads the block's files into the lists, and each list item carries
 * its file object in Tag. One shared context menu drives Add, Edit and Remove on whichever list it
 * was opened over. Nothing is written back to the block until OK. At that point the files are read
 * back from Tag, their parameters are resolved by name against the block's parameters, and
 * conflicts are rejected. An optional response surface is then generated before files, commands
 * and parameters are copied into the block.
 */
using DASY.Blocks;
using DASY.Blocks.InputOutputFiles;
using DASY.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace DASY.UI.Blocks.InputOutputFiles
{
    internal partial class InputOutputFilesBlockDialog : Form
    {
        /// <summary>
        /// The block being edited. The constructor only reads it; okButton_Click is the only place
        /// that writes to it.
        /// </summary>
        private readonly InputOutputFilesBlock block;

        public InputOutputFilesBlockDialog(InputOutputFilesBlock block)
        {
            InitializeComponent();

            this.block = block;

            inputFilesListView.BeginUpdate();
            // Each item shows the file's path and carries a clone of the file in Tag. All later
            // steps read files from Tag, never from block.InputFiles or block.OutputFiles.
            inputFilesListView.Items.AddRange(block.InputFiles.Select((InputFile f) =>
            {
                return this.ListViewItemFromFile((BaseFile)f.Clone());
            }).ToArray());
            inputFilesListView.EndUpdate();

            outputFilesListView.BeginUpdate();
            outputFilesListView.Items.AddRange(block.OutputFiles.Select((OutputFile f) =>
            {
                return this.ListViewItemFromFile((BaseFile)f.Clone());
            }).ToArray());
            outputFilesListView.EndUpdate();

            // The multiline TextBox needs "\r\n" line breaks. Replacing "\n" first turns an
            // existing "\r\n" into "\r\r\n", and the second Replace folds that back. For example,
            // "a\nb" becomes "a\r\nb", and "a\r\nb" goes through "a\r\r\nb" back to "a\r\nb".
            commandsTextBox.Text = block.Commands.Replace("\n", "\r\n").Replace("\r\r", "\r");
            redirectOutputCheckBox.Checked = block.RedirectOutput;
            useResponseSurfaceCheckBox.Checked = this.block.UseResponseSurface;
        }

        /// <summary>
        /// Input files may come from a template on disk or start empty. Output files must always be
        /// read from an existing file. A file reaches the list only if its editor dialog returns
        /// OK.
        /// </summary>
        private void AddFile(ListView listView)
        {
            if (listView == this.inputFilesListView)
            {
                InputFile inputFile = new InputFile();

                // Cancel matches no case, so nothing is added.
                DialogResult result = Helper.YesNoCancelQuestion("Open Input File", "Would you like to open existing input file and use it as a template?\n\nYes: Open existing file.\nNo: Create new file.");
                switch (result)
                {
                case System.Windows.Forms.DialogResult.Yes:
                    OpenFileDialog openFileDialog = new OpenFileDialog
                    {
                        Title = "Open Input File"
                    };
                    // Cancelling the open dialog leaves the switch, so no file is added.
                    if(openFileDialog.ShowDialog() != DialogResult.OK)
                        break;

                    try
                    {
                        inputFile.FullPath = openFileDialog.FileName;
                        inputFile.Text = File.ReadAllText(inputFile.FullPath);
                    }
                    catch(Exception ex)
                    {
                        Helper.Error("Error reading file", string.Format("Can not read text from file:\n{0}\n\n{1}", inputFile.FullPath, ex.Message));
                        break;
                    }

                    // Falls into the No branch with the template's path and text already loaded,
                    // so the same editor handles both routes.
                    goto case System.Windows.Forms.DialogResult.No;
                case DialogResult.No:
                    InputFileDialog inputFileDialog = new InputFileDialog(inputFile)
                    {
                        Text = "Add Input File"
                    };
                    result = inputFileDialog.ShowDialog();
                    inputFileDialog.Dispose();
                    
                    if (result != DialogResult.OK)
                        break;
                    // A file created from scratch has no path yet, so the user must choose where
                    // it goes. The name is assigned before the result is checked, but on cancel
                    // the method returns and the file is dropped.
                    if (string.IsNullOrEmpty(inputFile.FullPath))
                    {
                        SaveFileDialog saveFileDialog = new SaveFileDialog
                        {
                            Title = "Save Input File"
                        };
                        result = saveFileDialog.ShowDialog();
                        inputFile.FullPath = saveFileDialog.FileName;
                        saveFileDialog.Dispose();
                        if (result != DialogResult.OK)
                            return;
                    }

                    listView.BeginUpdate();
                    listView.Items.Add(this.ListViewItemFromFile(inputFile));
                    listView.EndUpdate();
                    break;
                }
            }
            else if (listView == this.outputFilesListView)
            {
                // Unlike InputFile, OutputFile is constructed with the owning block.
                OutputFile outputFile = new OutputFile(this.block);

                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Title = "Open Output File"
                };
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                    return;

                try
                {
                    outputFile.FullPath = openFileDialog.FileName;
                    outputFile.Text = File.ReadAllText(outputFile.FullPath);
                }
                catch (Exception ex)
                {
                    Helper.Error("Error reading file", string.Format("Can not read text from file:\n{0}\n\n{1}", outputFile.FullPath, ex.Message));
                    return;
                }

                OutputFileDialog fileDialog = new OutputFileDialog(outputFile)
                {
                    Text = "Add Output File"
                };
                var result = fileDialog.ShowDialog();
                fileDialog.Dispose();
                if (result == DialogResult.OK)
                {
                    listView.BeginUpdate();
                    listView.Items.Add(this.ListViewItemFromFile(outputFile));
                    listView.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Opens the editor on the very object held in the item's Tag, so any changes it makes
        /// apply to that object directly. The result is not checked, and the item's displayed path
        /// is left unchanged.
        /// </summary>
        private void EditFile(ListView listView)
        {
            // GetListView returns null when the menu was not opened over a list view.
            if (listView == null)
                return;
            if (listView.SelectedItems.Count == 0)
            {
                Helper.Information("Edit file", "Select file to edit.");
                return;
            }

            if (listView == this.inputFilesListView)
            {
                InputFile inputFile = listView.SelectedItems[0].Tag as InputFile;
                if (inputFile == null)
                    return;
                InputFileDialog inputFileDialog = new InputFileDialog(inputFile)
                {
                    Text = "Edit Input File"
                };
                inputFileDialog.ShowDialog();
                inputFileDialog.Dispose();
            }
            else if (listView == this.outputFilesListView)
            {
                OutputFile outputFile = listView.SelectedItems[0].Tag as OutputFile;
                if (outputFile == null)
                    return;
                OutputFileDialog outputFileDialog = new OutputFileDialog(outputFile)
                {
                    Text = "Edit Output File"
                };
                outputFileDialog.ShowDialog();
                outputFileDialog.Dispose();
            }   
        }

        /// <summary>
        /// Walks the input files in list order and rewrites each file's parameter slots so that
        /// equal names point to one object. It returns the distinct parameters in first-use order.
        /// For example, say the block has X, file A uses "x", and file B uses "X" and "y". A's x
        /// becomes the block's X, giving collected [X]. B's X is found in collected and not added
        /// again. Then y is new, giving [X, y].
        /// </summary>
        private List<Parameter> GetInputParameters()
        {
            List<InputFile> inputFiles = this.inputFilesListView.Items.Cast<ListViewItem>().Select<ListViewItem, InputFile>((ListViewItem lvi) =>
            {
                return lvi.Tag as InputFile;
            }).ToList<InputFile>();
            List<Parameter> pool = new List<Parameter>(this.block.Parameters);
            List<Parameter> collected = new List<Parameter>();
            foreach (InputFile inputFile in inputFiles)
            {
                for (int i = 0; i < inputFile.Parameters.Count; i++)
                {
                    Parameter parameter = inputFile.Parameters[i];
                    string name = parameter.Name;
                    // Names match case-insensitively. Block parameters are searched before ones
                    // already collected, so a name keeps its existing instance and every file
                    // using that name ends up sharing one object. A name found again in a later
                    // file resolves to the collected instance, which is in the result once.
                    Parameter match = pool.Concat(collected).FirstOrDefault((Parameter p) => p.Name.ToUpper().Equals(name.ToUpper()));
                    if (match != null)
                    {
                        inputFile.Parameters[i] = match;
                        if (!collected.Contains(match))
                            collected.Add(match);
                        // A block parameter is used once from the pool; any later use finds it in
                        // collected instead.
                        pool.Remove(match);
                    }
                    else
                    {
                        // An unmatched parameter keeps its own instance, and later files with the
                        // same name are bound to it.
                        collected.Add(parameter);
                    }
                }
            }
            return collected;
        }

        /// <summary>
        /// Both list views share filesContextMenuStrip, so SourceControl is what tells which list
        /// the clicked item acts on.
        /// </summary>
        private ListView GetListView(ToolStripMenuItem menuItem)
        {
            if (menuItem == null)
                return null;
            ContextMenuStrip contextMenuStrip = menuItem.Owner as ContextMenuStrip;
            if (contextMenuStrip == null)
                return null;
            return contextMenuStrip.SourceControl as ListView;
        }

        /// <summary>
        /// Works like GetInputParameters, but the pool also contains the resolved input parameters,
        /// and a match is added to collected on every use. A name written by two output files
        /// therefore appears twice; for example, "z" in files A and B yields [z, z]. A name that
        /// matches an input parameter yields that same object. okButton_Click relies on both
        /// effects to detect conflicts.
        /// </summary>
        private List<Parameter> GetOutputParameters(IEnumerable<Parameter> inputParameters)
        {
            List<OutputFile> outputFiles = this.outputFilesListView.Items.Cast<ListViewItem>().Select((ListViewItem lvi) =>
            {
                return lvi.Tag as OutputFile;
            }).ToList();
            List<Parameter> pool = new List<Parameter>(this.block.Parameters.Concat(inputParameters).ToList());
            List<Parameter> collected = new List<Parameter>();
            foreach (OutputFile outputFile in outputFiles)
            {
                foreach (OutputFile.OutputParameterDesc desc in outputFile.Parameters)
                {
                    Parameter parameter = desc.Parameter;
                    string name = parameter.Name;
                    Parameter match = pool.Concat(collected).FirstOrDefault((Parameter p) => p.Name.ToUpper().Equals(name.ToUpper()));
                    if (match != null)
                    {
                        desc.Parameter = match;
                        collected.Add(match);
                        pool.Remove(match);
                    }
                    else
                    {
                        collected.Add(parameter);
                    }
                }
            }
            return collected;
        }

        /// <summary>
        /// Keeps the single File column at the list width minus 30 pixels; a 566-pixel list, for
        /// example, gets a 536-pixel column.
        /// </summary>
        private void InputOutputFilesBlockDialog_Resize(object sender, EventArgs e)
        {
            this.inputFilesListView.Columns[0].Width = this.inputFilesListView.Width - 30;
            this.outputFilesListView.Columns[0].Width = this.outputFilesListView.Width - 30;
        }

        /// <summary>
        /// Tag is the link back from a row to its file object; every method that reads the files
        /// depends on it.
        /// </summary>
        private ListViewItem ListViewItemFromFile(BaseFile file)
        {
            return new ListViewItem
            {
                Text = file.FullPath,
                Tag = file
            };
        }

        /// <summary>
        /// Removes only the first selected item; both lists have MultiSelect off.
        /// </summary>
        private void RemoveFile(ListView listView)
        {
            ListViewItem listViewItem = listView.SelectedItems.Cast<ListViewItem>().FirstOrDefault<ListViewItem>();
            if (listViewItem == null)
            {
                Helper.Information("Remove File", "Select file to remove.");
                return;
            }
            listView.Items.Remove(listViewItem);
        }
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AddFile(this.GetListView(sender as ToolStripMenuItem));
        }

        /// <summary>
        /// While the multiline box has focus there is no accept button, so Enter inserts a line
        /// break instead of clicking OK.
        /// </summary>
        private void commandsTextBox_Enter(object sender, EventArgs e)
        {
            this.AcceptButton = null;
        }

        /// <summary>
        /// Restores Enter as OK once focus leaves the commands box.
        /// </summary>
        private void commandsTextBox_Leave(object sender, EventArgs e)
        {
            this.AcceptButton = this.okButton;
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.EditFile(this.GetListView(sender as ToolStripMenuItem));
        }

        /// <summary>
        /// Activating an item (for example by double-click) opens the same editor as the Edit menu
        /// item.
        /// </summary>
        private void inputFilesListView_ItemActivate(object sender, EventArgs e)
        {
            if (this.inputFilesListView.SelectedItems.Count > 0)
            {
                this.EditFile(this.inputFilesListView);
            }
        }

        /// <summary>
        /// Validation failures return early without setting DialogResult, so the dialog stays open
        /// and the block is left untouched.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Files
            List<InputFile> inputFiles = this.inputFilesListView.Items.Cast<ListViewItem>().Select((ListViewItem lvi) =>
            {
                return lvi.Tag as InputFile;
            }).ToList<InputFile>();
            List<OutputFile> outputFiles = this.outputFilesListView.Items.Cast<ListViewItem>().Select((ListViewItem lvi) =>
            {
                return lvi.Tag as OutputFile;
            }).ToList<OutputFile>();

            // At least one input or output file is required.
            if (!inputFiles.Any() && !outputFiles.Any())
            {
                Helper.Information("No files", "There are no input or output files specified.");
                return;
            }

            // Input parameters
            List<Parameter> inputParameters = GetInputParameters();

            // Output parameters
            List<Parameter> outputParameters = GetOutputParameters(inputParameters);

            // Output parameters are resolved after the input ones, because output names are
            // matched against them. Duplicates here are the same object collected more than once,
            // meaning two output entries write one parameter.
            Parameter[] duplicate = outputParameters.Where(p => outputParameters.Count(d => d == p) > 1).Distinct().ToArray();
            if (duplicate.Any())
            {
                string parameters = duplicate.Select(p => p.Name).Aggregate((w, n) => w + ", " + n);
                Helper.Information("Parameters", string.Format("Duplicate outputparameters:\n\n{0}", parameters));
                return;
            }

            // An output name that matches an input parameter resolves to that same object, so a
            // reference Contains check finds parameters that are both read and written.
            Parameter[] intersection = outputParameters.Where(inputParameters.Contains).ToArray();
            if (intersection.Any())
            {
                string parameters = intersection.Select(p => p.Name).Aggregate((w, n) => w + ", " + n);
                Helper.Information("Parameters", string.Format("Parameters can not be input and output at the same time:\n\n{0}", parameters));
                return;
            }

            
            // The delegate evaluates the dialog's current files, commands and redirect setting
            // rather than the block's, which are still unchanged at this point. A null surface
            // aborts OK before the block is modified.
            if (this.useResponseSurfaceCheckBox.Checked)
            {
                var helper = new ResponseSurfaceHelper(inputParameters,
                    outputParameters, this.block.ResponseSurface, delegate(Dictionary<Parameter, double> variables, out Dictionary<Parameter, double> results)
                    {
                        return InputOutputFilesBlock.Compute(inputFiles, outputFiles, commandsTextBox.Text, variables, out results, redirectOutputCheckBox.Checked);
                    });
                var responseSurface = helper.GenerateResponseSurface();
                if (responseSurface == null)
                    return;

                this.block.ResponseSurface = responseSurface;
            }
            else
            {
                this.block.ResponseSurface = null;
            }
            this.block.UseResponseSurface = this.useResponseSurfaceCheckBox.Checked;

            // From here on the block takes over the dialog's file objects, including the parameter
            // references rewritten by GetInputParameters and GetOutputParameters.
            block.InputFiles.Clear();
            block.InputFiles.AddRange(inputFiles);
            block.OutputFiles.Clear();
            block.OutputFiles.AddRange(outputFiles);

            block.Commands = commandsTextBox.Text;
            block.RedirectOutput = redirectOutputCheckBox.Checked;

            // Each resolved parameter is passed with a starting value of 0.0.
            block.UpdateParameters(inputParameters.ToDictionary(p => p, p => 0.0), outputParameters.ToDictionary(p => p, p => 0.0), false);


            // Setting DialogResult closes the modal dialog with OK; this is reached only when
            // every check above has passed.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Mirrors inputFilesListView_ItemActivate for output files.
        /// </summary>
        private void outputFilesListView_ItemActivate(object sender, EventArgs e)
        {
            if (this.outputFilesListView.SelectedItems.Count > 0)
            {
                this.EditFile(this.outputFilesListView);
            }
        }

        /// <summary>
        /// GetListView may return null when the menu is not over a list view.
        /// </summary>
        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.RemoveFile(this.GetListView(sender as ToolStripMenuItem));
        }
    }
}
