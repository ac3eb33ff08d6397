/*
 * Holds a regular grid of sampled result values over a box of variable parameters and interpolates
 * results at any point inside that box. The grid has one axis per variable, and its points are
 * kept in one flat row-major array that `GetIndex` and `GetIndices` convert to and from
 * per-variable indices. Points are filled cell by cell through `AddPoint`, or all at once by
 * `CreateFromXml`, which reads what `ToXml` writes. `GetValues` finds the grid cell that encloses
 * the input and combines its corners, either multilinearly or by taking the nearest corner.
 * `CreateExpressions` turns each result into an expression that uses this surface, and
 * `ChangeBlock` rebinds the parameters to another block by UID.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using DASY.Expressions;
using DASY.Expressions.Operations;
using DASY.Parameters;

namespace DASY.Blocks
{
    /// <summary>
    /// A response surface is valid only with at least one variable, at least one result and at
    /// least one point per variable; the constructor enforces all three, so every array below is
    /// non-empty.
    /// </summary>
    public class ResponseSurface : ICloneable, IDependsOnBlock
    {
        /// <summary>
        /// Row-major stride of each variable in the flat point array: the product of the point
        /// counts of all later variables.
        /// </summary>
        private int[] _indexMultipliers;
        /// <summary>
        /// Upper bound of each variable's grid, in variable order; GetValues rejects inputs above
        /// it.
        /// </summary>
        private double[] _maxLimits;
        /// <summary>
        /// Lower bound of each variable's grid; grid coordinate k of variable i is `_minLimits[i] +
        /// k * _steps[i]`.
        /// </summary>
        private double[] _minLimits;
        /// <summary>
        /// One entry per grid point, at its flat index: Item1 holds the variable coordinates and
        /// Item2 holds the result values, both in the order of `_variables` and `_results`.
        /// </summary>
        private Tuple<double[], double[]>[] _points;
        private Parameter[] _results;
        private double[] _steps;
        /// <summary>
        /// Number of grid points along each variable, in variable order.
        /// </summary>
        private int[] _variablePoints;
        private Parameter[] _variables;
        /// <summary>
        /// MultiLinear blends all corners of the enclosing cell; Nearest copies the results of the
        /// closest corner.
        /// </summary>
        public enum Algorithm { MultiLinear, Nearest }

        public ResponseSurface(ICollection<Parameter> variables, ICollection<Parameter> results, ICollection<int> variablePoints, Algorithm interpolationAlgorithm)
        {
            if (variables.Count == 0)
            {
                throw new ArgumentException("Invalid number of variables for response surface.");
            }

            if (results.Count == 0)
            {
                throw new ArgumentException("Invalid number of results for response surface.");
            }

            // Each variable needs its own point count of at least 1, which keeps every step and
            // index computation below in range.
            if (variablePoints.Count != variables.Count || variablePoints.Any(n => n < 1))
            {
                throw new ArgumentException("Invalid number of points for variables in response surface.");
            }

            if (variables.Any(v => !v.HasLimits))
            {
                throw new ArgumentException("Variables must have limits.");
            }

            InterpolationAlgorithm = interpolationAlgorithm;

            this._variables = variables.ToArray();
            this._results = results.ToArray();
            this._variablePoints = variablePoints.ToArray();
            // Limits are taken from the parameters at construction time; CreateFromXml overwrites
            // them afterwards with the limits it saved.
            this._minLimits = variables.Select(v => v.MinValue).ToArray();
            this._maxLimits = variables.Select(v => v.MaxValue).ToArray();
            double[] diffs = variablePoints.Select((n, i) => _maxLimits[i] - _minLimits[i]).ToArray();
            // The step is the grid spacing, range / (points - 1). For example, min 0, max 10 and 5
            // points give a step of 2.5. A variable with zero range or a single point gets step 0,
            // and the lookup code treats that as a fixed dimension.
            this._steps = variablePoints.Select((n, i) => diffs[i] > 0 && n > 1 ? diffs[i] / (n - 1) : 0d).ToArray();
            // Total grid size is the product of the point counts; for example, counts {3, 4, 5}
            // give 60 points.
            NumberOfPoints = variablePoints.Aggregate(1, (current, n) => current*n);
            _points = new Tuple<double[], double[]>[NumberOfPoints];
            for (int i = 0; i < NumberOfPoints; i++)
            {
                // Every point starts with all coordinates and results at zero until AddPoint or
                // CreateFromXml writes it.
                _points[i] = Tuple.Create(new double[variables.Count], new double[results.Count]);
            }
            // Multipliers make the last variable vary fastest. For counts {3, 4, 5} they are {20,
            // 5, 1}, so indices (1, 2, 3) map to 1*20 + 2*5 + 3 = 33.
            _indexMultipliers = new int[_variables.Length];
            for (int i = 0; i < _variables.Length; i++)
            {
                _indexMultipliers[i] = 1;
                for (int j = i + 1; j < _variables.Length; j++)
                {
                    _indexMultipliers[i] *= _variablePoints[j];
                }
            }
        }

        public Algorithm InterpolationAlgorithm { get; set; }

        /// <summary>
        /// Returns number of interpolation points in the response surface
        /// </summary>
        public int NumberOfPoints { get; private set; }

        /// <summary>
        /// Returns number of result parameters in the response surface
        /// </summary>
        public int NumberOfResults { get { return _results.Length; } }

        /// <summary>
        /// Returns number of variable parameters in the response surface
        /// </summary>
        public int NumberOfVariables { get { return _variables.Length; } }

        public ReadOnlyCollection<Parameter> Results { get { return new ReadOnlyCollection<Parameter>(_results); } }

        public ReadOnlyCollection<int> VariablePoints { get { return new ReadOnlyCollection<int>(_variablePoints); } }

        public ReadOnlyCollection<Parameter> Variables { get { return new ReadOnlyCollection<Parameter>(_variables); } }

        /// <summary>
        /// Rebuilds a surface from the element ToXml writes and resolves UIDs against `parameters`.
        /// Any missing or unparsable field logs an error and returns null; it does not throw.
        /// </summary>
        public static ResponseSurface CreateFromXml(XElement xml, IList<Parameter> parameters)
        {
            var algorithm = Algorithm.MultiLinear;
            var algorithmXml = xml.Element("algorithm");
            if (algorithmXml != null)
            {
                // An algorithm name that does not parse falls back to MultiLinear, the same as a
                // missing element.
                if (!Enum.TryParse(Xml.GetString(algorithmXml, string.Empty), out algorithm))
                {
                    algorithm = Algorithm.MultiLinear;
                }
            }

            var variableOrder = xml.Element("variablesOrder");
            int variableCount;
            if (variableOrder == null || !Xml.TryGetInt(variableOrder.Attribute("count"), out variableCount))
            {
                Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                return null;
            }

            var variables = new Parameter[variableCount];
            var pointCounts = new int[variableCount];
            var minLimits = new double[variableCount];
            var maxLimits = new double[variableCount];
            // Each parameter's `index` attribute gives its slot, so the elements may come in any
            // order; a slot that is never filled is caught after the loop.
            foreach (var element in variableOrder.Elements("parameter"))
            {
                int i;
                if (!Xml.TryGetInt(element.Attribute("index"), out i))
                {
                    Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                    return null;
                }
                int pointCount;
                if (!Xml.TryGetInt(element.Attribute("points"), out pointCount))
                {
                    Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                    return null;
                }
                pointCounts[i] = pointCount;
                double minLimit;
                if (!Xml.TryGetDouble(element.Attribute("minLimit"), out minLimit))
                {
                    Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                    return null;
                }
                minLimits[i] = minLimit;
                double maxLimit;
                if (!Xml.TryGetDouble(element.Attribute("maxLimit"), out maxLimit))
                {
                    Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                    return null;
                }
                maxLimits[i] = maxLimit;
                string uid = element.Value;
                // UIDs are matched without regard to case here, whereas ChangeBlock matches them
                // exactly.
                var variable = parameters.FirstOrDefault(p => p.UID.ToUpper().Equals(uid.ToUpper()));
                if (variable == null)
                {
                    Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                    return null;
                }
                variables[i] = variable;
            }
            if (variables.Any(v => v == null))
            {
                Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                return null;
            }

            var resultOrder = xml.Element("resultsOrder");
            int resultCount;
            if (resultOrder == null || !Xml.TryGetInt(resultOrder.Attribute("count"), out resultCount))
            {
                Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                return null;
            }

            var results = new Parameter[resultCount];
            foreach (var element in resultOrder.Elements("parameter"))
            {
                int i;
                if (!Xml.TryGetInt(element.Attribute("index"), out i))
                {
                    Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                    return null;
                }
                string uid = element.Value;
                var result = parameters.FirstOrDefault(p => p.UID.ToUpper().Equals(uid.ToUpper()));
                if (result == null)
                {
                    Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                    return null;
                }
                results[i] = result;
            }
            if (results.Any(v => v == null))
            {
                Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                return null;
            }

            // The constructor needs the parameters to have limits, but the saved limits and steps
            // copied next replace the ones derived from the parameters, so the grid keeps matching
            // the stored point coordinates.
            var responseSurface = new ResponseSurface(variables, results, pointCounts, algorithm);

            Array.Copy(minLimits, responseSurface._minLimits, minLimits.Length);
            Array.Copy(maxLimits, responseSurface._maxLimits, minLimits.Length);
            double[] diffs = pointCounts.Select((n, i) => maxLimits[i] - minLimits[i]).ToArray();
            var steps = pointCounts.Select((n, i) => diffs[i] > 0 && n > 1 ? diffs[i] / (n - 1) : 0d).ToArray();
            Array.Copy(steps, responseSurface._steps, steps.Length);

            var pointsOrder = xml.Element("points");
            if (pointsOrder != null)
            {
                // The n-th point element fills flat index n, which is the order ToXml writes
                // `_points` in.
                var i = -1;
                foreach (var element in pointsOrder.Elements("point"))
                {
                    ++i;
                    string resultsString, variablesString;
                    if (!Xml.TryGetString(element.Element("results"), out resultsString) || !Xml.TryGetString(element.Element("variables"), out variablesString))
                    {
                        Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                        return null;
                    }
                    // Spaces are removed before splitting on ';'. The value count must equal the
                    // declared count exactly.
                    var variablesStrings = variablesString.Replace(" ", string.Empty).Split(';').ToList();
                    if (variablesStrings.Count != variableCount)
                    {
                        Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                        return null;
                    }
                    double[] variablesValues = new double[variablesStrings.Count];
                    for (int v = 0; v < variablesStrings.Count; v++)
                    {
                        string number = variablesStrings[v];
                        double d;
                        if (!Global.TryParseDouble(number, out d))
                        {
                            Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                            return null;
                        }
                        variablesValues[v] = d;
                    }

                    var resultsStrings = resultsString.Replace(" ", string.Empty).Split(';').ToList();
                    if (resultsStrings.Count != resultCount)
                    {
                        Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                        return null;
                    }
                    double[] resultsValues = new double[resultsStrings.Count];
                    for (int v = 0; v < resultsStrings.Count; v++)
                    {
                        string number = resultsStrings[v];
                        double d;
                        if (!Global.TryParseDouble(number, out d))
                        {
                            Global.Error("Create ResponseSurface from XML", "Error while parsing XML.");
                            return null;
                        }
                        resultsValues[v] = d;
                    }

                    Array.Copy(variablesValues, responseSurface._points[i].Item1, responseSurface.NumberOfVariables);
                    Array.Copy(resultsValues, responseSurface._points[i].Item2, responseSurface.NumberOfResults);
                }
            }
            else
            {
                // Without a points element the surface keeps its zero-filled points, and GetValues
                // would interpolate zeros.
                Global.Warning("Create ResponseSurface from XML", "Surface with no points is created. Something must be wrong, check you model.");
            }

            return responseSurface;
        }

        /// <summary>
        /// Add interpolation point to the response surface
        /// </summary>
        /// <param name="indices">Indices of variables</param>
        /// <param name="resultsValues">Values of results at indices from previous parameter</param>
        public void AddPoint(IList<int> indices, IList<double> resultsValues)
        {
            if (indices.Count != NumberOfVariables)
            {
                throw new ArgumentException(String.Format("Invalid number of variables indices: {0}, should be: {1}.", indices.Count, NumberOfVariables));
            }

            if (resultsValues.Count != NumberOfResults)
            {
                throw new ArgumentException(String.Format("Invalid number of result values: {0}, should be: {1}.", resultsValues.Count, NumberOfResults));
            }

            int index = GetIndex(indices);
            for (int i = 0; i < _variables.Length; i++)
            {
                _points[index].Item1[i] = _minLimits[i] + indices[i] * _steps[i];
            }

            for (int i = 0; i < _results.Length; i++)
            {
                _points[index].Item2[i] = resultsValues[i];
            }
        }

        /// <summary>
        /// Rebinds results to the block's right parameters and variables to its left parameters by
        /// exact UID. Results are rebound first, and the variables are rebound only when every
        /// result is found; true means both sets resolved.
        /// </summary>
        public bool ChangeBlock(Block block)
        {
            _results = _results.Select(r => block.RightParameters.FirstOrDefault(p => p.UID.Equals(r.UID))).ToArray();
            if (_results.Any(p => p == null))
            {
                return false;
            }

            _variables = _variables.Select(v => block.LeftParameters.FirstOrDefault(p => p.UID.Equals(v.UID))).ToArray();
            if (_variables.Any(p => p == null))
            {
                return false;
            }
            return true;
        }

        public object Clone()
        {
            // MemberwiseClone copies NumberOfPoints and InterpolationAlgorithm. Every array is
            // then replaced by a copy so the clone's grid can change on its own, while the
            // Parameter objects themselves stay shared.
            var clone = (ResponseSurface)MemberwiseClone();
            clone._points = _points.Select(t => Tuple.Create(t.Item1.ToArray(), t.Item2.ToArray())).ToArray();
            clone._variablePoints = _variablePoints.ToArray();
            clone._steps = _steps.ToArray();
            clone._maxLimits = _maxLimits.ToArray();
            clone._minLimits = _minLimits.ToArray();
            clone._results = _results.ToArray();
            clone._variables = _variables.ToArray();
            clone._indexMultipliers = _indexMultipliers.ToArray();
            return clone;
        }

        /// <summary>
        /// Writes the same layout CreateFromXml reads: algorithm name, variables with index, point
        /// count and limits, results with index, then one point element per flat index.
        /// </summary>
        public XElement ToXml()
        {
            var responseSurface = new XElement("responseSurface");

            var algorithm = new XElement("algorithm", InterpolationAlgorithm.ToString());
            responseSurface.Add(algorithm);
            
            var variableOrder = new XElement("variablesOrder", new XAttribute("count", NumberOfVariables));
            for (int i = 0; i < NumberOfVariables; i++)
            {
                variableOrder.Add(new XElement("parameter", new XAttribute("index", i), new XAttribute("points", _variablePoints[i]), new XAttribute("minLimit", _minLimits[i]), new XAttribute("maxLimit", _maxLimits[i]), _variables[i].UID));
            }
            responseSurface.Add(variableOrder);

            var resultsOrder = new XElement("resultsOrder", new XAttribute("count", NumberOfResults));
            for (int i = 0; i < NumberOfResults; i++)
            {
                resultsOrder.Add(new XElement("parameter", new XAttribute("index", i), _results[i].UID));
            }
            responseSurface.Add(resultsOrder);

            if (NumberOfPoints > 0)
            {
                var points = new XElement("points");
                foreach (var point in _points)
                {
                    var pointElement = new XElement("point");
                    // Aggregate without a seed needs a non-empty sequence; the constructor
                    // guarantees at least one variable and one result. Values use the invariant
                    // culture so ';' and '.' never clash with local separators.
                    var variablesString = point.Item1.Select(d => d.ToString(CultureInfo.InvariantCulture)).Aggregate((w, n) => w + ";" + n);
                    pointElement.Add(new XElement("variables", variablesString));
                    var resultsString = point.Item2.Select(d => d.ToString(CultureInfo.InvariantCulture)).Aggregate((w, n) => w + ";" + n);
                    pointElement.Add(new XElement("results", resultsString));
                    points.Add(pointElement);
                }
                responseSurface.Add(points);
            }

            return responseSurface;
        }

        /// <summary>
        /// Looks the parameter up with Array.IndexOf, so it matches by Parameter equality. An
        /// unknown parameter logs an error and yields 0.
        /// </summary>
        internal double GetMaxLimit(Parameter parameter)
        {
            if (_maxLimits == null)
            {
                Global.Warning("Max limit", "Asking for max variable limit before adding points to response surface.");
                return 0;
            }
            int index = Array.IndexOf(_variables, parameter);
            if (index == -1)
            {
                Global.Error("Max limit", String.Format("Parameter {0} is not found. Rebuild the response surface.", parameter.Name));
                return 0;
            }
            return _maxLimits[index];
        }

        /// <summary>
        /// Mirrors GetMaxLimit for the lower bound, with the same 0 fallback when the parameter is
        /// not a variable.
        /// </summary>
        internal double GetMinLimit(Parameter parameter)
        {
            if (_minLimits == null)
            {
                Global.Warning("Min limit", "Asking for min variable limit before adding points to response surface.");
                return 0;
            }
            int index = Array.IndexOf(_variables, parameter);
            if (index == -1)
            {
                Global.Error("Min limit", String.Format("Parameter {0} is not found. Rebuild the response surface.", parameter.Name));
                return 0;
            }
            return _minLimits[index];
        }

        /// <summary>
        /// Returns null on success with `result` mapping each result parameter to its value;
        /// otherwise it returns an error message and leaves `result` null. Each variable must be a
        /// key in `parameterValues`, or the dictionary indexer throws.
        /// </summary>
        internal string GetValues(Dictionary<Parameter, double> parameterValues, out Dictionary<Parameter, double> result)
        {
            result = null;
            if (NumberOfPoints == 0)
            {
                return "Trying to get value before adding points to response surface.";
            }

            var variableValues = _variables.Select(p => parameterValues[p]).ToArray();
            // Inputs outside a variable's limits are refused rather than extrapolated; the message
            // asks for a rebuild with a wider range.
            for (int i = 0; i < variableValues.Length; i++)
            {
                if (variableValues[i] < _minLimits[i])
                {
                    return String.Format("Variable parameter \"{0}\" has value that is less than minimum allowed ({1} < {2}). Rebuild a response surface for block {3} with wider variable range.", _variables[i].Name, variableValues[i], _minLimits[i], _variables[i].Block.Name);
                }
                if (variableValues[i] > _maxLimits[i])
                {
                    return String.Format("Variable parameter \"{0}\" has value that is greater than maximum allowed ({1} > {2}). Rebuild a response surface for block {3} with wider variable range.", _variables[i].Name, variableValues[i], _maxLimits[i], _variables[i].Block.Name);
                }
            }

            var neighbourValues = new Tuple<double, double>[_variables.Length];
            var neighbourIndices = new Tuple<int, int>[_variables.Length];
            for (int i = 0; i < _variables.Length; i++)
            {
                // The cast truncates, which equals floor because the value is at least the
                // minimum. For example, min 0, step 2.5 and value 6 give 2.4, so leftIndex is 2
                // and the cell is [5, 7.5].
                int leftIndex = _steps[i] > 0 ? (int)((variableValues[i] - _minLimits[i]) / _steps[i]) : 0;
                // A value exactly at the maximum lands on the last point, so it is moved back one
                // to keep a right neighbour: with 5 points, 10 gives 4, which becomes 3, and the
                // cell is [7.5, 10].
                if (leftIndex == _variablePoints[i] - 1)
                {
                    leftIndex--;
                }
                // When the step is 0, both ends of the pair are leftIndex + 1, so that dimension
                // keeps one grid index: 0 for a single-point variable (leftIndex was lowered to
                // -1), and 1 for a zero range with more points.
                neighbourIndices[i] = new Tuple<int, int>(_steps[i] > 0 ? leftIndex : leftIndex + 1, leftIndex + 1);
                neighbourValues[i] = new Tuple<double, double>(_minLimits[i] + _steps[i]*leftIndex, _minLimits[i] + _steps[i]*(leftIndex + 1));
            }

            // These are the corners of the enclosing cell in ascending flat order, 2^k of them
            // where k counts the dimensions with a positive step.
            var neighbourPoints = GetRealIndices(neighbourIndices).Select(i => _points[i]).ToArray();

            if (InterpolationAlgorithm == Algorithm.MultiLinear)
            {
                // The cell volume is the product of the positive cell widths; fixed dimensions are
                // skipped so they do not zero it out.
                var maxSquare = neighbourValues.Select((l, i) => l.Item2 - l.Item1).Aggregate(1d, (a, b) => b > 0 ? a*b : a);
                var norms = new double[neighbourPoints.Length];
                for (int j = 0; j < neighbourPoints.Length; j++)
                {
                    // In ascending flat order the corner diagonally opposite corner j is at the
                    // mirrored position. Its box with the input point, divided by the cell volume,
                    // is corner j's weight. In 1D with corners 5 and 7.5 and input 6, the weights
                    // are 0.6 and 0.4.
                    var point = neighbourPoints[neighbourPoints.Length - j - 1];
                    double numerator = 1;
                    for (int i = 0; i < NumberOfVariables; i++)
                    {
                        if (_steps[i] > 0)
                        {
                            numerator *= Math.Abs(point.Item1[i] - parameterValues[_variables[i]]);
                        }
                    }
                    norms[j] = numerator/maxSquare;
                }

                // Each result is the weighted sum of that result over all corners, and the weights
                // sum to 1 inside the cell. ToDictionary throws if the same result parameter
                // appears twice.
                result = _results.Select((p, j) => new {Parameter = p, Value = neighbourPoints.Select((point, i) => point.Item2[j]*norms[i]).Sum()}).ToDictionary(p => p.Parameter, p => p.Value);
                return null;
            }

            if (InterpolationAlgorithm == Algorithm.Nearest)
            {
                // Squared Euclidean distance in raw units over all variables; on a tie the strict
                // comparison keeps the earlier corner.
                var distances = neighbourPoints.Select(p => p.Item1.Select((v, vi) => (v - parameterValues[_variables[vi]])*(v - parameterValues[_variables[vi]])).Sum()).ToArray();
                var index = 0;
                for (int i = 1; i < distances.Length; i++)
                {
                    if (distances[i] < distances[index])
                    {
                        index = i;
                    }
                }
                result = _results.Select((p, j) => new {Parameter = p, Value = neighbourPoints[index].Item2[j]}).ToDictionary(p => p.Parameter, p => p.Value);
                return null;
            }
            throw new InvalidEnumArgumentException("Invalid interpolation algorithm.");
        }

        /// <summary>
        /// Decodes every grid point's per-variable indices and drops each point that is off the
        /// given index pair in any dimension. The full grid is scanned on every call, and the
        /// result is lazy until the caller enumerates it.
        /// </summary>
        IEnumerable<int> GetRealIndices(Tuple<int, int>[] neighbourIndices)
        {
            var variableIndices = _points.Select((p, i) => GetIndices(i)).ToArray();

            var map = new bool[_points.Length];
            for (int i = 0; i < neighbourIndices.Length; i++)
            {
                var index = neighbourIndices[i];
                for (int j = 0; j < _points.Length; j++)
                {
                    if (variableIndices[j][i] != index.Item1 && variableIndices[j][i] != index.Item2)
                    {
                        map[j] = true;
                    }
                }
            }
            return Enumerable.Range(0, _points.Length).Where(i => !map[i]);
        }

        /// <summary>
        /// Inverse of GetIndex by repeated division by the strides: with strides {20, 5, 1}, 33
        /// gives 1 remainder 13, then 2 remainder 3, then 3.
        /// </summary>
        int[] GetIndices(int index)
        {
            var indices = new int[_variables.Length];
            for (int i = 0; i < _variables.Length; i++)
            {
                var divisor = _indexMultipliers[i];
                indices[i] = index/divisor;
                index %= divisor;
            }
            return indices;
        }

        /// <summary>
        /// Dot product of per-variable indices with the strides; it assumes exactly one index per
        /// variable, each within its point count.
        /// </summary>
        int GetIndex(IList<int> indices)
        {
            int result = 0;
            for (int i = 0; i < _variables.Length; i++)
            {
                result += indices[i]*_indexMultipliers[i];
            }
            return result;
        }

        /// <summary>
        /// Builds one expression per result, in result order. Each is the result parameter minus a
        /// surface lookup on the variable parameters, and its OriginalExpression is set to its own
        /// text.
        /// </summary>
        internal IList<Expression> CreateExpressions()
        {
            var result = new Expression[Results.Count];
            for (int i = 0; i < Results.Count; i++)
            {
                var responseSurfaceExpression = new ResponseSurfaceExpression
                {
                    OutputParameter = Results[i],
                    InputExpressions = Variables.Select(p => new ParameterExpression(p)).Cast<Expression>().ToArray(),
                    ResponseSurface = this,
                };
                result[i] = OperationsFactory.CreateOperation('-', new ParameterExpression(Results[i]), responseSurfaceExpression);
                result[i].OriginalExpression = result[i].Text;
            }
            return result;
        }
    }
}
