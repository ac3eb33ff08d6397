/*
 * Shared services for the core. The static constructor builds the dummy parameter and the registry
 * of block types on first use. Notifications go to NotificationHandler or else to the console,
 * questions go to QuestionHandler or else are answered No, and GUI updates run only when a handler
 * is set. Numbers are parsed and formatted with the invariant culture, so values read and written
 * look the same in every locale. Name checks, dummy detection and the default port order complete
 * it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using DASY.Blocks;
using DASY.Blocks.CAD;
using DASY.Blocks.InputOutputFiles;
using DASY.Blocks.Sequence;
using DASY.Parameters;

namespace DASY
{
    /// <summary>
    /// Process-wide services of the core: notifications, number parsing and formatting, name
    /// checks, the dummy parameter and the registry of block types. Notifications, questions and
    /// GUI updates go to the handlers that the program sets; with none set they are only logged.
    /// </summary>
    public static class Global
    {
        public enum NotificationType
        {
            Error,
            Warning,
            Information,
            Log
        }

        /// <summary>
        /// Returns positions in the given sequence rather than parameters, as
        /// DefaultGetParametersOrder does.
        /// </summary>
        public delegate IEnumerable<int> GetParametersOrderDelegate(IEnumerable<Parameter> parameters);

        public delegate string ComputeDelegate(Dictionary<Parameter, double> variables, out Dictionary<Parameter, double> results);

        public delegate void NotificationDelegate(NotificationType notificationType, string title, string text, bool writeToLog, bool showMessageBox);

        /// <summary>
        /// Runs once, before any member of Global is first used.
        /// </summary>
        static Global()
        {
            FinishDelegates = new List<Action>();
            // IsDummy compares only UIDs, so any parameter carrying this UID, including one read
            // back from a file, counts as the dummy.
            DummyParameter = new Parameter("Dummy") { UID = "00000000-0000-0000-0000-000000000000", ShowInBlock = false };

            // Lookups ignore case, so "excel" finds the Excel type. Add would throw on two types
            // with the same name.
            BlockTypes = new Dictionary<string, BlockType>(StringComparer.OrdinalIgnoreCase);
            foreach (BlockType blockType in new[]
                {
                    new BlockType("Relations", typeof(RelationsBlock), false),
                    new BlockType("Splitter", typeof(SplitterBlock), false),
                    new BlockType("Input/Output Files", typeof(InputOutputFilesBlock), false),
                    new BlockType("CAD Model", typeof(CadBlock), false),
                    new BlockType("Sequence", typeof(SequenceBlock), false),
                    new BlockType("Component", typeof(ComponentBlock), false),
                    new BlockType("Excel", typeof(global::Excel.Excel), true)
                })
                BlockTypes.Add(blockType.Name, blockType);
        }

        #region Handlers set by the program

        public static NotificationDelegate NotificationHandler { get; set; }

        public static Func<string, string, bool> QuestionHandler { get; set; }

        public static Action UpdateGuiHandler { get; set; }

        #endregion

        public static string AssemblyDir
        {
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        /// <summary>
        /// Block types by the name each block writes to XML (BlockTypeName).
        /// </summary>
        public static Dictionary<string, BlockType> BlockTypes { get; private set; }

        /// <summary>
        /// The output parameter of blocks that have no outputs; its value is never stored.
        /// </summary>
        public static Parameter DummyParameter { get; private set; }

        /// <summary>
        /// Run once when the program ends (blocks close their outside programs here).
        /// </summary>
        public static List<Action> FinishDelegates { get; private set; }

        /// <summary>
        /// Working directory of the model that is being solved.
        /// </summary>
        public static Models.WorkingDirectory WorkingDirectory { get; set; }

        #region Notifications

        public static void Error(string title, string text, bool writeToLog = true, bool showError = true)
        {
            Notify(NotificationType.Error, title, text, writeToLog, showError);
        }

        public static void Warning(string title, string text, bool writeToLog = true, bool showWarning = true)
        {
            Notify(NotificationType.Warning, title, text, writeToLog, showWarning);
        }

        public static void Information(string title, string text, bool writeToLog = false, bool showInformation = true)
        {
            Notify(NotificationType.Information, title, text, writeToLog, showInformation);
        }

        public static void Log(string text)
        {
            Notify(NotificationType.Log, string.Empty, text, true, false);
        }

        public static bool YesNoQuestion(string title, string text)
        {
            // The handler is copied to a local first, so it cannot become null between the check
            // and the call if another thread clears it.
            Func<string, string, bool> handler = QuestionHandler;
            if (handler != null)
                return handler(title, text);

            // With no handler set, every question is answered No.
            Console.WriteLine("QUESTION (answered No): {0}: {1}", title, text);
            return false;
        }

        public static void UpdateGui()
        {
            Action handler = UpdateGuiHandler;
            if (handler != null)
                handler();
        }

        private static void Notify(NotificationType type, string title, string text, bool writeToLog, bool show)
        {
            // Copied to a local for the same reason as in YesNoQuestion.
            NotificationDelegate handler = NotificationHandler;
            if (handler != null)
                handler(type, title, text, writeToLog, show);
            else
                Console.WriteLine("{0}: {1}: {2}", type.ToString().ToUpperInvariant(), title, text);
        }

        #endregion

        #region Numbers

        public static double ParseDouble(string s)
        {
            // Accepts a sign, an exponent and surrounding white space but no thousands separator,
            // and always uses '.' as the decimal point. For example, "1.5e3" gives 1500.
            return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static bool TryParseDouble(string s, out double value)
        {
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public static int ParseInt(string s)
        {
            // Throws on text that is not an integer or is out of range, while TryParseInt returns
            // false instead.
            return int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public static bool TryParseInt(string s, out int value)
        {
            return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        public static string FormatNumber(double value)
        {
            // Produces, for example, "0.1" and "1E+20", which ParseDouble reads back.
            return value.ToString("G", CultureInfo.InvariantCulture);
        }

        #endregion

        #region Names

        /// <summary>
        /// A parameter name is a letter or '_' followed by letters, digits or '_'.
        /// </summary>
        public static bool CheckParameterName(string name, bool showError = false)
        {
            bool valid = IsIdentifier(name);
            // The error is shown only on request and is not written to the log.
            if (!valid && showError)
                Error("Parameter name", string.Format("\"{0}\" is not a valid parameter name: use a letter or '_' followed by letters, digits or '_'.", name), false, true);
            return valid;
        }

        /// <summary>
        /// Function names have the form of parameter names; whether the function exists is checked
        /// when it is created.
        /// </summary>
        public static bool CheckFunctionName(string name)
        {
            return IsIdentifier(name);
        }

        public static bool CheckModelName(string name)
        {
            // Rejects null, empty or whitespace-only names and any name that contains a character
            // not allowed in file names, such as "a/b". An error is always shown.
            if (string.IsNullOrEmpty(name) || name.Trim().Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                Error("Model name", string.Format("\"{0}\" is not a valid model name.", name), false, true);
                return false;
            }
            return true;
        }

        private static bool IsIdentifier(string name)
        {
            // char.IsLetter also accepts non-ASCII letters, so "é1" is valid, while "2x" fails on
            // its first character.
            if (string.IsNullOrEmpty(name) || !(char.IsLetter(name[0]) || name[0] == '_'))
                return false;
            return name.All(c => char.IsLetterOrDigit(c) || c == '_');
        }

        #endregion

        #region Dummy parameter

        public static bool IsDummy(Parameter parameter)
        {
            // A null parameter is never the dummy.
            return parameter != null && parameter.UID == DummyParameter.UID;
        }

        public static IEnumerable<Parameter> SkipDummy(this IEnumerable<Parameter> parameters)
        {
            // Filters lazily, so the test runs each time the result is enumerated.
            return parameters.Where(p => !IsDummy(p));
        }

        #endregion

        #region Block types

        public static Type GetBlockType(string name)
        {
            BlockType blockType;
            // A null name returns null here, because TryGetValue would throw on a null key.
            return name != null && BlockTypes.TryGetValue(name, out blockType) ? blockType.Type : null;
        }

        /// <summary>
        /// Ports are shown in the order of their names, numbers in names compared by value.
        /// </summary>
        public static IEnumerable<int> DefaultGetParametersOrder(IEnumerable<Parameter> parameters)
        {
            CustomComparer comparer = new CustomComparer();
            // Pairs each name with its original position, sorts the pairs by name, and returns
            // only the positions. For example, names B and A give 1, 0. ToList fixes the order at
            // the time of the call.
            return parameters.Select((p, i) => new { p.Name, Index = i }).OrderBy(p => p.Name, comparer).Select(p => p.Index).ToList();
        }

        #endregion
    }
}
