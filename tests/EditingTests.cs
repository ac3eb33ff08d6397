/*
 * Tests the editing dialogs by driving the real windows through the Dialogs helpers. OnDialog
 * queues an answer for the next modal dialog, and Drive answers every window a job opens, failing
 * on any that no answer takes. Get and Call reach the private fields and handlers a user would
 * touch. Each test makes an edit through a dialog, then checks the model it changed, and some go
 * on to solve that model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DASY.Blocks;
using DASY.Blocks.InputOutputFiles;
using DASY.Connections;
using DASY.Models;
using DASY.Parameters;
using DASY.Solver;
using DASY.UI;
using DASY.UI.Blocks;
using DASY.UI.Blocks.InputOutputFiles;
using DASY.UI.Controls;
using DASY.UI.Parameters;
using Xunit;
using static DASY.Tests.Dialogs;

namespace DASY.Tests
{
    public class EditingTests
    {
        [Fact]
        public void RelationsDialogOkReplacesRelationsAndParameters()
        {
            Model model = CoreTests.BuildModel();
            var block = (RelationsBlock)model.Blocks[0];
            // The answer is registered before Edit because Edit shows the dialog modally and
            // returns only after it closes.
            OnDialog<RelationsBlockDialog>(d =>
            {
                // The line break splits the text into two relations. The comment line is kept in
                // Relations but gives no expression, and y = 3*z replaces the old parameters with
                // input z and output y.
                Get<TextBox>(d, "relationsTextBox").Text = "// doubled\ny = 3*z";
                Ok(d);
            });

            Assert.True(BlockEditHelper.Edit(block));
            Assert.Equal(new[] { "// doubled", "y = 3*z" }, block.Relations);
            Assert.Single(block.Expressions);
            Assert.Equal("z", block.LeftParameters.Single().Name);
            Assert.Equal("y", block.RightParameters.Single().Name);
            // The new input must name this block as its owner.
            Assert.Same(block, block.LeftParameters[0].Block);
        }

        [Fact]
        public void RelationsDialogOffersNoEditOfAParameterName()
        {
            Model model = CoreTests.BuildModel();
            using (var dialog = new RelationsBlockDialog((RelationsBlock)model.Blocks[0]))
            {
                // Shown without a modal loop, so StartEdit can run directly on the list.
                dialog.Show();
                var right = Get<MyListView>(dialog, "rightParametersListView");
                right.StartEdit(right.Items[0], 0);
                // Column 0 of the output list is the name, and no editor TextBox appears for it.
                Assert.Empty(right.Controls.OfType<TextBox>());
            }
        }

        [Fact]
        public void FilesDialogOkSharesOneParameterOfANameInTwoInputFiles()
        {
            var model = new Model();
            var block = new InputOutputFilesBlock { ParentModel = model };
            model.Blocks.Add(block);
            // Drive fails the test if Edit opens any window other than the files dialog.
            Drive(() => Assert.True(BlockEditHelper.Edit(block)), On<InputOutputFilesBlockDialog>(d =>
            {
                var inputs = Get<ListView>(d, "inputFilesListView");
                foreach (string name in new[] { "a.txt", "b.txt" })
                    inputs.Items.Add((ListViewItem)Call(d, "ListViewItemFromFile", new InputFile { FullPath = name, Text = "<%a%>" }));
                Ok(d);
            }));

            Parameter a = block.LeftParameters.Single();
            Assert.Equal("a", a.Name);
            // One parameter object named a is shared by both files rather than one per file.
            Assert.All(block.InputFiles, f => Assert.Same(a, f.Parameters.Single()));
        }

        [Fact]
        public void SplitterDialogRemovesOutputAndItsConnectionEnd()
        {
            var model = new Model();
            RelationsBlock target = CoreTests.AddRelations(model, new[] { "w" }, new[] { "z" }, "z = w*w");
            var splitter = new SplitterBlock { ParentModel = model };
            model.Blocks.Add(splitter);
            var connection = new Connection();
            // The connection starts at the splitter's second output, which goes away when the
            // outputs are cut to one.
            connection.SetBegin(splitter.RightParameters[1], splitter);
            connection.SetEnd(target.LeftParameters[0], target);
            model.Connections.Add(connection);
            OnDialog<SplitterBlockDialog>(d =>
            {
                Get<NumericUpDown>(d, "outputsNumericUpDown").Value = 1;
                Ok(d);
            });

            Assert.True(BlockEditHelper.Edit(splitter));
            Assert.Equal(1, splitter.NumberOfOutputs);
            Assert.Null(connection.BeginParameter);
            // Only the start of the connection is cleared; its end on the target stays.
            Assert.Same(target.LeftParameters[0], connection.EndParameter);
        }

        [Fact]
        public void ParametersManagerOkWritesValueAndLimitsThatTheSolverUses()
        {
            Model model = CoreTests.BuildModel();
            Parameter x = model.Blocks[0].LeftParameters[0];
            using (var form = new ParametersManagerForm(model))
            {
                form.Show();
                // Showing parameters from all blocks puts x in the list so its row can be found by
                // text.
                Get<CheckBox>(form, "showParametersFromAllBlocksCheckBox").Checked = true;
                var list = Get<MyListView>(form, "parametersListView");
                OnDialog<SetParameterValueDialog>(d =>
                {
                    Get<TextBox>(d, "valueTextBox").Text = "5";
                    Ok(d);
                });
                // Editing column 1 of x's row opens the value dialog, which sets x to 5.
                list.StartEdit(list.Items.Cast<ListViewItem>().Single(i => i.Text == "x"), 1);
                OnDialog<SetParameterLimitsDialog>(d =>
                {
                    d.HasLimits = true;
                    Get<TextBox>(d, "minValueTextBox").Text = "1";
                    Get<TextBox>(d, "maxValueTextBox").Text = "6";
                    Ok(d);
                });
                // Editing column 3 opens the limits dialog, which sets limits from 1 to 6.
                list.StartEdit(list.Items.Cast<ListViewItem>().Single(i => i.Text == "x"), 3);
                Ok(form);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            Assert.True(x.HasLimits);
            Assert.Equal(new[] { 1.0, 6.0 }, new[] { x.MinValue, x.MaxValue });
            SolverAlgorithmBase solver = SolverAlgorithmBase.PrepareSolver(model);
            Assert.False(solver.Solve(true).Error);
            // The solver uses the new value, so y = 2*5 + 1 = 11.
            Assert.Equal(11, solver.ParameterValues.Single(p => p.Key.Name == "y").Value, 3);
        }

        [Fact]
        public void ParametersExportToALockedFileShowsTheError()
        {
            Model model = CoreTests.BuildModel();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            var errors = new List<string>();
            // Notification titles are collected, and exactly one, the export error, is expected.
            Global.NotificationHandler = (type, title, text, log, show) => errors.Add(title);
            try
            {
                // Held open without sharing, as a program that locks the file does.
                using (File.Open(file, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var form = new ParametersManagerForm(model))
                {
                    form.Show();
                    Get<CheckBox>(form, "showParametersFromAllBlocksCheckBox").Checked = true;
                    // The file is typed in the save dialog and replacing it is confirmed.
                    Drive(() => Call(form, "buttonExport_Click", null, EventArgs.Empty), box =>
                    {
                        // The save dialog gets the locked file's path. Any other window except the
                        // form, such as the replace question, is closed with OK, and every window
                        // counts as answered.
                        if (!AnswerFileDialog(box, d => file) && box != form)
                            box.DialogResult = DialogResult.OK;
                        return true;
                    });
                }
            }
            finally
            {
                Global.NotificationHandler = null;
                File.Delete(file);
            }

            Assert.Equal(new[] { "Export parameters" }, errors);
        }

        [Fact]
        public void ParameterBoundToConstantStaysKnownWhenUnchecked()
        {
            Model model = CoreTests.BuildModel();
            Parameter x = model.Blocks[0].LeftParameters[0];
            model.Constants.Add(new Constant { Name = "g", Value = 9.81 });
            // Binding x to the constant g makes the form treat x as a constant parameter.
            x.Constant = model.Constants[0];
            using (var form = new ParametersManagerForm(model))
            {
                form.Show();
                Get<CheckBox>(form, "showParametersFromAllBlocksCheckBox").Checked = true;
                var list = Get<MyListView>(form, "parametersListView");
                // Unchecking a constant-bound parameter opens a "Constant parameter" window, which
                // is simply closed.
                OnDialog<Form>(d => d.Close(), "Constant parameter");
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "x").Checked = false;
                Ok(form);
            }

            // x stays known despite the unchecked box.
            Assert.True(x.IsKnown);
        }

        [Fact]
        public void RenameFromModelViewRenamesBlockAndMarksModel()
        {
            Model model = CoreTests.BuildModel();
            Block block = model.Blocks[0];
            // Modified is cleared first so the check below proves the rename set it.
            model.Modified = false;
            var view = new ModelView(model);
            // The private RenameBlock acts on the selected blocks, so the block is selected
            // through that private list.
            Get<List<Block>>(view, "selectedBlocks").Add(block);
            OnDialog<RenameBlockDialog>(d =>
            {
                Get<TextBox>(d, "nameTextBox").Text = "Pump";
                Ok(d);
            });

            Call(view, "RenameBlock");
            Assert.Equal("Pump", block.Name);
            Assert.True(model.Modified);
        }

        [Fact]
        public void UpdatePathsFindsMissingFileInListedDirectory()
        {
            string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(directory);
            File.WriteAllText(Path.Combine(directory, "in.txt"), "");
            var model = new Model();
            var block = new InputOutputFilesBlock { ParentModel = model };
            model.Blocks.Add(block);
            // The input file points into a directory that does not exist, while a file of the same
            // name sits in the new directory.
            var file = new InputFile { FullPath = Path.Combine(Path.GetTempPath(), "missing", "in.txt") };
            block.InputFiles.Add(file);
            // Answers every message box and gives the directories dialog the directory.
            try
            {
                Drive(() => new ModelView(model).UpdateFullPaths(new Block[] { block }),
                    On<DirectoriesListDialog>(d =>
                    {
                        Get<ListBox>(d, "directoriesListBox").Items.Add(directory);
                        d.DialogResult = DialogResult.OK;
                    }),
                    On<Form>(form => form.DialogResult = form.Text == "Some files were not found" ? DialogResult.Yes : DialogResult.OK));
            }
            finally
            {
                Directory.Delete(directory, true);
            }

            Assert.Equal(Path.Combine(directory, "in.txt"), file.FullPath);
        }

        [Fact]
        public void ListViewEditCancelledByHandlerKeepsOldText()
        {
            using (var form = new Form())
            {
                // In-place editing is enabled with one column, so StartEdit on column 0 opens a
                // TextBox over the item.
                var list = new MyListView { View = View.Details, EditInPlace = true };
                list.Columns.Add("Name", 100);
                ListViewItem item = list.Items.Add("old");
                form.Controls.Add(list);
                form.Show();
                string newValue = null;
                list.AfterFieldEdit += (sender, e) =>
                {
                    newValue = e.NewValue;
                    // Cancelling in the handler must keep the item's old text even though the
                    // handler sees the new one.
                    e.Cancel = true;
                };

                list.StartEdit(item, 0);
                list.Controls.OfType<TextBox>().Single().Text = "new";
                // Ending the edit raises AfterFieldEdit and must remove the editor TextBox.
                list.EndEdit(true);

                Assert.Equal("new", newValue);
                Assert.Equal("old", item.Text);
                Assert.Empty(list.Controls.OfType<TextBox>());
            }
        }
    }
}
