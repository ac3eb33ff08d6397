/*
 * Builds, for one model, an index of the parameters that appear in its block equations, records
 * which of them count as known, and later compares the number of remaining equations with the
 * number of unknowns. New walks every block except splitter blocks and passes each block's
 * equations and the model's current parameter values to ExpressionHelper.SimplifyExpressions. It
 * then records every parameter with the equations that mention it and its known flag, forces
 * parameters of restore equations to known and hidden, and splits all parameters into known and
 * unknown lists. CheckModel reads the stored equations, the status map and the model, so it needs
 * an instance returned by New, which is the only way to create one.
 */
using System.Collections.Generic;
using System.Linq;
using DASY.Expressions;
using DASY.Parameters;

namespace DASY.Models
{
    public class ModelHelper
    {
        /// <summary>
        /// Set only by New; CheckModel reads the current parameter values through it.
        /// </summary>
        private Model model;

        /// <summary>
        /// Maps each parameter seen to the equations that reference it. Its keys are the full
        /// parameter set from which the known and unknown lists are derived.
        /// </summary>
        private readonly Dictionary<Parameter, List<Expression>> allParameters = new Dictionary<Parameter, List<Expression>>();
        private readonly List<Expression> blocksExpressions = new List<Expression>();
        private readonly List<Expression> connectionsExpressions = new List<Expression>();

        /// <summary>
        /// Holds every parameter that appears in a restore equation of any block; each of these is
        /// also forced to known.
        /// </summary>
        private readonly HashSet<Parameter> hideParameters = new HashSet<Parameter>();
        private readonly List<Parameter> knownParameters = new List<Parameter>();

        /// <summary>
        /// Starts as parameter.IsKnown when a parameter is first seen and is set to true for
        /// restore-equation parameters. It has the same keys as allParameters, which CheckModel
        /// relies on when it indexes it.
        /// </summary>
        private readonly Dictionary<Parameter, bool> parameterStatus = new Dictionary<Parameter, bool>();
        /// <summary>
        /// Keys of allParameters that are not in knownParameters, passed through Global.SkipDummy.
        /// </summary>
        private readonly List<Parameter> unknownParameters = new List<Parameter>();

        private ModelHelper()
        {
        }

        public IList<Expression> BlocksExpressions
        {
            get { return blocksExpressions; }
        }

        public IList<Expression> ConnectionsExpressions
        {
            get { return connectionsExpressions; }
        }

        public HashSet<Parameter> HideParameters
        {
            get { return hideParameters; }
        }

        public IList<Parameter> KnownParameters
        {
            get { return knownParameters; }
        }

        public Dictionary<Parameter, bool> ParameterStatus
        {
            get { return parameterStatus; }
        }

        public IList<Parameter> UnknownParameters
        {
            get { return unknownParameters; }
        }

        /// <summary>
        /// Returns null as soon as simplification fails for any block, dropping whatever earlier
        /// blocks added. On success the known and unknown lists reflect all blocks together,
        /// because they are derived only after the loop.
        /// </summary>
        public static ModelHelper New(Model model)
        {
            ModelHelper modelHelper = new ModelHelper();
            modelHelper.model = model;

            // The value snapshot is taken once and shared by all blocks.
            Dictionary<Parameter, double> modelParameters = model.GetAllParameterValues();

            var blocks = model.Blocks.Where(b => !(b is Blocks.SplitterBlock));
            //            Splitter block is not needed because it does not add new parameters

            foreach (Blocks.Block block in blocks)
            {
                IList<Expression> simplifiedEqs;
                IList<Expression> restoreEqs;

                // The three false flags are passed unchanged; CheckModel passes the same flags.
                if (!Expressions.ExpressionHelper.SimplifyExpressions(block.Expressions, modelParameters,
                                                                           out simplifiedEqs, out restoreEqs, false, false,
                                                                           false))
                    return null;

                // Add dummy block expressions from combiner
                foreach (Expression expression in restoreEqs)
                {
                    // Equations that reference the dummy parameter are copied into simplifiedEqs
                    // but also stay in restoreEqs. Their parameters are therefore handled by both
                    // loops below and end up known and hidden.
                    if (expression.GetParameters().Any(p => p.UID.Equals(Global.DummyParameter.UID)))
                        simplifiedEqs.Add(expression);
                }

                // The stored block expressions include the dummy-parameter equations copied from
                // restoreEqs just above.
                modelHelper.blocksExpressions.AddRange(simplifiedEqs);

                foreach (Expression simplifiedEq in simplifiedEqs)
                {
                    foreach (Parameter parameter in simplifiedEq.GetParameters())
                    {
                        // Add new parameters to the dictionary
                        if (!modelHelper.allParameters.ContainsKey(parameter))
                        {
                            modelHelper.allParameters.Add(parameter, new List<Expression>());
                            // The first sighting decides the status; a later sighting in another
                            // block keeps it, and only the restore loop can change it.
                            modelHelper.parameterStatus.Add(parameter, parameter.IsKnown);
                        }

                        modelHelper.allParameters[parameter].Add(simplifiedEq);
                    }
                }

                // The block's own parameters are registered even when no simplified equation
                // mentions them, with an empty equation list, so they still land in the known or
                // unknown list.
                foreach (Parameter parameter in block.Parameters)
                {
                    // Add new parameters to the dictionary
                    if (!modelHelper.allParameters.ContainsKey(parameter))
                    {
                        modelHelper.allParameters.Add(parameter, new List<Expression>());
                        modelHelper.parameterStatus.Add(parameter, parameter.IsKnown);
                    }
                }

                // Runs last for each block, so it overrides status set earlier for this or
                // previous blocks. Later blocks cannot reset it, because the loops above only add
                // status for parameters not yet seen.
                foreach (Expression restoreEq in restoreEqs)
                {
                    foreach (Parameter parameter in restoreEq.GetParameters())
                    {
                        // Add new parameters to the dictionary
                        if (!modelHelper.allParameters.ContainsKey(parameter))
                        {
                            modelHelper.allParameters.Add(parameter, new List<Expression>());
                            // Any parameter found in a restore equation is marked known and
                            // hidden, even if it was registered earlier as unknown.
                            modelHelper.parameterStatus.Add(parameter, true);
                        }
                        else
                            modelHelper.parameterStatus[parameter] = true;

                        if (!modelHelper.hideParameters.Contains(parameter))
                            modelHelper.hideParameters.Add(parameter);

                        modelHelper.allParameters[parameter].Add(restoreEq);
                    }
                }
            }

            // Connection equations are stored as they are and add no parameters to allParameters;
            // CheckModel combines them with the block equations.
            modelHelper.connectionsExpressions.AddRange(model.GetConnectionsExpressions());

            modelHelper.knownParameters.Clear();
            // Built only after every block is processed, from the final status values.
            modelHelper.knownParameters.AddRange(modelHelper.ParameterStatus.Where(kv => kv.Value == true).Select(kv => kv.Key));

            modelHelper.unknownParameters.Clear();
            // Unknowns are the complement of the known list over all recorded parameters.
            modelHelper.unknownParameters.AddRange(
                Global.SkipDummy(modelHelper.allParameters.Keys.Where(p => !modelHelper.knownParameters.Contains(p))));

            return modelHelper;
        }

        /// <summary>
        /// Simplifies block and connection equations together against current values and compares
        /// the equations left over with the distinct not-known parameters they contain. Example: 3
        /// equations and 4 unknowns return the error message; 4 equations and 3 unknowns log a
        /// warning and return null; equal counts return null.
        /// </summary>
        public string CheckModel()
        {
            IList<Expression> knownEqs;
            IList<Expression> unknownEqs;
            var expressions = blocksExpressions.Concat(connectionsExpressions);
            ExpressionHelper.SimplifyExpressions(expressions, model.GetAllParameterValues(), out unknownEqs, out knownEqs, false, false, false);

            // Count number of parameters in unknown equations
            List<Parameter> parametersInUnknownEqs = new List<Parameter>();
            foreach (Expression unknownEq in unknownEqs)
            {
                parametersInUnknownEqs.AddRange(unknownEq.GetParameters());
            }

            // Distinct makes a parameter shared by several equations count once.
            Parameter[] unknownParameters =
                parametersInUnknownEqs.Distinct().Where(p => !parameterStatus[p]).ToArray();
            Global.Log(string.Format("Number of equations: {0}, number of unknowns: {1}", unknownEqs.Count,
                                     unknownParameters.Length));
            if (unknownParameters.Length > unknownEqs.Count)
                return "Too many unknowns in the system. Try to define as known more parameters.";
            if (unknownParameters.Length < unknownEqs.Count)
                Global.Log("Model is overconstrained, the solution might not be accurate or might not exist.");

            return null;
        }

        /// <summary>
        /// Unlike UnknownParameters, this result is not passed through Global.SkipDummy and is
        /// built anew on each call.
        /// </summary>
        public IList<Parameter> GetUndefinedParameters()
        {
            return allParameters.Keys.Where(p => !knownParameters.Contains(p)).ToList();
        }
    }
}
