/*
 * Runs the SPEA2 multi-objective genetic algorithm over bit-string genomes. DoOptimize drives each
 * generation through a fixed order of steps: breed from the archive, merge the new population with
 * the archive, score the merged set in UpdateFitness, then cut it back in UpdateArchive. Fitness
 * below 1 marks feasible solutions that no other feasible solution dominates, and GetResults
 * reports only those. The archive and a restart index can be saved to and loaded from an XML
 * restart file, so a run can resume from a saved generation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using DASY.Parameters;

namespace DASY.Optimization.GeneticAlgorithm
{

    public class SPEA2 : GeneticAlgorithmBase
    {

        /// <summary>
        /// CheckOptions and ReadOptions read these entries by position, so the order here must stay
        /// in step with the indexes used there.
        /// </summary>
        private readonly List<Option> _options = new List<Option>()
        {
            new Option("Crossover probability [0; 1]", "0.8"),
            new Option("Mutation probability [0; 1]", "0.05"),
            new Option("Probability to choose better solution during selection [0; 1]", "0.9"),
            new Option("Archive size", "100"),
            new Option("Population size", "100"),
            new Option("Maximum number of generations", "200"),
            new Option("Number of bits used to encode variable value", "20")
        };

        /// <summary>
        /// Holds the current generation merged with the archive. After UpdateFitness it holds only
        /// the solutions that evaluated successfully, and its indexes match the rows and columns of
        /// _distancesInObjectiveSpace.
        /// </summary>
        private List<Genome> _allSolutions;
        /// <summary>
        /// Holds the surviving solutions that carry over between generations. It can be preloaded
        /// by ReadRestartFile, and DoOptimize only creates it when it is still null.
        /// </summary>
        private List<Genome> _archive;
        /// <summary>
        /// Holds the normalised Euclidean distances between every pair in _allSolutions.
        /// UpdateFitness fills it and UpdateArchive uses it to thin an overfull archive.
        /// </summary>
        private double[,] _distancesInObjectiveSpace;
        /// <summary>
        /// Probability that TournamentSelection returns the fitter of its two picks. It is read
        /// from option index 2.
        /// </summary>
        private double _chooseGoodProbability;

        /// <summary>
        /// Index of the first generation to run. It is zero unless ReadRestartFile loaded a saved
        /// value.
        /// </summary>
        private int _restartFrom;
        /// <summary>
        /// Set after the first failed write, so later calls to WriteRestartFile skip writing
        /// altogether.
        /// </summary>
        private bool _restartFileError;

        #region GeneticAlgorithmBase implementation

        public override string Name 
        { 
            get { return "SPEA2 Genetic Algorithm"; } 
        }

        public override IEnumerable<Option> Options 
        { 
            get { return _options.AsReadOnly(); } 
        }

        /// <summary>
        /// Option 6 must be an integer from 1 to 32. Options 0 to 2 must lie in (0; 1], so a
        /// probability of exactly 0 is rejected. Options 3 to 5 must be positive integers. The
        /// method stops at the first bad option.
        /// </summary>
        public override bool CheckOptions()
        {
            var option = _options[6];
            int bitsPerGene;
            if (!Global.TryParseInt(option.Value, out bitsPerGene) || bitsPerGene <= 0 || bitsPerGene > 32)
            {
                Global.Error("Wrong value", string.Format("Optimization option \"{0}\" must be an integer number: 0 < n <= 32.", option.Name), false, true);
                return false;
            }

            for (var i = 0; i < 3; i++)
            {
                option = _options[i];
                double d;
                if (!Global.TryParseDouble(option.Value, out d) || d > 1 || d <= 0)
                {
                    Global.Error("Wrong value", string.Format("Optimization option \"{0}\" must be a number in range (0; 1].", option.Name), false, true);
                    return false;
                }
            }

            for (var i = 3; i < 6; i++)
            {
                option = _options[i];
                int n;
                if (!Global.TryParseInt(option.Value, out n) || n <= 0)
                {
                    Global.Error("Wrong value", string.Format("Optimization option \"{0}\" must be an integer number > 0.", option.Name), false, true);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns only the archive members with fitness below 1. UpdateFitness gives dominated
        /// feasible solutions a raw fitness of at least 1, so for feasible solutions this keeps
        /// exactly the non-dominated ones.
        /// </summary>
        public override OptimizationResult[] GetResults()
        {
            var archive = _archive.Where(s => s.Fitness < 1).ToList();
            var results = new OptimizationResult[archive.Count];

            for (var i = 0; i < archive.Count; i++)
            {
                Genome s = archive[i];
                var variableValues = s.GetVariableValues(Variables);
                // Values are paired with Variables, Objectives and Constraints by position, so
                // each genome's arrays must follow the same order as those collections.
                var variableValuesWithParameters = variableValues.Select((v, j) => new Tuple<Parameter, double>(Variables[j], v)).ToArray();
                var objectiveValues = s.Objectives;
                var objectiveValuesWithParameters = objectiveValues.Select((v, j) => new Tuple<Parameter, double>(Objectives[j].Parameter, v)).ToArray();
                var constraintValues = s.Constraints;
                var constraintValuesWithParameters = constraintValues.Select((c, j) => new Tuple<Parameter, double>(Constraints[j].Parameter, c)).ToArray();
                results[i] = new OptimizationResult(variableValuesWithParameters, objectiveValuesWithParameters, constraintValuesWithParameters, s.Parameters);
            }

            return results;
        }

        protected override bool DoOptimize()
        {
            // Each variable takes BitsPerGene bits; for example, 3 variables at 20 bits give a
            // 60-bit genome.
            GenomeLength = Variables.Count * BitsPerGene;

            OnStart(GenerationsNum);
            // Keeps an archive loaded from a restart file rather than replacing it.
            _archive = _archive ?? new List<Genome>();

            var restartMessage = string.Empty;
            var wasError = false;
            HashSet<Genome> prevFeasibleGenomes = null;

            var stopWatch = new Stopwatch();
            int thereWereNoNewFeasibleSolutionsCount = 0;

            for(int i = _restartFrom; i < GenerationsNum; i++)
            {
                stopWatch.Start();
            
                // Only a run that starts at generation 0 builds a fresh population; a resumed run
                // breeds straight from the restored archive.
                if (i == 0)
                    CreateFirstGeneration();
                else
                {
                    if (!CreateNextGeneration())
                    {
                        wasError = true;
                        restartMessage = "Cannot generate enough solutions with respect to variable values limits.";
                        break;
                    }
                }

                OnUpdateProgress(i + 1);
                // Distinct stops an archive member that is also in the new generation from being
                // counted twice in the fitness and distance calculations.
                _allSolutions = Generations.Last().Concat(_archive).Distinct().ToList();
                // UpdateFitness must run before UpdateArchive, because the archive selection
                // depends on the fitness values and the distance matrix it produces. A
                // cancellation here is not reported as an error, so the method still returns true.
                if (!UpdateFitness())
                {
                    if (CancellationTokenSource.IsCancellationRequested)
                        restartMessage = "Stopped by user.";
                    else
                    {
                        restartMessage = "Error during fitness evaluation.";
                        wasError = true;
                    }
                    break;
                }
                // On the first pass this captures the feasible solutions of the archive as it
                // stood before this generation's UpdateArchive, which is empty unless it was
                // restored from a file.
                prevFeasibleGenomes = prevFeasibleGenomes ?? new HashSet<Genome>(_archive.Where(s => s.Feasible));
                UpdateArchive();
                if (CancellationTokenSource.IsCancellationRequested)
                {
                    restartMessage = "Stopped by user.";
                    break;
                }

                stopWatch.Stop();
                Global.Log(string.Format("Generation complete in {0} ms. Archive contains {1} feasible solution(s).", stopWatch.ElapsedMilliseconds, _archive.Count(s => s.Feasible)));
                stopWatch.Reset();

                if (i == GenerationsNum - 1)
                {
                    restartMessage = "Maximum naumber of generations was reached.";
                    break;
                }

                // Counts the generations in a row in which the set of feasible archive members did
                // not change. After the third such generation in a row the loop stops early; any
                // change resets the count to zero.
                var feasibleGenomes = new HashSet<Genome>(_archive.Where(s => s.Feasible));
                if (feasibleGenomes.Count > 0 && prevFeasibleGenomes.Count == feasibleGenomes.Count && feasibleGenomes.All(prevFeasibleGenomes.Contains))
                {
                    Global.Log("No new feasible solutions were found.");
                    if (++thereWereNoNewFeasibleSolutionsCount == 3)
                        break;
                }
                else
                    thereWereNoNewFeasibleSolutionsCount = 0;

                prevFeasibleGenomes = feasibleGenomes;
            }

            OnStop(restartMessage);

            return !wasError;
        }

        /// <summary>
        /// Nothing is written at iteration 1; instead any existing restart file is deleted.
        /// </summary>
        protected override void WriteRestartFile()
        {
            if (_restartFileError)
                return;

            if (CurrentIteration == 1)
            {
                DeleteRestartFile();
                return;
            }

            try
            {
                // The saved restartFrom value is CurrentIteration minus 1. ReadRestartFile loads
                // it into _restartFrom, which DoOptimize uses as the first loop index.
                var xml = new XElement("optimizationRestart",
                    new XAttribute("restartFrom", CurrentIteration - 1),
                    OptimizationOptions.ToXml(),
                    new XElement("archive", _archive.Select(g => g.ToXml())));

                Xml.SaveToFile(xml, "Optimization restart", RestartFileName);
            }
            catch(Exception error)
            {
                _restartFileError = true;
                Global.Error(string.Empty, string.Format("Cannot write optimization restart file ({0}): {1}", RestartFileName, error.Message), true, false);
            }
        }

        /// <summary>
        /// Every element is parsed and checked before any field is assigned, so a failed read
        /// leaves _restartFrom, the options and the archive unchanged. A null result from
        /// OptimizationOptions.FromXml or Genome.FromXml returns false without reporting an error
        /// here, while thrown exceptions are reported and also return false.
        /// </summary>
        public override bool ReadRestartFile(string fileName, ICollection<Parameter> parameters)
        {
            try
            {
                XDocument doc;
                double docVersion;
                var error = Xml.LoadFromFile(fileName, out doc, out docVersion);
                if (!string.IsNullOrEmpty(error))
                    throw new XmlException(error);

                var root = doc.Root;
                if (root == null || root.Name != "optimizationRestart")
                    throw new XmlException("Wrong XML file");

                int restartFrom;
                if (!Xml.TryGetInt(root.Attribute("restartFrom"), out restartFrom))
                    throw new XmlException("Cannot read restart from");

                var optimizationOptions = OptimizationOptions.FromXml(root.Element("optimizationOptions"), parameters);
                if (optimizationOptions == null)
                    return false;

                var archiveElem = root.Element("archive");
                if (archiveElem == null)
                    throw new XmlException("Cannot read archive");

                var archive = new List<Genome>();
                foreach (var gElem in archiveElem.Elements("genome"))
                {
                    var g = Genome.FromXml(gElem, parameters);
                    if (g == null)
                        return false;
                    archive.Add(g);
                }

                _restartFrom = restartFrom;
                OptimizationOptions = optimizationOptions;
                _archive = archive;
            }
            catch(Exception e)
            {
                Global.Error(string.Empty, string.Format("Cannot read optimization restart file ({0}): {1}", fileName, e.Message), true, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Any parse exception makes the method return false. The indexes match the order of
        /// _options.
        /// </summary>
        protected override bool ReadOptions()
        {
            try
            {
                Crossover = Global.ParseDouble(_options[0].Value);
                Mutation = Global.ParseDouble(_options[1].Value);
                _chooseGoodProbability = Global.ParseDouble(_options[2].Value);
                ArchiveSize = Global.ParseInt(_options[3].Value);
                PopulationSize = Global.ParseInt(_options[4].Value);
                GenerationsNum = Global.ParseInt(_options[5].Value);
                BitsPerGene = Global.ParseInt(_options[6].Value);
            }
            catch
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Draws two archive members at random, possibly the same one twice. If the random draw is
        /// at most _chooseGoodProbability, the lower-fitness member wins; otherwise the higher one
        /// does. For example, with 0.9 a draw of 0.95 returns the worse pick.
        /// </summary>
        private Genome TournamentSelection()
        {
            var genome1 = _archive[Random.Next(_archive.Count)];
            var genome2 = _archive[Random.Next(_archive.Count)];

            var randomD = Random.NextDouble();
            if (randomD > _chooseGoodProbability)
                return genome1.Fitness < genome2.Fitness ? genome2 : genome1;

            return genome1.Fitness < genome2.Fitness ? genome1 : genome2;
        }

        /// <summary>
        /// Children are produced in pairs. The tries counter counts consecutive rejected crossovers
        /// and resets after every accepted pair, so ten rejections in a row make the method fail
        /// and DoOptimize stop with an error.
        /// </summary>
        private bool CreateNextGeneration()
        {
            var triesNum = 0;
            var nextGeneration = new List<Genome>(PopulationSize);

            while(nextGeneration.Count < PopulationSize)
            {
                if (triesNum == 10)
                    return false;

                var parentOne = TournamentSelection();
                var parentTwo = TournamentSelection();

                var childOne = new Genome(Variables.Count, BitsPerGene);
                var childTwo = new Genome(Variables.Count, BitsPerGene);

                var crossover = Random.NextDouble() <= Crossover;
                // Crossover is skipped when there is only one variable, so in that case the
                // children start as exact copies of the parents.
                if (Variables.Count > 1 && crossover)
                {
                    // The cut point lies in [1, GenomeLength - 1], so each child takes at least
                    // one bit from each parent.
                    var cutPoint = Random.Next(1, GenomeLength);

                    Array.Copy(parentOne.Genes, childOne.Genes, cutPoint);
                    Array.Copy(parentTwo.Genes, cutPoint, childOne.Genes, cutPoint, GenomeLength - cutPoint);

                    var variableValues = childOne.GetVariableValues(Variables); 
                    // Decodes the child and rejects it if any variable falls outside its
                    // MinValue..MaxValue range.
                    if (Variables.Where((v, i) => variableValues[i] < v.MinValue || variableValues[i] > v.MaxValue).Any())
                    {
                        triesNum++;
                        continue; 
                    }

                    Array.Copy(parentTwo.Genes, childTwo.Genes, cutPoint);
                    Array.Copy(parentOne.Genes, cutPoint, childTwo.Genes, cutPoint, GenomeLength - cutPoint);

                    variableValues = childTwo.GetVariableValues(Variables); 
                    // If the second child fails, the first child is discarded as well and the
                    // whole pair is retried.
                    if (Variables.Where((v, i) => variableValues[i] < v.MinValue || variableValues[i] > v.MaxValue).Any())
                    {
                        triesNum++;
                        continue; 
                    }
                }
                else
                {
                    parentOne.Genes.CopyTo(childOne.Genes, 0);
                    parentTwo.Genes.CopyTo(childTwo.Genes, 0);
                }

                // Each bit flips independently with probability Mutation; for example, 0.05 on a
                // 60-bit genome flips about 3 bits on average.
                for (var i = 0; i < GenomeLength; i++)
                {
                    var mutate = Random.NextDouble() <= Mutation;
                    if (mutate)
                        childOne.Genes[i] = !childOne.Genes[i];
                }

                for (var i = 0; i < GenomeLength; i++)
                {
                    var mutate = Random.NextDouble() <= Mutation;
                    if (mutate)
                        childTwo.Genes[i] = !childTwo.Genes[i];
                }

                nextGeneration.Add(childOne);
                nextGeneration.Add(childTwo);
                triesNum = 0;
            }

            // An odd PopulationSize overshoots by one; for example, a size of 5 yields 6 children,
            // and the last one is dropped.
            if (nextGeneration.Count > PopulationSize)
                nextGeneration.Remove(nextGeneration.Last());

            Generations.Add(nextGeneration);
            return true;
        }

        /// <summary>
        /// Returns 1 if genome1 dominates genome2, -1 if genome2 dominates genome1, and 0
        /// otherwise. Each difference is multiplied by the objective's MinMax, so a negative value
        /// counts as better. For example, with both MinMax values at 1, objectives (1, 2) against
        /// (2, 2) give diffs (-1, 0) and a result of 1.
        /// </summary>
        private int Dominates(Genome genome1, Genome genome2)
        {
            var diffs = Objectives.Select((g, i) => (genome1.Objectives[i] - genome2.Objectives[i]) * g.MinMax).ToList();
            var anyBetter = diffs.Any(diff => diff < 0);
            var anyWorse = diffs.Any(diff => diff > 0);

            if (anyBetter && diffs.All(diff => diff <= 0))
                return 1;

            if (anyWorse && diffs.All(diff => diff >= 0))
                return -1;

            return 0;
        }

        /// <summary>
        /// Works on indexes into _allSolutions. Solutions with fitness below 1 are always kept. If
        /// there are too few of them, the rest of the archive is filled with the lowest-fitness
        /// remaining solutions. If there are too many, the archive is thinned by distance.
        /// </summary>
        private void UpdateArchive()
        {
            var solutionsToStayInArchive = _allSolutions
                .Select((genome, index) => new { genome, index })
                .Where(gi => gi.genome.Fitness < 1).Select(gi => gi.index).ToList();

            if (solutionsToStayInArchive.Count < ArchiveSize)
            {
                solutionsToStayInArchive.AddRange
                (
                    _allSolutions
                        .Select((genome, index) => new { genome, index })
                        .Where(gi => gi.genome.Fitness >= 1)
                        .OrderBy(gi => gi.genome.Fitness)
                        .Select(gi => gi.index)
                        .Take(ArchiveSize - solutionsToStayInArchive.Count)
                );
            }
            else if (solutionsToStayInArchive.Count > ArchiveSize)
            {
                // For each candidate, this builds a list of the distances to every other
                // candidate, sorted in ascending order.
                var sortedDistancesInObjectiveSpace = 
                    new Dictionary<int, List<KeyValuePair<int, double>>>(solutionsToStayInArchive.Count);

                foreach (var index1 in solutionsToStayInArchive)
                {
                    var distances = solutionsToStayInArchive.Where(index2 => index1 != index2)
                        .Select(index2 => new KeyValuePair<int, double>(index2, _distancesInObjectiveSpace[index1, index2]))
                                .OrderBy(kv => kv.Value).ToList();

                    sortedDistancesInObjectiveSpace.Add(index1, distances);
                }

                // Each round removes the candidate whose nearest-neighbour distance is smallest.
                // Ties, meaning differences below 1e-20, are broken by comparing the
                // second-nearest distance, then the third, and so on.
                while (solutionsToStayInArchive.Count > ArchiveSize)
                {
                    int toRemove = solutionsToStayInArchive[0];
                    foreach(int index in solutionsToStayInArchive)
                    {
                        if(index != toRemove)
                        {
                            // The dictionary count minus 1 equals the length of each list, because
                            // every list holds one entry for each other remaining candidate.
                            for(int i = 0; i < sortedDistancesInObjectiveSpace.Count - 1; i++)
                            {
                                var diff = sortedDistancesInObjectiveSpace[toRemove][i].Value - sortedDistancesInObjectiveSpace[index][i].Value;
                                if (Math.Abs(diff) < 1e-20)
                                    continue;

                                if (diff > 0)
                                    toRemove = index;

                                break;
                            }
                        }
                    }

                    solutionsToStayInArchive.Remove(toRemove);
                    sortedDistancesInObjectiveSpace.Remove(toRemove);

                    // Removes the dropped candidate from every remaining list, so that the lists
                    // and the dictionary count stay consistent for the next round.
                    foreach (var kv in sortedDistancesInObjectiveSpace)
                    {
                        var list = kv.Value;
                        list.RemoveAll(kv2 => kv2.Key == toRemove);
                    }
                }
            }

            _archive.Clear();
            foreach (var ind in solutionsToStayInArchive)
                _archive.Add(_allSolutions[ind]);
        }

        /// <summary>
        /// Evaluates every solution and drops any that fail evaluation. It then computes pairwise
        /// distances and assigns SPEA2 fitness: feasible solutions get raw fitness plus density,
        /// and infeasible ones are placed above them. It checks for cancellation throughout and
        /// returns false if a cancellation is requested.
        /// </summary>
        private bool UpdateFitness()
        {
            var allSolutions = new List<Genome>();
            foreach (var s in _allSolutions)
            {
                if (CancellationTokenSource.IsCancellationRequested)
                    return false;
                if (UpdateObjectivesAndConstraints(s))
                    allSolutions.Add(s);
            }
            // Reassigning this here keeps later indexes, including those of
            // _distancesInObjectiveSpace, aligned with the filtered list.
            _allSolutions = allSolutions;

            var feasibleSolutions = _allSolutions.Where(s => s.Feasible).ToArray();
            // Maps each feasible solution to its row in the full distance matrix.
            var indexesInGeneration = _allSolutions.Select((s, i) => new { Solution = s, Index = i })
                .Where(s => s.Solution.Feasible).Select(s => s.Index).ToArray();
            
            var maxDiffsInObjectiveSpace = new double[Objectives.Count];
            for (var i = 0; i < Objectives.Count; i++)
            {
                if (CancellationTokenSource.IsCancellationRequested)
                    return false;
                // Each objective is scaled by its spread across the candidates.
                maxDiffsInObjectiveSpace[i] = ObjectiveSpread(allSolutions, i);
            }

            var distances = new double[allSolutions.Count, allSolutions.Count];
            for (var i = 0; i < allSolutions.Count; i++)
            {
                if (CancellationTokenSource.IsCancellationRequested)
                    return false;
                for (var j = i + 1; j < allSolutions.Count; j++)
                {
                    var distance = 0.0;
                    for (var k = 0; k < Objectives.Count; k++)
                    {
                        if (CancellationTokenSource.IsCancellationRequested)
                            return false;
                        // Each objective difference is divided by that objective's spread before
                        // squaring, so objectives on different scales contribute comparably.
                        distance +=
                            Math.Pow((allSolutions[i].Objectives[k] - allSolutions[j].Objectives[k]) / maxDiffsInObjectiveSpace[k], 2.0);
                    }
                    distance = Math.Sqrt(distance);
                    distances[j, i] = distances[i, j] = distance;
                }
            }

            _distancesInObjectiveSpace = new double[allSolutions.Count, allSolutions.Count];
            Array.Copy(distances, _distancesInObjectiveSpace, allSolutions.Count * allSolutions.Count);

            if (feasibleSolutions.Length > 0)
            {
                var feasibleDistances = new double[feasibleSolutions.Length, feasibleSolutions.Length];
                for (var i = 0; i < feasibleSolutions.Length; i++)
                {
                    for (var j = i + 1; j < feasibleSolutions.Length; j++)
                    {
                        if (CancellationTokenSource.IsCancellationRequested)
                            return false;
                        feasibleDistances[j, i] = feasibleDistances[i, j] = distances[indexesInGeneration[i], indexesInGeneration[j]];
                    }
                }

                // Strength is the number of feasible solutions that a solution dominates.
                var strengths = new int[feasibleSolutions.Length];
                var dominatedByIndexes = new List<int>[feasibleSolutions.Length];

                for (var i = 0; i < feasibleSolutions.Length; i++)
                {
                    var s1 = feasibleSolutions[i];
                    var dominatedByIndex = new List<int>();
                    var strength = 0;

                    for (var j = 0; j < feasibleSolutions.Length; j++)
                    {
                        if (CancellationTokenSource.IsCancellationRequested)
                            return false;
                        var s2 = feasibleSolutions[j];
                        if (s2 == s1)
                            continue;

                        var dominationStatus = Dominates(s1, s2);
                        if (dominationStatus == 1)
                            strength++;
                        else if (dominationStatus == -1)
                            dominatedByIndex.Add(j);
                    }

                    dominatedByIndexes[i] = dominatedByIndex;
                    strengths[i] = strength;
                }

                // Raw fitness sums the strengths of all solutions that dominate this one. Every
                // dominator has a strength of at least 1, so a dominated solution's raw fitness is
                // at least 1, and a non-dominated solution's raw fitness is 0.
                var rawFitness =
                    feasibleSolutions.Select(
                        (g, i) => dominatedByIndexes[i].Sum(j => strengths[j])).ToArray();

                // k is the square root of the feasible count, rounded by Convert.ToInt32; for
                // example, 9 gives 3 and 6 gives 2.
                var neighbourIndex = Convert.ToInt32(Math.Sqrt(feasibleSolutions.Length));
                // A partial selection sort of each row moves its k smallest entries, in ascending
                // order, to columns 0..k-1. This reorders rows in place, so the matrix is no
                // longer symmetric afterwards. Each row includes the zero distance to itself,
                // which takes one of those slots.
                for (var i = 0; i < feasibleSolutions.Length; i++)
                {
                    for (var j = 0; j < neighbourIndex; j++)
                    {
                        for (var k = j + 1; k < feasibleSolutions.Length; k++)
                        {
                            if (feasibleDistances[i, k] < feasibleDistances[i, j])
                            {
                                if (CancellationTokenSource.IsCancellationRequested)
                                    return false;
                                var temp = feasibleDistances[i, j];
                                feasibleDistances[i, j] = feasibleDistances[i, k];
                                feasibleDistances[i, k] = temp;
                            }
                        }
                    }
                }

                // Density is 1/(d + 2), which lies in (0; 0.5], so total fitness stays below 1
                // exactly when raw fitness is 0. With a single feasible solution, k is 1, d is 0
                // and the density is 0.5.
                var densities = feasibleSolutions.Select((g, i) => 1 / (feasibleDistances[i, neighbourIndex - 1] + 2)).ToArray();
                for (var i = 0; i < feasibleSolutions.Length; i++)
                    feasibleSolutions[i].Fitness = rawFitness[i] + densities[i];
            }

            var notFeasibleSolutions = _allSolutions.Where(s => !s.Feasible).ToArray();
            if (notFeasibleSolutions.Length > 0)
            {
                if (Constraints.Count > 0)
                {
                    // Places every infeasible solution above the worst feasible one, ordered by
                    // the size of its constraint violation.
                    var max = 1.0 + (feasibleSolutions.Length > 0 ? feasibleSolutions.Max(s => s.Fitness) : 0);
                    foreach (var s in notFeasibleSolutions)
                        s.Fitness = max + s.ConstraintViolation;
                }

                // Solutions with NaN objectives are pushed above all others, and each NaN adds 1
                // more to the fitness.
                var maxFitness = 1.0 + _allSolutions.Max(s => s.Fitness);
                foreach (var s in notFeasibleSolutions.Where(s => s.Objectives.Any(double.IsNaN)))
                    s.Fitness = maxFitness + s.Objectives.Count(double.IsNaN);
            }

            return true;
        }

        #endregion
    }
}
