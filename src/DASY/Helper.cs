/*
 * Gathers user-facing notifications, the application log, unique name generation and file dialogs
 * in one place. Error, Warning and Information can each add a timestamped one-line entry to the
 * main form's log view and to a log file, and can show a message box; Log and NotificationHandler
 * route to them. The static constructor opens the log file on first use of the class, and each
 * entry is flushed as it is written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DASY.Models;

namespace DASY
{
    internal static class Helper
    {
        /// <summary>
        /// Opens DASY.log relative to the working directory, overwriting earlier content. If that
        /// fails, the writer stays null, file writes are skipped, and the failure is reported
        /// through Warning, which still reaches the main form's log.
        /// </summary>
        static Helper()
        {
            try
            {
                TextWriter = new StreamWriter(LogFileName, false);
            }
            catch (Exception exception)
            {
                TextWriter = null;

                string text = string.Format("Error during initialization of log file. Log will not be written to file:\n\n{0}",
                    exception.Message);
                Warning("Log file", text, true, true);
            }
        }
        /// <summary>
        /// Flushes and closes the writer; it does nothing when the file could not be opened.
        /// </summary>
        public static void CloseLogFile()
        {
            if (TextWriter != null)
            {
                TextWriter.Flush();
                TextWriter.Close();
            }
        }
        public static void Error(string title, string text, bool writeToLog = true, bool showMessageBox = true)
        {
            if (writeToLog)
            {
                var entry = PrepareEntry(string.Format("ERROR: {0}", text));
                Program.MainForm.AddLogEntry(entry, Color.Red);
                WriteToLogFile(entry);
            }

            if (showMessageBox)
            {
                MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        public static string GetModelModifiedName(Model model)
        {
            return (!model.Modified) ? model.Name : model.Name + " *";
        }
        /// <summary>
        /// Returns prefix when no existing name matches it, ignoring case; otherwise it appends 1,
        /// 2, ... until a name is free. With existing names Block and block1 and prefix Block,
        /// Block1 is taken, so Block2 is returned.
        /// </summary>
        public static string GetUniqueName(string prefix, IList<string> existingNames)
        {
            string name = null;

            // Получаем новое имя блока
            int newBlockNameIndex = 1;
            while (existingNames.Select(n => n.ToUpper()).Contains(prefix.ToUpper()))
            {
                // Пробуем подобрать свободный индекс для имени блока
                while (existingNames.Select(n => n.ToUpper())
                    .Contains((name = string.Format("{0}{1}", prefix, newBlockNameIndex++)).ToUpper())) continue;

                // Если имя не совпало ни с одним существующим именем, выходим из внутреннего цикла
                if (!existingNames.Select(n => n.ToUpper()).Contains(name.ToUpper())) break;
            }
            return (name != null) ? name : prefix;
        }
        /// <summary>
        /// Unlike Error and Warning, logging is off by default here, and the entry gets no prefix
        /// and is coloured black in the log view.
        /// </summary>
        public static void Information(string title, string text, bool writeToLog = false, bool showMessageBox = true)
        {
            if (writeToLog)
            {
                var entry = PrepareEntry(text);
                Program.MainForm.AddLogEntry(entry, Color.Black);
                WriteToLogFile(entry);
            }

            if (showMessageBox)
            {
                MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        public static void Log(string text)
        {
            Information(string.Empty, text, true, false);
        }
        /// <summary>
        /// Maps a notification type to the matching method; for Log the title and both flags are
        /// ignored, and unlisted types do nothing.
        /// </summary>
        public static void NotificationHandler(Global.NotificationType notificationType,
            string title, string text, bool writeToLog, bool showMessageBox)
        {
            switch (notificationType)
            {
                case Global.NotificationType.Error:
                    Error(title, text, writeToLog, showMessageBox);
                    break;
                case Global.NotificationType.Warning:
                    Warning(title, text, writeToLog, showMessageBox);
                    break;
                case Global.NotificationType.Information:
                    Information(title, text, writeToLog, showMessageBox);
                    break;
                case Global.NotificationType.Log:
                    Log(text);
                    break;
            }
        }
        /// <summary>
        /// Returns the chosen path, or null unless the user confirms with OK; the dialog is
        /// disposed on both paths, and an empty initialDirectory keeps the dialog's default folder.
        /// </summary>
        public static string OpenFileDialog(string title, string filter, string initialDirectory)
        {
            var dialog = new OpenFileDialog() { Title = title, Filter = filter };
            if (!string.IsNullOrEmpty(initialDirectory))
            {
                dialog.InitialDirectory = initialDirectory;
            }

            var result = dialog.ShowDialog();
            if (result != DialogResult.OK)
            {
                dialog.Dispose();
                return null;
            }

            var name = dialog.FileName;
            dialog.Dispose();
            return name;
        }
        /// <summary>
        /// Same contract as OpenFileDialog, for a save dialog.
        /// </summary>
        public static string SaveFileDialog(string title, string filter, string initialDirectory)
        {
            var dialog = new SaveFileDialog() { Title = title, Filter = filter };
            if (!string.IsNullOrEmpty(initialDirectory))
            {
                dialog.InitialDirectory = initialDirectory;
            }

            var result = dialog.ShowDialog();
            if (result != DialogResult.OK)
            {
                dialog.Dispose();
                return null;
            }

            var name = dialog.FileName;
            dialog.Dispose();
            return name;
        }
        public static void Warning(string title, string text, bool writeToLog = true, bool showMessageBox = true)
        {
            if (writeToLog)
            {
                var entry = PrepareEntry(string.Format("WARNING: {0}", text));
                Program.MainForm.AddLogEntry(entry, Color.Orange);
                WriteToLogFile(entry);
            }

            if (showMessageBox)
            {
                MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        public static DialogResult YesNoCancelQuestion(string title, string text)
        {
            return MessageBox.Show(text, title,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// True only when Yes is chosen.
        /// </summary>
        public static bool YesNoQuestion(string title, string text)
        {
            var result = MessageBox.Show(text, title,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            return (result == DialogResult.Yes);
        }
        /// <summary>
        /// Line breaks become spaces so each entry stays on one line, prefixed with a
        /// day-month-year timestamp whose hour has no leading zero.
        /// </summary>
        private static string PrepareEntry(string text)
        {
            var currentDateTime = DateTime.Now;
            return string.Format("[{0:dd-MM-yyyy H:mm:ss}] {1}",
                currentDateTime, text.Replace("\r\n", " ").Replace('\n', ' '));
        }
        /// <summary>
        /// Writes are serialized by locking on the interned LogFileName constant and are flushed at
        /// once; a write failure is shown in a message box instead of being thrown.
        /// </summary>
        private static void WriteToLogFile(string text)
        {
            if (TextWriter == null)
            {
                return;
            }

            lock (LogFileName)
            {
                try
                {
                    TextWriter.WriteLine(text);
                    TextWriter.Flush();
                }
                catch (Exception exception)
                {
                    MessageBox.Show(
                        string.Format("Can not write to log file: {0}\n\n{1}", LogFileName, exception.Message),
                        "Log error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        private const string LogFileName = "DASY.log";
        private static readonly TextWriter TextWriter;
    }
}
