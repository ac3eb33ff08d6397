/*
 * Exercises solving and multi-objective optimization end to end. It covers SolutionHelper on a
 * single equation, and the SPEA2 and SPEA2Plus genetic algorithms run both through the Optimize
 * and Load menu paths and directly. It also covers the OptimizationForm's options loading and
 * variable ticking. Models are built with CoreTests.AddRelations, and options are saved to temp
 * files that the forms load back through file dialogs answered by the shared Dialogs helpers.
 * Private fields and event handlers are reached by name through Get and Call, and result sets are
 * checked against the constraint limit and for Pareto non-dominance, with smaller objective values
 * counted as better.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DASY.Models;
using DASY.Optimization;
using DASY.Optimization.GeneticAlgorithm;
using DASY.Parameters;
using DASY.UI;
using DASY.UI.Controls;
using DASY.UI.Optimization;
using Xunit;
using static DASY.Tests.Dialogs;

namespace DASY.Tests
{
    public class OptimizationTests
    {
        static Parameter Get(Model model, string name)
        {
            // Single throws when no parameter has the name or when more than one has it.
            return model.GetParametersFromAllExpressions().Single(p => p.Name == name);
        }

        /// <summary>The algorithm's options, named in order, with the values given.</summary>
        static Dictionary<string, string> AlgorithmOptions(OptimizationAlgorithmBase algorithm, params string[] values)
        {
            // Names pair with values by position, so values must hold at least as many entries as
            // the algorithm has options, and option names must differ for ToDictionary.
            return algorithm.Options.Select((o, i) => new { o.Name, Value = values[i] }).ToDictionary(o => o.Name, o => o.Value);
        }

        /// <summary>Clicks the plot's point of solution index, as a click on the chart does.</summary>
        static void PickSolution(XYPlotForm form, int index)
        {
            // The private DataPointMouseClick handler is fetched by name and called with only the
            // chart and the point index set; the other arguments are null.
            var click = Get<XYPlotForm.DataPointMouseEventHandler>(form, "DataPointMouseClick");
            click(form.Chart, new DataPointMouseEventArgs(form.Chart, null, null, index, null, null));
        }

        static bool Dominates(double[] a, double[] b)
        {
            // a dominates b when no objective of a is larger and at least one is smaller: (1, 2)
            // dominates (1, 3), but (1, 2) against (1, 2) or against (0, 3) gives false.
            return a.Zip(b, (x, y) => x <= y).All(t => t) && a.Zip(b, (x, y) => x < y).Any(t => t);
        }

        [Fact]
        public void Solve_WritesSolutionAndOffersConvergencePlot()
        {
            var model = new Model();
            // z^3 + z rises steadily, so c = 10 has the single real root z = 2 (8 + 2 = 10).
            CoreTests.AddRelations(model, new[] { "c" }, new[] { "z" }, "z^3 + z = c");
            Parameter c = Get(model, "c");
            c.IsKnown = true;
            model.TrySetParameterValue(c, 10);

            Drive(() => SolutionHelper.Solve(model));

            double z;
            Assert.True(model.TryGetParameterValue(Get(model, "z"), out z));
            Assert.Equal(2.0, z, 4);
            // Single also fails if a plot left open elsewhere is still among the open forms.
            XYPlotForm plot = Application.OpenForms.OfType<XYPlotForm>().Single();
            Assert.Contains(plot.DataSets, d => d.Name == "Iteration");
            plot.Close();
        }

        /// <summary>
        /// f1 and f2 pull x to 0 and to 2 and both want y at 0; g = x + y <= 1.5 cuts off the part
        /// of that front with x over 1.5. The run goes through Model > Optimize (set-up loaded in
        /// the form, results saved, one picked), then Model > Load optimization results picks
        /// another from the saved file.
        /// </summary>
        [Theory]
        [InlineData(typeof(SPEA2))]
        [InlineData(typeof(SPEA2Plus))]
        public void Optimize_SavesFeasibleNonDominatedSetAndAppliesPickedSolution(Type algorithmType)
        {
            var model = new Model();
            CoreTests.AddRelations(model, new[] { "x", "y" }, new[] { "f1", "f2", "g" }, "f1 = x^2 + y", "f2 = (x - 2)^2 + y", "g = x + y");
            Parameter x = Get(model, "x"), y = Get(model, "y"), g = Get(model, "g");
            foreach (Parameter p in new[] { x, y })
            {
                p.IsKnown = true;
                p.HasLimits = true;
                p.MaxValue = 2;
            }
            // y's upper limit is narrowed to 1 after the loop set both limits to 2.
            y.MaxValue = 1;
            g.HasLimits = true;
            g.MinValue = -10;
            g.MaxValue = 1.5;

            var algorithm = (OptimizationAlgorithmBase)Activator.CreateInstance(algorithmType);
            // A directory of its own lets one recursive delete remove both files.
            string dir = Path.Combine(Path.GetTempPath(), "dasy-opt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string optionsFile = Path.Combine(dir, "options.xml"), resultsFile = Path.Combine(dir, "results.xml");
            var options = new Optimization.OptimizationOptions
            {
                Objectives = new[] { new OptimizationObjective(Get(model, "f1")), new OptimizationObjective(Get(model, "f2")) },
                Constraints = new[] { new OptimizationConstraint(g) { LimitMax = true } },
                Variables = new[] { x, y },
                Options = AlgorithmOptions(algorithm, "0.8", "0.05", "0.9", "20", "20", "12", "12"),
            };
            // The options are saved first because the optimization form loads them from this file,
            // not from the object.
            options.Save(optionsFile);

            var picked = new List<int>();
            // Routes each form a run opens: the set-up form loads the options and starts, a plot
            // picks a solution, and any other form is taken as a file dialog, given the options
            // file when its title mentions Options and the results file otherwise.
            Func<Form, bool> answer = form =>
            {
                var setup = form as OptimizationForm;
                if (setup != null)
                {
                    Call(setup, "loadOptionsButton_Click", null, EventArgs.Empty);
                    Call(setup, "startButton_Click", null, EventArgs.Empty);
                    return true;
                }
                var plot = form as XYPlotForm;
                if (plot != null)
                {
                    // The first plot picks its last point and later plots pick the first, so the
                    // two runs apply different solutions whenever there is more than one; picked
                    // keeps the indexes for the checks.
                    picked.Add(picked.Count == 0 ? plot.DataSets[0].Points.Count - 1 : 0);
                    PickSolution(plot, picked.Last());
                    return true;
                }
                return AnswerFileDialog(form, d => d.Title.Contains("Options") ? optionsFile : resultsFile);
            };

            Drive(() => new OptimizationHelper(model).Optimize(algorithm), answer);

            Parameter[] parameters = model.GetParametersFromAllExpressions().ToArray();
            // Results are read back from the saved file, which also checks that it was written and
            // parses against the model's parameters.
            List<OptimizationResult> results = XDocument.Load(resultsFile).Root.Element("optimizationResults").Elements("optimizationResult")
                .Select(e => OptimizationResult.CreateFromXml(e, parameters)).ToList();
            Assert.NotEmpty(results);
            // Every saved result must meet g <= 1.5, the constraint's upper limit.
            Assert.All(results, r => Assert.True(r.Constraints[g] <= 1.5, "constraint violated"));
            double[][] objectives = results.Select(r => new[] { r.Objectives[Get(model, "f1")], r.Objectives[Get(model, "f2")] }).ToArray();
            // No result may be dominated by any other result in the set.
            Assert.DoesNotContain(objectives, a => objectives.Any(b => Dominates(b, a)));
            double value;
            model.TryGetParameterValue(x, out value);
            // The model must now hold the x of the picked result, which relies on plot points and
            // saved results sharing one order.
            Assert.Equal(results[picked[0]].Parameters[x], value);

            // Loading offers the saved results again through the results file and a plot, where
            // the second pick is applied.
            Drive(() => new OptimizationHelper(model).Load(), answer);

            // Two picks mean exactly one plot was shown for each of the two runs.
            Assert.Equal(2, picked.Count);
            model.TryGetParameterValue(x, out value);
            Assert.Equal(results[picked[1]].Parameters[x], value);
            Directory.Delete(dir, true);

            // Two solutions and one generation: the feasible ones are often all non-dominated, and
            // an infeasible one must still rank behind them and not be a result.
            options.Options = AlgorithmOptions(algorithm, "0.8", "0.05", "0.9", "2", "2", "1", "12");
            // The small run is repeated because each run is random, so the infeasible case gets
            // many chances to arise.
            for (int run = 0; run < 20; run++)
            {
                var small = (OptimizationAlgorithmBase)Activator.CreateInstance(algorithmType);
                // Run directly rather than through the form, so Model must be set before Optimize
                // is called.
                small.Model = model;
                Assert.True(small.Optimize(options));
                Assert.All(small.GetResults(), r => Assert.True(r.Constraints[g] <= 1.5, "constraint violated"));
            }
        }

        /// <summary>
        /// One variable x in [0; 2] with f1 = x^2 and f2 = (x - 2)^2, which leave no candidate
        /// dominated, and f3 if given.
        /// </summary>
        static Model OneVariable(string f3 = null)
        {
            var model = new Model();
            // A null f3 is dropped, so the model ends up with two objectives or three.
            string[] relations = new[] { "f1 = x^2", "f2 = (x - 2)^2", f3 }.Where(r => r != null).ToArray();
            // Output names are the first two characters of each relation, so "f2 = (x - 2)^2"
            // gives f2; this holds only while names are two characters long.
            CoreTests.AddRelations(model, new[] { "x" }, relations.Select(r => r.Substring(0, 2)).ToArray(), relations);
            Parameter x = Get(model, "x");
            x.IsKnown = true;
            x.HasLimits = true;
            x.MaxValue = 2;
            return model;
        }

        /// <summary>Every parameter but x as an objective, x as the variable, and options as given.</summary>
        static Optimization.OptimizationOptions OneVariableOptions(Model model, OptimizationAlgorithmBase algorithm, params string[] values)
        {
            Parameter x = Get(model, "x");
            return new Optimization.OptimizationOptions
            {
                Objectives = model.GetParametersFromAllExpressions().Where(p => p != x).Select(p => new OptimizationObjective(p)).ToArray(),
                Constraints = new OptimizationConstraint[0],
                Variables = new[] { x },
                Options = AlgorithmOptions(algorithm, values),
            };
        }

        /// <summary>Runs the algorithm with population 20 for 5 generations.</summary>
        static void OptimizeOneVariable(OptimizationAlgorithmBase algorithm, string archiveSize, string f3 = null)
        {
            algorithm.Model = OneVariable(f3);
            // Optimize must report success; archiveSize goes in as the fourth option.
            Assert.True(algorithm.Optimize(OneVariableOptions(algorithm.Model, algorithm, "0.8", "0.05", "0.9", archiveSize, "20", "5", "12")));
        }

        /// <summary>
        /// f3 is NaN for x over about 0.77 (the powers overflow), or the same for every x: the
        /// archive still fills with non-dominated candidates, none of them NaN.
        /// </summary>
        [Theory]
        [InlineData(typeof(SPEA2), "f3 = x*10^(400*x)/10^(400*x)")]
        [InlineData(typeof(SPEA2Plus), "f3 = x*10^(400*x)/10^(400*x)")]
        [InlineData(typeof(SPEA2Plus), "f3 = x - x")]
        public void Optimize_NaNOrEqualObjectiveValuesStillGiveResults(Type algorithmType, string f3)
        {
            var algorithm = (OptimizationAlgorithmBase)Activator.CreateInstance(algorithmType);
            // An archive size of 10 matches the least number of results asserted below.
            OptimizeOneVariable(algorithm, "10", f3);

            OptimizationResult[] results = algorithm.GetResults();
            Assert.True(results.Length >= 10, results.Length + " results");
            // No objective value in any result may be NaN, even where f3 evaluates to NaN.
            Assert.All(results, r => Assert.DoesNotContain(r.Objectives.Values, double.IsNaN));
        }

        [Fact]
        public void SPEA2Plus_ArchivesKeepArchiveSizeNotPopulationSize()
        {
            var algorithm = new SPEA2Plus();
            // An archive size of 5 against a population of 20, so a count of 20 below would show
            // archives sized by population.
            OptimizeOneVariable(algorithm, "5");

            Assert.Equal(5, Get<List<Genome>>(algorithm, "archiveObjectives").Count);
            Assert.Equal(5, Get<List<Genome>>(algorithm, "archiveVariables").Count);
        }

        /// <summary>
        /// Loading the same options file twice leaves each objective and variable once, so
        /// unticking a variable clears it.
        /// </summary>
        [Fact]
        public void OptimizationForm_LoadingOptionsTwiceHoldsEachOnce()
        {
            Model model = OneVariable();
            Parameter x = Get(model, "x");
            var algorithm = new SPEA2();
            string optionsFile = Path.Combine(Path.GetTempPath(), "dasy-opt-" + Guid.NewGuid().ToString("N") + ".xml");
            // The options keep the algorithm's current values, so only the objectives and
            // variables in the file matter here.
            OneVariableOptions(model, algorithm, algorithm.Options.Select(o => o.Value).ToArray()).Save(optionsFile);

            using (var form = new OptimizationForm(model, algorithm))
            {
                Drive(() =>
                {
                    // The same file is loaded twice in a row, so any doubling would show in the
                    // lists below.
                    Call(form, "loadOptionsButton_Click", null, EventArgs.Empty);
                    Call(form, "loadOptionsButton_Click", null, EventArgs.Empty);
                }, f => AnswerFileDialog(f, d => optionsFile));
                // f1 and f2 held once each give 2; a doubled load would give 4.
                Assert.Equal(2, Get<List<OptimizationObjective>>(form, "objectives").Count);

                // The row is found by the item's Tag, which holds the parameter.
                int row = Get<MyListView>(form, "parametersListView").Items.Cast<ListViewItem>().Single(i => i.Tag == x).Index;
                // The event says the row goes from Checked to Unchecked, as when a user unticks
                // it.
                Call(form, "parametersListView_ItemCheck", null, new ItemCheckEventArgs(row, CheckState.Unchecked, CheckState.Checked));
                Assert.DoesNotContain(x, Get<List<Parameter>>(form, "variables"));
            }
            // The options file is deleted only after the form has been disposed.
            File.Delete(optionsFile);
        }
    }
}
