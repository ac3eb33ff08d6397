/*
 * Builds a response surface, a grid of computed outputs over ranges of the input parameters, or
 * returns an existing one when nothing has changed. The constructor seeds the ranges and the
 * interpolation algorithm from the old surface if there is one. GenerateResponseSurface then
 * reopens the definition dialog until every input has a valid range, compares the result with the
 * old surface and asks for confirmation. It then evaluates the compute delegate at every grid
 * point inside a progress-reporting executor. Each range is a tuple of minimum, maximum and number
 * of points, keyed by parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DASY.Parameters;
using DASY.UI.Blocks;

namespace DASY.Blocks
{
    public class ResponseSurfaceHelper
    {
        private readonly Global.ComputeDelegate _compute;
        private readonly IList<Parameter> _inputParameters;
        private readonly ResponseSurface _oldResponseSurface;
        private readonly IList<Parameter> _outputParameters;
        /// <summary>
        /// Holds the ranges read from the old surface so UpdateNeeded can compare them with what
        /// the dialog returns; it is assigned only when an old surface exists.
        /// </summary>
        private readonly Dictionary<Parameter, Tuple<double, double, int>> _oldRanges;
        private Dictionary<Parameter, Tuple<double, double, int>> _ranges;
        private ResponseSurface.Algorithm _interpolationAlgorithm;

        public ResponseSurfaceHelper(IList<Parameter> inputParameters, IList<Parameter> outputParameters,
            ResponseSurface oldResponseSurface, Global.ComputeDelegate compute)
        {
            _oldResponseSurface = oldResponseSurface;
            _inputParameters = inputParameters;
            _outputParameters = outputParameters;
            _compute = compute;
            if (oldResponseSurface != null)
            {
                // For each variable of the old surface, takes its minimum and maximum limits and
                // the point count stored at the same index in VariablePoints.
                _ranges = oldResponseSurface.Variables.
                    Select((v, i) => new
                    {
                        Parameter = v,
                        Points = oldResponseSurface.VariablePoints[i]
                    }).
                    ToDictionary(
                        v => v.Parameter, v => Tuple.Create(oldResponseSurface.GetMinLimit(v.Parameter),
                                                            oldResponseSurface.GetMaxLimit(v.Parameter), v.Points));
                _oldRanges = _ranges;
                _interpolationAlgorithm = oldResponseSurface.InterpolationAlgorithm;
            }
            else
            {
                _ranges = new Dictionary<Parameter, Tuple<double, double, int>>();
                // Without an old surface there are no ranges yet, and MultiLinear is the starting
                // algorithm.
                _interpolationAlgorithm = ResponseSurface.Algorithm.MultiLinear;
            }
        }

        public ResponseSurface GenerateResponseSurface()
        {
            // Keeps reopening the dialog until every input has a range with max not below min;
            // cancelling the dialog, or having no inputs or outputs, returns null.
            while (true)
            {
                if (!ShowStepsDialog())
                {
                    return null;
                }
                if ((_ranges != null) && !_inputParameters.Any(p => !_ranges.ContainsKey(p) || _ranges[p].Item2 < _ranges[p].Item1)) break;
                Global.Information("Generate response surface", "Parameters for response surface must be defined.", false, true);
            }
            // When inputs, outputs and ranges match the old surface, it is returned as is.
            // UpdateNeeded has already copied the chosen algorithm onto it, so an algorithm change
            // alone does not trigger regeneration.
            if (!UpdateNeeded()) return _oldResponseSurface;
            if (!Global.YesNoQuestion(
                "Generate response surface?",
                "A new response surface is now going to be generated. This may take some time, depending on the complexity of computations. Do you want to continue?"))
            {
                return null;
            }
            // Each input gets the index list 0..points-1, and the Cartesian product of these lists
            // is every grid point; for inputs with 2 and 3 points that is
            // [0,0],[0,1],[0,2],[1,0],[1,1],[1,2].
            int[][] rangesList = _inputParameters.Select(p => Enumerable.Range(0, _ranges[p].Item3).ToArray()).ToArray();
            List<List<int>> computeIndices = BuildComputeIndicesList(rangesList);
            var newResponseSurface = new ResponseSurface(_inputParameters, _outputParameters,
                                                         _inputParameters.Select(p => _ranges[p].Item3).ToArray(),
                                                         _interpolationAlgorithm);
            // Written by the work lambda and read by the progress lambda through the closure; for
            // n grid points it goes from 0 up to (n-1)/n.
            double progress = 0f;
            Dictionary<Parameter, double> diffs = _ranges.ToDictionary(r => r.Key, r => r.Value.Item2 - r.Value.Item1);
            // Step is (max - min) / (points - 1); for min 0, max 10 and 5 points it is 2.5, giving
            // values 0, 2.5, 5, 7.5, 10. A zero-width range or a single point gives step 0, so every
            // point uses the minimum.
            Dictionary<Parameter, double> steps = _ranges.ToDictionary(r => r.Key, r => diffs[r.Key] > 0 && r.Value.Item3 > 1 ? (diffs[r.Key]) / (r.Value.Item3 - 1) : 0);
            var executor = new ProcessExecutor<string>(
                () =>
                {
                    // One dictionary is reused for every grid point, and each input key is
                    // overwritten before each call to _compute.
                    var computeValues = new Dictionary<Parameter, double>(_inputParameters.Count);
                    for (int i = 0; i < computeIndices.Count; i++)
                    {
                        progress = (double)i / computeIndices.Count;
                        List<int> indices = computeIndices[i];
                        for (int j = 0; j < _inputParameters.Count; j++)
                        {
                            Parameter p = _inputParameters[j];
                            computeValues[p] = _ranges[p].Item1 + indices[j] * steps[p];
                        }
                        Dictionary<Parameter, double> outputValues;
                        // A non-empty error string ends the loop at once; the partly filled
                        // surface is then dropped because the caller gets null.
                        string error = _compute(computeValues, out outputValues);
                        if (!string.IsNullOrEmpty(error)) return error;
                        // outputValues must hold an entry for each output parameter; the values
                        // are stored in _outputParameters order under the point's index list.
                        newResponseSurface.AddPoint(indices,
                                                    _outputParameters.Select(p => outputValues[p]).ToArray());
                    }
                    return null;
                },
                null,
                () => progress,
                null,
                "Generating response surface...");

            string errorMessage = executor.Execute();
            if (!string.IsNullOrEmpty(errorMessage))
            {
                Global.Error("Compute error", errorMessage, true, true);
                return null;
            }
            return newResponseSurface;
        }

        private bool UpdateNeeded()
        {
            // Any difference above 1e-20 counts as a change, so for the integer point count any
            // change at all does. The lookups into _oldRanges are reached only after the checks
            // above have shown that the inputs match the old surface's variables.
            if (_oldResponseSurface == null) return true;
            _oldResponseSurface.InterpolationAlgorithm = _interpolationAlgorithm;
            return (_inputParameters.Count != _oldResponseSurface.Variables.Count) ||
                   (_outputParameters.Count != _oldResponseSurface.Results.Count) ||
                   !_inputParameters.All(_oldResponseSurface.Variables.Contains) ||
                   !_outputParameters.All(_oldResponseSurface.Results.Contains) ||
                   _inputParameters.Any(p => Math.Abs(_ranges[p].Item1 - _oldRanges[p].Item1) > 1e-20 ||
                                             Math.Abs(_ranges[p].Item2 - _oldRanges[p].Item2) > 1e-20 ||
                                             Math.Abs(_ranges[p].Item3 - _oldRanges[p].Item3) > 1e-20);
        }

        /// <summary>
        /// Returns every combination of one value from each array, starting at index, with the
        /// first array varying slowest. The number of lists is the product of the array lengths,
        /// and an empty array anywhere gives none. rangesList must not be empty, since the base
        /// case reads rangesList[index].
        /// </summary>
        private static List<List<int>> BuildComputeIndicesList(IList<int[]> rangesList, int index = 0)
        {
            var resultList = new List<List<int>>();
            if (index + 1 >= rangesList.Count)
            {
                return rangesList[index].Select(value => new List<int>(1) { value }).ToList();
            }
            List<List<int>> previousResultList = BuildComputeIndicesList(rangesList, index + 1);
            foreach (int value in rangesList[index])
            {
                foreach (List<int> result in previousResultList)
                {
                    // The capacity fits the value at this level plus one entry for each later
                    // level.
                    var list = new List<int>(rangesList.Count - index) { value };
                    list.AddRange(result);
                    resultList.Add(list);
                }
            }
            return resultList;
        }

        private bool ShowStepsDialog()
        {
            // A surface needs inputs for its grid and outputs for its values; without either this
            // informs and counts as cancelled.
            if (_inputParameters.Count == 0 || _outputParameters.Count == 0)
            {
                Global.Information("Parameters", "There are no input or output parameters to build response surface.", false, true);
                return false;
            }
            // The dialog opens with the current ranges and algorithm; only OK replaces them with
            // its results.
            using (var dlg = new ResponseSurfaceDefinitionDialog(_inputParameters, _ranges, _interpolationAlgorithm))
            {
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _ranges = dlg.Ranges;
                    _interpolationAlgorithm = dlg.InterpolationAlgorithm;
                    return true;
                }
                return false;
            }
        }
    }
}
