/*
 * Minimizes the sum of squared expression values over the variable parameters by steepest descent.
 * DoSolve evaluates that sum through ComputeFunction and estimates its gradient by forward
 * differences in ComputeGradient. It normalizes the gradient to unit length, finds a step that
 * lowers the sum by doubling and halving, and can refine that step with a three-point parabola.
 * ComputeFunction writes every trial point into the shared ParameterValues, so DoSolve
 * re-evaluates the accepted point wherever a rejected point was evaluated last. The loop reads
 * fields that only ReadOptions sets from the options list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DASY.Expressions;
using DASY.Parameters;

namespace DASY.Solver
{
    internal class SteepestDescendSolverAlgorithm : SolverAlgorithmBase
    {
        /// <summary>
        /// CheckOptions and ReadOptions read these options by index, so their order matters: 0 and
        /// 1 are integers, 2 and 3 are doubles, and 4 is a Yes/No choice.
        /// </summary>
        private readonly List<Option> options;

        private int maxAttempts;
        private int maxIterationsNumber;
        private double numericalDifferentiationStep;
        private bool preciseStepEstimation;
        private double solutionTolerance;

        public SteepestDescendSolverAlgorithm()
        {
            options = new List<Option>
                {
                    new Option("Maximum number of iterations", "1000"),
                    new Option("Maximum number of iterations without improovement", "3"),
                    new Option("Tolerance", "1e-6"),
                    new Option("Numerical differentiation step", "1e-5"),
                    new Option("Use precise step estimation", "Yes", new[]{"Yes", "No"})
                };
        }

        public override string Name
        {
            get { return "Steepest Descend"; }
        }

        public override IEnumerable<Option> Options
        {
            get { return options; }
        }

        /// <summary>
        /// Validates by position: the first two values must parse as positive integers and the next
        /// two as positive numbers, while the fifth is not checked. Stops at the first bad value
        /// and reports it through Global.Error.
        /// </summary>
        public override bool CheckOptions(List<Option> checkOptions)
        {
            for (int i = 0; i < 2; i++)
            {
                Option option = checkOptions[i];

                int value;
                if (!(Global.TryParseInt(option.Value, out value)) || value <= 0)
                {
                    Global.Error("Wrong value", string.Format("Solver option \"{0}\" must be an integer number: n > 0.", option.Name), false, true);
                    return false;
                }
            }

            for (int i = 2; i < 4; i++)
            {
                Option option = checkOptions[i];

                double value;
                if (!(Global.TryParseDouble(option.Value, out value)) || value <= 0)
                {
                    Global.Error("Wrong value", string.Format("Solver option \"{0}\" must be a number: n > 0.", option.Name), false, true);
                    return false;
                }
            }

            return true;
        }

        protected override SolverResult DoSolve()
        {
            #region Initialization and checking

            // values holds the current point, newValues the trial point and grad the gradient; all
            // three are reused in every iteration.
            double[] values = new double[Variables.Count];
            double[] newValues = new double[values.Length];
            double[] grad = new double[values.Length];

            SolverResult result = new SolverResult(Variables.Count);

            for (int i = 0; i < Variables.Count; i++)
            {
                values[i] = ParameterValues[Variables[i]];
            }
            for (int i = 0; i < Variables.Count; i++)
            {
                result.Parameters.Add(Variables[i], values[i]);
            }

            // If any variable is not a key of Parameters, the run ends before iterating, with an
            // error message that lists the missing names.
            var missingParameters = Variables.Where(p => !this.Parameters.Keys.Contains(p)).ToArray();
            if (missingParameters.Any())
            {
                result.Error = true;
                result.Message = string.Format("Some parameters are not in the specified parameters network:\n\n{0}",
                                                            missingParameters.Select(p => p.Name)
                                                                             .Aggregate((w, n) => w + ", " + n));
                return result;
            }

            double g;
            // g must be the sum at values before the loop starts, because the gradient and the
            // step search compare against it.
            string computeResult = ComputeFunction(values, out g);

            if (!string.IsNullOrEmpty(computeResult))
            {
                result.Error = true;
                result.Message = computeResult;
                return result;
            }

            #endregion

            //Initial step length
            double step = 0.5;
            int attemptsCount = 0;

            for (int iteration = 1; iteration <= maxIterationsNumber; iteration++)
            {
                // Returns without a message; if the start point already meets the tolerance,
                // Iterations stays 0.
                if (Math.Abs(g) < solutionTolerance)
                    return result;

                result.Iterations = iteration;

                computeResult = ComputeGradient(values, g, ref grad);

                if (!string.IsNullOrEmpty(computeResult))
                {
                    result.Error = true;
                    result.Message = computeResult;
                    return result;
                }

                // Dividing by this Euclidean length makes grad a unit vector, so step is the
                // distance moved in parameter space.
                double gradientLength = Math.Sqrt(grad.Select(d => d * d).Sum());
                if (Math.Abs(gradientLength) < 1e-20)
                {
                    result.Message = "Gradient is zero.";
                    return result;
                }

                for (int i = 0; i < grad.Length; i++)
                {
                    grad[i] = grad[i] / gradientLength;
                }

                #region calculate step (h)

                double newG = g;
                // Step starts at 0.5 and is doubled here, so the first trial step is 1 and each
                // later search starts from twice the last accepted step.
                step *= 2;
                // Halves the step until a trial point lowers the sum, e.g. try 1, then 0.5, and so
                // on; the halving follows each evaluation, so on exit step is half the accepted
                // distance.
                while (newG >= g)
                {
                    //Small step is not work
                    if (step < solutionTolerance / 2)
                    {
                        // Puts ParameterValues back at the current point, since the last call
                        // evaluated a rejected trial point.
                        ComputeFunction(values, out g);
                        result.Message = "Step is too small, no likely improvement.";
                        return result;
                    }
                    for (int i = 0; i < values.Length; i++)
                    {
                        newValues[i] = values[i] - step * grad[i];
                    }

                    computeResult = ComputeFunction(newValues, out newG);
                    if (!string.IsNullOrEmpty(computeResult))
                    {
                        result.Error = true;
                        result.Message = computeResult;
                        return result;
                    }

                    step /= 2;
                }
                // Undoes the final halving so that step again equals the distance that produced
                // newG.
                step *= 2;

                #endregion

                double gNew;

                //precise calculate step (h) - find minimum by 3 points
                if (preciseStepEstimation)
                {
                    // Fits a parabola through distances 0, h1 = step/2 and step with values g, gh1
                    // and newG; d0 and d1 are slopes, d2 is the second divided difference, and h
                    // is the vertex where d0 + d2(2x - h1) = 0. If the sum along the line is (x -
                    // 0.7)^2 and step = 1: g = 0.49, gh1 = 0.04, newG = 0.09, d0 = -0.9, d1 = 0.1,
                    // d2 = 1, h = 0.7.
                    double h1 = step / 2;
                    for (int i = 0; i < values.Length; i++)
                    {
                        newValues[i] = values[i] - h1 * grad[i];
                    }

                    double gh1;
                    computeResult = ComputeFunction(newValues, out gh1);
                    if (!string.IsNullOrEmpty(computeResult))
                    {
                        result.Error = true;
                        result.Message = computeResult;
                        return result;
                    }

                    double d0 = (gh1 - g) / h1;
                    double d1 = (newG - gh1) / (step - h1);

                    double d2 = (d1 - d0) / step;

                    double h = 0.5 * (h1 - (d0 / d2));

                    for (int i = 0; i < values.Length; i++)
                    {
                        newValues[i] = values[i] - h * grad[i];
                    }
                    double gh;
                    computeResult = ComputeFunction(newValues, out gh);
                    if (!string.IsNullOrEmpty(computeResult))
                    {
                        result.Error = true;
                        result.Message = computeResult;
                        return result;
                    }

                    // The parabola's distance is kept only if it beats the bracketing step;
                    // otherwise the move falls back to step.
                    double newStep = gh < newG ? h : step;

                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = values[i] - newStep*grad[i];
                    }

                    if (gh < newG)
                    {
                        gNew = gh;
                    }
                    else
                    {
                        // The last evaluation was at h, so the sum is recomputed at the fallback
                        // point, which also moves ParameterValues there.
                        ComputeFunction(values, out gNew);
                    }
                }
                else
                {
                    gNew = newG;
                    // Without refinement the last trial point is accepted as is, and
                    // ParameterValues already holds it.
                    newValues.CopyTo(values, 0);
                }

                // g is a sum of squares, so ga equals gNew; delta is the decrease made in this
                // iteration.
                double ga = Math.Abs(gNew);
                double delta = Math.Abs(gNew - g);

                g = gNew;

                StoreParameterValues(ga);

                if (ga < solutionTolerance)
                {
                    result.Message = "Done criteria: Requested solution accuracy was reached.";
                    return result;
                }

                // Iterations whose decrease falls below the tolerance are counted over the whole
                // run, and the solve stops once the count reaches the configured maximum.
                if (delta < solutionTolerance)
                {
                    attemptsCount++;
                    if (attemptsCount >= maxAttempts)
                    {
                        result.Message = string.Format("Done criteria: solution was not improoved during last {0} iterations.", attemptsCount);
                        return result;
                    }
                }
            }

            result.Message = string.Format("Maximum number of iterations ({0}) is reached.", maxIterationsNumber);
            return result;
        }

        protected override bool ReadOptions()
        {
            // A parse failure lands in the catch, reports the solver name and returns false;
            // fields assigned before the failure keep their new values.
            try
            {
                maxIterationsNumber = Global.ParseInt(options[0].Value);
                // Solve reads the base copy to retry a run that hit the limit.
                MaxIterationsNumber = maxIterationsNumber;
                maxAttempts = Global.ParseInt(options[1].Value);
                solutionTolerance = Global.ParseDouble(options[2].Value);
                numericalDifferentiationStep = Global.ParseDouble(options[3].Value);
                // Yes in any letter case enables refinement; every other value disables it.
                preciseStepEstimation = options[4].Value.ToUpper().Equals("YES");
            }
            catch
            {
                Global.Error("Solver options", string.Format("Check options for \"{0}\" solver.", Name), true, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null on success or the first failing expression's error message; g is set to 0
        /// first because an out parameter must be assigned on every path. For example, expression
        /// values 3 and -4 give g = 25.
        /// </summary>
        private string ComputeFunction(double[] values, out double g)
        {
            //G = S[i = 1->n](Fi(X1,...,Xn)^2)
            g = 0;

            for (int i = 0; i < Variables.Count; i++)
            {
                // Writes the point into the shared dictionary that the expressions evaluate
                // against, and it stays there after the call.
                ParameterValues[Variables[i]] = values[i];
            }

            var expressionResults = Expressions.Select(e => e.Evaluate(ParameterValues)).ToList();
            if (expressionResults.Any(r => r.Error))
            {
                return string.Format("Can not evaluate some expression(s):\n\n{0}",
                                     expressionResults.First(r => r.Error).ErrorMessage);
            }

            g = expressionResults.Select(r => r.Value*r.Value).Sum();

            return null;
        }

        /// <summary>
        /// Forward differences: each variable in turn is raised by the differentiation step, the
        /// sum is evaluated, and the variable is restored, so each variable costs one evaluation. g
        /// must be the sum at values; e.g. with step 1e-5, a sum that rises from 2 to 2.00003 gives
        /// a component of 3.
        /// </summary>
        private string ComputeGradient(double[] values, double g, ref double[] grad)
        {
            double[] newValues = new double[values.Length];

            values.CopyTo(newValues, 0);

            for (int i = 0; i < values.Length; i++)
            {
                newValues[i] += numericalDifferentiationStep;

                double newG;
                string result = ComputeFunction(newValues, out newG);
                if (!string.IsNullOrEmpty(result))
                {
                    return result;
                }

                grad[i] = (newG - g) / numericalDifferentiationStep;

                // Restores the coordinate so that only one variable is perturbed at a time.
                newValues[i] = values[i];
            }

            return null;
        }
    }
}
