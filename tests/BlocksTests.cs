/*
 * Tests the model's blocks. Most tests build a block by answering its edit dialogs in code,
 * setting controls and calling handlers found by name, then solve the model and check parameter
 * values. The input/output files block is wired to a shell script that squares x through in.txt
 * and out.txt and appends one line to runs.log per run, so the log's length counts the runs. One
 * test lets the solver find x from a given y; another samples the script on a response-surface
 * grid once and then interpolates without running it. The sequence-block tests check step order,
 * confirmations and which step's output wins, and the rest cover copying, output files and
 * response-surface edge cases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DASY.Blocks;
using DASY.Blocks.InputOutputFiles;
using DASY.Blocks.Sequence;
using DASY.Models;
using DASY.Parameters;
using DASY.UI.Blocks;
using DASY.UI.Blocks.InputOutputFiles;
using DASY.UI.Controls;
using DASY.UI.Parameters;
using Xunit;
using static DASY.Tests.Dialogs;

namespace DASY.Tests
{
    public class BlocksTests
    {
        /// <summary>
        /// Types a cell as the user does: the list's editor opens, takes the text and commits.
        /// </summary>
        static void TypeIn(MyListView list, ListViewItem item, int column, string text)
        {
            list.StartEdit(item, column);
            var editor = Get<Control>(list, "editor");
            var comboBox = editor as ComboBox;
            // Columns whose editor is a ComboBox take the text as the selected item, so it must
            // match one of the list's entries exactly; any other editor gets it as plain text.
            if (comboBox != null) comboBox.SelectedItem = text; else editor.Text = text;
            list.EndEdit(true);
        }

        /// <summary>
        /// An input/output files block made in its dialogs: x goes to in.txt, the test's script
        /// writes "y = x*x" to out.txt and a line to runs.log on each run, y is read back.
        /// </summary>
        static InputOutputFilesBlock EditFilesBlock(Model model, string dir, params Func<Form, bool>[] more)
        {
            string script = Path.Combine(dir, "square.sh"), input = Path.Combine(dir, "in.txt"), output = Path.Combine(dir, "out.txt");
            // awk reads x from the input file, passed as $1, and writes "y = x*x" with 17
            // significant digits to the output file, passed as $2, so no precision is lost on the
            // way back; for x = 3 it writes "y = 9". Each run also appends one line to the log,
            // passed as $3.
            File.WriteAllText(script, "awk '{ printf \"y = %.17g\\n\", $1 * $1 }' \"$1\" > \"$2\"\necho run >> \"$3\"\n");
            var block = new InputOutputFilesBlock { ParentModel = model };
            model.Blocks.Add(block);

            // Handlers passed in more are appended to the three here, so a caller can answer
            // dialogs that only its case opens, such as the response-surface definition.
            Drive(() => Assert.True(BlockEditHelper.Edit(block)), new[]
            {
                On<InputOutputFilesBlockDialog>(d =>
                {
                    var inputs = Get<ListView>(d, "inputFilesListView");
                    // Each file row is built with the dialog's own method and selected before
                    // EditFile, which opens the matching file dialog handled below for that row.
                    inputs.Items.Add((ListViewItem)Call(d, "ListViewItemFromFile", new InputFile()));
                    inputs.Items[0].Selected = true;
                    Call(d, "EditFile", inputs);
                    var outputs = Get<ListView>(d, "outputFilesListView");
                    // The sample text "y = 4" gives the output dialog something to search; it
                    // shows up as 4 in column 5 of the parameter row.
                    outputs.Items.Add((ListViewItem)Call(d, "ListViewItemFromFile", new OutputFile(block) { FullPath = output, Text = "y = 4\n" }));
                    outputs.Items[0].Selected = true;
                    Call(d, "EditFile", outputs);
                    Get<TextBox>(d, "commandsTextBox").Text = string.Format("sh {0} {1} {2} {3}", script, input, output, Path.Combine(dir, "runs.log"));
                    // Checked only when extra handlers are given, so only the response-surface
                    // test opens the definition dialog.
                    Get<CheckBox>(d, "useResponseSurfaceCheckBox").Checked = more.Any();
                    Ok(d);
                }),
                On<InputFileDialog>(d =>
                {
                    Get<TextBox>(d, "pathTextBox").Text = input;
                    // The input file holds nothing but the value of x, which is the single field
                    // awk reads.
                    Get<RichTextBox>(d, "textTextBox").Text = "<%x%>";
                    Ok(d);
                }),
                On<OutputFileDialog>(d =>
                {
                    Call(d, "addButton_Click", null, EventArgs.Empty);
                    var list = Get<MyListView>(d, "parametersListView");
                    TypeIn(list, list.Items[0], 0, "y");
                    TypeIn(list, list.Items[0], 1, "y =");
                    TypeIn(list, list.Items[0], 4, "3");
                    Assert.Equal("4", list.Items[0].SubItems[5].Text);
                    Get<CheckBox>(d, "deleteCheckBox").Checked = true;
                    Ok(d);
                })
            }.Concat(more).ToArray());

            Assert.Equal(new[] { "x" }, block.LeftParameters.Select(p => p.Name));
            Assert.Equal(new[] { "y" }, block.RightParameters.Select(p => p.Name));
            Assert.Equal(input, block.InputFiles.Single().FullPath);
            Assert.Equal("<%x%>", block.InputFiles.Single().Text);
            Assert.True(block.OutputFiles.Single().DeleteBeforeEachIteration);
            Assert.Equal("y =", block.OutputFiles.Single().Parameters.Single().SearchString);
            return block;
        }

        static string TempDir()
        {
            // A fresh folder named by a GUID keeps the script, the data files and the log apart
            // from other runs; each test deletes it in finally.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void FilesBlockRunsItsCommandOnEachIterationOfASolve()
        {
            string dir = TempDir();
            try
            {
                var model = new Model();
                var block = EditFilesBlock(model, dir);
                Assert.Contains("square.sh", block.Commands);

                // y = 9 is given, x is found by the solver through the script.
                Parameter x = block.LeftParameters[0], y = block.RightParameters[0];
                y.IsKnown = true;
                model.TrySetParameterValue(y, 9);
                model.TrySetParameterValue(x, 1);
                SolutionHelper.Solve(model);

                double value;
                Assert.True(model.TryGetParameterValue(x, out value));
                Assert.Equal(3, value, 4);
                // More than two lines in the log means the script ran on several solver
                // iterations, not just once.
                Assert.True(File.ReadAllLines(Path.Combine(dir, "runs.log")).Length > 2);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FilesBlockComputesThroughItsResponseSurfaceBetweenGridPoints()
        {
            string dir = TempDir();
            try
            {
                var model = new Model();
                // Drive answers "yes" to generating the surface.
                var block = EditFilesBlock(model, dir, On<ResponseSurfaceDefinitionDialog>(d =>
                {
                    var list = Get<MyListView>(d, "rangesListView");
                    // A range from 0 to 2 with 3 points gives the grid 0, 1 and 2, so generating
                    // the surface runs the script three times and leaves three log lines.
                    TypeIn(list, list.Items[0], 1, "0");
                    TypeIn(list, list.Items[0], 2, "2");
                    TypeIn(list, list.Items[0], 3, "3");
                    Ok(d);
                }));
                Assert.True(block.UseResponseSurface);
                Assert.Equal(3, File.ReadAllLines(Path.Combine(dir, "runs.log")).Length);

                // Between the grid points 1 (y = 1) and 2 (y = 4) the surface is linear; the
                // script is not run again.
                Parameter x = block.LeftParameters[0], y = block.RightParameters[0];
                x.IsKnown = true;
                model.TrySetParameterValue(x, 1.5);
                SolutionHelper.Solve(model);

                double value;
                Assert.True(model.TryGetParameterValue(y, out value));
                // Linear between (1, 1) and (2, 4): 1 + 0.5 × (4 − 1) = 2.5. The log still has
                // three lines, so the value came from the surface and not from a new run.
                Assert.Equal(2.5, value, 6);
                Assert.Equal(3, File.ReadAllLines(Path.Combine(dir, "runs.log")).Length);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SequenceBlockSolvesItsStepsInOrder()
        {
            var model = new Model();
            var block = new SequenceBlock { ParentModel = model };
            model.Blocks.Add(block);

            // Steps are added as "second" then "first" and moved; each asks for confirmation and
            // has its input (known) and output chosen in the input/output dialog.
            Drive(() => Assert.True(BlockEditHelper.Edit(block)),
                On<InputOutputParameters>(d =>
                {
                    var list = Get<MyListView>(d, "parametersListView");
                    foreach (ListViewItem item in list.Items)
                        TypeIn(list, item, 1, ((Parameter)item.Tag).IsKnown ? "Input" : "Output");
                    Ok(d);
                }),
                On<SequenceBlockDialog>(d =>
                {
                    var steps = Get<MyListView>(d, "stepsListView");
                    // Steps are entered in the wrong order on purpose: "second" (d = c + 10)
                    // first, then "first" (b = 2*a).
                    foreach (var step in new[] { new[] { "second", "c", "d", "d = c + 10" }, new[] { "first", "a", "b", "b = 2*a" } })
                    {
                        Call(d, "addToolStripMenuItem_Click", null, EventArgs.Empty);
                        // The row just added is the last one in the list, and it is the one that
                        // gets named and edited.
                        ListViewItem item = steps.Items[steps.Items.Count - 1];
                        TypeIn(steps, item, 0, step[0]);
                        // "Yes" in column 1 is what the later check on WaitForUserConfirmation
                        // expects for every step.
                        TypeIn(steps, item, 1, "Yes");
                        var relations = CoreTests.AddRelations(Get<ModelView>(d, "modelView").Model, new[] { step[1] }, new[] { step[2] }, step[3]);
                        // Marking the step's input as known makes the following input/output
                        // dialog list it as Input.
                        relations.LeftParameters[0].IsKnown = true;
                        Call(d, "inputOutputButton_Click", null, EventArgs.Empty);
                    }
                    // After this move, the order checked below is "first", then "second".
                    Call(d, "upToolStripMenuItem_Click", null, EventArgs.Empty);
                    Ok(d);
                }));

            Assert.Equal(new[] { "first", "second" }, block.Steps.Select(s => s.Method.Model.Name));
            Assert.All(block.Steps, s => Assert.True(s.WaitForUserConfirmation));
            Assert.Equal(new[] { "a", "c" }, block.LeftParameters.Select(p => p.Name).OrderBy(n => n));
            Assert.Equal(new[] { "b", "d" }, block.RightParameters.Select(p => p.Name).OrderBy(n => n));

            var messages = new List<string>();
            // The handler is global, so it is reset in finally to keep other tests from writing
            // into this list.
            Global.NotificationHandler = (type, title, text, log, show) => messages.Add(text);
            try
            {
                foreach (Parameter p in block.LeftParameters)
                {
                    p.IsKnown = true;
                    // With a = 3 and c = 5, the steps give b = 2 × 3 = 6 and d = 5 + 10 = 15.
                    model.TrySetParameterValue(p, p.Name == "a" ? 3 : 5);
                }
                SolutionHelper.Solve(model);
            }
            finally
            {
                Global.NotificationHandler = null;
            }

            Dictionary<string, double> values = model.GetAllParameterValues().ToDictionary(p => p.Key.Name, p => p.Value);
            Assert.Equal(6, values["b"], 6);
            Assert.Equal(15, values["d"], 6);
            // The first two "Next step" messages name the steps in the order they are solved.
            var confirmations = messages.Where(m => m.StartsWith("Next step")).Take(2).ToList();
            Assert.Contains("'first'", confirmations[0]);
            Assert.Contains("'second'", confirmations[1]);
        }

        [Fact]
        public void CopiedBlockOwnsItsParameters()
        {
            RelationsBlock block = CoreTests.AddRelations(new Model(), new[] { "x" }, new[] { "y" }, "y = 2*x");
            Block copy = block.Copy();
            copy.Name = "copy";
            // Each parameter of the copy reports the copy's name as its path, so none of them is
            // still tied to the original block.
            Assert.All(copy.Parameters, p => Assert.Equal("copy", p.GetPathToBlock()));
        }

        [Fact]
        public void OutputFileMovedToABlockWithoutItsParameterSaysSo()
        {
            var file = new OutputFile(null);
            file.Parameters.Add(new OutputFile.OutputParameterDesc { Name = "y", Parameter = new Parameter("y") });
            // The new block has no parameter y, so moving the file there returns false.
            Assert.False(file.ChangeBlock(new InputOutputFilesBlock()));
        }

        [Fact]
        public void ResponseSurfaceWithOnePointOnARangeGivesThatPointsValue()
        {
            Parameter x = new Parameter("x") { HasLimits = true, MinValue = 0, MaxValue = 2 }, y = new Parameter("y");
            var surface = new ResponseSurface(new[] { x }, new[] { y }, new[] { 1 }, ResponseSurface.Algorithm.MultiLinear);
            surface.AddPoint(new[] { 0 }, new[] { 7.0 });
            Dictionary<Parameter, double> results;
            // One point per range means a single sample, at 0 with y = 7, so any x gives 7. A null
            // return goes with a filled result, here for x = 1.5.
            Assert.Null(surface.GetValues(new Dictionary<Parameter, double> { { x, 1.5 } }, out results));
            Assert.Equal(7, results[y]);
        }

        [Fact]
        public void ResponseSurfaceIsNotGeneratedWithoutInputs()
        {
            ResponseSurface surface = null;
            Global.ComputeDelegate compute = (Dictionary<Parameter, double> variables, out Dictionary<Parameter, double> results) =>
            {
                results = null;
                // If the helper ever called compute, this error text would come back instead of
                // results.
                return "Not to be run.";
            };
            // No window is expected; the definition dialog, if shown, is confirmed.
            Drive(() => surface = new ResponseSurfaceHelper(new List<Parameter>(), new[] { new Parameter("y") }, null, compute).GenerateResponseSurface(),
                  On<ResponseSurfaceDefinitionDialog>(Ok));
            Assert.Null(surface);
        }

        [Fact]
        public void SequenceBlockTakesAnOutputTwoStepsHoldFromTheLaterStep()
        {
            var block = new SequenceBlock();
            var relations = new[] { "b = 2*a", "b = a + 10" }.Select(relation =>
            {
                var step = new SequenceStep();
                block.Steps.Add(step);
                return CoreTests.AddRelations(step.Method.Model, new[] { "a" }, new[] { "b" }, relation);
            }).ToList();
            Parameter a = relations[0].LeftParameters[0], b = relations[0].RightParameters[0];
            // Sharing UIDs makes the two steps' a and b the same parameters, so the block gets one
            // input and one output.
            relations[1].LeftParameters[0].UID = a.UID;
            relations[1].RightParameters[0].UID = b.UID;
            relations.ForEach(r => r.LeftParameters[0].IsKnown = true);
            block.UpdateParameters(new Dictionary<Parameter, double> { { new Parameter("a") { UID = a.UID }, 0 } },
                                   new Dictionary<Parameter, double> { { new Parameter("b") { UID = b.UID }, 0 } }, false);

            Dictionary<Parameter, double> results;
            Assert.Null(block.Compute(new Dictionary<Parameter, double> { { block.LeftParameters[0], 3 } }, out results));
            // For a = 3 the steps give 6 and 3 + 10 = 13; the expected 13 is the later step's
            // result.
            Assert.Equal(13, results[block.RightParameters[0]], 6);
        }
    }
}
