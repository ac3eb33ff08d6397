/*
 * Runs a result-producing delegate by handing it, with the optional stop, progress and status
 * callbacks and an initial message, to a modal ProcessForm<T>. Once the dialog closes, the form's
 * Result is returned.
 */
using System;
using DASY.UI;

namespace DASY
{
    public class ProcessExecutor<T>
    {
        private readonly Func<T> _execute;
        private readonly Func<string> _getStatus;
        private readonly string _initialStatus;
        private readonly Action _stop;
        private readonly Func<double> _getProgress;

        public ProcessExecutor(Func<T> execute, Action stop = null, Func<double> getProgress = null, Func<string> status = null, string message = null)
        {
            // Only execute is required; every other callback may be null.
            if (execute == null) throw new ArgumentNullException("execute");

            _execute = execute;
            _stop = stop;
            _getStatus = status;
            _getProgress = getProgress;
            _initialStatus = message;
        }

        public T Execute()
        {
            // The form is disposed when the using block ends, after Result has been read.
            using (var form = new ProcessForm<T>(_execute, _stop, _getProgress, _getStatus, _initialStatus))
            {
                form.ShowDialog();
                return form.Result;
            }
        }
    }
}
