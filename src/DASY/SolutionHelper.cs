/*
 * Solves a model in two steps, each behind a progress window: preparing the solver, then solving.
 * It then writes the solver's parameter values into the model, logs the elapsed time and reports
 * the outcome. On request it plots each parameter's value per iteration.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DASY.Models;
using DASY.Solver;
using DASY.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace DASY
{
	internal static class SolutionHelper
	{
		#region Methods

		public static void Solve(Model model)
		{
			// Prepare model
			model.ClearCache();

			// Start solving
			Global.Log("Starting solution...");
			Global.Log(string.Format("Using {0} solver.", Settings.SolverName));

			// Started and stopped around each Execute call, so the logged time covers only
			// preparing and solving.
			Stopwatch
				watch = new Stopwatch();

			var preparing = new ProcessExecutor<SolverAlgorithmBase>(
				() => SolverAlgorithmBase.PrepareSolver(model, null),
				status: () => "Preparing solver", message: "Preparing solver");

			watch.Start();
			SolverAlgorithmBase
				solver = preparing.Execute();
			// A null solver means preparation failed; the method returns before the model is
			// touched.
			if (solver == null)
			{
				return;
			}

			watch.Stop();
			var solving = new ProcessExecutor<SolverResult>(
				() => solver.Solve(false), status: () => solver.Status, message: solver.Status);

			watch.Start();
			SolverResult
				result = solving.Execute();
			watch.Stop();

			// Update model
			model.Modified = true;
			// Values are written back even when the result reports an error.
			foreach (var pair in solver.ParameterValues)
			{
				model.TrySetParameterValue(pair.Key, pair.Value);
			}

			Global.Log(string.Format("Solution is done in {0} ms.", watch.ElapsedMilliseconds));

			// Show dialog
			bool
				convergence = false;
			// After an error, the convergence plot is offered when at least one iteration ran.
			// After success it is offered only for more than one iteration.
			if (result.Error)
			{
				Global.Error("Solution is abborted", string.Format("Solution aborted due to error: {0}", result.Message), true, false);

				string
					question = string.Format("Solution aborted due to error: {0}", result.Message) + (result.Iterations > 0 ? "\n\nDo you want to see solution convergence progress?" : string.Empty);
				if (result.Iterations > 0)
				{
					convergence = Global.YesNoQuestion("Solution is aborted", question);
				}
				else
				{
					Global.Error("Solution is aborted", question, false, true);
				}
			}
			else
			{
				string
					message = result.Iterations > 0 ? string.Format("Solution is done in {0} iterations.", result.Iterations) : "Solution is done without iterations.",
					messageAddon = string.IsNullOrEmpty(result.Message) ? string.Empty : string.Format("\nSolver message: {0}", result.Message),
					question = result.Iterations > 1 ? "\n\nDo you want to see solution convergence process?" : string.Empty;
				Global.Log(string.IsNullOrEmpty(result.Message) ? message : string.Format("{0} Solver message: {1}", message, result.Message));

				string
					plainText = string.Format("{0}{1}{2}", message, messageAddon, question);
				if (result.Iterations > 1)
				{
					convergence = Global.YesNoQuestion("Solution is done", plainText);
				}
				else
				{
					Global.Information("Solution is done", plainText, false, true);
				}
			}
			// Show convergence
			if (convergence)
			{
				var form = new XYPlotForm();
				var x = new List<double>();
				// The x values 0 to n-1 come from the length of the first parameter's history.
				// First throws if the solver has no parameters.
				for (int i = 0; i < solver.Parameters.Values.First().Count; i++)
				{
					x.Add(i);
				}
				form.DataSets.Add(new XYPlotForm.DataSet { Name = "Iteration", Points = x });
				foreach (var pair in solver.Parameters)
				{
					form.DataSets.Add(new XYPlotForm.DataSet
					{
						Name = pair.Key.GetPathWithName(),
						Points = pair.Value
					});
				}

				// Show is not modal, so the plot stays open while the user goes on working.
				form.Show();
			}
			return;
		}
		#endregion // Methods
	}
}
