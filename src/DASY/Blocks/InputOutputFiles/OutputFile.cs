/*
 * Describes a text file written by a custom block and pulls numeric parameter values out of it.
 * CreateFromXml builds an OutputFile from XML and resolves each outputParameter entry against a
 * parameter list, and ToXml writes the same element names back. ReadFile loads the whole file and,
 * for each OutputParameterDesc, asks GetParameterValuePos for the span of one token. It parses
 * that token as a double into the results dictionary. The token is found by searching for the Nth
 * occurrence of a string, moving to the start of that line, skipping lines, and then counting
 * space- or tab-separated tokens.
 */
#region namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using DASY.Parameters;

#endregion

namespace DASY.Blocks.InputOutputFiles {
    public class OutputFile : BaseFile, IDependsOnBlock {
        /// <summary>
        /// Owning block; ChangeBlock replaces it and rebinds the parameter descriptions to that
        /// block's parameters.
        /// </summary>
        private CustomBlock block;

        #region Constructor

        public OutputFile(CustomBlock block) {
            this.block = block;
            Parameters = new List<OutputParameterDesc>();
        }

        #endregion

        public CustomBlock Block {
            get { return block; }
        }

        public bool DeleteBeforeEachIteration { get; set; }

        public List<OutputParameterDesc> Parameters { get; private set; }

        public string Text { get; set; }


        /// <summary>
        /// Returns null after reporting through Global.Error if the parameters, fullPath or text
        /// element cannot be read. Stored text is normalized by deleting every \r and then turning
        /// each \n into \r\n, so "a\r\nb\nc" becomes "a\r\nb\r\nc".
        /// </summary>
        public static OutputFile CreateFromXml(XElement xml, IList<Parameter> parameters, CustomBlock customBlock) {
            XElement xmlParameters = xml.Element("parameters");
            string fullPath, text;
            if (xmlParameters == null || !Xml.TryGetString(xml.Element("fullPath"), out fullPath) ||
                !Xml.TryGetString(xml.Element("text"), out text)) {
                Global.Error("Create OutputFile from XML", "Error while parsing XML.", true, true);
                return null;
            }
            OutputFile result = new OutputFile(customBlock) {
                FullPath = fullPath,
                Text = text.Replace("\r", string.Empty).Replace("\n", "\r\n"),
                DeleteBeforeEachIteration = Xml.GetBool(xml.Element("deleteBeforeEachIteration"), true)
            };
            // If any one outputParameter fails to parse, the whole file is rejected and no partial
            // OutputFile is returned.
            foreach (OutputParameterDesc parameterDesc in xmlParameters.Elements("outputParameter").Select(
                xmlOutputParameter => OutputParameterDesc.CreateDescFromXml(xmlOutputParameter, parameters))) {
                if (parameterDesc == null) {
                    Global.Error("Create OutputFile from XML", "Error while parsing XML.", true, true);
                    return null;
                }
                result.Parameters.Add(parameterDesc);
            }
            return result;
        }

        /// <summary>
        /// ToList in the return runs ChangeBlock on every description before All is evaluated.
        /// Without it, All would stop at the first false and leave later descriptions pointing at
        /// the old block's parameters.
        /// </summary>
        public bool ChangeBlock(Block parentBlock) {
            block = (CustomBlock) parentBlock;
            // Rebinds every parameter description to the matching parameter in the new block and
            // returns false if one is missing. The cast throws if parentBlock is not a CustomBlock.
            return Parameters.Select(p => p.ChangeBlock(parentBlock)).ToList().All(changed => changed);
        }

        /// <summary>
        /// The Parameters list is rebuilt so the clone and the original do not share one list. Each
        /// description is a MemberwiseClone, so both copies still refer to the same Parameter
        /// objects.
        /// </summary>
        public override object Clone() {
            OutputFile result = (OutputFile) base.Clone();
            result.Parameters = Parameters.Select(p => (OutputParameterDesc) p.Clone()).ToList();
            return result;
        }

        /// <summary>
        /// Reads file and gets parameters values.
        /// </summary>
        /// <param name="results">There will be results of parameters.</param>
        /// <returns>Returns description of the error. Returns null, if there is no error.</returns>
        public string ReadFile(Dictionary<Parameter, double> results) {
            // Stops at the first problem and returns its message. Values added for earlier
            // parameters stay in results. Dictionary.Add throws if a parameter is already a key,
            // for example when two descriptions map to the same Parameter.
            if (!File.Exists(FullPath)) {
                return string.Format("Can not read output file, file does not exist:\n{0}", FullPath);
            }
            string fileContent;
            try {
                fileContent = File.ReadAllText(FullPath);
            } catch (Exception e) {
                return string.Format("Can not read data from output file:\n{0}\n\n{1}", FullPath, e.Message);
            }
            foreach (OutputParameterDesc outputParameterDesc in Parameters) {
                int start, length;
                string error = outputParameterDesc.GetParameterValuePos(fileContent, out start, out length);
                if (!string.IsNullOrEmpty(error)) {
                    return string.Format("Can not find parameter '{0}' in output file:\n{1}\n\n{2}",
                        outputParameterDesc.Name, FullPath, error);
                }
                // start and length come from GetParameterValuePos, which keeps the span inside one
                // line of fileContent.
                string parameterValue = fileContent.Substring(start, length);
                double value;
                if (!Global.TryParseDouble(parameterValue, out value)) {
                    return string.Format("Parameter value format error:\n\"{0}\" is not a number.\nIn file:\n{1}",
                            parameterValue, FullPath);
                }
                results.Add(outputParameterDesc.Parameter, value);
            }
            return null;
        }

        /// <summary>
        /// Element names match the ones CreateFromXml reads, so the output can be loaded again.
        /// </summary>
        public XElement ToXml() {
            XElement xmlParameters = new XElement("parameters");
            foreach (OutputParameterDesc parameterDesc in Parameters) {
                xmlParameters.Add(parameterDesc.ToXml());
            }
            return new XElement("outputFile",
                new XElement("fullPath", FullPath),
                new XElement("text", Text),
                new XElement("deleteBeforeEachIteration", DeleteBeforeEachIteration),
                xmlParameters);
        }

        #region Nested type: OutputParameterDesc

        /// <summary>
        /// Says where one value sits in an output file. Occurrence picks the match of SearchString,
        /// SkipLines moves down from that match's line, and Token picks the 1-based blank-separated
        /// token on the resulting line.
        /// </summary>
        public class OutputParameterDesc : ICloneable, IDependsOnBlock {
            public OutputParameterDesc() {
                Name = string.Empty;
                SearchString = string.Empty;
                Occurrence = 1;
                SkipLines = 0;
                Token = 1;
            }

            public string Name { get; set; }
            public int Occurrence { get; set; }
            public Parameter Parameter { get; set; }
            public string SearchString { get; set; }
            public int SkipLines { get; set; }
            public int Token { get; set; }

            public static OutputParameterDesc CreateDescFromXml(XElement xml, IEnumerable<Parameter> parameters) {
                string parameterUID, parameterName;
                if (!Xml.TryGetString(xml.Element("name"), out parameterName) ||
                    !Xml.TryGetString(xml.Element("parameter"), out parameterUID)) {
                    Global.Error("Create OutputParameterDesc from XML", "Error while parsing XML.", true, true);
                    return null;
                }
                OutputParameterDesc desc = new OutputParameterDesc {Name = parameterName};
                // UIDs are compared case-insensitively, and the first matching parameter is used.
                Parameter parameter = parameters.FirstOrDefault(p => p.UID.ToUpper().Equals(parameterUID.ToUpper()));
                if (parameter == null) {
                    Global.Error("Create OutputParameterDesc from XML",
                        string.Format("Error while parsing XML: unknown parameter with UID: {0}.", parameterUID),
                        true, true);
                    return null;
                }
                desc.Parameter = parameter;
                // A missing occurrence element gives 0. The search loop then does not run, and
                // lines are counted from the top of the text.
                desc.Occurrence = Xml.GetInt(xml.Element("occurrence"), 0);
                desc.SearchString = Xml.GetString(xml.Element("searchString"), string.Empty);
                desc.SkipLines = Xml.GetInt(xml.Element("skipLines"), 0);
                desc.Token = Xml.GetInt(xml.Element("token"), 1);
                return desc;
            }

            public bool ChangeBlock(Block block) {
                // Matches by exact UID. If nothing matches, Parameter is set to null and false is
                // returned.
                Parameter = block.Parameters.FirstOrDefault(p => p.UID == Parameter.UID);
                return Parameter != null;
            }

            public object Clone() {
                return MemberwiseClone();
            }

            /// <summary>
            /// Returns null on success or an error message. Example: text "x = 1\r\nRESULT\r\n  3.5
            /// 7.2\r\n", SearchString "result", Occurrence 1, SkipLines 1, Token 2. The match is at
            /// 7, which is also its line start. Skipping one line moves to 15. The line ends at 25.
            /// Token 1 is [17,3] "3.5" and token 2 is [22,3] "7.2", so start is 22 and length is 3.
            /// </summary>
            public string GetParameterValuePos(string text, out int start, out int length) {
                start = 0;
                length = 0;
                if (string.IsNullOrEmpty(text)) {
                    return "Text is empty string.";
                }
                int searchStringStart = 0;
                if (!string.IsNullOrEmpty(SearchString)) {
                    // With an empty SearchString or an Occurrence of 0 the position stays 0, so
                    // lines are counted from the top of the text. The first search begins at the
                    // top and each later one past the previous match, so occurrences never overlap.
                    for (int i = 0; i < Occurrence; i++) {
                        int tmpStart = text.IndexOf(SearchString, searchStringStart + (i > 0 ? SearchString.Length : 0),
                            StringComparison.OrdinalIgnoreCase);
                        if (tmpStart == -1) {
                            return string.Format("Can not find {0}th occurrence of string \"{1}\".", Occurrence,
                                SearchString);
                        }
                        searchStringStart = tmpStart;
                    }
                }

                // Start of the line containing found string
                int rnPos = text.LastIndexOf("\r\n", searchStringStart, StringComparison.Ordinal);
                int nPos = text.LastIndexOf("\n", searchStringStart, StringComparison.Ordinal);
                // After a \r\n both terms give the same value. After a lone \n, nPos+1 is larger
                // and wins.
                int newLinePos = Math.Max(rnPos + 2, nPos + 1);

                // With no preceding \n, rnPos+2 would give 1, so the line start is forced to 0
                // instead.
                int position = nPos != -1 ? newLinePos : 0;

                for (int i = 0; i < SkipLines; i++) {
                    rnPos = text.IndexOf("\r\n", position, StringComparison.Ordinal);
                    nPos = text.IndexOf("\n", position, StringComparison.Ordinal);
                    // Uses whichever line break comes first, \r\n or a lone \n.
                    int nextLineStart = rnPos != -1 ? Math.Min(rnPos + 2, nPos + 1) : nPos + 1;
                    if (nPos != -1) {
                        position = nextLineStart;
                    }
                    // Fails when no further \n exists. It also fails when the next line would
                    // start at or past the end of the text, such as a file whose last line ends
                    // with a newline.
                    if (nPos == -1 || text.Length < (position) + 1) {
                        return "Can not skip enough lines, text is too short.";
                    }
                }

                int[] tokenPos = new int[2];
                rnPos = text.IndexOf("\r\n", position, StringComparison.Ordinal);
                nPos = text.IndexOf("\n", position, StringComparison.Ordinal);
                // The line ends at the first \r or \n after position, or at the end of the text
                // when neither occurs.
                newLinePos = nPos != -1 ? (rnPos != -1 ? Math.Min(rnPos, nPos) : nPos) : text.Length;
                // Each search begins right after the previous token, so after the loop tokenPos
                // holds the Token-th token. A Token of 0 or less leaves start and length at 0.
                for (int tokenNum = 0; tokenNum < Token; tokenNum++) {
                    tokenPos = GetToken(text, position, newLinePos);
                    if (tokenPos == null) {
                        return string.Format("Can not get {0} token, line is too short.", Token);
                    }
                    position = tokenPos[0] + tokenPos[1];
                }
                start = tokenPos[0];
                length = tokenPos[1];
                return null;
            }

            public XElement ToXml() {
                return new XElement("outputParameter",
                    new XElement("name", Name),
                    new XElement("occurrence", Occurrence),
                    new XElement("parameter", Parameter.UID),
                    new XElement("searchString", SearchString),
                    new XElement("skipLines", SkipLines),
                    new XElement("token", Token)
                    );
            }

            #region Private methods

            /// <summary>
            /// Returns {start, length} of the first run of characters that are neither space nor
            /// tab, between start and newLinePos. It returns null if only blanks remain. Other
            /// separators do not split tokens, so "3.5,7.2" is one token.
            /// </summary>
            private int[] GetToken(string text, int start, int newLinePos) {
                if (start >= newLinePos) {
                    return null;
                }
                char[] skippedChars = {' ', '\t'};
                while (skippedChars.Contains(text[start])) {
                    start++;
                    if (start >= newLinePos) {
                        return null;
                    }
                }
                int end = newLinePos;
                foreach (char c in skippedChars) {
                    // The count argument keeps the search inside the current line.
                    int f = text.IndexOf(c, start, newLinePos - start);
                    if ((f != -1) && (f < end)) {
                        end = f;
                    }
                }
                return new[] {start, end - start};
            }

            #endregion
        }

        #endregion
    }
}
