/*
 * Runs a chain of solver steps as one block. For each step, the block's input values are copied
 * into the step model's parameters that share a UID, the model is solved, the solved values are
 * written back, and the block's outputs are read from that model. Cloning copies each step, cache
 * clearing reaches every step's model, and steps are saved and loaded under a 'steps' XML element
 * after the base block's data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DASY.Parameters;
using DASY.Solver;
using System.Xml.Linq;

namespace DASY.Blocks.Sequence
{
	public class SequenceBlock : CustomBlock
	{
		private const string DefaultName = "Sequence";
		/// <summary>
		/// Shared across all instances; each constructor call takes the next number, giving names
		/// such as 'Sequence 0', 'Sequence 1'.
		/// </summary>
		private static int sequencesNum = 0;
		
		public SequenceBlock()
			: base(string.Format("{0} {1}", DefaultName, sequencesNum++), string.Empty)
		{
			Steps = new List<SequenceStep>();
		}
		
		public override string BlockTypeName
		{
			get { return DefaultName; }
		}
		
		public IList<SequenceStep> Steps { get; private set; }

		public override void ClearCache()
		{
			base.ClearCache();
			if (Steps != null)
			{
				foreach (SequenceStep step in Steps)
				{
					step.Method.Model.ClearCache();
				}
			}
		}

		public override object Clone()
		{
			var clone = (SequenceBlock)base.Clone();
			clone.Steps = Steps.Select(s => (SequenceStep)s.Clone()).ToList();
			return clone;
		}
		
		public override string Compute(Dictionary<Parameter, double> variables, out Dictionary<Parameter, double> results)
        {
			// Outputs whose UID appears in no step's model are left out of results.
			results = new Dictionary<Parameter, double>(RightParameters.Count);
			string message;
			
			foreach (var step in Steps)
			{
				if (step.Method == null || step.Method.Model == null)
				{
					message = string.Format("Model for next step of sequence block '{0}' is null.", this.Name);
					return message;
				}
				
				// Model parameters are matched to block parameters by UID, not by object;
				// ToDictionary throws if two model parameters share a UID.
				var modelParameters = step.Method.Model.GetParametersFromAllExpressions().ToDictionary(p => p.UID);
				Func<Parameter, bool> exist = p => modelParameters.ContainsKey(p.UID);
				foreach (var p in LeftParameters.Where(exist))
				{
					// variables must hold a value for each input parameter found in this model.
					step.Method.Model.TrySetParameterValue(modelParameters[p.UID], variables[p]);
				}

				if (step.WaitForUserConfirmation)
				{
					message = string.Format("Next step '{0}' of sequence block '{1}' requires user confirmation. Press OK to proceed.", step.Method.Model.Name, this.Name);
					// Compute does not look at any answer from the notice, so the step always
					// proceeds after it.
					Global.Information("Continue", message, false, true);
				}
				
				var solver = SolverAlgorithmBase.PrepareSolver(step.Method.Model, null);
				if (solver == null)
				{
					message = string.Format("Can not prepare solver to compute step '{0}' of sequence block '{1}'.", step.Method.Model.Name, this.Name);
					return message;
				}

				var solverResult = solver.Solve(false);
				if (solverResult.Error)
				{
					message = string.Format("Error on step '{0}' of sequence block '{1}': {2}", step.Method.Model.Name, this.Name, solverResult.Message);
					return message;
				}
				
				// Writing the solved values into the model lets TryGetParameterValue below return
				// them.
				foreach (var p in solver.ParameterValues)
				{
					step.Method.Model.TrySetParameterValue(p.Key, p.Value);
				}
				
				foreach (var p in RightParameters.Where(exist))
				{
					double value;
					if (!step.Method.Model.TryGetParameterValue(modelParameters[p.UID], out value))
					{
						message = string.Format("Parameter '{0}' was not found in step '{1} of sequence block '{2}'.", p.Name, step.Method.Model.Name, this.Name);
						return message;
					}
					// A later step that holds the same output parameter overwrites the earlier value.
					results[p] = value;
				}
			}

			// Null means every step succeeded; any failure returns its message instead, and later
			// steps do not run.
			return null;
		}

		public override bool FromXml(XElement blockElement, IList<Parameter> parameters)
		{
			if (!base.FromXml(blockElement, parameters))
				return false;

			var stepsElement = blockElement.Element("steps");
			if (stepsElement == null)
			{
				Global.Error("Create sequence block from XML", "XML element 'steps' was not found.", true, true);
				return false;
			}

			// Steps are appended in XML order; a step that fails to load stops loading, with the
			// earlier ones already added.
			foreach (var stepE in stepsElement.Elements("step"))
			{
				var step = SequenceStep.CreateFromXml(stepE);
				if (step == null) return false;
				Steps.Add(step);
			}

			return true;
		}

		public override XElement ToXml()
		{
			var blockE = base.ToXml();
			var stepsE = new XElement("steps");
			foreach (var step in Steps)
			{
				stepsE.Add(step.ToXml());
			}
			blockE.Add(stepsE);
			return blockE;
		}
	}
}
