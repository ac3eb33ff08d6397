using System;
using System.Windows.Forms;
using System.Threading.Tasks;

namespace DASY.UI
{
	partial class ProcessForm<T> : Form
	{
		/// <summary>
		/// A null getProgress gives a marquee bar, the timer polls only when a status or progress
		/// callback exists, and a null stop disables the Stop button.
		/// </summary>
		public ProcessForm(Func<T> execute, Action stop, Func<double> getProgress, Func<string> getStatus, string initialStatus)
		{
			InitializeComponent();

			statusLabel.Text = initialStatus;
			progressBar.Style = getProgress == null ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;

			_execute = execute;
			_stop = stop;
			_getStatus = getStatus;
			_getProgress = getProgress;

			// Start updating form if current status or progress exist:
			if (_getStatus != null || _getProgress != null)
				timer.Start();

			// Can not abort process, if stop callback is null:
			stopButton.Enabled = _stop != null;
		}

		public T Result { get; private set; }

		/// <summary>
		/// Closing, including from the close box, is refused until the job has returned.
		/// </summary>
		private void ProcessForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Allow closing, when process finished:
			e.Cancel = !_canClose;
		}

		/// <summary>
		/// The job starts only once the dialog is visible, so the Invoke call below has a window
		/// handle to marshal to.
		/// </summary>
		private void ProcessForm_Shown(object sender, EventArgs e)
		{
			// Run process in the new thread:
			Task.Factory.StartNew(() =>
				{
					// Get the result from execute callback. A failure is shown through the main
					// window and leaves the default result, so the dialog still closes:
					try
					{
						Result = _execute();
					}
					catch (Exception exception)
					{
						Global.Error("Process error", string.Format("The process stopped with an error:\n\n{0}", exception.Message));
					}

					// Allow closing current form:
					_canClose = true;

					// Setting DialogResult closes the modal dialog, which FormClosing allows only
					// because _canClose was set first; Abort is reported whenever Stop was
					// pressed, even if the job completed.
					Invoke((MethodInvoker)(() => DialogResult = _aborted ? DialogResult.Abort : DialogResult.OK));
				});
		}

		/// <summary>
		/// The stop callback runs on a worker thread so the dialog keeps responding while the job
		/// winds down.
		/// </summary>
		private void stopButton_Click(object sender, EventArgs e)
		{
			// Stop status updating:
			timer.Stop();

			// Disable stopping:
			stopButton.Enabled = false;

			// Change form caption:
			Text += " Stopping...";

			// Signal about aborting:
			_aborted = true;

			// Do stopping in new thread:
			Task.Factory.StartNew(() => _stop());
		}

		/// <summary>
		/// getProgress must return 0..1; with Maximum 1000, 0.25 shows as 250.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			// Update current status:
			if (_getStatus != null)
				statusLabel.Text = _getStatus();

			// Update current progress:
			if (_getProgress != null)
				progressBar.Value = (int)(_getProgress() * progressBar.Maximum);
		}

		private bool _aborted;
		private bool _canClose;
		private readonly Func<T> _execute;
		private readonly Func<string> _getStatus;
		private readonly Func<double> _getProgress;
		private readonly Action _stop;
	}
}
