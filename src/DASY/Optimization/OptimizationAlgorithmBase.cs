/*
 * Base class for optimization algorithms. Optimize copies the given options into the instance,
 * assigns named option values to the algorithm's Options, validates them, builds a ModelHelper and
 * a solver for Model, creates a cancellation source and finally calls the subclass's DoOptimize. A
 * failing step returns false before DoOptimize runs. Subclasses report progress through OnStart,
 * OnUpdateProgress and OnStop, which write to the global log and, when WriteLog is set, append
 * timestamped lines to this instance's log file. The restart-file hooks do nothing unless
 * overridden, and Model must be set before Optimize is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DASY.Models;
using DASY.Solver;

namespace DASY.Optimization
{
    public abstract class OptimizationAlgorithmBase
    {
        /// <summary>
        /// A relative name, so the file is checked and deleted in the process's current directory.
        /// </summary>
        protected const string RestartFileName = "DASY_Optimization_Restart.xml";
        /// <summary>
        /// Fixed at construction, so all runs of one instance append to the same file; instances
        /// created within the same second share a name.
        /// </summary>
        private readonly string _logFileName;

        #region Optimization Fields, Properties and Methods

        public abstract int MaximumIterations { get; }
        public abstract string Name { get; }
        public abstract IEnumerable<Option> Options { get; }
        public abstract bool CheckOptions();
        public abstract OptimizationResult[] GetResults();
        public abstract void StopOptimization();

        protected abstract bool DoOptimize();

        protected abstract bool ReadOptions();

        #endregion Optimization Fields, Properties and Methods

        #region Common Optimization Fields, Properties and Methods

        protected CancellationTokenSource CancellationTokenSource { get; set; }

        /// <summary>
        /// Current iteration.
        /// </summary>
        public int CurrentIteration { get; protected set; }
        
        /// <summary>
        /// Model for optimization
        /// </summary>
        public Model Model { get; set; }

        /// <summary>
        /// Write optimization log.
        /// </summary>
        public bool WriteLog { get; set; }

        /// <summary>
        /// Null until Optimize fills it from the model's expressions.
        /// </summary>
        protected List<Parameters.Parameter> AllParameters { get; private set; }
        protected List<OptimizationConstraint> Constraints { get; private set; }
        protected ModelHelper ModelHelper { get; private set; }
        protected List<OptimizationObjective> Objectives { get; private set; }

        /// <summary>
        /// Solver to solve model.
        /// </summary>
        protected SolverAlgorithmBase Solver { get; set; }

        protected List<Parameters.Parameter> Variables { get; private set; }

        /// <summary>
        /// Running optimization options.
        /// </summary>
        public OptimizationOptions OptimizationOptions { get; set; }

        #endregion Common Optimization Fields, Properties and Methods

        protected OptimizationAlgorithmBase()
        {
            _logFileName = string.Format("DASY_Optimization_{0}.log", DateTime.Now.ToString("yyyyMMdd_HHmmss"));
            
            WriteLog = false;
        }

        /// <summary>
        /// Set all options, check them and optimize.
        /// </summary>
        /// <param name="optimizationOptions">Optimization options.</param>
        public bool Optimize(OptimizationOptions optimizationOptions)
        {
            // set options
            OptimizationOptions = optimizationOptions;
            // ToList copies each sequence, so the run works on fixed lists even if the option
            // sequences change later.
            Objectives = optimizationOptions.Objectives.ToList();
            Variables = optimizationOptions.Variables.ToList();
            Constraints = optimizationOptions.Constraints.ToList();
            WriteLog = optimizationOptions.WriteLog;
            foreach (Option option in Options)
            {
                // The dictionary indexer throws KeyNotFoundException when the options lack one of
                // this algorithm's option names, before any check runs.
                option.Value = optimizationOptions.Options[option.Name];
            }

            // Runs before ModelHelper and Solver are built for this run, so it can rely only on
            // option values and the copied lists.
            if (!CheckOptions())
                return false;

            AllParameters = Model.GetParametersFromAllExpressions().ToList();
            ModelHelper = ModelHelper.New(Model);

            if (ModelHelper == null)
                return false;

            // Runs after ModelHelper is built, so option reading can use it.
            if (!ReadOptions())
                return false;

            Solver = SolverAlgorithmBase.PrepareSolver(Model, ModelHelper);
            if (Solver == null)
                return false;

            // A new source for each run, created just before DoOptimize.
            CancellationTokenSource = new CancellationTokenSource();

            return DoOptimize();
        }

        protected void OnStart(int maxIterationsNum)
        {
            Global.Log("Starting optimization...");
            Global.Log(string.Format("Using {0} for optimization.", Name));
            Global.Log(string.Format("Using {0} solver.{1}", Settings.SolverName, Environment.NewLine));
            if (WriteLog)
            {
                WriteToLog("Starting optimization...");
                WriteToLog(string.Format("Using {0} for optimization.", Name));
                WriteToLog(string.Format("Using {0} solver.{1}", Settings.SolverName, Environment.NewLine));
            }
        }

        protected void WriteToLog(string text)
        {
            // Add date to text.
            string date = DateTime.Now.ToString("[dd-MM-yyyy HH:mm:ss] ");
            // Newlines inside the text get spaces after them so continuation lines are indented
            // past the timestamp.
            string newText = string.Format("{0}{1}", date, text.Replace("\n", "\n                      "));
            try
            {
                // The file is opened in append mode and closed again for every line.
                using (StreamWriter sw = new StreamWriter(_logFileName, true))
                {
                    sw.WriteLine(newText);
                }
            }
            catch
            {
                // On any failure, file logging is switched off until Optimize sets WriteLog again,
                // so the error is reported once and the run goes on.
                WriteLog = false;
                Global.Error("Optimization log", string.Format("Cannot write to optimizatin log file: {0}", _logFileName), true, showError: false);
            }
        }

        protected virtual void WriteRestartFile()
        {
            // Override this method to support restart file
        }

        public virtual bool ReadRestartFile(string fileName, ICollection<Parameters.Parameter> parameters)
        {
            // Override this method to support restart file
            return false;
        }

        /// <summary>
        /// Failure to delete is reported through Global.Error rather than thrown.
        /// </summary>
        protected void DeleteRestartFile()
        {
            if (System.IO.File.Exists(RestartFileName))
            {
                try
                {
                    System.IO.File.Delete(RestartFileName);
                }
                catch (Exception e)
                {
                    Global.Error("Optimization restart file", string.Format("Cannot delete optimization restart file ({0}):\n{1}", RestartFileName, e.Message), true, true);
                }
            }
        }

        protected void OnStop(string message)
        {
            Global.Log("Optimization is finished: " + message + Environment.NewLine);
            if (WriteLog)
            {
                WriteToLog("Optimization is finished: " + message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Each progress update records the iteration and then writes the restart file, which does
        /// nothing unless a subclass overrides WriteRestartFile.
        /// </summary>
        protected virtual void OnUpdateProgress(int iteration)
        {
            CurrentIteration = iteration;
            WriteRestartFile();
        }
    }
}
