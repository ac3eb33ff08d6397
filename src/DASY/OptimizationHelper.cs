/*
 * Runs model optimization from the UI and lets the user apply one of its solutions. Optimize gets
 * options from a dialog, runs the algorithm behind a ProcessExecutor that polls OnGetProgress and
 * OnGetStatus, saves the results to XML and hands them to ChooseSolution. Load reads such an XML
 * file back and goes to the same ChooseSolution step. ChooseSolution plots each objective and, on
 * a confirmed click, writes that solution's parameter values into the model. Save and Load share
 * one layout: a root optimizationResults holding optimizationObjectives and a nested
 * optimizationResults element.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Linq;
using DASY.Models;
using DASY.Optimization;
using DASY.Parameters;
using DASY.UI;
namespace DASY
{
    internal class OptimizationHelper
    {
        #region Fields

        /// <summary>
        /// Model whose parameters Load matches against and whose values a chosen solution
        /// overwrites.
        /// </summary>
        private readonly Model _model;
        /// <summary>
        /// Assigned only in Optimize; OnGetProgress and OnGetStatus dereference it, so they are
        /// valid only after that assignment.
        /// </summary>
        private OptimizationAlgorithmBase _algorithm;
        /// <summary>
        /// Recreated on each ChooseSolution call and shared by the hover handlers: enter fills and
        /// shows it, leave hides it.
        /// </summary>
        private CalloutAnnotation _annotation;
        private XYPlotForm _form;
        #endregion // Fields
        #region Initialization

        public OptimizationHelper(Model model)
        {
            _model = model;
        }
        #endregion // Initialization
        #region Methods
        /// <summary>
        /// Model > Optimize: asks for the set-up in OptimizationForm, runs the algorithm behind the
        /// progress window (Stop ends it after the current step and keeps what was found), saves
        /// the results and lets the user pick the solution to write into the model.
        /// </summary>
        public void Optimize(OptimizationAlgorithmBase algorithm)
        {
            OptimizationOptions options;
            // The options are copied out before the using block ends, because the run happens
            // after the dialog is disposed.
            using (var form = new UI.Optimization.OptimizationForm(_model, algorithm))
            {
                // No options means the model could not be prepared; that error is already shown.
                if (form.OptimizationOptions == null || form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                options = form.OptimizationOptions;
            }
            // Set before the executor is built, since the progress and status callbacks read
            // _algorithm while the run is going.
            _algorithm = algorithm;
            _algorithm.Model = _model;
            // The executor runs Optimize, passes StopOptimization as the stop action and polls the
            // two callbacks for the progress window; a false result from Execute is treated as an
            // aborted run.
            var executor = new ProcessExecutor<bool>(() => _algorithm.Optimize(options), _algorithm.StopOptimization, OnGetProgress, OnGetStatus, "Starting optimization ...");
            if (!executor.Execute())
            {
                Global.Error("Optimization", "Optimization is aborted due to an error. See the log for details.", true, true);
                return;
            }
            OptimizationResult[] solutions = _algorithm.GetResults();
            if (solutions.Length == 0)
            {
                Global.Information("Optimization", "Optimization found no feasible solutions.", true, true);
                return;
            }
            // Save comes first, and cancelling its file dialog only skips saving; the user still
            // goes on to choose a solution.
            Save(options.Objectives, solutions);
            ChooseSolution(options.Objectives.ToList(), solutions);
        }
        public void Load()
        {
            // All parameters in the model
            Parameter[] parameters;
            // Every parameter found in the model's expressions is passed to each CreateFromXml
            // call together with its XML element.
            parameters = _model.GetParametersFromAllExpressions().ToArray();
            List<OptimizationObjective>
                objectives = new List<OptimizationObjective>();
            List<OptimizationResult>
                solutions = new List<OptimizationResult>();
            using (OpenFileDialog dialog = new OpenFileDialog
            {
                Title = "Open optimization results",
                Filter = "XML Files (*.xml)|*.xml"
            })
            {
                // Open file
                XDocument xdoc;
                double version;
                string errors;
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // A non-empty error string means the file could not be read; it is shown and
                // nothing is loaded.
                errors = Xml.LoadFromFile(dialog.FileName, out xdoc, out version);
                if (!string.IsNullOrEmpty(errors))
                {
                    Global.Error("Load optimization results", errors, true, true);
                    return;
                }
                // Root element of the optimization results
                XElement
                    result = xdoc.Element("optimizationResults");
                if (result == null)
                {
                    Global.Error("Load optimization results", "Root element 'optimizationResults' is not found.", true, true);
                    return;
                }
                // Collection of objectives
                XElement optimizationObjectives;
                optimizationObjectives = result.Element("optimizationObjectives");
                if (optimizationObjectives == null)
                {
                    Global.Error("Load optimization results", "Element 'optimizationObjectives' is not found.", true, true);
                    return;
                }
                // Collection of results
                XElement resultValues;
                // Element only looks at direct children, so this finds the inner
                // optimizationResults written by Save, not the root with the same name.
                resultValues = result.Element("optimizationResults");
                if (resultValues == null)
                {
                    Global.Error("Load optimization results", "Element 'optimizationResults' is not found.", true, true);
                    return;
                }
                // Parse all objectives
                foreach (var element in optimizationObjectives.Elements("optimizationObjective"))
                {
                    OptimizationObjective
                        objective = OptimizationObjective.CreateFromXml(element, parameters);
                    // A null objective ends the whole load with no message from this method, and
                    // no partial set is shown.
                    if (objective == null)
                    {
                        return;
                    }
                    objectives.Add(objective);
                }
                // Parse all results
                foreach (var element in resultValues.Elements("optimizationResult"))
                {
                    OptimizationResult
                        solution = OptimizationResult.CreateFromXml(element, parameters);
                    if (solution == null)
                    {
                        return;
                    }
                    solutions.Add(solution);
                }
                // Check count
                if (objectives.Count == 0)
                {
                    // The counts are checked only after parsing, so a file with valid elements but
                    // none of one kind still fails here.
                    Global.Error("Load optimization results", "Optimization objectives count is 0.", true, true);
                    return;
                }
                if (solutions.Count == 0)
                {
                    Global.Error("Load optimization results", "Optimization results count is 0.", true, true);
                    return;
                }
            }
            // Choose solution
            ChooseSolution(objectives, solutions);
        }
        /// <summary>
        /// Builds one point series per objective, where point i of every series comes from
        /// solutions[i]. For example, 3 solutions and 2 objectives give 2 series of 3 points each.
        /// A handler's args.Index therefore maps straight back into solutions. Each solution's
        /// Objectives is looked up by the objective's Parameter.
        /// </summary>
        private void ChooseSolution(IList<OptimizationObjective> objectives, IList<OptimizationResult> solutions)
        {
            // Prepare data sets
            List<XYPlotForm.DataSet>
                dataSets = new List<XYPlotForm.DataSet>();
            foreach (OptimizationObjective objective in objectives)
            {
                dataSets.Add(new XYPlotForm.DataSet
                {
                    Name = objective.Parameter.Name,
                    Points = solutions.Select(s => s.Objectives[objective.Parameter]).ToArray(),
                    PlotType = XYPlotForm.PlotType.Points
                });
            }
            // Callout annotation
            _annotation = new CalloutAnnotation()
            {
                Alignment = ContentAlignment.MiddleLeft
            };
            // Show form
            _form = new XYPlotForm() { Text = "Select solution" };
            _form.DataSets.AddRange(dataSets);
            _form.Chart.Annotations.Add(_annotation);
            // Joins one "name = value" line per objective. Aggregate has no seed, so it needs at
            // least one objective.
            _form.DataPointMouseEnter += (sender, args) =>
            {
                OptimizationResult solution = solutions[args.Index];
                string text;
                text = objectives.Select(o => string.Format("{0} = {1}", o.Parameter.Name, solution.Objectives[o.Parameter])).Aggregate((w, n) => w + "\n" + n);
                _annotation.Text = text;
                _annotation.AnchorDataPoint = args.DataPoint;
                _annotation.Visible = true;
            };
            _form.DataPointMouseLeave += (sender, args) =>
            {
                _annotation.Visible = false;
            };
            _form.DataPointMouseClick += (sender, args) =>
            {
                // The click handler rebuilds the same text as the hover handler so the user can
                // confirm the values before they are applied.
                OptimizationResult solution = solutions[args.Index];
                string text;
                text = objectives.Select(o => string.Format("{0} = {1}", o.Parameter.Name, solution.Objectives[o.Parameter])).Aggregate((w, n) => w + "\n" + n);
                bool
                    selected = Global.YesNoQuestion("Select solution", string.Format("Do you want to select this solution?\n\n{0}", text));
                if (selected)
                {
                    // Each variable value goes through TrySetParameterValue one by one, and
                    // Modified is set afterwards whatever those calls return.
                    foreach (var pair in solution.Parameters)
                    {
                        _model.TrySetParameterValue(pair.Key, pair.Value);
                    }
                    _model.Modified = true;
                    // Closing the form ends the ShowDialog call at the bottom of this method.
                    _form.Close();
                }
            };
            // CSV export: columns are objectives, then constraints, then variables, in the key
            // order of solutions[0]. Each row reads values with those same keys, so the columns
            // line up. Values are separated by semicolons and written with the invariant culture,
            // so a row looks like "1.5;0.2;3".
            _form.ExportData += () =>
            {
                // Guards the solutions[0] reads that build the header.
                if (solutions.Count == 0)
                {
                    Global.Information("Export optimization results", "No results to export.", false, true);
                    return;
                }
                using (SaveFileDialog dialog = new SaveFileDialog
                {
                    Title = "Export optimization results",
                    Filter = "CSV Files (*.csv)|*.csv|Text Files (*.txt)|*.txt"
                })
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    using (StreamWriter writer = new
           StreamWriter(dialog.FileName))
                    {
                        // Write header
                        Parameter[]
                            objectiveParameters = solutions[0].Objectives.Keys.ToArray(),
                            constraintParameters = solutions[0].Constraints.Keys.ToArray(),
                            variableParameters = solutions[0].Variables.Keys.ToArray();
                        // Aggregate has no seed here either, so the header needs at least one
                        // objective, constraint or variable key.
                        writer.WriteLine((from p in objectiveParameters.Concat(constraintParameters).Concat(variableParameters)
                                          select p.Name).Aggregate((w,
                       n) => w + ";" + n));
                        foreach (OptimizationResult solution in solutions)
                        {
                            // Write values
                            writer.WriteLine((from objective in objectiveParameters
                                              select solution.Objectives[objective].ToString(CultureInfo.InvariantCulture)).Concat(from constraint in constraintParameters
                                                               select solution.Constraints[constraint].ToString(CultureInfo.InvariantCulture)).Concat(from variable in variableParameters
                                                                                select solution.Variables[variable].ToString(CultureInfo.InvariantCulture)).Aggregate((w, n) => w + ";" + n));
                        }
                    }
                }
            };
            // The dialog is modal, so the form is disposed only after the user closes it or picks
            // a solution.
            _form.ShowDialog();
            _form.Dispose();
        }
        /// <summary>
        /// Writes the objectives and solutions in the layout Load expects. Cancelling the dialog
        /// writes nothing and returns normally.
        /// </summary>
        private void Save(IEnumerable<OptimizationObjective> objectives, IEnumerable<OptimizationResult> solutions)
        {
            using (SaveFileDialog dialog = new SaveFileDialog
            {
                Title = "Save optimization results",
                Filter = "XML Files (*.xml)|*.xml"
            })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                XElement result = new XElement("optimizationResults");
                // Objectives
                XElement optimizationObjectives;
                optimizationObjectives = new XElement("optimizationObjectives");
                foreach (OptimizationObjective objective in objectives)
                {
                    optimizationObjectives.Add(objective.ToXml());
                }
                // Values
                XElement resultValues;
                resultValues = new XElement("optimizationResults");
                foreach (OptimizationResult solution in solutions)
                {
                    resultValues.Add(solution.ToXml());
                }
                // Append to result
                result.Add(optimizationObjectives);
                result.Add(resultValues);
                // Writing the file is left to Xml.SaveToFile, which is given the root element, a
                // title and the chosen path.
                Xml.SaveToFile(result, "Optimization results", dialog.FileName);
            }
        }
        /// <summary>
        /// The cast forces floating-point division, so 25 of 100 iterations gives 0.25.
        /// </summary>
        private double OnGetProgress()
        {
            return (double)_algorithm.CurrentIteration / _algorithm.MaximumIterations;
        }
        private string OnGetStatus()
        {
            // Gives status text such as "Optimization is in progress ... (25 / 100)".
            return string.Format("Optimization is in progress ... ({0} / {1})", _algorithm.CurrentIteration, _algorithm.MaximumIterations);
        }
        #endregion // Methods
    }
}
