/*
 * Represents a template text file whose placeholders, written as <%Name%> or <%Name:format%>, are
 * filled with numeric parameter values and written to disk. Setting Text rescans the placeholders
 * and keeps Parameters in step with the distinct names found, reusing existing Parameter objects
 * whose names still match. CreateFromXml instead restores the text and binds parameters by UID
 * from a supplied list, and ToXml writes the same three elements back. WriteFile is the step used
 * during computation: it replaces each placeholder with a value from the supplied dictionary and
 * saves the result with CRLF line endings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using DASY.Parameters;

namespace DASY.Blocks.InputOutputFiles
{
    public class InputFile : BaseFile, IDependsOnBlock
    {
        /// <summary>
        /// Shared by all instances; with the block's pattern a placeholder is &lt;% ... %&gt;
        /// holding no '&lt;', '%', '&gt;' or newline, so it never spans lines.
        /// </summary>
        private static readonly Regex regex = new Regex(InputOutputFilesBlock.ParameterRegex);

        private string text;

        /// <summary>
        /// Parameters referenced by the text, one per distinct name compared case-insensitively;
        /// ChangeBlock and Clone replace the whole list.
        /// </summary>
        private List<Parameter> parameters = new List<Parameter>();

        public IList<Parameter> Parameters
        {
            get { return parameters; }
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;

                // Rebuilds Parameters from the new text; assigning the field directly, as
                // CreateFromXml does, skips this.
                UpdateListOfParameters();
            }
        }

        /// <summary>
        /// True when every placeholder name in text passes Global.CheckParameterName; the collected
        /// names are discarded.
        /// </summary>
        public static bool CheckParametersNames(string text)
        {
            List<string> list;
            return TryGetParameters(text, out list);
        }

        public static InputFile CreateFromXml(XElement xml, IList<Parameter> parameters, CustomBlock block)
        {
            var parametersElement = xml.Element("parameters");
            string fullPath;
            string text;

            // All three elements are required; a missing one reports an error and yields null.
            if (parametersElement == null
                || !Xml.TryGetString(xml.Element("fullPath"), out fullPath)
                || !Xml.TryGetString(xml.Element("text"), out text))
            {
                Global.Error("Create InputFile from XML", "Error while parsing XML.", true);
                return null;
            }
            
            // The field is set rather than Text so that the parameter list comes from the stored
            // UIDs instead of being rebuilt from placeholder names. Line endings become CRLF:
            // "a\r\nb\n" turns into "a\nb\n" and then "a\r\nb\r\n".
            var inputFile = new InputFile
            {
                FullPath = fullPath,
                text = text.Replace("\r", string.Empty).Replace("\n", "\r\n")
            };

            foreach (var parameterElement in parametersElement.Elements("parameter"))
            {
                var uid = parameterElement.Value;
                // UIDs are matched case-insensitively; one unknown UID aborts the whole load.
                var parameter = parameters.FirstOrDefault(p => p.UID.ToUpper().Equals(uid.ToUpper()));

                if (parameter == null)
                {
                    Global.Error("Create InputFile from XML",
                        string.Format("Error while parsing XML: Unknown parameter with UID: {0}.", uid), true);
                    return null;
                }
                else
                {
                    inputFile.Parameters.Add(parameter);
                }
            }

            return inputFile;
        }

        /// <summary>
        /// Repoints each parameter at the block parameter with the same UID, matched exactly.
        /// Unmatched entries become null in the list, and the result is false if any did.
        /// </summary>
        public bool ChangeBlock(Block block)
        {
            parameters = parameters.Select(p => block.Parameters.FirstOrDefault(p1 => p.UID == p1.UID)).ToList();
            return parameters.All(p => p != null);
        }

        public override object Clone()
        {
            var newInputFile = (InputFile)base.Clone();
            // A new list keeps the clone from sharing the original's list; the Parameter objects
            // in it are the same instances.
            newInputFile.parameters = new List<Parameter>(parameters);
            return newInputFile;
        }

        /// <summary>
        /// Stores parameters by UID only; CreateFromXml resolves them back against a parameter
        /// list.
        /// </summary>
        public XElement ToXml()
        {
            var parametersElement = new XElement("parameters");
            foreach (var param in Parameters)
            {
                parametersElement.Add(new XElement("parameter", param.UID));
            }

            return new XElement("inputFile",
                new XElement("fullPath", FullPath),
                new XElement("text", text),
                parametersElement);
        }

        /// <summary>
        /// Returns false, after reporting through Global.Error, on an unknown placeholder name, a
        /// bad format string or a write failure. variables must hold a value for each parameter a
        /// placeholder names, since the indexer is used directly.
        /// </summary>
        public bool WriteFile(Dictionary<Parameter, double> variables)
        {
            var newText = text;
            Match match;

            // The regex is rerun from the start after each substitution; Replace swaps every
            // occurrence of the same token at once, so a repeated placeholder is handled in one
            // pass.
            while ((match = regex.Match(newText)).Success)
            {
                // Example: for "<%x:F2%>" the match length is 8, so the inner text starts two
                // characters in and has length 8-2-2=4, giving "x:F2".
                var index = match.Index + InputOutputFilesBlock.ParameterBeginSymbols.Length;
                var length = match.Length - InputOutputFilesBlock.ParameterBeginSymbols.Length - InputOutputFilesBlock.ParameterEndSymbols.Length;
                var str = newText.Substring(index, length); // get what's between <% and %>
                // Only the first colon splits, so the format part may itself contain colons.
                var split = str.Split(new[] { ':' }, 2);
                var format = split.Length == 2 ? split[1] : null;

                var name = split[0];
                // Case-insensitive lookup, matching how the list was built.
                var parameter = Parameters.FirstOrDefault(p => p.Name.ToUpper().Equals(name.ToUpper()));

                if (parameter == null)
                {
                    var errorStr = string.Format("Parameter \"{0}\" not found.", name);
                    Global.Error("Write input file", errorStr, true);
                    return false;
                }

                string value;

                if (format == null)
                {
                    value = variables[parameter].ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    try
                    {
                        // Numeric format with invariant culture; for example 3.14159 with "F2"
                        // gives "3.14".
                        value = variables[parameter].ToString(format, CultureInfo.InvariantCulture);
                    }
                    catch (FormatException ex)
                    {
                        var errorStr = string.Format("Wrong format \"{0}\" of parameter \"{1}\":\n{2}", format, name, ex.Message);
                        Global.Error("Write input file", errorStr, true);
                        return false;
                    }
                }

                newText = newText.Replace(match.Value, value);
            }

            try
            {
                // File.CreateText overwrites any existing file.
                using (var writer = File.CreateText(FullPath))
                {
                    writer.Write(newText.Replace("\r", string.Empty).Replace("\n", "\r\n"));
                }
            }
            catch (Exception ex)
            {
                var errorStr = string.Format("Can not write to file:\n{0}\n\n{1}", FullPath, ex.Message);
                Global.Error("Write input file", errorStr, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects distinct placeholder names in first-seen order, keeping the casing of the first
        /// occurrence, so "&lt;%A%&gt; &lt;%a:F1%&gt;" yields just "A". Returns false at the first
        /// name that Global.CheckParameterName rejects, leaving parameters partly filled.
        /// </summary>
        private static bool TryGetParameters(string text, out List<string> parameters)
        {
            parameters = new List<string>();

            var matches = regex.Matches(text);
            var paramsSet = new HashSet<string>();

            foreach (Match match in matches)
            {
                var index = match.Index + InputOutputFilesBlock.ParameterBeginSymbols.Length;
                var length = match.Length - InputOutputFilesBlock.ParameterBeginSymbols.Length - InputOutputFilesBlock.ParameterEndSymbols.Length;
                var str = text.Substring(index, length); // get what's between <% and %>
                var split = str.Split(new[] { ':' }, 2);
                var name = split[0];
                var nameUpper = name.ToUpper();

                if (!paramsSet.Contains(nameUpper))
                {
                    if (!Global.CheckParameterName(name, false))
                    {
                        return false;
                    }

                    paramsSet.Add(nameUpper);
                    parameters.Add(name);
                }
            }

            return true;
        }

        /// <summary>
        /// Diffs rather than rebuilds, so a Parameter whose name is still present stays the same
        /// object with the same UID.
        /// </summary>
        private void UpdateListOfParameters()
        {
            if (!string.IsNullOrEmpty(Text))
            {
                List<string> newParams;

                if (TryGetParameters(Text, out newParams))
                {
                    var oldParametersUpper = new HashSet<string>(Parameters.Select(p => p.Name.ToUpper()));
                    var newParametersUpper = new HashSet<string>(newParams.Select(p => p.ToUpper()));

                    var addElements = newParams.Where(p => !oldParametersUpper.Contains(p.ToUpper()));

                    foreach (var param in addElements)
                    {
                        Parameters.Add(new Parameter(param));
                    }

                    // Copied into a list first because removing from Parameters while enumerating
                    // it would invalidate the enumeration.
                    var removeElements = new List<Parameter>(Parameters.Where(p => !newParametersUpper.Contains(p.Name.ToUpper())));

                    foreach (var param in removeElements)
                    {
                        Parameters.Remove(param);
                    }
                }
                else
                {
                    // Invalid names leave no parameters at all, as does empty text.
                    Parameters.Clear();
                }
            }
            else
            {
                Parameters.Clear();
            }
        }
    }
}
