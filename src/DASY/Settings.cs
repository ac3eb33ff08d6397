/*
 * Holds the application's global settings in static properties and persists them as an XML
 * settings file. The static constructor builds the defaults first: it instantiates each registered
 * solver type to record its display name and option list, copies each CAD system's options, and
 * picks the first solver. Load then overlays values read from the file onto those lists, matching
 * solvers, CAD systems and options by case-insensitive name. Save writes the whole in-memory state
 * back. When Load meets a missing file, an undeclared option, a solver index past the end of the
 * list or any exception, it calls Save so the file is rewritten from memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using DASY.Blocks.CAD;
using DASY.Solver;

namespace DASY
{
    public static class Settings
    {
        private const string DefaultLibraryServer = "library-server.example";
        private const int DefaultLibraryServerPort = 80;
        /// <summary>
        /// Relative name, so File.Exists resolves it against the current directory.
        /// </summary>
        private const string SettingsFile = "Settings.xml";

        static Settings()
        {
            Settings.XmlCompatibilityMode = false;

            Settings.LibraryServer = DefaultLibraryServer;
            Settings.LibraryServerPort = DefaultLibraryServerPort;

            Settings.CadSystemsOptionsList = new Dictionary<string, List<Option>>();

            // Order matters: a solver's position in this list is what the file stores as
            // defaultSolver, and index 0 is the fallback.
            Settings.SolversTypesList = new List<Type>(new Type[] { typeof(GaussNewtonSolverAlgorithm), typeof(SteepestDescendSolverAlgorithm) });
            Settings.SolversNamesList = new Dictionary<Type, string>();
            Settings.SolversOptionsList = new Dictionary<Type, List<Option>>();
            foreach (Type solverType in Settings.SolversTypesList)
            {
                // Each solver type is created here only to read its Name and Options, so it needs
                // a public parameterless constructor. ToList gives Settings its own list, which
                // Load fills and SolverAlgorithmBase.UpdateOptions later reads by type.
                SolverAlgorithmBase solver = (SolverAlgorithmBase)Activator.CreateInstance(solverType);
                Settings.SolversNamesList.Add(solverType, solver.Name);
                Settings.SolversOptionsList.Add(solverType, solver.Options.ToList());
            }

            foreach (CadSystem cadSystem in CadSystem.CadSystems)
            {
                String name = cadSystem.Name;
                // Keyed by CAD system name; a repeated name would make Add throw inside the type
                // initializer.
                Settings.CadSystemsOptionsList.Add(name, cadSystem.Options.ToList());
            }

            // Must run after the list is filled; the first entry stays the solver until Load reads
            // another index.
            Settings.SolverType = Settings.SolversTypesList[0];
        }

        public static Dictionary<String, List<Option>> CadSystemsOptionsList { get; private set; }

        public static string LibraryServer { get; set; }
        public static int LibraryServerPort { get; set; }

        public static string SolverName
        {
            get
            {
                // Looks the name up by type, so SolverType must be one of SolversTypesList; any
                // other type has no entry and the indexer throws.
                return SolversNamesList[SolverType];
            }
        }
        public static Type SolverType { get; set; }
        public static Dictionary<Type, String> SolversNamesList { get; private set; }
        public static Dictionary<Type, List<Option>> SolversOptionsList { get; private set; }
        public static List<Type> SolversTypesList { get; private set; }

        public static bool XmlCompatibilityMode { get; set; }

        public static void Load()
        {
            // Set on every path that leaves the file out of step with memory; at the end it
            // triggers a Save that rewrites the file.
            bool updated = false;
            try
            {
                if (!File.Exists(SettingsFile))
                {
                    Global.Warning("Load settings", "Settings file does not exist. Default settings will be used.", true);
                    updated = true;
                }
                else
                {
                    XDocument doc;
                    double version;
                    String error = Xml.LoadFromFile(SettingsFile, out doc, out version);
                    if (error != null || doc == null)
                    {
                        throw new Exception("cannot read XML from settings file.");
                    }

                    XElement root = doc.Root;
                    if (root == null)
                    {
                        // A bare exception still reaches the catch below, which reports the
                        // generic read error and resaves.
                        throw new Exception();
                    }

                    // Read default solver
                    int defaultSolver = Xml.GetInt(root.Element("defaultSolver"), 0);
                    // Only an index past the end is reset. With the two built-in solvers, a stored
                    // 5 becomes 0 and the file is rewritten.
                    if (defaultSolver >= Settings.SolversTypesList.Count)
                    {
                        updated = true;
                        defaultSolver = 0;
                    }
                    Settings.SolverType = Settings.SolversTypesList[defaultSolver];

                    // Read Solvers options
                    XElement solvers = root.Element("solvers");
                    if (solvers != null)
                    {
                        List<XElement> solverList = solvers.Elements("solver").ToList();
                        foreach (Type solver in Settings.SolversTypesList)
                        {
                            string name = Settings.SolversNamesList[solver];
                            // Names compare case-insensitively via ToUpper. A solver element
                            // without a name attribute makes .Value throw into the catch. File
                            // entries that match no registered solver are skipped without marking
                            // the file for update.
                            XElement solverElement = solverList.FirstOrDefault(item => item.Attribute("name").Value.ToUpper().Equals(name.ToUpper()));
                            if (solverElement != null)
                            {
                                List<Option> solverOptions = Settings.SolversOptionsList[solver];
                                foreach (XElement optionElement in solverElement.Elements("option"))
                                {
                                    String optName = optionElement.Attribute("name").Value;
                                    string optValue = optionElement.Attribute("value").Value;
                                    Option option = solverOptions.FirstOrDefault(o => o.Name.ToUpper().Equals(optName.ToUpper()));
                                    // An option the solver does not declare marks the file for
                                    // rewriting; Save writes only declared options, so the entry
                                    // disappears.
                                    if (option == null)
                                    {
                                        updated = true;
                                    }
                                    else
                                    {
                                        // The string from the file is assigned as is to the Option
                                        // held in SolversOptionsList.
                                        option.Value = optValue;
                                    }
                                }

                            }
                        }
                    }

                    // Read CAD systems options
                    XElement cadSystems = root.Element("cadSystems");
                    if (cadSystems != null)
                    {
                        List<XElement> cadSystemList = cadSystems.Elements("cadSystem").ToList();
                        foreach (KeyValuePair<String, List<Option>> item in Settings.CadSystemsOptionsList)
                        {
                            String name = item.Key;
                            // Matching follows the same rules as for solvers: case-insensitive
                            // names, unmatched file entries skipped, and a missing name attribute
                            // throws into the catch.
                            XElement cadSystem = cadSystemList.FirstOrDefault(element => element.Attribute("name").Value.ToUpper().Equals(name.ToUpper()));
                            if (cadSystem != null)
                            {
                                List<Option> cadSystemOptions = item.Value;
                                foreach (XElement optionElement in cadSystem.Elements("option"))
                                {
                                    String optName = optionElement.Attribute("name").Value;
                                    string optValue = optionElement.Attribute("value").Value;
                                    Option option = cadSystemOptions.FirstOrDefault(o => o.Name.ToUpper().Equals(optName.ToUpper()));
                                    if (option == null)
                                    {
                                        updated = true;
                                    }
                                    else
                                    {
                                        option.Value = optValue;
                                    }
                                }

                            }
                        }
                    }

                    // An absent element gives false here. In the library block, absent children
                    // give the default server and port. A missing library element keeps the values
                    // already in memory.
                    Settings.XmlCompatibilityMode = Xml.GetBool(root.Element("xmlCompatibilityMode"), false);

                    XElement libraryElement = root.Element("library");
                    if (libraryElement != null)
                    {
                        Settings.LibraryServer = Xml.GetString(libraryElement.Element("server"), DefaultLibraryServer);
                        Settings.LibraryServerPort = Xml.GetInt(libraryElement.Element("port"), DefaultLibraryServerPort);
                    }
                }
            }
            catch
            {
                // Any exception inside the try leaves the settings partly loaded, and the Save
                // below then writes that mixed state over the file.
                string error = String.Format("Error while reading settings file: \n{0}", Path.Combine(Global.AssemblyDir, SettingsFile));
                Global.Error("Settings", error, true);
                updated = true;
            }

            if (updated)
            {
                Save();
            }
        }


        public static void Save()
        {
            // defaultSolver is written as the position of SolverType in SolversTypesList, the same
            // index Load reads back.
            XElement doc = new XElement("settings",
                                        new XElement("defaultSolver", Settings.SolversTypesList.IndexOf(Settings.SolverType)));

            // Solvers
            XElement solversElement = new XElement("solvers");
            foreach (Type solver in Settings.SolversTypesList)
            {
                XElement solverElement = new XElement("solver", new XAttribute("name", Settings.SolversNamesList[solver]));
                IEnumerable<XElement> optionElements = from o in Settings.SolversOptionsList[solver]
                                                       select new XElement("option", new XAttribute("name", o.Name), new XAttribute("value", o.Value));
                solverElement.Add(optionElements);
                solversElement.Add(solverElement);
            }
            doc.Add(solversElement);

            // CAD systems
            XElement cadSystemsElement = new XElement("cadSystems");
            foreach (KeyValuePair<String, List<Option>> item in Settings.CadSystemsOptionsList)
            {
                XElement cadSystemElement = new XElement("cadSystem", new XAttribute("name", item.Key));
                IEnumerable<XElement> optionElements = from o in item.Value
                                                       select new XElement("option", new XAttribute("name", o.Name), new XAttribute("value", o.Value));
                cadSystemElement.Add(optionElements);
                cadSystemsElement.Add(cadSystemElement);
            }
            doc.Add(cadSystemsElement);

            XElement libraryElement = new XElement("library");
            // An empty server name or a port of 0 is written as the defaults, so the file never
            // stores those values.
            libraryElement.Add(new XElement("server", string.IsNullOrEmpty(Settings.LibraryServer) ? DefaultLibraryServer : Settings.LibraryServer),
                               new XElement("port", Settings.LibraryServerPort == 0 ? DefaultLibraryServerPort : Settings.LibraryServerPort));
            doc.Add(libraryElement);

            doc.Add(new XElement("xmlCompatibilityMode", Settings.XmlCompatibilityMode));

            // A non-null string from Xml.SaveToFile is treated as failure and reported; null means
            // success and is logged.
            String error = Xml.SaveToFile(doc, "DASY Settings", SettingsFile);
            if (error != null)
            {
                String message = String.Format("Can not save settings to file: \n{0}", Path.Combine(Global.AssemblyDir, SettingsFile));
                Global.Error("Settings", message, true);
            }
            else
            {
                Global.Log(String.Format("Settings saved to file: {0}", Path.Combine(Global.AssemblyDir, SettingsFile)));
            }
        }
    }
}
