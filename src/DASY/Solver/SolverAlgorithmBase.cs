/*
 * Base for solver algorithms: a static factory prepares a solver for a model, and Solve runs it.
 * PrepareSolver checks the model, collects known parameter values, and splits the model's
 * relations into expressions to solve and expressions to restore after solving. It then creates an
 * instance of Settings.SolverType and loads its options from Settings. Solve refreshes the
 * expressions when no response surface is used, clears the value history and calls the subclass's
 * DoSolve. When that fails, it retries once from randomized starting values, then restores the
 * simplified expressions from the solved values. StoreParameterValues lets subclasses append rows
 * to the history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DASY.Expressions;
using DASY.Parameters;
using DASY.Models;

namespace DASY.Solver
{
    public abstract class SolverAlgorithmBase
    {
        /// <summary>
        /// Distinct parameters, known and unknown, of the expressions to solve; used to build
        /// Variables and passed to the restore step.
        /// </summary>
        private List<Parameter> knownParametersAndVariables;

        private Model model;
        private IList<Expression> restoreExpressions;
        private Parameter solutionError;

        public abstract string Name { get; }
        public Dictionary<Parameter, double> ParameterValues { get; private set; }
        /// <summary>
        /// History of values for each unknown parameter plus a synthetic Error parameter; each
        /// StoreParameterValues call appends one entry to every list.
        /// </summary>
        public Dictionary<Parameter, List<double>> Parameters { get; private set; }
        public string Status { get; private set; }
        protected IList<Expression> Expressions { get; private set; }
        public abstract IEnumerable<Option> Options { get; }
        protected int MaxIterationsNumber { get; set; }
        protected IList<Parameter> Variables { get; private set; }

        public abstract bool CheckOptions(List<Option> checkOptions);
        protected abstract SolverResult DoSolve();
        protected abstract bool ReadOptions();

        public static SolverAlgorithmBase PrepareSolver(Model model, ModelHelper modelHelper = null)
        {
            // Set before any check, so it changes even when preparation fails.
            Global.WorkingDirectory = model.WorkingDirectory;

            if (modelHelper == null)
            {
                modelHelper = ModelHelper.New(model);
                if (modelHelper == null)
                {
                    return null;
                }
            }

            string error = modelHelper.CheckModel();

            if (!string.IsNullOrEmpty(error))
            {
                Global.Error("Model check", error);
                return null;
            }

            Dictionary<Parameter, double> knownParameterValues = model.GetAllParameterValues();

            IEnumerable<Expression> expressions;
            
            if(model.ResponseSurface != null)
            {
                expressions = model.ResponseSurface.CreateExpressions();
            }else{
                expressions = model.GetAllExpressions();
            }
            IList<Expression> expressionsToSolve;
            IList<Expression> restoreExpressions;
            // The second output list is kept and handed to ExpressionHelper.RestoreExpressions
            // after solving; a failed simplification ends preparation with null.
            if (!ExpressionHelper.SimplifyExpressions(expressions, knownParameterValues, out expressionsToSolve, out restoreExpressions, true))
            {
                return null;
            }
            // With both lists empty there is nothing to do. An empty solve list alone is allowed,
            // and Solve then only restores.
            if (expressionsToSolve.Count == 0 && restoreExpressions.Count == 0)
            {
                Global.Information("Solve", "Model has no relations to solve.");
                return null;
            }
            foreach (Expression expression in expressionsToSolve)
            {
                // An expression left with only known parameters has nothing to solve for, which is
                // reported as a model error.
                if (expression.GetParameters().All(p => p.IsKnown))
                {
                    Global.Error("Solve", String.Format("There are no unknowns in expression:\n\n{0}", expression.OriginalExpression));
                    return null;
                }
            }

            SolverAlgorithmBase solver = (SolverAlgorithmBase)Activator.CreateInstance(Settings.SolverType);

            solver.Status = "Preparing solver ...";

            // Settings values are copied into the new instance's Options before ReadOptions parses
            // them; if UpdateOptions fails, ReadOptions is not called.
            if (!solver.UpdateOptions() || !solver.ReadOptions())
            {
                return null;
            }

            solver.model = model;
            solver.ParameterValues = knownParameterValues;
            solver.Expressions = expressionsToSolve;
            solver.restoreExpressions = restoreExpressions;

            List<Parameter> expressionParameters = new List<Parameter>();
            foreach (Expression e in solver.Expressions)
            {
                expressionParameters.AddRange(e.GetParameters());
            }
            solver.knownParametersAndVariables = expressionParameters.Distinct().ToList();

            List<Parameter> restoreParameters = new List<Parameter>();
            foreach (Expression e in solver.restoreExpressions)
            {
                restoreParameters.AddRange(e.GetParameters());
            }

            solver.Parameters = new Dictionary<Parameter, List<double>>();
            solver.solutionError = new Parameter("Error");
            solver.Parameters.Add(solver.solutionError, new List<double>());
            // Unknowns from restore expressions also get history lists, but Variables below holds
            // only unknowns of the expressions the algorithm itself solves.
            foreach (Parameter p in solver.knownParametersAndVariables.Concat(restoreParameters).Distinct().Where(p => !p.IsKnown))
            {
                solver.Parameters.Add(p, new List<double>());
            }
            solver.Variables = solver.knownParametersAndVariables.Where(p => !p.IsKnown).ToList();

            return solver;
        }

        public SolverResult Solve(bool silent = false)
        {
            this.Status = "Solution is in progress ...";

            // With a response surface, the expressions from preparation are reused; otherwise they
            // are re-simplified from the model's current expressions and ParameterValues.
            if(this.model.ResponseSurface == null)
            {
                if (!this.UpdateExpressions(silent))
                {
                    return new SolverResult(0) { Error = true, Message = "Cannot update expressions" };
                }
            }
            

            foreach (KeyValuePair<Parameter, List<double>> p in this.Parameters)
            {
                p.Value.Clear();
            }

            // Seeds every history list with the starting values and an error of 0.0, which
            // StoreParameterValues later overwrites with the first real error.
            this.StoreParameterValues(0.0);

            SolverResult result;
            if (this.Expressions.Count > 0)
            {
                result = this.DoSolve();

                // Reaching exactly MaxIterationsNumber counts as not converged. The retry runs
                // once, and the history is not cleared, so the second run's rows follow the
                // first's.
                if (result.Error || (this.MaxIterationsNumber > 1 && result.Iterations == this.MaxIterationsNumber))
                {
                    Random random = new Random();
                    double fuzz;
                    foreach (Parameter p in this.Variables)
                    {
                        // fuzz lies in [-0.5, 0.5). A variable limited to 0..10 restarts between
                        // 4.5 and 5.5, and an unlimited one between 0.5 and 1.5.
                        fuzz = random.NextDouble() - 0.5;
                        if (p.HasLimits)
                        {
                            this.ParameterValues[p] = (p.MaxValue + p.MinValue) / 2.0 + fuzz;
                        }
                        else
                        {
                            this.ParameterValues[p] = 1.0 + fuzz;
                        }
                    }

                    result = this.DoSolve();
                }
            }
            else
            {
                result = new SolverResult(0);
            }

            this.Status = "Restoring simplified expressions ...";
            // Restoration runs even after a failed solve, and its error message replaces any
            // message DoSolve set.
            string restoreError = this.RestoreSimplifiedExpressions(silent);

            if (!String.IsNullOrEmpty(restoreError))
            {
                result.Error = true;
                result.Message = restoreError;
            }

            return result;
        }

        protected void StoreParameterValues(double error)
        {
            List<double> values = this.Parameters[this.solutionError];
            values.Add(error);

            // The first entry holds the placeholder 0.0 stored by Solve, and the second error is
            // copied over it: [0.0, 3.2] becomes [3.2, 3.2].
            if (values.Count == 2)
            {
                values[0] = values[1];
            }

            foreach(Parameter p in this.Parameters.Keys.Where(k => !k.Equals(this.solutionError)))
            {
                this.Parameters[p].Add(this.ParameterValues[p]);
            }
        }

        private string RestoreSimplifiedExpressions(bool silent)
        {
            return ExpressionHelper.RestoreExpressions(this.knownParametersAndVariables, this.ParameterValues, this.restoreExpressions, false, silent);
        }

        private bool UpdateExpressions(bool silent)
        {
            IList<Expression> expressionsToSolve;
            // Replaces Expressions and the restoreExpressions field; Variables, Parameters and
            // knownParametersAndVariables keep the sets computed in PrepareSolver.
            if (!ExpressionHelper.SimplifyExpressions(this.model.GetAllExpressions(), this.ParameterValues, out expressionsToSolve, out this.restoreExpressions, true, true, silent))
            {
                return false;
            }

            this.Expressions = expressionsToSolve;

            return true;
        }

        private bool UpdateOptions()
        {
            try
            {
                List<Option> options = Settings.SolversOptionsList[this.GetType()];
                foreach (Option option in this.Options)
                {
                    // Names match case-sensitively here. A missing settings entry for this type or
                    // for an option name throws, and the catch reports it and returns false.
                    option.Value = options.First(o => o.Name.Equals(option.Name)).Value;
                }
            }
            catch
            {
                Global.Error("Solver options", String.Format("Cannot get options for solver '{0}'.", this.Name));
                return false;
            }
            return true;
        }
    }
}
