using System;
using System.ComponentModel;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using Elledor.UIControls.Windows.Forms;

namespace Elledor.App.Command
{
	/// <summary>
	/// A class to represent the progress bar form that displays while exporting or importing an IncidentPackage.
	/// </summary>
	internal partial class FrmImportExportProgress : FrmGeneric
	{
		protected class ImportExportArguments : ICloneable
		{
			public string _fullPath;
			public string _filename;
			public int _incidentId;
			public ImportExportFormat _format;

			public ImportExportArguments(string fullPath, int incidentId, ImportExportFormat format)
			{
				// A null path is stored as empty and then gives an empty Filename instead of
				// calling GetFileName.
				_fullPath = (fullPath == null) ? string.Empty : fullPath;
				_filename = (_fullPath == string.Empty) ? string.Empty : System.IO.Path.GetFileName(_fullPath);
				// IDs below 1 are replaced with int.MinValue as a single "no incident" value.
				_incidentId = (incidentId < 1) ? int.MinValue : incidentId;
				_format = format;
			}

			public ImportExportArguments(ImportExportArguments args)
			{
				_fullPath = args._fullPath;
				_filename = args._filename;
				_incidentId = args._incidentId;
				_format = args._format;
			}

			public string FullPath
			{
				get
				{
					return _fullPath;
				}
			}

			public string Filename
			{
				get
				{
					return _filename;
				}
			}

			public int IncidentId
			{
				get
				{
					return _incidentId;
				}
			}

			public ImportExportFormat Format
			{
				get
				{
					return _format;
				}
			}

			public object Clone()
			{
				return new ImportExportArguments(this);
			}
		}

		ImportExportArguments _args = null;
		bool _inProgress = false;

		public FrmImportExportProgress()
		{
			InitializeComponent();
		}

		public FrmImportExportProgress(string filepath, int incidentId, ImportExportFormat format)
			: this()
		{
			_args = new ImportExportArguments(filepath, incidentId, format);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			if (_args != null)
			{
				// Flag the _inProgress variable so that the user's ability to exit (cancel) the dialog will be disabled
				_inProgress = true;

				// Create a delegate to allow running the worker method on an external thread
				// and register a callback method to know when it completes
				WorkerMethodDelegate workerMethod = new WorkerMethodDelegate(WorkerMethod);
				// The worker runs on a thread-pool thread; the delegate itself is passed as state
				// so the callback can call EndInvoke on it.
				workerMethod.BeginInvoke(_args, WorkerMethodCallback, workerMethod);

				// Reset the _args to avoid attempting to spawn a worker thread if OnShow is called again
				_args = null;
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			// Closing is refused while the worker runs, so the file streams are never left open by
			// closing the window.
			if (_inProgress)
			{
				// The Close button should be disabled, but if somehow the user manages to click Cancel while the worker is active
				// force the dialog to remain visible until the worker completes.
				e.Cancel = true;
			}
		}

		protected virtual void WorkerMethod(ImportExportArguments args)
		{
		}

		private void WorkerMethodCallback(IAsyncResult result)
		{
			// Get the WorkerMethodDelegate to be able to dispose of any allocated resources
			WorkerMethodDelegate workerMethod = (WorkerMethodDelegate)result.AsyncState;
			// EndInvoke rethrows any exception the worker threw; in that case the line after it is
			// not reached and _inProgress stays true, leaving the dialog unable to close.
			workerMethod.EndInvoke(result);

			// Allow the user to close the dialog when the worker completes
			_inProgress = false;
		}

		// A simple delegate to handle calling the UpdateStatus method on the UI thread.
		private delegate void GeneralDelegate(object data);
		private delegate void WorkerMethodDelegate(ImportExportArguments args);

		protected void UpdateStatus(object status)
		{
			if (InvokeRequired)
			{
				// Cannot update controls on any thread except the 
				// thread that created the control.
				Invoke(new GeneralDelegate(UpdateStatus), new[] { status });
				return;
			}

			// At this point, we know that it's the GUI thread calling this method
			if (status is String)
			{
				_lblProgress.Text = (string)status;
			}
		}
	}
}
