/*
 * Drives a Datacard printer with a smart-card station through the dxp01sdk BidiSplWrap interface,
 * one card job at a time. A job is active while _printerJobID differs from int.MinValue.
 * PrinterMoveCardToEncoder binds the printer, checks it is ready, starts a job and parks the card
 * at the station. PrinterCardInEncoder asks the smart-card reader whether a card is present,
 * PrinterMoveCardToPrinting resumes the held job, and PrinterWaitPrinting waits until the job
 * completes or is cancelled, then ejects or rejects the card, which ends the job, unbinds and
 * resets the id. Init must come first, since most members throw without a printer name.
 */
using System.Collections.Generic;
using dxp01sdk;
using Elledor.Smartcard;
using Elledor.App.Common.Validate;
using System.Drawing.Printing;
using System.Threading;

namespace Elledor.Common.BadgePrinting
{
	internal class DatacardPrinterControl : IManagedPrinterControlExtended
	{
		#region Class private members

		/// <summary>
		/// Stays bound to the printer for the whole job; PrinterReady without a job and Printers
		/// use separate wrappers so they leave this one alone.
		/// </summary>
		private BidiSplWrap bidiSpl = null;
		private string _PrinterName;
		private string _SmartCardReaderName;
		/// <summary>
		/// int.MinValue means no job; otherwise it holds the printer's job id.
		/// </summary>
		private int _printerJobID;
		/// <summary>
		/// True once Resume has been sent for the current job; StartJob resets it.
		/// </summary>
		private bool _ResumeJob;
		/// <summary>
		/// Set by PrinterCancelPrinting and read by PrinterWaitPrinting's loop.
		/// </summary>
		private bool _PrinterCancelPrinting;

		#endregion

		#region Constructor

		public DatacardPrinterControl()
		{
			_PrinterCancelPrinting = false;
			_ResumeJob = false;
			_printerJobID = int.MinValue;
			_PrinterName = string.Empty;
			_SmartCardReaderName = string.Empty;
			bidiSpl = new BidiSplWrap();
		}

		#endregion

		#region IManagedPrinterControl Members

		/// <summary>
		/// Only stores the names; nothing is bound until a card is moved.
		/// </summary>
		public void Init(string printerName, string SmartCardReaderName)
		{
			_PrinterName = printerName;
			_SmartCardReaderName = SmartCardReaderName;
		}

		public string SelectedEncoder
		{
			get { return _SmartCardReaderName; }
			set { _SmartCardReaderName = value; }
		}

		public bool PrinterCardInEncoder()
		{
			bool cardPresent = false;

			if (string.IsNullOrEmpty(_PrinterName))
			{
				throw new System.ArgumentException("Printer Name Required Call Init() first");
			}

			if (string.IsNullOrEmpty(_SmartCardReaderName))
			{
				throw new System.ArgumentException("SmartCard Reader Name Required Call Init() first");
			}

			// With no active job the reader is not consulted and false is returned.
			if (_printerJobID != int.MinValue)
			{
				try
				{
					SmartcardManager smartcardManager = new SmartcardManager();
					cardPresent = smartcardManager.IsCardPresent(_SmartCardReaderName);
				}
				finally
				{				
				}
			}

			return cardPresent;
		}

		public void PrinterEjectCard()
		{
			if (string.IsNullOrEmpty(_PrinterName))
			{
				throw new System.ArgumentException("PrinterName Required Call Init() first");
			}

			// With no active job nothing is sent. Otherwise Resume releases any hold, EndJob
			// follows, and polling waits until the job leaves JobActive before unbinding and
			// clearing the id.
			if (_printerJobID != int.MinValue)
			{
				//Resume (end any holding)
				ResumeJob(bidiSpl, _printerJobID, 0);

				// print.EndJob
				bidiSpl.SetPrinterData(@"\Printer.Print:EndJob:Set");

				// wait for the job to complete
				PollForJobCompletion(bidiSpl, _printerJobID);

				//Unbind
				bidiSpl.UnbindDevice();
				_printerJobID = int.MinValue;
			}
		}

		public string PrinterLCDInfo()
		{
			string printerInfo = string.Empty;

			if (string.IsNullOrEmpty(_PrinterName))
			{
				throw new System.ArgumentException("PrinterName Required Call Init() first");
			}

			try
			{
				// Returns a fixed label without querying the device; status text comes from the
				// private overload.
				printerInfo = "Datacard Printer";
			}
			catch
			{
			}
			finally
			{				
			}

			return printerInfo;
		}

		private string PrinterLCDInfo(BidiSplWrap bidiSplpvt)
		{
			string printerInfo = string.Empty;

			// An empty reply, or a status not listed below, yields an empty string, which
			// PrinterReady treats as not ready.
			string xmlPrinterOptionsValues = bidiSplpvt.GetPrinterData(@"\Printer.PrinterOptions:Read");

			if (!string.IsNullOrEmpty(xmlPrinterOptionsValues))
			{
				PrinterOptionsValues printerOptionsValues = Util.ParsePrinterOptionsXML(xmlPrinterOptionsValues);

				switch (printerOptionsValues._printerStatus)
				{
					case (int)PrinterStatus.Printer_Unavailable:
						printerInfo = "Printer Unavailable";
						break;
					case (int)PrinterStatus.Printer_Ready:
						printerInfo = "Printer Ready";
						break;
					case (int)PrinterStatus.Printer_Busy:
						printerInfo = "Printer Busy";
						break;
					case (int)PrinterStatus.Printer_Paused:
						printerInfo = "Printer Paused";
						break;
					case (int)PrinterStatus.Printer_Suspended:
						printerInfo = "Printer Suspended";
						break;
					case (int)PrinterStatus.Printer_Initialize:
						printerInfo = "Printer Initialize";
						break;
					case (int)PrinterStatus.Printer_Shutdown:
						printerInfo = "Printer Shutdown";
						break;

				}
			}

			return printerInfo;
		}

		public bool PrinterMoveCardToEncoder()
		{
			bool cardfound = false;

			if (string.IsNullOrEmpty(_PrinterName))
			{
				throw new System.ArgumentException("PrinterName Required Call Init() first.");
			}

			// Only one job at a time: calling while a job is active throws.
			if (_printerJobID != int.MinValue)
			{
				throw new System.ApplicationException("Active print job.");
			}

			try
			{
				//Bind to the device
				bidiSpl.BindDevice(_PrinterName);

				try
				{
					// A printer not reporting "Printer Ready" is unbound and false is returned
					// without starting a job.
					if (!this.PrinterReady(bidiSpl))
					{
						bidiSpl.UnbindDevice();
					}
					else
					{
						if (this.StartJob(bidiSpl))
						{
							// move card to smart card station (encoder)
							string SetPrinterDataXML = bidiSpl.SetPrinterData(@"\Printer.SmartCardUnit:Front:Park");
							PrinterStatusValues PrinterStatusValues = Util.ParsePrinterStatusXML(SetPrinterDataXML);

							// A non-zero error code from Park cancels the job, forces EndJob,
							// unbinds and clears the id, so false is returned with no job left.
							if (0 != PrinterStatusValues._errorCode)
							{
								this.CancelJob(bidiSpl, PrinterStatusValues._printerJobID, PrinterStatusValues._errorCode);
								bidiSpl.SetPrinterData(@"\Printer.Print:EndJob:Set");  //In case CancelJob does not work
								bidiSpl.UnbindDevice();
								_printerJobID = int.MinValue;

							}
							else
							{
								cardfound = true;
							}
						}
					}
				}
				catch
				{
					// An exception before a job id was stored only unbinds; once a job is active
					// the binding is kept so a later reject can end it.
					if (_printerJobID == int.MinValue)
					{
						bidiSpl.UnbindDevice();
					}
				}
				finally
				{
				}
			}
			catch
			{
			}
			finally
			{
			}

			return cardfound;
		}

		public bool PrinterMoveCardToReject()
		{
			bool cardfound = false;

			if (string.IsNullOrEmpty(_PrinterName))
			{
				throw new System.ArgumentException("PrinterName Required Call Init() first");
			}

			try
			{
				// Only an active job is cancelled, and true is returned only for that case; any
				// exception yields false.
				if (_printerJobID != int.MinValue)
				{
					this.CancelJob(bidiSpl, _printerJobID, 0);
					// EndJob follows the cancel, and polling waits until the job is no longer
					// active before unbinding.
					bidiSpl.SetPrinterData(@"\Printer.Print:EndJob:Set");

					//Cancel the job  -- Job must be Cancelled before Move to Reject.
					PollForJobCompletion(bidiSpl, _printerJobID);

					//Unbind the Device
					bidiSpl.UnbindDevice();
					_printerJobID = int.MinValue;

					cardfound = true;
				}
			}
			catch
			{
			}
			finally
			{
			}

			return cardfound;
		}

		public bool PrinterReady()
		{
			bool rc = false;
			string PrinterInfo = null;

			if (string.IsNullOrEmpty(_PrinterName))
			{
				throw new System.ArgumentException("PrinterName Required Call Init() first");
			}

			// During a job the bound wrapper is queried; otherwise a temporary wrapper is bound
			// and unbound around the query.
			if (_printerJobID != int.MinValue)
			{
				PrinterInfo = this.PrinterLCDInfo(bidiSpl);
			}
			else
			{
				//Get the Printer Info
				BidiSplWrap bidiSpl_local = new BidiSplWrap();
				bidiSpl_local.BindDevice(_PrinterName);

				try
				{
					PrinterInfo = this.PrinterLCDInfo(bidiSpl_local);
				}
				catch
				{
				}
				finally
				{
					bidiSpl_local.UnbindDevice();
				}
			}

			// Readiness rests on the exact text produced by the private PrinterLCDInfo.
			if (PrinterInfo == "Printer Ready")
			{
				rc = true;
			}

			return rc;
		}

		private bool PrinterReady(BidiSplWrap bidiSplpvt)
		{
			bool rc = false;

			if (this.PrinterLCDInfo(bidiSplpvt) == "Printer Ready")
			{
				rc = true;
			}
			
			return rc;
		}

		public static List<string> Printers()
		{
			List<string> printerNames = new List<string>();

			try
			{
				// One wrapper is bound and unbound for each candidate printer in turn.
				BidiSplWrap local = new BidiSplWrap();

				string xmlPrinterOptionsValues;
				PrinterOptionsValues printerOptionsValues;

				foreach (string printerName in PrinterSettings.InstalledPrinters)
				{
					try
					{
						// Only printers whose name contains "encoder" in any case are probed, and
						// they are listed only when their options report the smart card as
						// "Installed"; a failure on one printer is logged and the next is tried.
						if (!string.IsNullOrEmpty(printerName) && printerName.ToLower().Contains("encoder"))
						{
							local.BindDevice(printerName);

							try
							{
								xmlPrinterOptionsValues = local.GetPrinterData(@"\Printer.PrinterOptions:Read");

								if (!string.IsNullOrEmpty(xmlPrinterOptionsValues))
								{
									printerOptionsValues = Util.ParsePrinterOptionsXML(xmlPrinterOptionsValues);

									if (printerOptionsValues._smartcard == "Installed")
									{
										printerNames.Add(printerName);
									}
								}
							}
							catch (System.Exception ex)
							{
								Logging.LogError("DatacardPrinterControl2", ex);
							}
							finally
							{
								local.UnbindDevice();
							}
						}
					}
					catch (System.Exception ex)
					{
						Logging.LogError("DatacardPrinterControl1", ex);
					}
					finally
					{
					}
				}
			}
			catch(System.Exception ex)
			{
				Logging.LogError("DatacardPrinterControl", ex);
			}
			finally
			{
			}

			return printerNames;
		}

		private bool StartJob(BidiSplWrap bidiSpl)
		{
			bool jobstarted = false;

			// start the print job
			string SetPrinterDataXML = bidiSpl.SetPrinterData(@"\Printer.Print:StartJob:Set");

			// parse the StartJob xml answer
			PrinterStatusValues PrinterStatusValues = Util.ParsePrinterStatusXML(SetPrinterDataXML);

			// make considering with the job start
			if (0 != PrinterStatusValues._errorCode)
			{
				// simply call cancel as a group with written to the var only if 
				/// error condition still exists (not cleared)
				this.CancelJob(bidiSpl, PrinterStatusValues._printerJobID, PrinterStatusValues._errorCode);

				// Can't start job due to errors.
				bidiSpl.UnbindDevice();
			}
			else
			{
				// The job id comes from the StartJob reply; the resume and cancel flags are reset
				// for the new job.
				_printerJobID = PrinterStatusValues._printerJobID;
				_ResumeJob = false;
				_PrinterCancelPrinting = false;
				jobstarted = true;
			}

			return jobstarted;
		}

		private void CancelJob(BidiSplWrap bidiSpl, int printerJobID, int errorCode)
		{
			string cancelCmd = "<?xml version=\"1.0\"?><!--printer command xml--><PrinterAction><Action>{0}</Action><PrinterJobID>{1}</PrinterJobID><ErrorCode>{2}</ErrorCode></PrinterAction>";
			// Actions.Cancel is sent as an integer in the PrinterAction XML together with the job
			// id and error code.
			string cancelCmdString = string.Format(cancelCmd, (int)Actions.Cancel, printerJobID, errorCode);
			bidiSpl.SetPrinterData(@"\Printer.Action:Set", cancelCmdString);
		}

		private void ResumeJob(BidiSplWrap bidiSpl, int printerJobID, int errorCode)
		{
			// Resume is sent at most once per job. Later calls do nothing until _ResumeJob
			// is reset when a new job starts.
			if (!_ResumeJob)
			{
				string cancelCmd = "<?xml version=\"1.0\"?><!--printer command xml--><PrinterAction><Action>{0}</Action><PrinterJobID>{1}</PrinterJobID><ErrorCode>{2}</ErrorCode></PrinterAction>";
				string cancelCmdString = string.Format(cancelCmd, (int)Actions.Resume, printerJobID, errorCode);
				bidiSpl.SetPrinterData(@"\Printer.Action:Set", cancelCmdString);
				_ResumeJob = true;
			}
		}

		private void PollForJobCompletion(BidiSplWrap bidiSpl, int printerJobID)
		{
			// Polls every 500 ms and returns only once the job state is something other than
			// JobActive.
			for (; ; )
			{
				// check for job still processing form helper library.
				string JobStatXMLCmd = "<?xml version=\"1.0\"?><!--job status xml--><JobStatus><PrinterJobID>{0}</PrinterJobID></JobStatus>";
				string JobStatXMLCmdString = string.Format(JobStatXMLCmd, printerJobID);
				string SetPrinterDataXML = bidiSpl.GetPrinterData(@"\Printer.JobStatus:Read", JobStatXMLCmdString);

				// parse the jobstatus XML
				JobStatusValues JobStatus = Util.ParseJobStatusXML(SetPrinterDataXML);

				// exit polling if cancel complete
				if ("JobActive" != JobStatus._jobState)
				{
					break;
				}

				Thread.Sleep(500);
			}
		}

		//Override
		public bool PrinterMoveCardToPrinting()
		{
			bool rc = false;

			if (string.IsNullOrEmpty(_PrinterName))
			{
				throw new System.ArgumentException("PrinterName Required Call Init() first.");
			}

			// Requires the job started by PrinterMoveCardToEncoder.
			if (_printerJobID == int.MinValue)
			{
				throw new System.ApplicationException("No active print job.");
			}

			try
			{
				// The result is true whenever the name and job checks pass; Resume is sent only if
				// it has not been sent already for this job.
				rc = true;

				//Resume (end any holding)
				this.ResumeJob(bidiSpl, _printerJobID, 0);
			}
			catch
			{
			}
			finally
			{
			}

			return rc;
		}

		//Override
		public bool PrinterWaitPrinting()
		{
			bool submited = false;

			// No active job counts as already submitted.
			if (_printerJobID == int.MinValue)
			{
				submited =  true;
			}
			else
			{
				try
				{
					// Loops without a pause until the status reply carries a non-zero Windows job
					// id or PrinterCancelPrinting has set the cancel flag.
					for (; ; )
					{
						// check for job still processing form helper library.
						string JobStatXMLCmd = "<?xml version=\"1.0\"?><!--job status xml--><JobStatus><PrinterJobID>{0}</PrinterJobID></JobStatus>";
						string JobStatXMLCmdString = string.Format(JobStatXMLCmd, _printerJobID);
						string SetPrinterDataXML = bidiSpl.GetPrinterData(@"\Printer.JobStatus:Read", JobStatXMLCmdString);

						// parse the jobstatus XML
						JobStatusValues JobStatus = Util.ParseJobStatusXML(SetPrinterDataXML);

						// exit as complete if windows job is complete
						// coming back from printer, so it's complete to
						/// all intents and purposes.
						if (0 != JobStatus._windowsJobID)
						{
							// spooler job has finished, we are complete
							submited = true;
							break;
						}

						if (this._PrinterCancelPrinting)
						{
							// user wants to abort job
							// jump to abort the print code
							break;
						}
					}

					// Success ejects the card through EndJob, while cancellation sends it to
					// reject; both paths end the job and clear the id.
					if (submited)
					{
						this.PrinterEjectCard();
					}
					else
					{
						this.PrinterMoveCardToReject();
					}
				}
				catch
				{
				}
				finally
				{
				}
			}

			return submited;
		}

		//Override
		public void PrinterCancelPrinting()
		{
			if (_printerJobID == int.MinValue)
			{
				throw new System.ApplicationException("No active print job.");
			}

			// Only sets the flag; the cancel itself happens when PrinterWaitPrinting's loop sees
			// it.
			_PrinterCancelPrinting = true;
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			// CDatacardEncoder.ProcessData disposes the control in a finally block, so this check
			// runs after every managed print.
			if (_printerJobID != int.MinValue)
			{
				//Have card but don't know where it is: Move to Reject.
				this.PrinterMoveCardToReject();
			}
		}

		#endregion
	}
}
