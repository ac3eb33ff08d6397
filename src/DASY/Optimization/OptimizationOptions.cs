/*
 * Holds optimization settings (objectives, constraints, variable parameters, named option strings
 * and a log flag) and converts them to and from an optimizationOptions XML element. FromFile loads
 * a document and passes its root to FromXml, which resolves objectives, constraints and variables
 * against a caller-supplied parameter collection. Load failures are reported through Global.Error
 * or skipped quietly when an objective or constraint yields null, and the caller receives null
 * instead of an exception. ToXml writes the element names FromXml reads, so a saved file loads
 * back against the same parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DASY.Parameters;

namespace DASY.Optimization
{
    public class OptimizationOptions
    {
        public IEnumerable<OptimizationConstraint> Constraints { get; set; }
        public IEnumerable<OptimizationObjective> Objectives { get; set; }
        public Dictionary<string, string> Options { get; set; }
        public IEnumerable<Parameter> Variables { get; set; }
        public bool WriteLog { get; set; }

        public static OptimizationOptions FromFile(string fileName, IEnumerable<Parameter> parameters)
        {
            try
            {
                XDocument doc;
                double version;
                // A non-empty returned message means failure; it is turned into an exception so it
                // goes through the single error path below.
                string message = Xml.LoadFromFile(fileName, out doc, out version);
                if (!string.IsNullOrEmpty(message))
                    throw new Exception(message);
                XElement root = doc.Element("optimizationOptions");
                if (root == null)
                    throw new Exception("Root element 'optimizationOptions' is not found.");
                return FromXml(root, parameters);
            }
            catch (Exception e)
            {
                Global.Error("Load optimization options", string.Format("Cannot load optimization options from file:\n\n{0}",
                                                     e.Message), true, true);
                return null;
            }
        }

        /// <summary>
        /// The objectives, constraints, variables and options sections are required, even if empty;
        /// writeLog is optional and defaults to false. The parameters are copied to a list once so
        /// every lookup scans the same snapshot.
        /// </summary>
        public static OptimizationOptions FromXml(XElement root, IEnumerable<Parameter> parameters)
        {
            List<Parameter> parametersList = parameters.ToList();
            try
            {
                XElement objectivesElement = root.Element("objectives");
                if (objectivesElement == null)
                    throw new Exception("Element 'objectives' is not found.");
                List<OptimizationObjective> objectives = new List<OptimizationObjective>();
                foreach (XElement e in objectivesElement.Elements("optimizationObjective"))
                {
                    OptimizationObjective objective = OptimizationObjective.CreateFromXml(e, parametersList);
                    // A null objective aborts the whole load with null, without the error report
                    // below.
                    if (objective == null)
                        return null;
                    objectives.Add(objective);
                }

                XElement constraintsElement = root.Element("constraints");
                if (constraintsElement == null)
                    throw new Exception("Element 'constraints' is not found.");
                List<OptimizationConstraint> constraints = new List<OptimizationConstraint>();
                foreach (XElement e in constraintsElement.Elements("optimizationConstraint"))
                {
                    OptimizationConstraint constraint = OptimizationConstraint.CreateFromXml(e, parametersList);
                    // Same rule as for objectives: one null constraint discards the whole load.
                    if (constraint == null)
                        return null;
                    constraints.Add(constraint);
                }

                XElement variablesElement = root.Element("variables");
                if (variablesElement == null)
                    throw new Exception("Element 'variables' is not found.");
                List<Parameter> variables = new List<Parameter>();
                foreach (XElement e in variablesElement.Elements("optimizationVariable"))
                {
                    XAttribute uid = e.Attribute("uid");
                    if (uid == null)
                        throw new Exception("optimizationVariable element has no attribute 'uid'.");
                    // Variables are matched by UID string equality; the first match wins.
                    Parameter parameter = parametersList.FirstOrDefault(p => p.UID.Equals(uid.Value));
                    if (parameter == null)
                        throw new Exception(string.Format("There is no parameter with uid={0}.", uid.Value));
                    // Repeated UIDs in the file give repeated entries in the list.
                    variables.Add(parameter);
                }

                XElement optionsElement = root.Element("options");
                if (optionsElement == null)
                    throw new Exception("Element 'options' is not found.");
                Dictionary<string, string> options = new Dictionary<string, string>();
                foreach (XElement e in optionsElement.Elements("optimizationOption"))
                {
                    XAttribute name = e.Attribute("name");
                    if (name == null)
                        throw new Exception("optimizationOption element has no attribute 'name'.");
                    // The option value is the element text; a repeated name makes Dictionary.Add
                    // throw, which fails the whole load through the catch below.
                    options.Add(name.Value, e.Value);
                }

                bool newWriteLog = false;
                XElement writeLogElement = root.Element("writeLog");
                if (writeLogElement != null)
                    newWriteLog = Xml.GetBool(writeLogElement, false);

                return new OptimizationOptions
                           {
                               Objectives = objectives,
                               Constraints = constraints,
                               Variables = variables,
                               Options = options,
                               WriteLog = newWriteLog
                           };
            }
            catch (Exception e)
            {
                // Any exception from a missing section, a missing attribute or an unknown UID ends
                // here, and the caller receives null.
                Global.Error("Load optimization options",
                                     string.Format("Cannot load optimization options from file:\n\n{0}", e.Message), true, true);
                return null;
            }
        }

        /// <summary>
        /// Serializes with ToXml and writes the element through Xml.SaveToFile.
        /// </summary>
        public void Save(string fileName)
        {
            XElement root = ToXml();
            Xml.SaveToFile(root, "Optimization options", fileName);
        }

        /// <summary>
        /// Enumerates all four collections, so each must be set; a freshly constructed instance has
        /// them null and would throw here.
        /// </summary>
        public XElement ToXml()
        {
            XElement root = new XElement("optimizationOptions");

            XElement objectives = new XElement("objectives");
            foreach (OptimizationObjective o in Objectives)
            {
                objectives.Add(o.ToXml());
            }

            XElement constraints = new XElement("constraints");
            foreach (OptimizationConstraint o in Constraints)
            {
                constraints.Add(o.ToXml());
            }

            XElement variables = new XElement("variables");
            foreach (Parameter parameter in Variables)
            {
                // Only UIDs are written, so reading back requires a parameter collection
                // containing the same UIDs.
                variables.Add(new XElement("optimizationVariable", new XAttribute("uid", parameter.UID)));
            }

            XElement options = new XElement("options");
            foreach (KeyValuePair<string, string> option in Options)
            {
                options.Add(new XElement("optimizationOption", new XAttribute("name", option.Key), option.Value));
            }

            // The bool becomes the element's text, which FromXml reads back with Xml.GetBool.
            XElement writeLog = new XElement("writeLog", WriteLog);

            root.Add(objectives);
            root.Add(constraints);
            root.Add(variables);
            root.Add(options);
            root.Add(writeLog);

            return root;
        }
    }
}
