using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DASY.Models;
using DASY.Optimization;
using DASY.Optimization.GeneticAlgorithm;
using DASY.Parameters;
using DASY.UI;
using DASY.UI.Optimization;
using Xunit;

namespace DASY.Tests
{
    public class OptimizationTests
    {
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        static Parameter Get(Model model, string name)
        {
            return model.GetParametersFromAllExpressions().Single(p => p.Name == name);
        }

        /// <summary>
        /// Runs job with "yes" to every question while a timer, ticking inside the modal loops the
        /// job opens, hands each new window to answer. A window answer does not know (a message
        /// box, say) fails the test and every window is closed, so nothing blocks.
        /// </summary>
        static void Drive(Action job, Func<Form, bool> answer)
        {
            var seen = new HashSet<Form>();
            Exception failure = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                if (failure != null)
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                        open.Close();
                    return;
                }
                // Answered through BeginInvoke, so this tick is over before an answer opens a
                // modal window of its own (Mono does not tick a timer again inside its handler).
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && seen.Add(f)).ToList())
                    form.BeginInvoke((MethodInvoker)(() =>
                    {
                        try
                        {
                            bool progress = form.GetType().IsGenericType && form.GetType().GetGenericTypeDefinition() == typeof(ProcessForm<>);
                            if (!(progress || answer(form)))
                                throw new Exception("Unexpected window: " + form.Text);
                        }
                        catch (Exception ex)
                        {
                            failure = failure ?? ex;
                        }
                    }));
            };
            Global.QuestionHandler = (title, text) => true;
            timer.Start();
            try
            {
                job();
            }
            finally
            {
                timer.Dispose();
                Global.QuestionHandler = null;
            }
            if (failure != null)
                throw failure;
        }

        /// <summary>Types a path into the (Mono) file dialog the form belongs to and confirms it.</summary>
        static bool AnswerFileDialog(Form form, Func<FileDialog, string> path)
        {
            var dialog = form.GetType().GetField("owner", Private)?.GetValue(form) as FileDialog;
            if (dialog == null)
                return false;
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(dialog)).Text = path(dialog);
            ((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(dialog)).PerformClick();
            return true;
        }

        /// <summary>Clicks the plot's point of solution index, as a click on the chart does.</summary>
        static void PickSolution(XYPlotForm form, int index)
        {
            var click = (XYPlotForm.DataPointMouseEventHandler)typeof(XYPlotForm).GetField("DataPointMouseClick", Private).GetValue(form);
            click(form.Chart, new DataPointMouseEventArgs(form.Chart, null, null, index, null, null));
        }

        static bool Dominates(double[] a, double[] b)
        {
            return a.Zip(b, (x, y) => x <= y).All(t => t) && a.Zip(b, (x, y) => x < y).Any(t => t);
        }

        [Fact]
        public void Solve_WritesSolutionAndOffersConvergencePlot()
        {
            var model = new Model();
            CoreTests.AddRelations(model, new[] { "c" }, new[] { "z" }, "z^3 + z = c");
            Parameter c = Get(model, "c");
            c.IsKnown = true;
            model.TrySetParameterValue(c, 10);

            Drive(() => SolutionHelper.Solve(model), form => false);

            double z;
            Assert.True(model.TryGetParameterValue(Get(model, "z"), out z));
            Assert.Equal(2.0, z, 4);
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
            y.MaxValue = 1;
            g.HasLimits = true;
            g.MinValue = -10;
            g.MaxValue = 1.5;

            var algorithm = (OptimizationAlgorithmBase)Activator.CreateInstance(algorithmType);
            string dir = Path.Combine(Path.GetTempPath(), "dasy-opt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string optionsFile = Path.Combine(dir, "options.xml"), resultsFile = Path.Combine(dir, "results.xml");
            var values = new[] { "0.8", "0.05", "0.9", "20", "20", "12", "12" };
            new Optimization.OptimizationOptions
            {
                Objectives = new[] { new OptimizationObjective(Get(model, "f1")), new OptimizationObjective(Get(model, "f2")) },
                Constraints = new[] { new OptimizationConstraint(g) { LimitMax = true } },
                Variables = new[] { x, y },
                Options = algorithm.Options.Select((o, i) => new { o.Name, Value = values[i] }).ToDictionary(o => o.Name, o => o.Value),
            }.Save(optionsFile);

            var picked = new List<int>();
            Func<Form, bool> answer = form =>
            {
                var setup = form as OptimizationForm;
                if (setup != null)
                {
                    typeof(OptimizationForm).GetMethod("loadOptionsButton_Click", Private).Invoke(setup, new object[] { null, EventArgs.Empty });
                    typeof(OptimizationForm).GetMethod("startButton_Click", Private).Invoke(setup, new object[] { null, EventArgs.Empty });
                    return true;
                }
                var plot = form as XYPlotForm;
                if (plot != null)
                {
                    picked.Add(picked.Count == 0 ? plot.DataSets[0].Points.Count - 1 : 0);
                    PickSolution(plot, picked.Last());
                    return true;
                }
                return AnswerFileDialog(form, d => d.Title.Contains("Options") ? optionsFile : resultsFile);
            };

            Drive(() => new OptimizationHelper(model).Optimize(algorithm), answer);

            Parameter[] parameters = model.GetParametersFromAllExpressions().ToArray();
            List<OptimizationResult> results = XDocument.Load(resultsFile).Root.Element("optimizationResults").Elements("optimizationResult")
                .Select(e => OptimizationResult.CreateFromXml(e, parameters)).ToList();
            Assert.NotEmpty(results);
            Assert.All(results, r => Assert.True(r.Constraints[g] <= 1.5, "constraint violated"));
            double[][] objectives = results.Select(r => new[] { r.Objectives[Get(model, "f1")], r.Objectives[Get(model, "f2")] }).ToArray();
            Assert.DoesNotContain(objectives, a => objectives.Any(b => Dominates(b, a)));
            double value;
            model.TryGetParameterValue(x, out value);
            Assert.Equal(results[picked[0]].Parameters[x], value);

            Drive(() => new OptimizationHelper(model).Load(), answer);

            Assert.Equal(2, picked.Count);
            model.TryGetParameterValue(x, out value);
            Assert.Equal(results[picked[1]].Parameters[x], value);
            Directory.Delete(dir, true);
        }
    }
}
