/*
 * Reads and writes an optimization setup (objectives, constraints, variables, named option strings
 * and a log flag) as XML under a root element optimizationOptions. FromFile walks the sections in
 * a fixed order and resolves objectives, constraints and variable uids against one supplied
 * parameter list; any failure it throws is reported through Global.Error and yields null. Save
 * writes the same element layout, so its output can be read back by FromFile.
 */
using DASY.Optimization;
using DASY.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

// An older copy of DASY.Optimization.OptimizationOptions, which the algorithms and OptimizationForm
// use; kept in its own namespace so the bare name in namespace DASY binds to that one.
namespace DASY.Legacy
{
    class OptimizationOptions
    {
        /// <summary>
        /// The objectives, constraints, variables and options elements must all be present, even if
        /// empty, while writeLog is optional. Each check throws, and every exception ends in the
        /// single catch below.
        /// </summary>
        static public OptimizationOptions FromFile(string fileName, IEnumerable<Parameter> parameters)
        {
            // Materialized once because every objective, constraint and variable lookup searches
            // it again.
            List<Parameter> ps = parameters.ToList();
            try
            {
                string msg = Xml.LoadFromFile(fileName, out System.Xml.Linq.XDocument xdoc, out double version);
                // A non-empty message from the loader is turned into an exception so it is
                // reported by the same catch as every other failure.
                if (!string.IsNullOrEmpty(msg)) throw new Exception(msg);

                System.Xml.Linq.XElement rootXE = xdoc.Element("optimizationOptions");
                if(rootXE == null) throw new Exception("Root element 'optimizationOptions' is not found.");

                System.Xml.Linq.XElement objectivesXE = rootXE.Element("objectives");
                if (objectivesXE == null) throw new Exception("Element 'objectives' is not found.");
                List<OptimizationObjective> oobjectives = new List<OptimizationObjective>();
                foreach (System.Xml.Linq.XElement oobjectiveXE in objectivesXE.Elements("optimizationObjective"))
                {
                    OptimizationObjective oobj = OptimizationObjective.CreateFromXml(oobjectiveXE, ps);
                    // A null result abandons the whole load by returning null directly, so no
                    // error is reported from this method in that case.
                    if (oobj == null) return null;
                    oobjectives.Add(oobj);
                }

                System.Xml.Linq.XElement constraintsXE = rootXE.Element("constraints");
                if (constraintsXE == null) throw new Exception("Element 'constraints' is not found.");
                List<OptimizationConstraint> oconstraints = new List<OptimizationConstraint>();
                foreach (System.Xml.Linq.XElement oconstraintXE in constraintsXE.Elements("optimizationConstraint"))
                {
                    OptimizationConstraint ocon = OptimizationConstraint.CreateFromXml(oconstraintXE, ps);
                    if (ocon == null) return null;
                    oconstraints.Add(ocon);
                }

                System.Xml.Linq.XElement varsXE = rootXE.Element("variables");
                if (varsXE == null) throw new Exception("Element 'variables' is not found.");
                List<Parameter> vars = new List<Parameter>();
                foreach (System.Xml.Linq.XElement varXE in varsXE.Elements("optimizationVariable"))
                {
                    System.Xml.Linq.XAttribute uidXA = varXE.Attribute("uid");
                    if(uidXA == null) throw new Exception("optimizationVariable element has no attribute 'uid'.");
                    // Matching is by UID equality; if several parameters share a UID, the first
                    // one in the list is used.
                    Parameter p = ps.FirstOrDefault(prm => prm.UID.Equals(uidXA.Value));
                    if (p == null) throw new Exception(string.Format("There is no parameter with uid={0}.", uidXA.Value));
                    vars.Add(p);
                }

                System.Xml.Linq.XElement optsXE = rootXE.Element("options");
                if (optsXE == null) throw new Exception("Element 'options' is not found.");
                Dictionary<string, string> options = new Dictionary<string, string>();
                foreach (System.Xml.Linq.XElement optXE in optsXE.Elements("optimizationOption"))
                {
                    System.Xml.Linq.XAttribute nameXA = optXE.Attribute("name");
                    if (nameXA == null) throw new Exception("optimizationOption element has no attribute 'name'.");
                    // Dictionary.Add throws on a repeated name, so two options with the same name
                    // fail the whole load. The value is the element's text content.
                    options.Add(nameXA.Value, optXE.Value);
                }

                bool writeLog = false;
                System.Xml.Linq.XElement writeLogXE = rootXE.Element("writeLog");
                // With no writeLog element the flag stays false, and false is also the default
                // handed to GetBool.
                if (writeLogXE != null) writeLog = Xml.GetBool(writeLogXE, false);

                return new OptimizationOptions { Objectives = oobjectives, Constraints = oconstraints, Variables = vars, Options = options, WriteLog = writeLog };
            }
            catch (Exception ex)
            {
                Global.Error("Load optimization options", string.Format("Cannot load optimization options from file:\n\n{0}", ex.Message), true, true);
                return null;
            }
        }

        /// <summary>
        /// Every section is written even when empty, which keeps FromFile's required-element checks
        /// passing when the file is reloaded.
        /// </summary>
        public void Save(string fileName)
        {
            XElement rootXE = new XElement("optimizationOptions");

            XElement oobjectivesXE = new XElement("objectives");
            foreach (OptimizationObjective oobj in Objectives) oobjectivesXE.Add(oobj.ToXml());
            rootXE.Add(oobjectivesXE);

            XElement oconstraintsXE = new XElement("constraints");
            foreach (OptimizationConstraint ocon in Constraints) oconstraintsXE.Add(ocon.ToXml());
            rootXE.Add(oconstraintsXE);

            XElement varsXE = new XElement("variables");
            // Only the UID is stored, so reloading needs a parameter list that contains the same
            // UIDs.
            foreach (Parameter variable in Variables) varsXE.Add(new XElement("optimizationVariable", new XAttribute("uid", variable.UID)));
            rootXE.Add(varsXE);

            XElement optsXE = new XElement("options");
            foreach (KeyValuePair<string, string> option in Options) optsXE.Add(new XElement("optimizationOption", new XAttribute("name", option.Key), option.Value));
            rootXE.Add(optsXE);

            // The bool becomes the element's text, "true" or "false".
            XElement writeLogXE = new XElement("writeLog", WriteLog);
            rootXE.Add(writeLogXE);

            Xml.SaveToFile(rootXE, "Optimization options", fileName);
        }
        /// <summary>
        /// Save iterates each of these collections, so they must be non-null before it is called;
        /// FromFile always fills all of them.
        /// </summary>
        public IEnumerable<OptimizationObjective> Objectives { get; set; }
        public IEnumerable<OptimizationConstraint> Constraints { get; set; }
        public Dictionary<string, string> Options { get; set; }
        public IEnumerable<Parameter> Variables { get; set; }
        public bool WriteLog { get; set; }
    }
}
