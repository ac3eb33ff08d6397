/*
 * Defines a block that computes through external programs: it fills template input files with
 * parameter values, runs shell commands, and parses output files for results. The static Compute
 * does these in a fixed order (write inputs, delete flagged outputs, run each command line through
 * cmd.exe and wait, then read outputs), stopping at the first failure and returning its message,
 * or null on success. The instance members hold this configuration, serialize it to and from XML,
 * copy it with the files rebound to the copy's parameters, and list files whose paths do not
 * exist.
 */
using System.Collections.Generic;
using System.Linq;
using DASY.Parameters;
using System.IO;
using System;
using System.Xml.Linq;
using System.Diagnostics;

namespace DASY.Blocks.InputOutputFiles
{
    public class InputOutputFilesBlock : CustomBlock
    {
        public const string ParameterBeginSymbols = "<%";
        public const string ParameterEndSymbols = "%>";
        /// <summary>
        /// A placeholder is "&lt;%" and "%&gt;" around text with no '&lt;', '%', '&gt;' or newline,
        /// e.g. "&lt;%P:E3%&gt;"; InputFile uses the two symbol lengths to strip the delimiters.
        /// </summary>
        public const string ParameterRegex = "<%[^<%>\n]*%>";

        public InputOutputFilesBlock()
            : base(DefaultName, string.Empty)
        {
            InputFiles = new List<InputFile>();
            OutputFiles = new List<OutputFile>();
            Commands = string.Empty;
        }

        public override string BlockTypeName
        {
            get { return "Input/Output Files"; }
        }

        /// <summary>
        /// Newline-separated command lines, each run as its own process by Compute.
        /// </summary>
        public string Commands { get; set; }
        
        public List<InputFile> InputFiles { get; private set; }
        
        public List<OutputFile> OutputFiles { get; private set; }

        private static string DefaultName
        {
            get { return "Input/Output"; }
        }
        
        /// <summary>
        /// When true, commands run without a console window and their stdout and stderr lines are
        /// copied to the Global log.
        /// </summary>
        public bool RedirectOutput { get; set; }
        
        /// <summary>
        /// Returns null on success or an error message. results is assigned before any return, but
        /// after a failure it holds only what output files read up to that point.
        /// </summary>
        public static string Compute(IEnumerable<InputFile> inputFiles, IList<OutputFile> outputFiles, string commands, Dictionary<Parameter, double> variables, out Dictionary<Parameter, double> results, bool redirectOutput)
        {
            // Avoids enumerating inputFiles more than once.
            var arrayInputFiles = inputFiles as InputFile[] ?? inputFiles.ToArray();

            // When no input file references any parameter, each output parameter is marked as not
            // known.
            if (!arrayInputFiles.Any(f => f.Parameters.Any()))
            {
                foreach (var output in outputFiles.SelectMany(f => f.Parameters))
                {
                    output.Parameter.IsKnown = false;
                }
            }

            results = new Dictionary<Parameter, double>();

            /////////////////////////////
            // write input files
            foreach (var inputFile in arrayInputFiles)
            {
                if (!inputFile.WriteFile(variables))
                {
                    return string.Format("Can not write input file: {0}", inputFile.FullPath);
                }
            }

            foreach (var outputFile in outputFiles)
            {
                // Flagged outputs are removed before the commands run, so a file left from an
                // earlier run cannot be read as a fresh result.
                if (outputFile.DeleteBeforeEachIteration && File.Exists(outputFile.FullPath))
                {
                    try
                    {
                        File.Delete(outputFile.FullPath);
                    }
                    catch (Exception ex)
                    {
                        return string.Format("Cannot delete output file:\n{0}\n\n{1}", outputFile.FullPath, ex.Message);
                    }
                }
            }

            /////////////////////////////
            // execute commands
            if (!string.IsNullOrEmpty(commands))
            {
                // Text "a\r\nb" becomes "a\nb" and then ["a", "b"]; a trailing newline adds an
                // empty entry, which is also run.
                var commandList = commands.Replace("\r", string.Empty).Split(new[] { '\n' }).ToList();

                foreach (var command in commandList)
                {
                    // /c makes cmd.exe run the line and then exit, so WaitForExit returns once the
                    // command completes.
                    var arguments = "/c " + command;

                    // Redirection requires UseShellExecute to be false; the console window is
                    // hidden only when output is redirected.
                    var startInfo = new ProcessStartInfo("cmd.exe")
                    {
                        Arguments = arguments,
                        UseShellExecute = false,
                        CreateNoWindow = redirectOutput,
                        RedirectStandardOutput = redirectOutput, 
                        RedirectStandardError = redirectOutput
                    };

                    var process = new Process { StartInfo = startInfo };

                    if (redirectOutput)
                    {
                        // Handlers are attached before Start so no line is missed; empty lines are
                        // skipped.
                        process.OutputDataReceived += (sender, args) =>
                        {
                            if (!string.IsNullOrEmpty(args.Data))
                            {
                                Global.Information(string.Empty, "===> " + args.Data, true, false);
                            }
                        };
                      
                        process.ErrorDataReceived += (sender, args) =>
                        {
                            if (!string.IsNullOrEmpty(args.Data))
                            {
                                Global.Error(string.Empty, "===> " + args.Data, true, false);
                            }
                        };
                    }

                    if (redirectOutput)
                    {
                        Global.Information(string.Empty, string.Format("===> Executing command: \"{0}\"", command), true, false);
                    }
                    
                    process.Start();

                    if (redirectOutput)
                    {
                        // Asynchronous reading can begin only after Start; draining both streams
                        // keeps either pipe from filling up while the process runs.
                        process.BeginOutputReadLine();
                        process.BeginErrorReadLine();
                    }

                    // Commands run strictly one after another, each finishing before the next
                    // starts.
                    process.WaitForExit();

                    if (redirectOutput)
                    {
                        Global.Information(string.Empty, "===> Command execution finished", true, false);
                    }

                    process.Dispose();
                }
            }

            /////////////////////////////
            // read results from output files
            foreach (var outputFile in outputFiles)
            {
                // Each output file adds its values into the shared results dictionary; the first
                // error ends Compute.
                var error = outputFile.ReadFile(results);

                if (!string.IsNullOrEmpty(error)) // error
                {
                    if (string.IsNullOrEmpty(commands))
                    {
                        // The hint is added only when no commands are configured.
                        error += "\n\nThere are no commands specified. May be this is a problem?";
                    }

                    return error;
                }
            }

            return null;
        }

        public override IList<BaseFile> CheckFullPaths()
        {
            // Input files come first, then output files, each in list order.
            var files = InputFiles.Where(f => !File.Exists(f.FullPath)).Cast<BaseFile>().ToList();
            files.AddRange(OutputFiles.Where(f => !File.Exists(f.FullPath)).Cast<BaseFile>().ToList());

            return files;
        }

        public override object Clone()
        {
            var newBlock = (InputOutputFilesBlock)base.Clone();
            // Files are cloned and then rebound by UID to the new block's parameters, so the copy
            // does not refer to the original block's Parameter objects.
            newBlock.InputFiles = InputFiles.Select(f => (InputFile)f.Clone()).ToList();
            newBlock.InputFiles.ForEach(f => f.ChangeBlock(newBlock));
            newBlock.OutputFiles = OutputFiles.Select(f => (OutputFile)f.Clone()).ToList();
            newBlock.OutputFiles.ForEach(f => f.ChangeBlock(newBlock));

            return newBlock;
        }

        /// <summary>
        /// Runs the static Compute with this block's configuration.
        /// </summary>
        public override string Compute(Dictionary<Parameter, double> variables, out Dictionary<Parameter, double> results)
        {
            return Compute(InputFiles, OutputFiles, Commands, variables, out results, RedirectOutput);
        }

        public override bool FromXml(XElement blockElement, IList<Parameter> parameters)
        {
            // Base data is loaded first; any failure stops loading.
            if (!base.FromXml(blockElement, parameters))
            {
                return false;
            }

            // Both file lists are optional, but a single unreadable file fails the whole load.
            // Loaded files are appended to the existing lists.
            var inputFilesElement = blockElement.Element("inputFiles");
            
            if (inputFilesElement != null)
            {
                foreach (var inputFileElement in inputFilesElement.Elements("inputFile"))
                {
                    var inputFile = InputFile.CreateFromXml(inputFileElement, parameters, this);
                    
                    if (inputFile == null)
                    {
                        Global.Error("Input/Output files block from XML", "Can not read input file data from XML.", true);
                        return false;
                    }

                    InputFiles.Add(inputFile);
                }
            } 

            var outputFilesElement = blockElement.Element("outputFiles");
            
            if (outputFilesElement != null)
            {
                foreach (var outputFileElement in outputFilesElement.Elements("outputFile"))
                {
                    var outputFile = OutputFile.CreateFromXml(outputFileElement, parameters, this);

                    if (outputFile == null)
                    {
                        Global.Error("Input/Output files block from XML", "Can not read output file data from XML.", true);
                        return false;
                    }

                    OutputFiles.Add(outputFile);
                }
            }

            /////////////////////

            string commandsString;
            
            // The commands element is required, unlike the file lists.
            if (!Xml.TryGetString(blockElement.Element("commands"), out commandsString))
            {
                Global.Error("Input/Output files block from XML", "Can not read commands string from XML.", true);
                return false;
            }

            var redirectOutputElement = blockElement.Element("redirectOutput");

            // An absent element leaves RedirectOutput unchanged.
            if (redirectOutputElement != null)
            {
                RedirectOutput = Xml.GetBool(redirectOutputElement, false);
            }

            // Assigned only after every other part has been read.
            Commands = commandsString;

            return true;
        }
        
        /// <summary>
        /// Writes the element names FromXml reads; empty file lists still produce their container
        /// elements.
        /// </summary>
        public override XElement ToXml()
        {
            var blockElement = base.ToXml();

            var inputFilesElement = new XElement("inputFiles");

            foreach (var f in InputFiles)
            {
                inputFilesElement.Add(f.ToXml());
            }

            blockElement.Add(inputFilesElement);

            var outputFilesElement = new XElement("outputFiles");

            foreach (var f in OutputFiles)
            {
                outputFilesElement.Add(f.ToXml());
            }

            blockElement.Add(outputFilesElement);

            var commandsElement = new XElement("commands", Commands);
            blockElement.Add(commandsElement);

            var redirectOutputElement = new XElement("redirectOutput", RedirectOutput);
            blockElement.Add(redirectOutputElement);

            return blockElement;
        }
    }
}
