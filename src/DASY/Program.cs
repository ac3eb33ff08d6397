using System;
using System.IO;
using System.Windows.Forms;
using DASY.Blocks.CAD;
using DASY.UI;

namespace DASY
{
    /// <summary>
    /// Starts the program: the main window, the notification routes and the settings; at exit the
    /// blocks and CAD systems are finished and the log file is closed.
    /// </summary>
    internal static class Program
    {
        public static MainForm MainForm { get; private set; }

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Start();
            Application.Run(MainForm);
            Finish();
        }

        /// <summary>
        /// Settings.xml and DASY.log are opened by relative path, so the program folder becomes the
        /// working directory first. The main window exists before anything is logged.
        /// </summary>
        internal static void Start()
        {
            Directory.SetCurrentDirectory(Global.AssemblyDir);

            MainForm = new MainForm();

            // CAD systems are registered before Settings is first touched: its static constructor
            // reads CadSystem.CadSystems.
            CadSystem.GetInstance(typeof(CreoCadSystem));

            // Solvers and blocks notify from worker threads; message boxes are shown on the
            // window's thread.
            Global.NotificationHandler = (type, title, text, writeToLog, show) =>
                OnWindowThread(() => { Helper.NotificationHandler(type, title, text, writeToLog, show); return true; });
            Global.QuestionHandler = (title, text) => OnWindowThread(() => Helper.YesNoQuestion(title, text));
            Global.UpdateGuiHandler = MainForm.UpdateGui;

            Settings.Load();
        }

        private static bool OnWindowThread(Func<bool> call)
        {
            return MainForm.InvokeRequired ? (bool) MainForm.Invoke(call) : call();
        }

        internal static void Finish()
        {
            foreach (Action finish in Global.FinishDelegates)
                finish();
            CadSystem.FinishAll();
            Helper.CloseLogFile();
        }
    }
}
