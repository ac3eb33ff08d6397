/*
 * Holds one candidate solution: a flat bit array with a fixed number of bits per variable, plus
 * fields for fitness, objectives, constraint values, violations, feasibility and a snapshot of
 * parameter values. GetVariableValues turns each bit slice back into an integer and maps it
 * linearly into that variable's range. ToXml writes the genome as nested elements with
 * semicolon-separated lists. FromXml reads that layout back, checks each count and resolves
 * parameters by UID; on an XmlException it reports the error and returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using DASY.Parameters;

namespace DASY.Optimization.GeneticAlgorithm
{
	public class Genome
	{
		#region Fields

		private readonly int _bitsPerGene;
		private readonly int _numberOfGenes;
		/// <summary>
		/// Holds 2^bitsPerGene, the divisor that maps a gene's integer into its variable's range.
		/// </summary>
		private readonly long _pow2;

		#endregion

		#region Constructor

		internal Genome(int numberOfGenes, int bitsPerGene)
		{
			_numberOfGenes = numberOfGenes;
			_bitsPerGene = bitsPerGene;
			// Gene m occupies indices m * bitsPerGene through m * bitsPerGene + bitsPerGene - 1.
			Genes = new bool[bitsPerGene * numberOfGenes];
			// Null Objectives marks the genome as not yet evaluated.
			Objectives = null;
			ConstraintViolations = null;
			Constraints = null;

			_pow2 = 1L << bitsPerGene;
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Convert boolean array into double array by mapping integers interval {0, ..., 2^_bitsPerGene-1} into [min, max] for each value in the genome
		/// </summary>
		/// <param name="variables">List of floating values</param>
		/// <returns>Array containing floating point values</returns>
		internal double[] GetVariableValues(IList<Parameter> variables)
		{
			var bitString = new bool[_bitsPerGene];
			var res = new double[_numberOfGenes];
			// This buffer is reused across genes: each gene writes the same leading bytes, and the
			// untouched high bytes stay zero, so ToInt64 reads only the current gene's integer.
			var bytes = new byte[8];

			for (var m = 0; m < _numberOfGenes; m++)
			{
				Array.Copy(Genes, m * _bitsPerGene, bitString, 0, _bitsPerGene);
				var bitArray = new BitArray(bitString);
				bitArray.CopyTo(bytes, 0);
				var i = BitConverter.ToInt64(bytes, 0);
				var min = variables[m].MinValue;
				var max = variables[m].MaxValue;
				// Example: with 3 bits set to 1, 0, 1, i = 5, and with min 0 and max 1 the value
				// is 5 * (1 / 8) = 0.625. The largest reachable value is min plus (2^bits - 1) /
				// 2^bits of the range, so max itself is never produced.
				res[m] = min + i * ((max - min) / _pow2);
			}
			return res;
		}

		#endregion

		#region Public Properties

		public double Fitness { get; set; }
		public double ConstraintViolation { get; set; }
		public bool[] Genes { get; private set; }
		public double[] Objectives { get; set; }
		public double[] Constraints { get; set; }
		public double[] ConstraintViolations { get; set; }
		public Dictionary<Parameter, double> Parameters { get; set; }
		public bool Feasible { get; set; }

		#endregion

		#region Public Methods

		public XElement ToXml()
		{
			// Lists are joined with ';' in invariant culture so FromXml can split and parse them;
			// Aggregate needs at least one gene and one objective.
			var x = new XElement("genome",
			                     new XElement("numberOfGenes", _numberOfGenes),
			                     new XElement("bitsPerGene", _bitsPerGene),
			                     new XElement("fitness", Fitness),
			                     new XElement("constraintViolation", ConstraintViolation),
			                     new XElement("feasible", Feasible),
			                     new XElement("genes", Genes.Select(b => b ? "1" : "0").Aggregate((w, n) => w + ";" + n)),
			                     new XElement("objectives",
			                                  new XAttribute("count", Objectives.Length),
			                                  Objectives.Select(o => o.ToString(CultureInfo.InvariantCulture)).Aggregate((w, n) => w + ";" + n.ToString(CultureInfo.InvariantCulture))));

			// Empty constraint and parameter sets are left out; FromXml reads missing sections as
			// empty.
			if (Constraints.Any())
			{
				x.Add(new XElement("constraints",
				                   new XAttribute("count", Constraints.Length),
				                   Constraints.Select(c => c.ToString(CultureInfo.InvariantCulture)).Aggregate((w, n) => w + ";" + n)),
				      new XElement("constraintViolations", ConstraintViolations.Select(c => c.ToString(CultureInfo.InvariantCulture)).Aggregate((w, n) => w + ";" + n)));
			}

			if (Parameters.Any())
			{
				x.Add(new XElement("parameters",
				                   new XAttribute("count", Parameters.Count),
				                   Parameters.Select(p => new XElement("parameter", new XAttribute("uid", p.Key.UID), p.Value))));
			}

			return x;
		}

		public static Genome FromXml(XElement xml, ICollection<Parameter> parameters)
		{
			try
			{
				// Basic numbers (integers, doubles, bools, etc)
				int numGenes, bitsPerGene;
				double fitness, constraintViolation;
				bool feasible;
	
				// Every failed check throws an XmlException, which the catch below turns into an
				// error report and a null result.
				if (!Xml.TryGetInt(xml.Element("numberOfGenes"), out numGenes))
					throw new XmlException("Cannot read number of genes");
				if (!Xml.TryGetInt(xml.Element("bitsPerGene"), out bitsPerGene))
					throw new XmlException("Cannot read bits per gene");
				if (!Xml.TryGetDouble(xml.Element("fitness"), out fitness))
					throw new XmlException("Cannot read fitness");
				if (!Xml.TryGetDouble(xml.Element("constraintViolation"), out constraintViolation))
					throw new XmlException("Cannot read total constraint violation");
				if (!Xml.TryGetBool(xml.Element("feasible"), out feasible))
					throw new XmlException("Cannot read feasible");

				// Genes
				var xGenes = xml.Element("genes");
				if (xGenes == null)
					throw new XmlException("Cannot read genes");
				bool[] genes;
				{
					var genesString = xGenes.Value.Split(';');
					// Any entry other than "1" is read as false, and the total must equal
					// bitsPerGene * numGenes.
					genes = genesString.Select(b => b == "1").ToArray();
					if (genes.Length != bitsPerGene * numGenes)
						throw new XmlException("Wrong number of genes");
				}
				
				// Objectives
				var xObjectives = xml.Element("objectives");
				if (xObjectives == null)
					throw new XmlException("Cannot read objectives");
				int numObjectives;
				if (!Xml.TryGetInt(xObjectives.Attribute("count"), out numObjectives))
					throw new XmlException("Cannot read objectives count");
				double[] objectives;
				{
					var objectivesString = xObjectives.Value.Split(';');
					objectives = objectivesString.Select(b => double.Parse(b, CultureInfo.InvariantCulture)).ToArray();
					if (objectives.Length != numObjectives)
						throw new XmlException("Wrong number of objectives");
				}

				// Create a new object
				var result = new Genome(numGenes, bitsPerGene)
					             {
						             Fitness = fitness,
						             ConstraintViolation = constraintViolation,
						             Feasible = feasible,
						             Genes = genes,
						             Objectives = objectives
					             };

				// Constraints
				var xConstraints = xml.Element("constraints");
				// Constraint values and their violations are read together, and both lists must
				// match the count attribute.
				if (xConstraints != null)
				{
					int numConstraints;
					if (!Xml.TryGetInt(xConstraints.Attribute("count"), out numConstraints))
						throw new XmlException("Cannot read constraints count");
					result.Constraints = xConstraints.Value.Split(';').Select(b => double.Parse(b, CultureInfo.InvariantCulture)).ToArray();
					if (result.Constraints.Length != numConstraints)
						throw new XmlException("Wrong number of constraints");

					var xConstraintViolations = xml.Element("constraintViolations");
					if (xConstraintViolations == null)
						throw new XmlException("Cannot read constraint violations");
					result.ConstraintViolations = xConstraintViolations.Value.Split(';').Select(b => double.Parse(b, CultureInfo.InvariantCulture)).ToArray();
					if (result.ConstraintViolations.Length != numConstraints)
						throw new XmlException("Wrong number of constraint violations");
				}
				else
				{
					// Empty arrays rather than null, matching a genome that ToXml saved with no
					// constraints.
					result.Constraints = new double[0];
					result.ConstraintViolations = new double[0];
				}

				// Parameters
				result.Parameters = new Dictionary<Parameter, double>();
				var xParameters = xml.Element("parameters");
				if (xParameters != null)
				{
					int numParameters;
					if (!Xml.TryGetInt(xParameters.Attribute("count"), out numParameters))
						throw new XmlException("Cannot read parameters count");
					foreach (var p in xParameters.Elements("parameter"))
					{
						string uid;
						if (!Xml.TryGetString(p.Attribute("uid"), out uid))
							throw new XmlException("Cannot read parameter uid");
						double value;
						if (!Xml.TryGetDouble(p, out value))
							throw new XmlException("Cannot read parameter value");
						// Each UID must resolve within the given collection; an unknown one fails
						// the whole load.
						var param = parameters.FirstOrDefault(m => m.UID == uid);
						if (param == null)
							throw new XmlException(string.Format("Cannot find parameter with uid = '{0}'", uid));
						result.Parameters.Add(param, value);
					}

					// Checked after the loop, so the count attribute must equal the number of
					// parameter elements read.
					if (result.Parameters.Count != numParameters)
						throw new XmlException("Wrong number of parameters");
				}

				return result;
			}
			catch (XmlException exc)
			{
				// Callers get null instead of an exception and must check for it.
				Global.Error("Genome", string.Format("Cannot load genome from file: {0}", exc.Message), true, true);
				return null;
			}
		}

		#endregion
	}
}
