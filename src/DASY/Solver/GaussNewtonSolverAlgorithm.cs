/*
 * Solves the model's equations by Gauss-Newton iterations from the current parameter values.
 * ReadOptions fills the iteration limit, tolerance and differentiation step that DoSolve uses.
 * Every evaluation goes through ComputeResiduals, which writes trial values into the shared
 * ParameterValues. The dictionary therefore holds whatever point was tried last. Done and Fail
 * re-evaluate at the accepted values before copying them into the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DASY.Solver
{
    /// <summary>
    /// Gauss-Newton method for the system F(x) = 0 of the model's expressions: each iteration
    /// solves (J^T J) dx = -J^T F with a numerical Jacobian J and takes the step, halved until the
    /// sum of squares G = F^T F goes down.
    /// </summary>
    internal class GaussNewtonSolverAlgorithm : SolverAlgorithmBase
    {
        /// <summary>
        /// Order matters: index 0 is the iteration limit, 1 the tolerance and 2 the differentiation
        /// step, and CheckOptions and ReadOptions read them by these indexes.
        /// </summary>
        private readonly List<Option> options;

        private double numericalDifferentiationStep;
        /// <summary>
        /// Compared with G, the sum of squares, so the default 1e-10 means a residual norm of about
        /// 1e-5.
        /// </summary>
        private double solutionTolerance;

        public GaussNewtonSolverAlgorithm()
        {
            options = new List<Option>
                {
                    new Option("Maximum number of iterations", "100"),
                    new Option("Tolerance", "1e-10"),
                    new Option("Numerical differentiation step", "1e-7")
                };
        }

        public override string Name
        {
            get { return "Gauss-Newton"; }
        }

        public override IEnumerable<Option> Options
        {
            get { return options; }
        }

        /// <summary>
        /// The first option must be a positive integer, the other two positive numbers.
        /// </summary>
        public override bool CheckOptions(List<Option> checkOptions)
        {
            int iterations;
            // Validates the list passed in, not the stored options, and needs at least three
            // entries.
            if (!Global.TryParseInt(checkOptions[0].Value, out iterations) || iterations <= 0)
            {
                Global.Error("Wrong value", string.Format("Solver option \"{0}\" must be an integer number: n > 0.", checkOptions[0].Name), false, true);
                return false;
            }

            // Covers the tolerance and the step; a zero step would make the Jacobian divide by
            // zero.
            for (int i = 1; i < 3; i++)
            {
                double value;
                if (!Global.TryParseDouble(checkOptions[i].Value, out value) || value <= 0)
                {
                    Global.Error("Wrong value", string.Format("Solver option \"{0}\" must be a number: n > 0.", checkOptions[i].Name), false, true);
                    return false;
                }
            }

            return true;
        }

        protected override SolverResult DoSolve()
        {
            int n = Variables.Count;
            // The order of Variables indexes values, the Jacobian columns and the step rows.
            double[] values = Variables.Select(p => ParameterValues[p]).ToArray();
            var result = new SolverResult(n);

            double[] residuals;
            string error = ComputeResiduals(values, out residuals);
            if (error != null)
                return Fail(result, error, values);
            // For example, residuals 3 and 4 give g = 25.
            double g = residuals.Sum(r => r * r);

            for (int iteration = 1; iteration <= MaxIterationsNumber; iteration++)
            {
                // Tested before Iterations is set, so a start already within tolerance returns
                // without counting a pass.
                if (g < solutionTolerance)
                {
                    result.Message = "Done criteria: Requested solution accuracy was reached.";
                    return Done(result, values);
                }

                result.Iterations = iteration;

                // Jacobian by forward differences, one column per variable.
                var jacobian = new Matrix(residuals.Length, n);
                for (int j = 0; j < n; j++)
                {
                    // Each column shifts only variable j; ComputeResiduals leaves the shifted
                    // point in ParameterValues, and later evaluations overwrite it.
                    double[] shifted = (double[]) values.Clone();
                    shifted[j] += numericalDifferentiationStep;
                    double[] shiftedResiduals;
                    error = ComputeResiduals(shifted, out shiftedResiduals);
                    if (error != null)
                        return Fail(result, error, values);
                    for (int i = 0; i < residuals.Length; i++)
                        jacobian[i, j] = (shiftedResiduals[i] - residuals[i]) / numericalDifferentiationStep;
                }

                var f = new Matrix(residuals.Length, 1);
                for (int i = 0; i < residuals.Length; i++)
                    f[i, 0] = residuals[i];

                Matrix transposed = jacobian.Transpose();
                Matrix normal = transposed * jacobian;
                Matrix step;
                try
                {
                    // The step is -(J^T J)^-1 J^T F, an n-by-1 matrix; it works when there are
                    // more expressions than variables. If even the damped inverse throws, the
                    // solve ends as a failure.
                    step = -1.0 * (Invert(normal) * (transposed * f));
                }
                catch (Exception exception)
                {
                    return Fail(result, exception.Message, values);
                }

                // Halves the step until the sum of squares goes down.
                double factor = 1.0;
                // If no trial evaluates without error, newG stays at MaxValue and the check after
                // the loop ends the solve.
                double newG = double.MaxValue;
                double[] newValues = null;
                double[] newResiduals = null;
                // Tries factors 1, 1/2, ... down to 2^-33, which is 34 trials. A trial that fails
                // to evaluate counts as no improvement.
                while (factor > 1e-10)
                {
                    newValues = values.Select((v, j) => v + factor * step[j, 0]).ToArray();
                    error = ComputeResiduals(newValues, out newResiduals);
                    if (error == null)
                    {
                        newG = newResiduals.Sum(r => r * r);
                        if (newG < g)
                            break;
                    }
                    factor /= 2;
                }

                // values is still the last accepted point; Done re-evaluates there because the
                // search left a trial point in ParameterValues.
                if (newG >= g)
                {
                    result.Message = "Step is too small, no likely improvement.";
                    return Done(result, values);
                }

                values = newValues;
                residuals = newResiduals;
                g = newG;
                StoreParameterValues(g);
            }

            result.Message = string.Format("Maximum number of iterations ({0}) is reached.", MaxIterationsNumber);
            return Done(result, values);
        }

        protected override bool ReadOptions()
        {
            try
            {
                // A parse failure is caught below, reported, and makes the method return false;
                // positivity is only checked by CheckOptions.
                MaxIterationsNumber = Global.ParseInt(options[0].Value);
                solutionTolerance = Global.ParseDouble(options[1].Value);
                numericalDifferentiationStep = Global.ParseDouble(options[2].Value);
            }
            catch
            {
                Global.Error("Solver options", string.Format("Check options for \"{0}\" solver.", Name), true, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A singular normal matrix (a variable that no expression changes) gets a small
        /// diagonal added, so the other variables still move.
        /// </summary>
        private static Matrix Invert(Matrix normal)
        {
            try
            {
                return normal.Inverse();
            }
            catch
            {
                // Example: diagonal entries 1e4 and 2 give scale = max(1e-9, 1e-5, 2e-9) = 1e-5,
                // which is added to each diagonal entry.
                double scale = 1e-9;
                for (int i = 0; i < normal.Rows; i++)
                    scale = Math.Max(scale, Math.Abs(normal[i, i]) * 1e-9);
                Matrix damped = normal.Clone();
                for (int i = 0; i < normal.Rows; i++)
                    damped[i, i] += scale;
                return damped.Inverse();
            }
        }

        /// <summary>
        /// Writes the values into the shared parameter values and evaluates every expression.
        /// </summary>
        private string ComputeResiduals(double[] values, out double[] residuals)
        {
            for (int i = 0; i < Variables.Count; i++)
                ParameterValues[Variables[i]] = values[i];

            // Every expression is evaluated even after one fails, so there is one residual per
            // expression.
            var results = Expressions.Select(e => e.Evaluate(ParameterValues)).ToList();
            residuals = results.Select(r => r.Value).ToArray();
            // Only the first failing expression's message is reported.
            return results.Any(r => r.Error)
                ? string.Format("Can not evaluate some expression(s):\n\n{0}", results.First(r => r.Error).ErrorMessage)
                : null;
        }

        private SolverResult Done(SolverResult result, double[] values)
        {
            double[] residuals;
            // The error is ignored here; the call is made so that ParameterValues ends at the
            // returned values.
            ComputeResiduals(values, out residuals);
            for (int i = 0; i < Variables.Count; i++)
                result.Parameters[Variables[i]] = values[i];
            return result;
        }

        private SolverResult Fail(SolverResult result, string message, double[] values)
        {
            // Goes through Done so that a failed solve still returns, and leaves behind, the last
            // accepted point.
            result.Error = true;
            result.Message = message;
            return Done(result, values);
        }
    }
}
