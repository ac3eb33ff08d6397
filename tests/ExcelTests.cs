/*
 * Runs the Excel block against workbooks that ClosedXML writes to the temp folder, along three
 * paths. In the first, the block is set up through its settings dialog, saved, reloaded and
 * solved. In the second, the add-range dialog reads parameter names from a column of the sheet. In
 * the third, autoresolve fails on a missing sheet or a missing file. Dialogs are answered by
 * handlers from the shared Dialogs helpers, set up before the code that opens them, and each test
 * deletes its files in a finally block so that a failed assertion leaves none behind.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using DASY.Blocks;
using DASY.Models;
using DASY.Parameters;
using DASY.Solver;
using Excel;
using Xunit;
using static DASY.Tests.Dialogs;

namespace DASY.Tests
{
    public class ExcelTests
    {
        /// <summary>
        /// Sheet 1: names in column A, x in B2, y in B3, z = x*y + x^2 in B4, a text in B5.
        /// </summary>
        private static string CreateWorkbook()
        {
            // A GUID name keeps repeated or parallel runs from sharing a file; the caller owns the
            // returned file and must delete it.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            using (var book = new XLWorkbook())
            {
                IXLWorksheet sheet = book.AddWorksheet("Model");
                sheet.Cell("A2").Value = "x, mm";
                sheet.Cell("B2").Value = 1.0;
                sheet.Cell("A3").Value = "y";
                sheet.Cell("B3").Value = 1.0;
                sheet.Cell("A4").Value = "z";
                // With x = 2 and y = 3 this gives 2*3 + 2^2 = 10, the value the solving test
                // expects for z.
                sheet.Cell("B4").FormulaA1 = "B2*B3+B2^2";
                sheet.Cell("A5").Value = "note";
                sheet.Cell("B5").Value = "text";
                book.SaveAs(file);
            }
            return file;
        }

        [Fact]
        public void ExcelBlockFromLibrarySolvesToWorkbookFormula()
        {
            string book = CreateWorkbook();
            // The model file sits beside the workbook under the same GUID name, so it is unique
            // too and is removed with it.
            string modelFile = Path.ChangeExtension(book, ".DASYModel");
            BlockType type = Global.BlockTypes["Excel"];
            // The Excel block must come from the loaded plugin types, so the lookup is also
            // checked to be a plugin.
            Assert.True(type.IsPlugin);
            var model = new Model { Name = "excel" };
            Block block = Block.CreateFromType(type.Type);
            block.ParentModel = model;
            model.Blocks.Add(block);

            // This fills the settings dialog that Edit opens: x and y are written into B2 and B3,
            // and z is read back from the formula in B4.
            EventHandler fill = OnDialog<ExcelFileSettingsForm>(form =>
            {
                form.ExcelFile = book;
                form.Cells = new[]
                {
                    new ExcelCell { Worksheet = 1, Cell = "B2", Parameter = "x", Type = (int)ExcelCellType.Write },
                    new ExcelCell { Worksheet = 1, Cell = "B3", Parameter = "y", Type = (int)ExcelCellType.Write },
                    new ExcelCell { Worksheet = 1, Cell = "B4", Parameter = "z", Type = (int)ExcelCellType.Read }
                };
                Ok(form);
            });
            try
            {
                // Edit must report a modified model, which shows that the cells from the dialog
                // were taken.
                Assert.Equal(Block.BlockEditResult.ModelModified, block.Edit());
                // Saving and reloading checks that the cell list survives the model file;
                // everything below uses only the reloaded block.
                model.SaveAs(modelFile);
                Model loaded = Model.LoadFromFile(modelFile);
                Block excel = loaded.Blocks.Single();
                // Only the written cells become left parameters, so z, the read cell, must not
                // appear among them.
                Assert.Equal(new[] { "x", "y" }, excel.LeftParameters.Select(p => p.Name).OrderBy(n => n));
                Parameter x = excel.LeftParameters.Single(p => p.Name == "x");
                Parameter y = excel.LeftParameters.Single(p => p.Name == "y");
                // Both inputs are marked known so that the solver takes them as given and solves
                // for z.
                x.IsKnown = y.IsKnown = true;

                // Second set: 3*(-1) + 3^2 = 6, where the negative y checks that the sign reaches
                // the workbook unchanged.
                foreach (double[] set in new[] { new[] { 2.0, 3.0, 10.0 }, new[] { 3.0, -1.0, 6.0 } })
                {
                    Assert.True(loaded.TrySetParameterValue(x, set[0]));
                    Assert.True(loaded.TrySetParameterValue(y, set[1]));
                    // A fresh solver is prepared for each set, after both values have been set.
                    SolverAlgorithmBase solver = SolverAlgorithmBase.PrepareSolver(loaded);
                    SolverResult result = solver.Solve(true);
                    Assert.False(result.Error, result.Message);
                    Assert.Equal(set[2], solver.ParameterValues.Single(p => p.Key.Name == "z").Value, 6);
                }
            }
            finally
            {
                // The idle handler is unhooked even on failure so it cannot answer dialogs opened
                // by later tests.
                Application.Idle -= fill;
                File.Delete(book);
                File.Delete(modelFile);
            }
        }

        [Fact]
        public void AddRangeTakesParameterNamesFromWorkbook()
        {
            string book = CreateWorkbook();
            // ExcelFile is set before the range is added because the names column is read from
            // this workbook.
            using (var form = new ExcelFileSettingsForm { ExcelFile = book })
            {
                EventHandler fill = OnDialog<AddRangeForm>(addRange =>
                {
                    Get<TextBox>(addRange, "rangeTextBox").Text = "B2:B5";
                    Get<TextBox>(addRange, "parameterNamesColumnTextBox").Text = "a";
                    Get<CheckBox>(addRange, "autoresolveCheckBox").Checked = true;
                    // Index 1 of the type list must mean Read, as the last assertion checks.
                    Get<ComboBox>(addRange, "typeComboBox").SelectedIndex = 1;
                    addRange.DialogResult = DialogResult.OK;
                });
                try
                {
                    // The menu handler is called directly, as a click would call it, and opens the
                    // add-range dialog that the idle handler fills.
                    Call(form, "addRangeToolStripMenuItem_Click", null, EventArgs.Empty);

                    // B5 holds no number, so its row is left out; "x, mm" gives the name x.
                    ExcelCell[] cells = form.Cells.OrderBy(c => c.Cell).ToArray();
                    Assert.Equal(new[] { "B2:x", "B3:y", "B4:z" }, cells.Select(c => c.Cell + ":" + c.Parameter));
                    Assert.All(cells, c => Assert.Equal((int)ExcelCellType.Read, c.Type));
                }
                finally
                {
                    Application.Idle -= fill;
                    File.Delete(book);
                }
            }
        }

        [Fact]
        public void AutoresolveThatFailsStillQuitsExcel()
        {
            string book = CreateWorkbook();
            using (var form = new ExcelFileSettingsForm())
            {
                try
                {
                    // First the workbook has no sheet 2, then the file is missing.
                    foreach (var input in new[] { Tuple.Create(book, 2), Tuple.Create(book + ".missing.xlsx", 1) })
                    {
                        form.ExcelFile = input.Item1;
                        // Excel's running count is taken before each attempt, so any instance the
                        // failed autoresolve leaves open shows up as a difference afterwards.
                        int running = Microsoft.Office.Interop.Excel.Application.Running, errors = 0;
                        Drive(() => Call(form, "addRangeToolStripMenuItem_Click", null, EventArgs.Empty),
                            On<AddRangeForm>(addRange =>
                            {
                                Get<TextBox>(addRange, "rangeTextBox").Text = "B2:B4";
                                Get<NumericUpDown>(addRange, "sheetNumericUpDown").Value = input.Item2;
                                Get<TextBox>(addRange, "parameterNamesColumnTextBox").Text = "a";
                                Get<CheckBox>(addRange, "autoresolveCheckBox").Checked = true;
                                addRange.DialogResult = DialogResult.OK;
                            }),
                            box =>
                            {
                                // Only boxes titled Error are counted and closed; false marks any
                                // other form as not handled here.
                                if (box.Text != "Error")
                                    return false;
                                errors++;
                                box.Close();
                                return true;
                            });

                        // Each bad input must give exactly one error and add no cells from the
                        // failed range.
                        Assert.Equal(1, errors);
                        Assert.Empty(form.Cells);
                        Assert.Equal(running, Microsoft.Office.Interop.Excel.Application.Running);
                    }
                }
                finally
                {
                    File.Delete(book);
                }
            }
        }
    }
}
