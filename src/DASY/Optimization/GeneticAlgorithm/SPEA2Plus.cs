/*
 * Runs a multi-objective genetic algorithm on bit-string genomes. Solutions are ranked by Pareto
 * dominance strength plus a nearest-neighbour density term, and two bounded archives are kept. For
 * each generation DoOptimize merges the newest generation with both archives into allSolutions.
 * UpdateFitness then evaluates and scores that pool and stores normalized objective distances,
 * after which UpdateArchiveObjectives and UpdateArchiveVariables each keep ArchiveSize members,
 * thinning by crowding in objective space and in decoded variable space respectively. Their union
 * becomes archive, the only pool that TournamentSelection draws parents from for
 * CreateNextGeneration and the list GetResults filters. The archive updates index into
 * allSolutions, so they must follow UpdateFitness on the same list.
 */
using DASY.Parameters;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace DASY.Optimization.GeneticAlgorithm
{
    /// <summary>
    /// After UpdateFitness, a fitness below 1 marks a feasible solution that no other feasible
    /// solution dominates, and every other solution scores at least 1; the archive updates and
    /// GetResults rely on that threshold.
    /// </summary>
    public class SPEA2Plus : GeneticAlgorithmBase
    {
        /// <summary>
        /// Options are read by position: indexes 0-2 are probabilities, 3-5 positive counts and 6
        /// the bits per variable, and both CheckOptions and ReadOptions depend on this order.
        /// </summary>
        private readonly List<Option> options = new List<Option>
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
        /// Merged pool for the current generation; its list positions are the indexes used by
        /// distancesInObjectiveSpace and by both archive updates.
        /// </summary>
        private List<Genome> allSolutions;
        /// <summary>
        /// Archive thinned by crowding in objective space; it starts empty, so the first pool is
        /// just the initial population.
        /// </summary>
        private List<Genome> archiveObjectives;
        /// <summary>
        /// Archive thinned by crowding in decoded variable space; it can share genome objects with
        /// archiveObjectives.
        /// </summary>
        private List<Genome> archiveVariables;
        /// <summary>
        /// Normalized objective distances between every pair of allSolutions positions, filled by
        /// UpdateFitness and read by UpdateArchiveObjectives; symmetric with zeros on the diagonal.
        /// </summary>
        private double[,] distancesInObjectiveSpace;

        /// <summary>
        /// Chance that a tournament returns the lower-fitness one of its two picks.
        /// </summary>
        private double chooseGoodProbability;

        /// <summary>
        /// Union of both archives without repeated entries; the parent pool for selection and the
        /// list GetResults filters.
        /// </summary>
        private List<Genome> archive;

        public SPEA2Plus() { }

        public override string Name
        {
            get { return "SPEA2+ Genetic Algorithm"; }
        }

        public override IEnumerable<Option> Options
        {
            get { return options.AsReadOnly(); }
        }

        /// <summary>
        /// Checks the text of each option without storing anything; the first invalid one is
        /// reported through Global.Error and ends the check. Bits per variable must be 1..32,
        /// probabilities must lie in (0; 1] so zero is rejected, and the three counts must be
        /// positive.
        /// </summary>
        public override bool CheckOptions()
        {
            Option op = options[6];
            int iVal;
            if (!Global.TryParseInt(op.Value, out iVal) || iVal <= 0 || iVal > 32)
            {
                Global.Error("Wrong value", string.Format("Optimization option \"{0}\" must be an integer number: 0 < n <= 32.", op.Name), false, true);
                return false;
            }
            for (int i = 0; i < 3; i++)
            {
                op = options[i];
                double dVal;
                if (!Global.TryParseDouble(op.Value, out dVal) || dVal > 1 || dVal <= 0)
                {
                    Global.Error("Wrong value", string.Format("Optimization option \"{0}\" must be a number in range (0; 1].", op.Name), false, true);
                    return false;
                }
            }
            for (int i = 3; i < 6; i++)
            {
                op = options[i];
                if (!Global.TryParseInt(op.Value, out iVal) || iVal <= 0)
                {
                    Global.Error("Wrong value", string.Format("Optimization option \"{0}\" must be an integer number > 0.", op.Name), false, true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns archive members with fitness below 1, which are feasible and non-dominated; a
        /// dominated feasible solution has integer raw fitness of at least 1, and an infeasible one
        /// scores at least 1. Values are paired with Variables, Objectives and Constraints by
        /// position, so those lists must keep the order used during evaluation.
        /// </summary>
        public override OptimizationResult[] GetResults()
        {
            List<Genome> possibleResults = archive.Where(s => s.Fitness < 1).ToList();
            OptimizationResult[] results = new OptimizationResult[possibleResults.Count];
            for (int index = 0; index < possibleResults.Count; index++)
            {
                Genome result = possibleResults[index];
                var resVars = result.GetVariableValues(Variables).Select((v, i) => new Tuple<Parameter, double>(Variables[i], v)).ToArray();
                var resObjs = result.Objectives.Select((v, i) => new Tuple<Parameter, double>(Objectives[i].Parameter, v)).ToArray();
                var resConstrs = result.Constraints.Select((v, i) => new Tuple<Parameter, double>(Constraints[i].Parameter, v)).ToArray();
                results[index] = new OptimizationResult(resVars, resObjs, resConstrs, result.Parameters);
            }
            return results;
        }

        /// <summary>
        /// Runs up to GenerationsNum generations and returns false only when fitness evaluation
        /// fails.
        /// </summary>
        protected override bool DoOptimize()
        {
            /* Genome length = number of variables multiplied by number of bits per gene. */
            GenomeLength = Variables.Count * BitsPerGene;

            /* Notify that optimization started */
            OnStart(GenerationsNum);

            /* Creates first generation. */
            CreateFirstGeneration();

            // Both archives start empty so the first merged pool holds only the initial
            // population.
            archiveObjectives = new List<Genome>();
            archiveVariables = new List<Genome>();
            bool gotError = false;
            string stopReason = string.Empty;
            Stopwatch sw = new Stopwatch();

            /* Repeatedly create new generations. */
            for (int genIndex = 0; genIndex < GenerationsNum; ++genIndex)
            {
                // The stopwatch covers evaluation, archiving and breeding of one generation and is
                // reset after logging; the final pass breaks out before the log line, so it is not
                // reported.
                sw.Start();

                /* Notify that progress was made. */
                OnUpdateProgress(genIndex + 1);

                // Merging the last generation with both archives carries elite solutions forward;
                // Distinct drops a genome object met twice, such as one kept in both archives. The
                // ordering uses the fitness values the genomes hold before UpdateFitness runs.
                allSolutions = Generations.Last().Concat(archiveObjectives).Concat(archiveVariables).Distinct().OrderBy(g => g.Fitness).ToList();

                /* Update fitness function for all solutions. */
                if (!UpdateFitness())
                {
                    gotError = true;
                    stopReason = "Error during fitness evaluation.";
                    break;
                }

                // Both archive updates read allSolutions by index and the distances stored by
                // UpdateFitness, so they must run after it and before the pool is rebuilt.
                UpdateArchiveObjectives();
                UpdateArchiveVariables();

                // Each archive holds at most ArchiveSize genomes, so this union holds up to twice
                // ArchiveSize when the two share none.
                archive = archiveObjectives.Concat(archiveVariables).Distinct().ToList();

                /* If user requested to stop or we reached maximum number of generations, stop */
                if (CancellationTokenSource.IsCancellationRequested)
                {
                    stopReason = "Stopped by user.";
                    break;
                }
                // The archives are already updated for this generation, so breeding is skipped on
                // the last pass and GetResults sees the archive of the final evaluated pool.
                if (genIndex == GenerationsNum - 1)
                {
                    stopReason = "Maximum naumber of generations was reached.";
                    break;
                }

                /* Create next generation. */
                CreateNextGeneration();

                sw.Stop();
                Global.Log(string.Format("Generation complete in {0} ms.", sw.ElapsedMilliseconds));
                sw.Reset();
            }

            /* Notify that optimization has been stopped. */
            OnStop(stopReason);

            /* Return false if optimization was stopped because of an error. */
            return !gotError;
        }

        /// <summary>
        /// Reads options provided by user.
        /// </summary>
        protected override bool ReadOptions()
        {
            // A parse failure returns false, but fields assigned before it keep their new values;
            // value ranges are checked only in CheckOptions.
            try
            {
                Crossover = Global.ParseDouble(options[0].Value);
                Mutation = Global.ParseDouble(options[1].Value);

                chooseGoodProbability = Global.ParseDouble(options[2].Value);

                ArchiveSize = Global.ParseInt(options[3].Value);

                PopulationSize = Global.ParseInt(options[4].Value);
                GenerationsNum = Global.ParseInt(options[5].Value);
                BitsPerGene = Global.ParseInt(options[6].Value);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Draws two archive members with replacement, so both can be the same genome. With
        /// chooseGoodProbability 0.9, NextDouble in [0, 1) exceeds it about one time in ten and the
        /// higher-fitness pick is returned; at 1 the better pick is always returned. On equal
        /// fitness the good branch returns s2 and the other branch s1.
        /// </summary>
        private Genome TournamentSelection()
        {
            /* Select two random genomes */
            Genome s1 = archive[Random.Next(archive.Count)];
            Genome s2 = archive[Random.Next(archive.Count)];
            double rnd = Random.NextDouble();
            /* If we should not choose "good" solution, return one with greater value. */
            if (rnd > chooseGoodProbability)
            {
                return s1.Fitness < s2.Fitness ? s2 : s1;
            }
            /* Otherwise return solution with smaller value (We need to minimize objectives). */
            return s1.Fitness < s2.Fitness ? s1 : s2;
        }

        /// <summary>
        /// Fills a new population two offspring at a time from archive parents and appends it to
        /// Generations, where DoOptimize reads it back through Generations.Last().
        /// </summary>
        private void CreateNextGeneration()
        {
            List<Genome> nextGeneration = new List<Genome>(PopulationSize);

            while (nextGeneration.Count < PopulationSize)
            {
                /* Apply selection to choose parents */
                Genome parent1 = TournamentSelection();
                Genome parent2 = TournamentSelection();

                /* Create new offspring */
                Genome offspring1 = new Genome(Variables.Count, BitsPerGene);
                Genome offspring2 = new Genome(Variables.Count, BitsPerGene);

                // Crossover is decided once per pair, while mutation is then applied to every bit
                // of both children regardless.
                bool applyCrossover = (Random.NextDouble() <= Crossover);

                /* Apply single-point crossover */
                if ((Variables.Count > 1) && applyCrossover)
                {
					// cutPoint ranges over 1..GenomeLength-1, so each child gets at least one bit
					// from each parent. With 2 variables of 20 bits and cutPoint 15, offspring1
					// takes bits 0-14 of parent1 and bits 15-39 of parent2, and offspring2 the
					// reverse. With a single variable crossover is skipped.
					int cutPoint = Random.Next(1, GenomeLength);
					Array.Copy(parent1.Genes, offspring1.Genes, cutPoint);
					Array.Copy(parent2.Genes, cutPoint, offspring1.Genes, cutPoint, GenomeLength - cutPoint);

					Array.Copy(parent2.Genes, offspring2.Genes, cutPoint);
					Array.Copy(parent1.Genes, cutPoint, offspring2.Genes, cutPoint, GenomeLength - cutPoint);
				}
				else
				{
					// Without crossover the children are bit copies of their parents, so only
					// mutation can make them differ.
					parent1.Genes.CopyTo(offspring1.Genes, 0);
					parent2.Genes.CopyTo(offspring2.Genes, 0);
				}

				/* Mutate first offspring */
				for (int j = 0; j < GenomeLength; ++j)
				{
					// Each bit flips independently with probability Mutation; at 0.05 a 40-bit
					// genome flips about two bits on average.
					bool applyMutation = (Random.NextDouble() <= Mutation);

					if (applyMutation)
					{
						offspring1.Genes[j] = !offspring1.Genes[j];
					}
				}

				/* Mutate second offspring */
				for (int j = 0; j < GenomeLength; ++j)
				{
					bool applyMutation = (Random.NextDouble() <= Mutation);

					if (applyMutation)
					{
						offspring2.Genes[j] = !offspring2.Genes[j];
					}
				}

				// Both children are always added, so the list can overshoot PopulationSize by one.
				nextGeneration.Add(offspring1);
				nextGeneration.Add(offspring2);
            }

            /* Remove excessive genome if population size is odd*/
            if (nextGeneration.Count > PopulationSize)
            {
                // For PopulationSize 101 the loop stops at 102 children and this drops the last
                // one.
                nextGeneration.Remove(nextGeneration.Last());
            }

            /* Add new generation to general list */
            Generations.Add(nextGeneration);
        }

        /// <summary>
        /// Checkes if one genome dominates other.
        /// </summary>
        /// <param name="genome1">First genome.</param>
        /// <param name="genome2">Second genome.</param>
        /// <returns>-1 if genome 2 dominates genome 1, 1 if genome 1 dominates genome 2 and 0 if none dominates each other.</returns>
        private int Dominates(Genome genome1, Genome genome2)
        {
            // Multiplying by MinMax turns every objective into one to minimize, so a negative
            // difference means genome1 is better there. Diffs [-0.2, 0] give 1, [-0.2, 0.3] give
            // 0, and identical objectives give 0 because neither flag is set.
            List<double> diffs = Objectives.Select((g, i) => (genome1.Objectives[i] - genome2.Objectives[i]) * g.MinMax).ToList();

            // anyBetter holds when genome1 is strictly better somewhere, anyWorse when it is strictly
            // worse somewhere.
            bool anyBetter = diffs.Any(diff => diff < 0);
            bool anyWorse = diffs.Any(diff => diff > 0);
            
            if (anyBetter)
            {
                bool allLessEq = diffs.All(diff => diff <= 0);
                if (allLessEq) return 1;
            }

            if (anyWorse)
            {
                bool allMoreEq = diffs.All(diff => diff >= 0);
                if (allMoreEq) return -1;
            }

            return 0;
        }

        /// <summary>
        /// Keeps ArchiveSize indexes into allSolutions: the non-dominated feasible solutions when
        /// they fit, topped up with the lowest-fitness others when short, or thinned by crowding in
        /// objective space when too many.
        /// </summary>
        private void UpdateArchiveObjectives()
        {
            /* only solutions that violate less than or equal to zero constraints are being inserted into archive */
            List<int> newArchive = allSolutions.Select((genome, index) => new { genome, index })
                                               .Where(gi => gi.genome.Fitness < 1)
                                               .Select(gi => gi.index)
                                               .ToList();

            /* If archive size is too low, insert missing solutions */
            if (newArchive.Count < ArchiveSize)
            {
                // The shortfall is filled in ascending fitness, so dominated feasible solutions
                // come before infeasible ones; if allSolutions is too small the archive stays
                // below ArchiveSize.
                IEnumerable<int> toInsert = allSolutions.Select((genome, index) => new { genome, index })
                                                        .Where(gi => gi.genome.Fitness >= 1)
                                                        .OrderBy(gi => gi.genome.Fitness)
                                                        .Select(g => g.index)
                                                        .Take(ArchiveSize - newArchive.Count);
                newArchive.AddRange(toInsert);
            }
            /* If archive size is too big, remove solutions with minimal distance to another solution in objective space */
            else if (newArchive.Count > ArchiveSize)
            {
                /* Calculate space spanned by each objective function and each variable */
                double[] objSpanSpace = new double[Objectives.Count];
                for (int i = 0; i < Objectives.Count; ++i)
                    objSpanSpace[i] = Math.Abs(allSolutions.Select(s => s.Objectives[i]).Max() - allSolutions.Select(s => s.Objectives[i]).Min());

                /* Calculate distance in every dimension of solution space between each solution in archive */
                Dictionary<int, List<KeyValuePair<int, double>>> distances = new Dictionary<int, List<KeyValuePair<int, double>>>(newArchive.Count);
                // Each member gets its distances to every other member, read from the matrix built
                // in UpdateFitness and sorted nearest first.
                foreach (int index1 in newArchive)
                {
                    List<KeyValuePair<int, double>> distancesToOther = newArchive.Where(index2 => index1 != index2)
                                                                       .Select(index2 => new KeyValuePair<int, double>(index2, distancesInObjectiveSpace[index1, index2]))
                                                                       .OrderBy(kv => kv.Value)
                                                                       .ToList();
                    distances.Add(index1, distancesToOther);
                }

                /* Remove unneceassary candidates until archive size is correct */
                while (newArchive.Count > ArchiveSize)
                {
                    // Searches for the member whose sorted neighbour distances are
                    // lexicographically smallest, the most crowded one: the candidate moves to any
                    // member whose i-th nearest distance is smaller at the first position where
                    // the two differ by at least 1E-20. With lists [0.1, 0.5] and [0.1, 0.3] the
                    // first entries tie and the second member becomes the candidate.
                    int remove = newArchive[0];
                    foreach (int index in newArchive)
                    {
                        if (index != remove)
                        {
                            // Every list holds distances.Count - 1 entries, one per other member,
                            // so this bound covers a whole list.
                            for (int i = 0; i < distances.Count - 1; ++i)
                            {
                                KeyValuePair<int, double> removeNeighbour = distances[remove][i];
                                double valDiff = removeNeighbour.Value - distances[index][i].Value;
                                if (Math.Abs(valDiff) < 1E-20)
                                    continue;
                                else if (valDiff > 0)
                                {
                                    remove = index;
                                    break;
                                }
                                else break;
                            }
                        }
                    }
                    // Removing the member from the index list, from the dictionary and from every
                    // other list keeps each list one entry shorter than the dictionary, which the
                    // loop bound above relies on.
                    newArchive.Remove(remove);
                    distances.Remove(remove);
                    foreach (var d in distances)
                    {
                        d.Value.RemoveAll(kv => kv.Key == remove);
                    }
                }
            }

            // The archive keeps allSolutions order, which is the fitness order used when the pool
            // was sorted.
            archiveObjectives = allSolutions.Where((g, i) => newArchive.Contains(i)).ToList();
        }

        /// <summary>
        /// Same selection as UpdateArchiveObjectives, except that crowding is measured between
        /// decoded variable values and the distances are computed here rather than read from a
        /// stored matrix.
        /// </summary>
        private void UpdateArchiveVariables()
        {
            List<int> newArchive = allSolutions.Select((genome, index) => new { genome, index })
                                               .Where(gi => gi.genome.Fitness < 1)
                                               .Select(gi => gi.index)
                                               .ToList();

            /* If archive size is too low, insert missing solutions */
            if (newArchive.Count < ArchiveSize)
            {
                IEnumerable<int> toInsert = allSolutions.Select((genome, index) => new { genome, index })
                                                        .Where(gi => gi.genome.Fitness >= 1)
                                                        .OrderBy(gi => gi.genome.Fitness)
                                                        .Select(g => g.index)
                                                        .Take(ArchiveSize - newArchive.Count);
                newArchive.AddRange(toInsert);
            }
            else if (newArchive.Count > ArchiveSize)
            {
                double[] spacesPerVariable = new double[Variables.Count];
                for (int i = 0; i < Variables.Count; ++i)
                {
                    // Each variable difference is divided by its MaxValue-MinValue range; for
                    // ranges 10 and 2 with differences 5 and 1 each term is 0.25 and the distance
                    // is sqrt(0.5), about 0.71.
                    spacesPerVariable[i] = Math.Abs(Variables[i].MaxValue - Variables[i].MinValue);
                }
                
                Dictionary<int, List<KeyValuePair<int, double>>> distances = new Dictionary<int, List<KeyValuePair<int, double>>>(newArchive.Count);
                foreach (int index1 in newArchive)
                {
                    List<KeyValuePair<int, double>> distancesToOther = new List<KeyValuePair<int, double>>(newArchive.Count - 1);
                    foreach (int index2 in newArchive)
                    {
                        if (index1 != index2)
                        {
                            // Both genomes are decoded again for every pair, so this work grows
                            // with the square of the candidate count.
                            double[] varValues1 = allSolutions[index1].GetVariableValues(Variables);
                            double[] varValues2 = allSolutions[index2].GetVariableValues(Variables);
                            double distance = 0;
                            for (int i = 0; i < Variables.Count; ++i)
                            {
                                distance += Math.Pow((varValues1[i] - varValues2[i]) / spacesPerVariable[i], 2);
                            }
                            distance = Math.Sqrt(distance);
                            distancesToOther.Add(new KeyValuePair<int, double>(index2, distance));
                        }
                        
                    }
                    distances.Add(index1, distancesToOther.OrderBy(kv => kv.Value).ToList());
                }

                /* Remove unneceassary candidates until archive size is correct */
                while (newArchive.Count > ArchiveSize)
                {
                    // Same lexicographic search for the most crowded member as in
                    // UpdateArchiveObjectives, here over variable-space distances.
                    int remove = newArchive.First();
                    foreach (int index in newArchive)
                    {
                        if (index != remove)
                        {
                            for (int i = 0; i < distances.Count - 1; ++i)
                            {
                                KeyValuePair<int, double> removeNeighbour = distances[remove][i];
                                double valDiff = removeNeighbour.Value - distances[index][i].Value;
                                if (Math.Abs(valDiff) < 1E-20)
                                    continue;
                                else if (valDiff > 0)
                                {
                                    remove = index;
                                    break;
                                }
                                else break;
                            }
                        }
                    }
                    newArchive.Remove(remove);
                    distances.Remove(remove);
                    foreach (var d in distances)
                    {
                        d.Value.RemoveAll(kv => kv.Key == remove);
                    }
                }
            }

            archiveVariables = allSolutions.Where((g, i) => newArchive.Contains(i)).ToList();
        }

        /// <summary>
        /// Evaluates every genome in allSolutions and assigns fitness: feasible ones get the summed
        /// strengths of the feasible solutions dominating them plus a density term of at most 0.5,
        /// and infeasible ones a value at least 1 above every feasible fitness.
        /// </summary>
        private bool UpdateFitness()
        {
            List<Genome> gs = allSolutions;

            // Any stops at the first failing genome, so later genomes are not evaluated and the
            // method returns false with fitness unchanged.
            if (gs.Any(genome => !UpdateObjectivesAndConstraints(genome)))
                return false;

            /* If no constraints, there is no violation to sum */
            if (Constraints.Count > 0)
            {
                foreach (var s in gs)
                    s.ConstraintViolation = s.ConstraintViolations.Sum();
            }

            /* Take only feasible solutions (no violation, no NaN objective) and their real indexes */
            Genome[] feasible = gs.Where(s => s.Feasible).ToArray();
            // Entry i of feasible is at position feasibleIndexes[i] in gs, which is how the full
            // distance matrix is read for feasible pairs.
            int[] feasibleIndexes = gs.Select((s, i) => new { Solution = s, Index = i })
                                      .Where(s => s.Solution.Feasible)
                                      .Select(s => s.Index)
                                      .ToArray();

            /* Calculate space spanned by each objective function */
            double[] spanSpace = new double[Objectives.Count];
            for (int i = 0; i < Objectives.Count; ++i)
                spanSpace[i] = ObjectiveSpread(gs, i);

            /* Calculate distance in every dimension of solution space between each solution */
            double[,] distances = new double[gs.Count, gs.Count];
            // Only the upper triangle is computed and mirrored, and the diagonal stays 0.
            for (int i = 0; i < gs.Count; ++i)
            {
                for (int j = i + 1; j < gs.Count; ++j)
                {
                    double distance = 0;
                    for (int t = 0; t < Objectives.Count; ++t)
                    {
                        // Each objective difference is divided by that objective's range over all
                        // solutions so objectives on different scales weigh equally.
                        distance += Math.Pow((gs[i].Objectives[t] - gs[j].Objectives[t]) / spanSpace[t], 2);
                    }
                    distance = Math.Sqrt(distance);
                    distances[j, i] = distances[i, j] = distance;
                }
            }
            distancesInObjectiveSpace = new double[gs.Count, gs.Count];
            // Stored for every position of allSolutions before the feasible-only work; Array.Copy
            // treats both rectangular arrays as their row-major element sequences.
            Array.Copy(distances, distancesInObjectiveSpace, gs.Count * gs.Count);

            if (feasible.Length > 0)
            {
                /* Calculate distances of feasible solutions */
                double[,] feasibleDistances = new double[feasible.Length, feasible.Length];

                // The diagonal of this matrix also stays 0, which the k-th distance search below
                // counts among the smallest values.
                for (int i = 0; i < feasible.Length; ++i)
                {
                    for (int j = i + 1; j < feasible.Length; ++j)
                    {
                        feasibleDistances[j, i] = feasibleDistances[i, j] = distances[feasibleIndexes[i], feasibleIndexes[j]];
                    }
                }

                /* Calculate strengths and raw fitness for all feasible soluitons */
                int[] strengths = new int[feasible.Length];
                // For solution i, dominated collects the indexes of feasible solutions that
                // dominate it, while strength counts those it dominates.
                List<int>[] dominatedByIndexes = new List<int>[feasible.Length];
                for (int i = 0; i < feasible.Length; ++i)
                {
                    Genome g1 = feasible[i];
                    List<int> dominated = new List<int>();
                    int strength = 0;
                    for (int j = 0; j < feasible.Length; ++j)
                    {
                        Genome g2 = feasible[j];
                        if (g2 != g1)
                        {
                            int res = Dominates(g1, g2);
                            if (res == 1) strength++;
                            else if (res == -1) dominated.Add(j);
                        }
                    }
                    dominatedByIndexes[i] = dominated;
                    strengths[i] = strength;
                }

                /* Calculate final raw fitness of feasible solutions */
                int[] rawFitness = feasible.Select((g, i) => dominatedByIndexes[i].Select(j => strengths[j]).Sum()).ToArray();

                /* Find k'th smallest distance for each feasible solution */
                int k = Convert.ToInt32(Math.Sqrt(feasible.Length));
                // Each pass over m moves the smallest remaining value of row i into column m, so
                // after k passes columns 0..k-1 hold the k smallest entries in order. The row's
                // own zero is among them, so column k-1 holds the (k-1)-th nearest other solution,
                // or that zero when only one is feasible. Only row i is reordered.
                for (int i = 0; i < feasible.Length; ++i)
                {
                    /* Bubble sort first k elements */
                    for (int m = 0; m < k; ++m)
                        for (int j = m + 1; j < feasible.Length; ++j)
                        {
                            if (feasibleDistances[i, j] < feasibleDistances[i, m])
                            {
                                double val = feasibleDistances[i, m];
                                feasibleDistances[i, m] = feasibleDistances[i, j];
                                feasibleDistances[i, j] = val;
                            }
                        }
                }
                // Adding 2 keeps the density in (0, 0.5] for non-negative distances: distance 0
                // gives 0.5 and distance 1 about 0.33, so it never outweighs one unit of raw
                // fitness.
                double[] densityEstimators = feasible.Select((g, i) => 1.0 / (feasibleDistances[i, k - 1] + 2)).ToArray();

                for (int i = 0; i < feasible.Length; ++i)
                {
                    feasible[i].Fitness = rawFitness[i] + densityEstimators[i];
                }
            }
            
            /* Update fitness of all unfeasible solutions */
            if (gs.Any(s => !s.Feasible))
            {
                // The base starts at 1.0, so no infeasible solution passes as a result (Fitness < 1);
                // with no feasible solutions fitness still compares by the violation sum.
                double maxFitness = 1.0 + ((feasible.Length > 0) ? feasible.Select(s => s.Fitness).Max() : 0);
                // With a feasible maximum of 3.25, violation sums 0.4 and 0.7 give 4.65 and 4.95,
                // so infeasible solutions rank among themselves by violation.
                var infeasible = gs.Where(s => !s.Feasible);
                foreach (var s in infeasible)
                {
                    // Infeasible solutions rank behind every feasible one by starting from one
                    // above the worst feasible fitness and adding their total violation.
                    s.Fitness = maxFitness + s.ConstraintViolation;
                }
            }

            // At this point every genome has a fitness and distancesInObjectiveSpace matches the
            // positions of allSolutions.
            return true;
        }
    }
}
