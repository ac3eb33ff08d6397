/*
 * Abstract block whose output values come from a subclass's Compute method or, when enabled, from
 * a ResponseSurface, with results cached by input vector. UpdateExpressions builds one expression
 * per right parameter, of the form parameter minus CustomExpression(parameter, this), or a single
 * one on Global.DummyParameter when there are no right parameters. ComputeParameterValue maps the
 * variables list onto LeftParameters by position, checks the cache, computes, and stores all
 * right-parameter values together so that a later request for another output with the same inputs
 * is served from the cache. UpdateParameters reconciles both parameter lists after editing,
 * rebuilds the expressions and pushes the new values into the parent model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DASY.Expressions;
using DASY.Expressions.Operations;
using DASY.Parameters;
using System.Xml.Linq;

namespace DASY.Blocks
{
    public abstract class CustomBlock : Block
    {
        #region CacheModes enum

        public enum CacheModes
        {
            DoNotUseCache = 0,
            UseCache = 1,
            OnlyLastComputation = 2
        }

        #endregion

        /// <summary>
        /// Each entry pairs an input vector ordered like LeftParameters with outputs ordered like
        /// RightParameters; any change to either list makes those positions wrong, which is why
        /// parameter updates clear it.
        /// </summary>
        private List<Tuple<double[], double[]>> cachedComputations = new List<Tuple<double[], double[]>>();

        /// <summary>
        /// Registers Finish in Global.FinishDelegates; clones are made with MemberwiseClone, so
        /// they skip this constructor. RightParameters is still empty at this point, so
        /// UpdateExpressions creates only the dummy expression.
        /// </summary>
        protected CustomBlock(string defaultName, string defaultText) : base(defaultName, defaultText)
        {
            Global.FinishDelegates.Add(Finish);
            UseResponseSurface = false;
            UpdateExpressions();
        }

        /// <summary>
        /// The default has no options; subclasses override it to expose theirs.
        /// </summary>
        public virtual ReadOnlyCollection<Option> Options
        {
            get { return new ReadOnlyCollection<Option>(new List<Option>()); }
        }

        public ResponseSurface ResponseSurface { get; set; }

        /// <summary>
        /// The base getter always returns OnlyLastComputation and the setter ignores its value, so
        /// a subclass must override both to use another mode.
        /// </summary>
        public virtual CacheModes UseCache
        {
            get { return CacheModes.OnlyLastComputation; }
            set { }
        }

        public bool UseResponseSurface { get; set; }

        public virtual void ClearCache()
        {
            cachedComputations.Clear();
        }

        /// <summary>
        /// Cached input and output arrays are copied so that the two blocks' caches never share
        /// arrays, and a cloned response surface is repointed at the new block.
        /// </summary>
        public override object Clone()
        {
            var newBlock = (CustomBlock) base.Clone();
            //Copy caches
            newBlock.cachedComputations =
                cachedComputations.Select(c => new Tuple<double[], double[]>(c.Item1.ToArray(), c.Item2.ToArray()))
                    .ToList();
            if (ResponseSurface != null)
            {
                newBlock.ResponseSurface = (ResponseSurface) ResponseSurface.Clone();
                newBlock.ResponseSurface.ChangeBlock(newBlock);
            }
            return newBlock;
        }

        /// <summary>
        /// The useResponseSurface element is required, but the responseSurface element is optional;
        /// if the surface fails to load, UseResponseSurface is forced to false so that computation
        /// falls back to Compute.
        /// </summary>
        public override bool FromXml(XElement blockElement, IList<Parameter> parameters)
        {
            if (!base.FromXml(blockElement, parameters))
                return false;

            bool useResponseSurface;
            if (!Xml.TryGetBool(blockElement.Element("useResponseSurface"), out useResponseSurface))
            {
                Global.Error("Create InputOutputFilesBlock from XML", "Error while parsing XML.", true, true);
                return false;
            }
            UseResponseSurface = useResponseSurface;

            XElement responseSurfaceXml = blockElement.Element("responseSurface");
            if (responseSurfaceXml != null)
            {
                ResponseSurface = ResponseSurface.CreateFromXml(responseSurfaceXml, parameters);
                if (ResponseSurface == null)
                    UseResponseSurface = false;
            }

            return true;
        }

        public override XElement ToXml()
        {
            XElement blockElement = base.ToXml();
            blockElement.Add(new XElement("useResponseSurface", UseResponseSurface));
            if (ResponseSurface != null)
                blockElement.Add(ResponseSurface.ToXml());
            return blockElement;
        }

        /// <summary>
        ///   Update block expressions representing block uncomputed parameters values.
        /// </summary>
        public void UpdateExpressions()
        {
            // The cache is cleared first because the set or order of right parameters may have
            // changed. For right parameters y1 and y2 this yields the two expressions y1 -
            // Custom(y1) and y2 - Custom(y2).
            ClearCache();

            Expressions.Clear();
            foreach (Parameter parameter in RightParameters)
                Expressions.Add(OperationsFactory.CreateOperation('-', new ParameterExpression(parameter),
                                                                  new CustomExpression(parameter, this)));
            if (RightParameters.Count == 0)
                Expressions.Add(OperationsFactory.CreateOperation('-', new ParameterExpression(Global.DummyParameter),
                                                                  new CustomExpression(Global.DummyParameter, this)));
        }

        /// <summary>
        ///   Update block parameters. Used in "Edit" dialog.
        /// </summary>
        public void UpdateParameters(Dictionary<Parameter, double> inputParameters,
                                     Dictionary<Parameter, double> outputParameters, bool matchByName)
        {
            // Only newly added parameters and their given values are collected, and they are
            // applied only when a ParentModel exists, after it refreshes its parameter values;
            // without a model they are dropped.
            var parameterValues = new List<Tuple<Parameter, double>>();
            parameterValues.AddRange(UpdateParametersList(inputParameters, LeftParameters, matchByName));
            parameterValues.AddRange(UpdateParametersList(outputParameters, RightParameters, matchByName));

            UpdateExpressions();

            if (ParentModel != null)
            {
                ParentModel.UpdateParameterValues();
                foreach (var kvp in parameterValues)
                    ParentModel.TrySetParameterValue(kvp.Item1, kvp.Item2);
            }
        }

        /// <summary>
        /// Returns null on success or an error message; value is 0 on error and stays 0 for the
        /// dummy parameter. The variables list must follow the order of LeftParameters.
        /// </summary>
        internal string ComputeParameterValue(IList<double> variables, Parameter parameter, out double value)
        {
            value = 0;

            // The dummy parameter is recognised by its UID and needs no place in RightParameters.
            var isDummy = parameter.UID.Equals(Global.DummyParameter.UID);
            if (!RightParameters.Contains(parameter) && !isDummy)
                return string.Format("Requested output parameter \"{0}\" is not found in block \"{1}\"", parameter.Name,
                                     Name);
            //Check if there is cached result
            if (UseCache != CacheModes.DoNotUseCache)
            {
                // A cache hit needs an input vector equal element by element; the stored output is
                // then read at the parameter's index in RightParameters.
                Tuple<double[], double[]> lastComp =
                    cachedComputations.FirstOrDefault(t => t.Item1.SequenceEqual(variables));
                if (lastComp != null)
                {
                    if (!isDummy)
                        value = lastComp.Item2[RightParameters.IndexOf(parameter)];
                    return null;
                }
            }

            Dictionary<Parameter, double> results = null;

            //Check for response surface
            if (UseResponseSurface)
            {
                if (!isDummy)
                {
                    var errorMessage =
                        ResponseSurface.GetValues(
                            LeftParameters.Select((p, i) => new {Parameter = p, Index = i}).ToDictionary(p => p.Parameter,
                                                                                                         p =>
                                                                                                         variables[
                                                                                                             p.Index]),
                            out results);
                    if (errorMessage != null)
                        return string.Format("Can not get value from response surface for parameter \"{0}\" in block \"{1}\": {2}",
                                             parameter.Name, Name, errorMessage);
                    // Keeps only the right parameters; the Dictionary indexer throws
                    // KeyNotFoundException if the surface did not return one of them.
                    results = RightParameters.ToDictionary(p => p, p => results[p]);
                }
            }
            else
            {
                // Pairs each left parameter with the variable at the same index, for example left
                // parameters [a, b] and variables [2.0, 3.5] give {a: 2.0, b: 3.5}.
                string errorMessage = Compute(
                    LeftParameters.Select((p, i) => new {Parameter = p, Index = i}).ToDictionary(p => p.Parameter,
                                                                                                 p => variables[p.Index]),
                    out results);
                if (!string.IsNullOrEmpty(errorMessage))
                    return errorMessage;
            }

            // In OnlyLastComputation mode, or when the response surface is used, the cache is
            // emptied before the new entry is added, so at most one entry remains; in UseCache
            // mode entries keep accumulating.
            if (UseCache == CacheModes.OnlyLastComputation || UseResponseSurface)
                ClearCache();

            if (results == null)
                return string.Format("Unknown error during computation in block '{0}'.", Name);

            if (!isDummy)
                value = results[parameter];
            // The entry stores a copy of the inputs and the values of all right parameters in list
            // order, so results must contain each right parameter; for the dummy-only case the
            // output array is empty.
            if (UseCache != CacheModes.DoNotUseCache)
                cachedComputations.Add(Tuple.Create(variables.ToArray(), RightParameters.Select(p => results[p]).ToArray()));

            return null;
        }

        /// <summary>
        /// Empty hook run through Global.FinishDelegates, where the constructor registered it.
        /// </summary>
        protected virtual void Finish()
        {
        }

        /// <summary>
        /// An existing parameter is kept if any new key has the same UID, or the same Name when
        /// matchByName is set; the others are removed. New keys that match no remaining parameter
        /// are added with their Block set to this block. For example, with list [x(uid1)] and new
        /// key x'(uid2, name "x") set to 5, matchByName true keeps x and returns nothing, while
        /// false replaces x with x' and returns (x', 5).
        /// </summary>
        private IEnumerable<Tuple<Parameter, double>> UpdateParametersList(Dictionary<Parameter, double> newParameters,
                                                                           IList<Parameter> parametersList,
                                                                           bool matchByName)
        {
            //Remove old parameters
            List<Parameter> tempList =
                parametersList.Where(
                    p =>
                    newParameters.Keys.All(
                        pp => pp.UID != p.UID && (!matchByName || pp.Name != p.Name))).ToList();
            foreach (Parameter parameter in tempList)
                parametersList.Remove(parameter);

            //Add new parameters
            tempList = newParameters.Keys.Where(
                p => parametersList.All(pp => pp.UID != p.UID && (!matchByName || pp.Name != p.Name))).ToList();
            foreach (Parameter parameter in tempList)
            {
                parameter.Block = this;
                parametersList.Add(parameter);
            }

            ClearCache();
            return tempList.Select(p => Tuple.Create(p, newParameters[p])).ToList();
        }

        /// <summary>
        /// Must return null or an empty string on success, with results holding a value for every
        /// right parameter; any other returned string is passed back as the error message.
        /// </summary>
        public abstract string Compute(Dictionary<Parameter, double> variables, out Dictionary<Parameter, double> results);
    }
}
