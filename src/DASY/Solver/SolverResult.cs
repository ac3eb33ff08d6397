/*
 * Carries the outcome of a solver run: an error flag and message, the iteration count, and a map
 * from parameter to value, sized up front for the given number of variables.
 */
using System.Collections.Generic;

using DASY.Parameters;

namespace DASY.Solver
{
    public class SolverResult
    {
        private readonly Dictionary<Parameter, double> parameters;

        public SolverResult(int numberOfVariables)
        {
            parameters = new Dictionary<Parameter, double>(numberOfVariables);
        }

        public bool Error { get; set; }
        public int Iterations { get; set; }
        public string Message { get; set; }
        public Dictionary<Parameter, double> Parameters { get { return parameters; } }
    }
}
