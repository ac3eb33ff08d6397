/*
 * Holds the outcome of one optimization run as four maps from Parameter to value: varied inputs,
 * objective values, constraint values and the values of all parameters. CreateFromXml rebuilds
 * those maps by resolving each uid attribute against a supplied list of Parameter objects, and
 * ToXml writes them back out under the same element and attribute names. The Parameter class
 * defines no Equals or GetHashCode, so every map is keyed by object reference. Lookups therefore
 * only succeed with the very Parameter instances used to build the result, not with clones or
 * copies that share a UID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DASY.Parameters;

namespace DASY.Optimization
{
    /// <summary>
    /// Класс, определяющий результаты параметрической оптимизации.
    /// </summary>
    public class OptimizationResult
    {
        /// <summary>
        /// Конструктор. Создает новый объект, определяющий результаты параметрической оптимизации.
        /// </summary>
        /// <param name="variables">Значения варьируемых параметров (независимых переменных). Представляет собой связывание между параметрами и их значениями.</param>
        /// <param name="objectives">Значения целевых функций. Представляет собой связывание между параметрами и их значениями.</param>
        /// <param name="constraints">Ограничения.</param>
        /// <param name="parameters">Значения всех параметров. Представляет собой связывание между параметрами и их значениями.</param>
        public OptimizationResult(IEnumerable<Tuple<Parameter, double>> variables, IEnumerable<Tuple<Parameter, double>> objectives, IEnumerable<Tuple<Parameter, double>> constraints, Dictionary<Parameter, double> parameters)
        {
            // ToDictionary throws ArgumentException when the same Parameter instance appears twice
            // in an input sequence. The three tuple sequences must therefore hold each parameter
            // at most once.
            Variables = variables.ToDictionary(t => t.Item1, t => t.Item2);
            Objectives = objectives.ToDictionary(t => t.Item1, t => t.Item2);
            Constraints = constraints.ToDictionary(t => t.Item1, t => t.Item2);
            // The dictionary passed in is kept as the same object rather than copied. Later
            // changes made through the caller's reference show up in Parameters, and the other way
            // round.
            Parameters = parameters;
        }

        /// <summary>
        /// Значения ограничений. Представляет собой связывание между параметрами и их значениями.
        /// </summary>
        public Dictionary<Parameter, double> Constraints { get; private set; }

        /// <summary>
        /// Значения целевых функций. Представляет собой связывание между параметрами и их значениями.
        /// </summary>
        public Dictionary<Parameter, double> Objectives { get; private set; }

        /// <summary>
        /// Значения всех параметров. Представляет собой связывание между параметрами и их значениями.
        /// </summary>
        public Dictionary<Parameter, double> Parameters { get; private set; }

        /// <summary>
        /// Значения варьируемых параметров (независимых переменных). Представляет собой связывание между параметрами и их значениями.
        /// </summary>
        public Dictionary<Parameter, double> Variables { get; private set; }

        /// <summary>
        /// Reads an optimizationResult element shaped like the output of ToXml, resolving every uid
        /// against parameters. The first problem found (a missing section, uid or value, or an
        /// unknown uid) is reported through Global.Error and the method returns null. Any tuples
        /// collected up to that point are discarded, so a partial result is never returned.
        /// </summary>
        public static OptimizationResult CreateFromXml(XElement xml, IList<Parameter> parameters)
        {
            var objectivesElement = xml.Element("objectives");
            if (objectivesElement == null)
            {
                Global.Error("Create optimization result from XML", "Element 'objectives' is not found.", true, true);
                return null;
            }

            var variablesElement = xml.Element("variables");
            if (variablesElement == null)
            {
                Global.Error("Create optimization result from XML", "Element 'variables' is not found.", true, true);
                return null;
            }

            // The constraints section is optional; when it is absent the result gets an empty
            // Constraints map. The objectives and variables sections are both checked above,
            // before any parsing begins.
            var constraintsElement = xml.Element("constraints");
            var constraints = new List<Tuple<Parameter, double>>();
            if (constraintsElement != null)
                foreach (var constraintElement in constraintsElement.Elements("constraint"))
                {
                    string uid;
                    if (!Xml.TryGetString(constraintElement.Attribute("uid"), out uid))
                    {
                        Global.Error("Create optimization constraint from XML", "Parameter has no UID.", true, true);
                        return null;
                    }
                    // The UID match uses string.Equals, which is exact and case-sensitive. This
                    // differs from ParametersValuesSet.CreateFromXml, which compares UIDs after
                    // upper-casing both sides.
                    Parameter parameter = parameters.FirstOrDefault(p => p.UID.Equals(uid));
                    if (parameter == null)
                    {
                        Global.Error("Create optimization constraint from XML", string.Format("Parameter with UID '{0}' not found.", uid), true, true);
                        return null;
                    }

                    double value;
                    if (!Xml.TryGetDouble(constraintElement.Attribute("value"), out value))
                    {
                        Global.Error("Create optimization constraint from XML", string.Format("Parameter '{0}' has no value.", parameter.Name), true, true);
                        return null;
                    }

                    constraints.Add(Tuple.Create(parameter, value));
                }

            // An objectives element with no objective children is accepted and yields an empty
            // Objectives map.
            var objectives = new List<Tuple<Parameter, double>>();
            foreach (var objectiveElement in objectivesElement.Elements("objective"))
            {
                string uid;
                if (!Xml.TryGetString(objectiveElement.Attribute("uid"), out uid))
                {
                    Global.Error("Create optimization result from XML", "Parameter has no UID.", true, true);
                    return null;
                }
                Parameter parameter = parameters.FirstOrDefault(p => p.UID.Equals(uid));
                if (parameter == null)
                {
                    Global.Error("Create optimization result from XML", string.Format("Parameter with UID '{0}' not found.", uid), true, true);
                    return null;
                }

                double value;
                if (!Xml.TryGetDouble(objectiveElement.Attribute("value"), out value))
                {
                    Global.Error("Create optimization result from XML", string.Format("Parameter '{0}' has no value.", parameter.Name), true, true);
                    return null;
                }

                objectives.Add(Tuple.Create(parameter, value));
            }

            var vars = new List<Tuple<Parameter, double>>();
            foreach (var varElement in variablesElement.Elements("variable"))
            {
                string uid;
                if (!Xml.TryGetString(varElement.Attribute("uid"), out uid))
                {
                    Global.Error("Create optimization result from XML", "Parameter has no UID.", true, true);
                    return null;
                }
                Parameter parameter = parameters.FirstOrDefault(p => p.UID.Equals(uid));
                if (parameter == null)
                {
                    Global.Error("Create optimization result from XML", string.Format("Parameter with UID '{0}' not found.", uid), true, true);
                    return null;
                }

                double value;
                if (!Xml.TryGetDouble(varElement.Attribute("value"), out value))
                {
                    Global.Error("Create optimization result from XML", string.Format("Parameter '{0}' has no value.", parameter.Name), true, true);
                    return null;
                }

                vars.Add(Tuple.Create(parameter, value));
            }


            // The parameters section is required too, but it is only checked after the objectives,
            // constraints and variables have been parsed. A file lacking it is therefore rejected
            // only after that earlier work has been done.
            var parametersElement = xml.Element("parameters");
            if (parametersElement == null)
            {
                Global.Error("Create optimization result from XML", "Element 'parameters' is not found.", true, true);
                return null;
            }
            var pars = new Dictionary<Parameter, double>();
            foreach (var parameterElement in parametersElement.Elements("parameter"))
            {
                string uid;
                if (!Xml.TryGetString(parameterElement.Attribute("uid"), out uid))
                {
                    Global.Error("Create optimization result from XML", "Parameter has no UID.", true, true);
                    return null;
                }
                Parameter parameter = parameters.FirstOrDefault(p => p.UID.Equals(uid));
                if (parameter == null)
                {
                    Global.Error("Create optimization result from XML", string.Format("Parameter with UID '{0}' not found.", uid), true, true);
                    return null;
                }

                double value;
                if (!Xml.TryGetDouble(parameterElement.Attribute("value"), out value))
                {
                    Global.Error("Create optimization result from XML", string.Format("Parameter '{0}' has no value.", parameter.Name), true, true);
                    return null;
                }

                // Dictionary.Add throws ArgumentException if the same uid appears twice under
                // parameters. Repeated uids in the other three sections fail in the constructor's
                // ToDictionary instead.
                pars.Add(parameter, value);
            }

            // The tuple lists are turned into dictionaries by the constructor, while pars is
            // stored as it is.
            return new OptimizationResult(vars, objectives, constraints, pars);
        }

        /// <summary>
        /// Writes all four sections, including empty ones, so a constraints element is present even
        /// when Constraints is empty. Each entry records only the parameter's UID and its value.
        /// Reading the result back therefore needs the same parameter list, holding parameters with
        /// those UIDs.
        /// </summary>
        public XElement ToXml()
        {
            var xml = new XElement("optimizationResult");
            var objectives = new XElement("objectives");
            var constraints = new XElement("constraints");
            var variables = new XElement("variables");
            var parameters = new XElement("parameters");

            foreach (var kvp in Objectives)
            {
                objectives.Add(new XElement("objective", new XAttribute("uid", kvp.Key.UID), new XAttribute("value", kvp.Value)));
            }
            foreach (var kvp in Constraints)
            {
                constraints.Add(new XElement("constraint", new XAttribute("uid", kvp.Key.UID),
                                             new XAttribute("value", kvp.Value)));
            }
            foreach (var kvp in Variables)
            {
                variables.Add(new XElement("variable", new XAttribute("uid", kvp.Key.UID),
                                           new XAttribute("value", kvp.Value)));
            }

            foreach (var kvp in Parameters)
            {
                parameters.Add(new XElement("parameter", new XAttribute("uid", kvp.Key.UID),
                                            new XAttribute("value", kvp.Value)));
            }
            // The sections are appended in the order objectives, constraints, variables,
            // parameters. CreateFromXml looks each one up by name, so the order does not affect
            // reading.
            xml.Add(objectives);
            xml.Add(constraints);
            xml.Add(variables);
            xml.Add(parameters);
            return xml;
        }
    }
}
