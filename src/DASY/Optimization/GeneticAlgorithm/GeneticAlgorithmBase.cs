/*
 * Base for genetic optimizers that store each variable as a fixed-width slice of bits in a Genome.
 * CreateFirstGeneration fills the first entry of Generations with random genomes.
 * UpdateObjectivesAndConstraints evaluates a genome: it writes the decoded values into the
 * solver's parameters, solves, and copies the objectives, constraints and all parameter values
 * back onto the genome. BitsPerGene and PopulationSize must be set before CreateFirstGeneration
 * runs, since it reads them. Progress updates add a generation header to the log, and stopping
 * cancels the shared cancellation token.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DASY.Parameters;
using DASY.Solver;

namespace DASY.Optimization.GeneticAlgorithm
{
	public abstract class GeneticAlgorithmBase : OptimizationAlgorithmBase
	{
		#region Fields

		/// <summary>
		/// Each inner list is one population; CreateFirstGeneration appends the first one.
		/// </summary>
		protected readonly List<List<Genome>> Generations = new List<List<Genome>>();
		protected readonly Random Random = new Random();
		/// <summary>
		/// Holds 2^BitsPerGene, the number of distinct integers one gene can take;
		/// CreateFirstGeneration sets it before CreateRandomGenome reads it.
		/// </summary>
		private long _pow2;

		#endregion

		#region Constructor

		protected GeneticAlgorithmBase()
		{
			// MaximumIterations reports this value, so it stays 1 until a derived class sets the
			// generation count.
			GenerationsNum = 1;
		}

		#endregion

		#region Public Methods

		public override int MaximumIterations { get { return GenerationsNum; } }

		public override void StopOptimization()
		{
			CancellationTokenSource.Cancel();
		}

		#endregion

		#region Protected Methods

		protected override void OnUpdateProgress(int iteration)
		{
			base.OnUpdateProgress(iteration);

			if (WriteLog)
			{
				WriteToLog(string.Format("{0}{1}Generation {2}:{1}{0}{1}", "===========================================================",
					Environment.NewLine, iteration));
			}
		}
		
		protected int BitsPerGene { get; set; }
		protected double Crossover { get; set; }
		protected int GenerationsNum { get; set; }
		protected int GenomeLength { get; set; }
		protected double Mutation { get; set; }
		protected int PopulationSize { get; set; }
		protected int ArchiveSize { get; set; }

		#endregion

		#region Private Methods

		protected void CreateFirstGeneration()
		{
			// For example, BitsPerGene = 10 gives 1024, so each gene draws an integer from 0 to
			// 1023.
			_pow2 = 1L << BitsPerGene;
			var firstPopulation = new List<Genome>(PopulationSize);
			for (var i = 0; i < PopulationSize; i++)
			{
				firstPopulation.Add(CreateRandomGenome());
			}
			Generations.Add(firstPopulation);
		}

		/// <summary>
		/// The spread of objective i across the solutions, which scales its distances. For example,
		/// values from 10 to 30 give a spread of 20, so a difference of 5 contributes 0.25. NaN
		/// values are left out, and a spread near zero is replaced by 1 to avoid dividing by zero.
		/// </summary>
		protected static double ObjectiveSpread(IEnumerable<Genome> solutions, int i)
		{
			// DefaultIfEmpty puts a single 0 in place of an empty sequence, so Max and Min do not
			// throw when every value is NaN; the spread is then 0 and becomes 1.
			double[] values = solutions.Select(s => s.Objectives[i]).Where(v => !double.IsNaN(v)).DefaultIfEmpty().ToArray();
			double spread = Math.Abs(values.Max() - values.Min());
			return spread < 1e-20 ? 1 : spread;
		}

		/// <summary>
		/// Update objective functions and constraints
		/// </summary>
		/// <param name="genome">Genome to evaluate</param>
		/// <returns>True if successful, false otherwise</returns>
		protected bool UpdateObjectivesAndConstraints(Genome genome)
		{
			// A genome whose Objectives are already set keeps its earlier results, so each genome
			// is solved at most once after a successful evaluation.
			var geneValues = genome.GetVariableValues(Variables);

			// Already ok
			if (genome.Objectives != null)
				return true;

			// Update solver parameters
			for (int j = 0; j < Variables.Count; j++)
				Solver.ParameterValues[Variables[j]] = geneValues[j];

			// Solve
			var solverResult = Solver.Solve(true);
			// On failure Objectives stays null, so a later call solves this genome again.
			if (solverResult.Error)
			{
				Global.Error("Genetic Algorithm", string.Format("Error while evaluating fitness function: {0}", solverResult.Message), true, false);
				return false;
			}

			// Evaluate current point
			genome.Objectives = Objectives.Select(g => Solver.ParameterValues[g.Parameter]).ToArray();
			genome.Constraints = Constraints.Select(c => Solver.ParameterValues[c.Parameter]).ToArray();
			genome.ConstraintViolations = Constraints.Select(c => c.GetViolation(Solver.ParameterValues[c.Parameter])).ToArray();
			genome.ConstraintViolation = genome.ConstraintViolations.Sum();
			// The genome is feasible only when the summed violations are essentially zero and no
			// objective is NaN; violations of 0 and 0.3 sum to 0.3 and make it infeasible.
			genome.Feasible = Math.Abs(genome.ConstraintViolation) < 1e-20
			                  && genome.Objectives.All(o => !double.IsNaN(o));

			// Store parameter values
			genome.Parameters = AllParameters.ToDictionary(p => p, p => Solver.ParameterValues[p]);

			// Log
			if (WriteLog && genome.Feasible)
			{
				var sb = new StringBuilder();
				sb.Append("Variables:   ");
				sb.Append(Variables.Select((v, i) => string.Format("{0} = {1}", v.Name, geneValues[i].ToString(CultureInfo.InvariantCulture))).Aggregate((w, n) => w + "; " + n));
				sb.AppendLine();
				sb.Append("Objectives:  ");
				sb.Append(Objectives.Select((o, i) => string.Format("{0} = {1}", o.Parameter.Name, genome.Objectives[i].ToString(CultureInfo.InvariantCulture))).Aggregate((w, n) => w + "; " + n));
				sb.AppendLine();
				// Constraints are listed only when there are any, since Aggregate throws on an
				// empty sequence.
				if (Constraints.Count > 0)
				{
					sb.Append("Constraints: ");
					sb.Append(Constraints.Select((c, i) => string.Format("{0} = {1}", c.Parameter.Name, genome.Constraints[i].ToString(CultureInfo.InvariantCulture))).Aggregate((w, n) => w + "; " + n));
					sb.AppendLine();
				}

				WriteToLog(sb.ToString());
			}

			return true;
		}

		private Genome CreateRandomGenome()
		{
			var result = new Genome(Variables.Count, BitsPerGene);

			var bitBuffer = new bool[64];
			for (var j = 0; j < Variables.Count; j++)
			{
				// NextDouble is below 1, so rnd lies from 0 to _pow2 - 1; its bytes become bits
				// with the lowest bit first, and the first BitsPerGene of them fill gene j's
				// slice. For example, with 3 bits, rnd = 5 stores 1, 0, 1.
				var rnd = (long)(Random.NextDouble() * _pow2);
				var bits = new BitArray(BitConverter.GetBytes(rnd));
				bits.CopyTo(bitBuffer, 0);
				Array.Copy(bitBuffer, 0, result.Genes, j * BitsPerGene, BitsPerGene);
			}

			return result;
		}

		#endregion
	}
}
