using System;
using System.Data;
using System.Data.Common;
using System.Threading;
using Elledor.Common.Interfaces.Data;

namespace Elledor.Common.WebServices
{
	/// <summary>
	/// Object to process remote server methods asynchronously.
	/// </summary>
	public sealed class ServerManager
	{
		// Thread synchronization primitives/references
		private readonly object _syncLock;
		/// <summary>
		/// Held while a new worker is set up, so a second request waits on the join of the previous
		/// worker before it starts its own.
		/// </summary>
		private readonly object threadSetupLock;
		private Thread workerThread;
		private ThreadStart workerDelegate;
		// Events
		public event ServerManagerEventHandler<ServerContactStatusEventArgs> ServerContactStarted;
		public event ServerManagerEventHandler<ServerContactStatusEventArgs> ServerContactFinished;
		public event ServerManagerEventHandler<ManagerUpdateEventArgs> ServerManagerUpdate;
		public event ServerManagerEventHandler<ManagerErrorEventArgs> ServerManagerError;
		public const int DEFAULT_TIMEOUT_SECONDS = 60;
		/// <summary>
		/// 60 seconds becomes 60000 milliseconds, the unit CommandServer.Timeout is given.
		/// </summary>
		public const int DEFAULT_TIMEOUT_MILLISECONDS = DEFAULT_TIMEOUT_SECONDS * 1000;
		// Fields
		private int timeoutMilliseconds;
		public string XsdRootPath = String.Empty;
		private ISyncActions _syncActions;
		public IOrganization Organization;
		public string DeviceUID;
		// Constructors
		public ServerManager() : this(new DefaultSyncActions()) { }

		// Constructors
		public ServerManager(ISyncActions syncActions)
		{
			// A null argument falls back to the default actions, so later code never checks
			// _syncActions for null.
			_syncActions = syncActions ?? new DefaultSyncActions();
			// Taken by each worker around the whole operation, so two operations never run at once
			// even if setup ordering changes.
			_syncLock = new object();
			threadSetupLock = new object();
			timeoutMilliseconds = DEFAULT_TIMEOUT_MILLISECONDS;
		}

		private class InvokeArgs
		{
			private readonly string serverName;
			private readonly string serverAddress;
			public InvokeArgs(string serverName, string serverAddress)
			{
				this.serverAddress = serverAddress;
				this.serverName = serverName;
			}
			public string Address
			{
				get { return serverAddress; }
			}
			public string Name
			{
				get { return serverName; }
			}
		}

		private class InvokeSyncArgs : InvokeArgs
		{
			private readonly int incidentID;
			private readonly bool onlySendData;
			public InvokeSyncArgs(string serverName, string serverAddress, int incidentID, bool onlySendData)
				: base(serverName, serverAddress)
			{
				this.incidentID = incidentID;
				this.onlySendData = onlySendData;
			}

			public int IncidentID
			{
				get { return incidentID; }
			}

			public bool OnlySendData
			{
				get { return onlySendData; }
			}

			/// <summary>
			/// Only SyncDataMethod reads this; when true the received DataSet is handed to the
			/// finished event undisposed instead of being merged.
			/// </summary>
			public bool ReturnResult
			{
				get;
				set;
			}
		}

		/// <summary>
		/// Sends incident data to a server.
		/// </summary>
		/// <param name="name">The display name of the server.</param>
		/// <param name="address">The server address.</param>
		/// <param name="incidentID">The incident to send.</param>
		public void SyncData(string name, string address, int incidentID)
		{
			// Two-argument-shorter overloads pass ReturnResult as false, so received data is
			// merged into the local database.
			this.Invoke<InvokeSyncArgs>(SyncDataMethod, new InvokeSyncArgs(name, address, incidentID, false));
		}

		/// <summary>
		/// Sends incident data to a server.
		/// </summary>
		/// <param name="name">The display name of the server.</param>
		/// <param name="address">The server address.</param>
		/// <param name="incidentID">The incident to send.</param>
		/// <param name="onlySendData">Whether only data should be sent.</param>
		/// <param name="returnResult">Whether received data is passed back with the finished event instead of being merged.</param>
		public void SyncData(string name, string address, int incidentID, bool onlySendData, bool returnResult)
		{
			this.Invoke<InvokeSyncArgs>(SyncDataMethod, new InvokeSyncArgs(name, address, incidentID, onlySendData) { ReturnResult = returnResult });
		}

		/// <summary>
		/// Sends and/or receives incident data from a server.
		/// </summary>
		/// <param name="name">The display name of the server.</param>
		/// <param name="address">The server address.</param>
		/// <param name="incidentID">The incident to send.</param>
		/// <param name="onlySendData">Whether only data should be sent.</param>
		public void SyncData(string name, string address, int incidentID, bool onlySendData)
		{
			this.Invoke<InvokeSyncArgs>(SyncDataMethod, new InvokeSyncArgs(name, address, incidentID, onlySendData));
		}

		/// <summary>
		/// Gets external reference data and sends/receives incident data from a server.
		/// </summary>
		/// <param name="name">The display name of the server.</param>
		/// <param name="address">The server address.</param>
		/// <param name="incidentID">The incident to send.</param>
		/// <param name="onlySendData">Whether only data should be sent.</param>
		public void SyncAndGetExternalReference(string name, string address, int incidentID, bool onlySendData)
		{
			this.Invoke<InvokeSyncArgs>(SyncAndGetExternalReferenceMethod, new InvokeSyncArgs(name, address, incidentID, onlySendData));
		}

		/// <summary>
		/// Gets external reference data from a server.
		/// </summary>
		/// <param name="name">The display name of the server.</param>
		/// <param name="address">The server address.</param>
		public void GetExternalReferenceData(string name, string address)
		{
			this.Invoke<InvokeArgs>(GetExternalReferenceDataMethod, new InvokeArgs(name, address));
		}

		/// <summary>
		/// Tests the connection to a server.
		/// </summary>
		/// <param name="name">The display name of the server.</param>
		/// <param name="address">The server address.</param>
		public void TestServer(string name, string address)
		{
			this.Invoke<InvokeArgs>(TestServerMethod, new InvokeArgs(name, address));
		}

		/// <summary>
		/// Addresses must include the scheme (e.g. http://).
		/// The call may take a while to complete; it is recommended that this be called in a separate thread.
		/// </summary>
		/// <param name="args">The server and incident to synchronize.</param>
		private void SyncAndGetExternalReferenceMethod(InvokeSyncArgs args)
		{
			var error = (ServerManagerException)null;
			OnServerContactStarted(args.Name, args.Address);

			var uri = (Uri)null;
			try { uri = new Uri(args.Address); }
			catch (UriFormatException uriFormatException)
			{
				error = new ServerManagerException("The specified address was invalid.", uriFormatException);
				OnManagerError(error);
				OnServerContactFinished(args.Name, args.Address, false, false, null, error);
				return;
			}

			OnManagerUpdate(args.Name, ManagerUpdateState.ExternalData);
			// Setup the commands and send the first one to get reference data
			var cmdReceiveExternalData = new CommandServer(Organization, DeviceUID, uri);
			cmdReceiveExternalData.Timeout = timeoutMilliseconds;
			// A missing or unreadable stored date comes back as DateTime.MinValue.
			DateTime externalDataDate = GetExternalDataDate();
			var externalReferenceData = cmdReceiveExternalData.ReceiveExternalReferenceData(externalDataDate, "Elledor.DataAccess.xml.externalreferencedata.xsd");
			// Check for error, if update was successful load the DataSet if it was sent
			if (String.Equals(cmdReceiveExternalData.ServerResponse.Status, "ReceiveExternalReferenceData Success", StringComparison.InvariantCultureIgnoreCase))
			{
				// Check for data for update
				if (externalReferenceData != null)
				{
					OnManagerUpdate(args.Name, ManagerUpdateState.ExternalDataMerge);
					try
					{
						// Update data in DB
						var referenceDataHandler = new Elledor.DataAccess.Replication.ReferenceDataHandler(
							Organization.OrgCode,
							Organization.OrgType,
							Organization.OrgState);
						referenceDataHandler.UpdateExternalReferenceData(externalReferenceData);
					}
					catch (Exception ex)
					{
						error = new ServerManagerException("Unable to write external reference data to the database.", ex);
						OnManagerError(error);
					}
					finally
					{
						// Disposed whether or not the merge threw, since nothing after this block
						// uses the reference data.
						externalReferenceData.Dispose();
						externalReferenceData = null;
					}
				}
			}
			else
			{
				if (cmdReceiveExternalData.Error != null)
				{
					// Probably a problem with the web service or connection.
					error = new ServerManagerException("There was an error contacting the server.", cmdReceiveExternalData.Error);
					OnManagerError(error);
					OnServerContactFinished(args.Name, args.Address, false, false, null, error);
					// A transport error ends the operation before any incident data is sent; a
					// server-side status error only reports and carries on to the send step.
					return;
				}
				else
				{
					// "ClientDataCurrent" and "Not Found" are normal outcomes and raise no error.
					if (!String.Equals(cmdReceiveExternalData.ServerResponse.Status, "ReceiveExternalReferenceData ClientDataCurrent", StringComparison.InvariantCultureIgnoreCase)
						&& !String.Equals(cmdReceiveExternalData.ServerResponse.Status, "ReceiveExternalReferenceData Not Found", StringComparison.InvariantCultureIgnoreCase))
					{
						error = new ServerManagerException(String.Format("External reference data update failed. Server returned: {0}",
							cmdReceiveExternalData.ServerResponse.Status));
						OnManagerError(error);
					}
				}
			}

			// Send incident data to the server
			OnManagerUpdate(args.Name, ManagerUpdateState.SendPrep);
			var dataHandler = new Elledor.DataAccess.Replication.IncidentDataHandler();
			// The set must exist before Fill so the catch can dispose it when filling fails.
			var dataSet = dataHandler.CreateFillSet();
			try
			{
				dataHandler.Fill(dataSet);
			}
			catch (Exception ex)
			{
				dataSet.Dispose();
				error = new ServerManagerException(String.Format("Unable to gather updated data for sending to {0}.", args.Name), ex);
				OnManagerError(error);
				OnServerContactFinished(args.Name, args.Address, false, false, null, error);
				return;
			}

			// Send only if there is something to send
			if (dataSet.Tables.Count > 0)
			{
				// Send the data
				OnManagerUpdate(args.Name, ManagerUpdateState.Send);
				if (!cmdReceiveExternalData.SendIncidentData(dataSet))
				{
					dataSet.Dispose();
					if (cmdReceiveExternalData.Error != null)
					{
						error = new ServerManagerException(String.Format("There was a problem sending data to {0}. Please try again later.", args.Name), cmdReceiveExternalData.Error);
					}
					else
					{
						error = new ServerManagerException(String.Format("The send request failed on the server side with the following status:\r\n{0}",
							cmdReceiveExternalData.ServerResponse.Status));
					}
					OnManagerError(error);
					// Contact was attempted; the server counts as online only when the failure
					// came from its status rather than a transport error.
					OnServerContactFinished(args.Name, args.Address, true, cmdReceiveExternalData.Error == null, null, error);
					return;
				}

				OnManagerUpdate(args.Name, ManagerUpdateState.SendMark);
				// Mark the sent data as replicated
				try
				{
					// Runs only after a successful send, so records are never marked as sent when
					// the server rejected them.
					dataHandler.MarkReplicated(dataSet);
				}
				catch (Exception ex)
				{
					error = new ServerManagerException("There was an error marking the records as sent.", ex);
					// A marking failure is reported but does not stop the receive step; the
					// unmarked records are gathered again by the next Fill.
					OnManagerError(error);
				}
				finally
				{
					dataSet.Dispose();
					dataSet = null;
				}
			}

			// Check if we need to handle data augmentation
			OnManagerUpdate(args.Name, ManagerUpdateState.Receive);
			if (!args.OnlySendData)
			{
				// Look up the incident and its device
				var incidentTable = new Elledor.DataAccess.Model.Incident.IncidentTable();
				incidentTable.FillByPk(args.IncidentID);
				// Index 0 assumes the incident and its device both exist; an empty table makes
				// this throw on the worker thread.
				Elledor.DataAccess.Model.Incident.Incident incident = incidentTable[0];
				var deviceTable = new Elledor.DataAccess.Model.Incident.IncidentDeviceTable();
				deviceTable.FillByIncidentID(args.IncidentID);
				Elledor.DataAccess.Model.Incident.IncidentDevice device = deviceTable[0];

				// Request incident data
				dataSet = cmdReceiveExternalData.ReceiveIncidentData(incident.RowID, device.RowID, "Elledor.DataAccess.xml.incident.xsd");
				// Check if incident data was received
				if (dataSet == null)
				{
					if (cmdReceiveExternalData.Error != null)
					{
						error = new ServerManagerException(String.Format("There was a problem receiving data from {0}. Please try again later.", args.Name), cmdReceiveExternalData.Error);
					}
					else
					{
						error = new ServerManagerException(String.Format("The receive request failed on the server side with the following status:\r\n{0}",
							cmdReceiveExternalData.ServerResponse.Status));
					}
					OnManagerError(error);
					OnServerContactFinished(args.Name, args.Address, true, cmdReceiveExternalData.Error == null, null, error);
					return;
				}

				OnManagerUpdate(args.Name, ManagerUpdateState.ReceiveMerge);
				// We need to merge the data back into the client
				try
				{
					// Merges by the device's IncidentID, while SyncDataMethod passes the
					// incident's IncidentID.
					dataHandler.UpdateDevice(dataSet, device.IncidentID);
				}
				catch (Exception ex)
				{
					error = new ServerManagerException("Data could not be merged.", ex);
					OnManagerError(error);
				}
				finally
				{
					dataSet.Dispose();
					dataSet = null;
				}

			} // if data augmentation

			// Reported as online even when a non-fatal error was recorded; the error is passed
			// along for the handler to inspect.
			OnServerContactFinished(args.Name, args.Address, true, true, null, error);
		}

		/// <summary>
		/// Addresses must include the scheme (e.g. http://).
		/// The call may take a while to complete; it is recommended that this be called in a separate thread.
		/// </summary>
		/// <param name="args">The server and incident to synchronize.</param>
		private void SyncDataMethod(InvokeSyncArgs args)
		{
			var error = (ServerManagerException)null;
			OnServerContactStarted(args.Name, args.Address);

			// Send incident data to the server
			OnManagerUpdate(args.Name, ManagerUpdateState.SendPrep);
			var dataHandler = new Elledor.DataAccess.Replication.IncidentDataHandler();
			// Local data is gathered before the address is parsed, so a database failure is
			// reported even for a bad address.
			var dataSet = dataHandler.CreateFillSet();
			try
			{
				dataHandler.Fill(dataSet);
			}
			catch (Exception ex)
			{
				dataSet.Dispose();
				error = new ServerManagerException(String.Format("Unable to gather updated data for sending to {0}.", args.Name), ex);
				OnManagerError(error);
				OnServerContactFinished(args.Name, args.Address, false, false, null, error);
				return;
			}

			var uri = (Uri)null;
			try { uri = new Uri(args.Address); }
			catch (UriFormatException uriFormatException)
			{
				error = new ServerManagerException("The specified address was invalid.", uriFormatException);
				OnManagerError(error);
				OnServerContactFinished(args.Name, args.Address, false, false, null, error);
				return;
			}

			// Create send command object (this will also receive data)
			var cmdReceiveData = new CommandServer(Organization, DeviceUID, uri);
			cmdReceiveData.Timeout = timeoutMilliseconds;

			// Send only if there is something to send
			if (dataSet.Tables.Count > 0)
			{
				// Send the data
				OnManagerUpdate(args.Name, ManagerUpdateState.Send);
				if (!cmdReceiveData.SendIncidentData(dataSet))
				{
					dataSet.Dispose();
					if (cmdReceiveData.Error != null)
					{
						error = new ServerManagerException(String.Format("There was a problem sending data to {0}. Please try again later.", args.Name), cmdReceiveData.Error);
					}
					else
					{
						error = new ServerManagerException(String.Format("The send request failed on the server side with the following status:{0}{1}",
							Environment.NewLine, cmdReceiveData.ServerResponse.Status));
					}
					OnManagerError(error);
					OnServerContactFinished(args.Name, args.Address, true, cmdReceiveData.Error == null, null, error);
					return;
				}

				OnManagerUpdate(args.Name, ManagerUpdateState.SendMark);
				// Mark the sent data as replicated
				try
				{
					dataHandler.MarkReplicated(dataSet);
				}
				catch (Exception ex)
				{
					error = new ServerManagerException("There was an error marking the records as sent.", ex);
					OnManagerError(error);
				}
				finally
				{
					dataSet.Dispose();
					dataSet = null;
				}
			}

			// Check if we need to handle data augmentation
			OnManagerUpdate(args.Name, ManagerUpdateState.Receive);
			if (!args.OnlySendData)
			{
				// Look up the incident and its device
				var incidentTable = new Elledor.DataAccess.Model.Incident.IncidentTable();
				incidentTable.FillByPk(args.IncidentID);
				Elledor.DataAccess.Model.Incident.Incident incident = incidentTable[0];
				var deviceTable = new Elledor.DataAccess.Model.Incident.IncidentDeviceTable();
				deviceTable.FillByIncidentID(args.IncidentID);
				Elledor.DataAccess.Model.Incident.IncidentDevice device = deviceTable[0];

				// Request incident data
				dataSet = cmdReceiveData.ReceiveIncidentData(incident.RowID, device.RowID, "Elledor.DataAccess.xml.incident.xsd");
				// Check if incident data was received
				if (dataSet == null)
				{
					if (cmdReceiveData.Error != null)
					{
						error = new ServerManagerException(String.Format("There was a problem receiving data from {0}. Please try again later.", args.Name), cmdReceiveData.Error);
					}
					else
					{
						error = new ServerManagerException(String.Format("The receive request failed on the server side with the following status:\r\n{0}",
							cmdReceiveData.ServerResponse.Status));
					}
					OnManagerError(error);
					OnServerContactFinished(args.Name, args.Address, true, cmdReceiveData.Error == null, null, error);
					return;
				}

				OnManagerUpdate(args.Name, ManagerUpdateState.ReceiveMerge);
				// We need to merge the data back into the client
				if (!args.ReturnResult)
				{
					try
					{
						dataHandler.UpdateDevice(dataSet, incident.IncidentID);
					}
					catch (Exception ex)
					{
						error = new ServerManagerException("Data could not be merged.", ex);
						OnManagerError(error);
					}
					finally
					{
						dataSet.Dispose();
						dataSet = null;
					}
				}
			} // if data augmentation

			// With ReturnResult the DataSet goes to the handler still open, and disposing it
			// becomes the handler's job; otherwise it was already disposed and null is passed.
			OnServerContactFinished(args.Name, args.Address, true, true, args.ReturnResult ? dataSet : null, error);
		}

		/// <summary>
		/// Reads the stored date of the last external reference update for the current
		/// organization, parsed as UTC.
		/// </summary>
		private DateTime GetExternalDataDate()
		{
			var externalDataDate = DateTime.MinValue;
			Elledor.DataAccess.Common.ConnectionFactory connectionFactory = null;
			DbConnection connection = null;
			DbTransaction transaction = null;
			try
			{
				connectionFactory = new Elledor.DataAccess.Common.ConnectionFactory("Incident");
				connection = connectionFactory.Open();
				transaction = connection.BeginTransaction();

				var appSettingTable = new Elledor.DataAccess.Model.Incident.AppSettingTable();

				appSettingTable.Transaction = transaction;
				appSettingTable.FillByUniqueID("Elledor.App.MobileCE", "ExternalDataDate", Organization.OrgID);
				if (appSettingTable.DataTable.Rows.Count > 0)
				{
					// Parsed with the current culture, so a value written under a different
					// culture may fail and fall back to MinValue.
					externalDataDate = DateTime.Parse(appSettingTable[0].Value,
						System.Globalization.CultureInfo.CurrentCulture,
						System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal);
				}
			}
			catch (Exception) { }
			finally
			{
				if (transaction != null)
				{
					// Disposed without commit; the transaction is only used to read.
					transaction.Dispose();
					transaction = null;
				}
				if (connection != null)
				{
					// The connection goes back to the factory instead of being closed.
					connectionFactory.ReturnConnection(connection);
					connection = null;
				}
				if (connectionFactory != null)
					connectionFactory = null;
			}
			return externalDataDate;
		}

		/// <summary>
		/// Addresses must include the scheme (e.g. http://).
		/// The call may take a while to complete; it is recommended that this be called in a separate thread.
		/// </summary>
		/// <param name="args">The server to contact.</param>
		private void GetExternalReferenceDataMethod(InvokeArgs args)
		{
			var error = (ServerManagerException)null;
			// Unlike the other operations, the database is read before the started event is
			// raised.
			var externalDataDate = GetExternalDataDate();
			OnServerContactStarted(args.Name, args.Address);
			OnManagerUpdate(args.Name, ManagerUpdateState.ExternalData);
			// Parse the server address
			var uri = (Uri)null;
			try { uri = new Uri(args.Address); }
			catch (UriFormatException uriFormatException)
			{
				error = new ServerManagerException("The specified address was invalid.", uriFormatException);
				OnManagerError(error);
				OnServerContactFinished(args.Name, args.Address, false, false, null, error);
				return;
			}

			var cmdReceiveExternalData = new CommandServer(Organization, DeviceUID, uri);
			cmdReceiveExternalData.Timeout = timeoutMilliseconds;
			var externalReferenceData = cmdReceiveExternalData.ReceiveExternalReferenceData(externalDataDate, "Elledor.DataAccess.xml.externalreferencedata.xsd");
			// Check for error, if update was successful load the DataSet if it was sent
			if (String.Equals(cmdReceiveExternalData.ServerResponse.Status, "ReceiveExternalReferenceData Success", StringComparison.InvariantCultureIgnoreCase))
			{
				// Check for data for update
				if (externalReferenceData != null)
				{
					OnManagerUpdate(args.Name, ManagerUpdateState.ExternalDataMerge);
					try
					{
						// Update data in DB
						var referenceDataHandler = new Elledor.DataAccess.Replication.ReferenceDataHandler(
							Organization.OrgCode,
							Organization.OrgType,
							Organization.OrgState);
						referenceDataHandler.UpdateExternalReferenceData(externalReferenceData);
					}
					catch (Exception ex)
					{
						// Unlike the combined sync, errors here are collected and raised once
						// below, so each outcome reports at most one error.
						error = new ServerManagerException("Unable to write external reference data to the database.", ex);
					}
					finally
					{
						externalReferenceData.Dispose();
						externalReferenceData = null;
					}
				}
			}
			else
			{
				if (cmdReceiveExternalData.Error != null)
				{
					// Probably a problem with the web service or connection.
					error = new ServerManagerException("There was an error contacting the server.", cmdReceiveExternalData.Error);
				}
				else
				{
					if (!String.Equals(cmdReceiveExternalData.ServerResponse.Status, "ReceiveExternalReferenceData ClientDataCurrent", StringComparison.InvariantCultureIgnoreCase)
						&& !String.Equals(cmdReceiveExternalData.ServerResponse.Status, "ReceiveExternalReferenceData Not Found", StringComparison.InvariantCultureIgnoreCase))
					{
						error = new ServerManagerException(String.Format("External reference data update failed. Server returned: {0}",
							cmdReceiveExternalData.ServerResponse.Status));
					}
				}
			}

			if (error != null)
			{
				OnManagerError(error);
			}
			// Online reflects only the absence of a transport error, not whether the merge
			// succeeded.
			OnServerContactFinished(args.Name, args.Address, true, cmdReceiveExternalData.Error == null, null, error);
		}


		/// <summary>
		/// Addresses must include the scheme (e.g. http://).
		/// The call may take a while to complete; it is recommended that this be called in a separate thread.
		/// </summary>
		/// <param name="args">The server to contact.</param>
		private void TestServerMethod(InvokeArgs args)
		{
			var error = (ServerManagerException)null;
			OnServerContactStarted(args.Name, args.Address);
			OnManagerUpdate(args.Name, ManagerUpdateState.Test);

			var uri = (Uri)null;
			try { uri = new Uri(args.Address); }
			catch (UriFormatException uriFormatException)
			{
				error = new ServerManagerException("The specified address was invalid.", uriFormatException);
				OnManagerError(error);
				OnServerContactFinished(args.Name, args.Address, false, false, null, error);
				return;
			}

			// Setup the command and test the connection
			var cmdTestConnection = new CommandServer(null, DeviceUID, uri) { Timeout = timeoutMilliseconds };
			var isServerOnline = cmdTestConnection.TestConnection();

			// Something went wrong
			if (cmdTestConnection.Error != null)
				error = new ServerManagerException("There was an error while contacting the server.", cmdTestConnection.Error);
			else if (cmdTestConnection.ServerResponse.Type == CommandServer.ElledorMessageType.SendMessageError)
				error = new ServerManagerException("The server was contacted but returned an error.");

			// Transport errors take precedence over a server error message in what is reported.
			if (error != null)
				OnManagerError(error);
			OnServerContactFinished(args.Name, args.Address, true, isServerOnline, null, error);
		}

		// Invokes an action asynchronously - wraps it in a lock so no two actions will run at once.
		private void Invoke<T>(Action<T> threadMethod, T args) where T : InvokeArgs
		{
			// Callers block here until the previous worker finishes, so a request from the UI
			// thread can stall for the full length of a sync.
			lock (threadSetupLock)
			{
				// Make sure any other worker thread isn't still running
				WaitForThread();
				// Wait for the rest...
				this.workerDelegate = () =>
				{
					lock (_syncLock)
					{
						try
						{
							// If BeginSync throws, the operation and EndSync are skipped. An exception
							// from either is reported as a manager error and ends the contact.
							var data = _syncActions.BeginSync();
							try
							{
								threadMethod(args);
							}
							finally
							{
								// EndSync runs even when the operation throws.
								_syncActions.EndSync(data);
							}
						}
						catch (Exception ex)
						{
							var error = new ServerManagerException("The operation could not be completed.", ex);
							OnManagerError(error);
							OnServerContactFinished(args.Name, args.Address, false, false, null, error);
						}
					}
				};
				this.workerThread = new Thread(workerDelegate)
				{
					IsBackground = true,
					Name = "ServerManager Worker Thread",
					Priority = ThreadPriority.BelowNormal
				};
				this.workerThread.Start();
			}
		}

		// Wait for the thread - re-entrant
		private void WaitForThread()
		{
			// Safe to call again once cleared; a null thread means nothing is pending.
			if (workerThread != null)
			{
				this.workerThread.Join();
				this.workerThread = null;
				this.workerDelegate = null;
			}
		}

		/// <summary>
		/// Blocks the thread until the current operation completes.
		/// It is generally not necessary to call this method, since
		/// request methods block until the previous one completes.
		/// But it can be useful when you don't want to trigger a new
		/// request when a thread is still running.
		/// </summary>
		public void WaitForCurrentOperation()
		{
			lock (threadSetupLock)
			{
				WaitForThread();
			}
		}

        /// <summary>
        /// Whole seconds; setting 90 stores 90000 milliseconds, and large values overflow the int.
        /// </summary>
        public int Timeout
        {
            get { return timeoutMilliseconds / 1000; }
            // Takes effect for the next operation only, since each command copies the timeout when
            // it is created.
            set { this.timeoutMilliseconds = (value * 1000); }
        }
		// Event calling
		private void OnManagerUpdate(string name, ManagerUpdateState state)
		{
			this.ScheduleEvent(ServerManagerUpdate, new ManagerUpdateEventArgs(name, state));
		}
		private void OnManagerError(Exception error)
		{
			this.ScheduleEvent(ServerManagerError, new ManagerErrorEventArgs(error));
		}
		private void OnServerContactStarted(string name, string address)
		{
			this.ScheduleEvent(ServerContactStarted, new ServerContactStatusEventArgs(name, address, false, false));
		}
		private void OnServerContactFinished(string name, string address, bool attemptedContact, bool isOnline, object result, Exception error)
		{
			this.ScheduleEvent(ServerContactFinished, new ServerContactStatusEventArgs(name, address, attemptedContact, isOnline, error) { Result = result });
		}
		/// <summary>
		/// Handlers run synchronously on the worker thread, so UI handlers must marshal to their
		/// own thread, and a slow handler delays the sync.
		/// </summary>
		private void ScheduleEvent<T>(ServerManagerEventHandler<T> handler, T args) where T : EventArgs
		{
			if (handler != null)
			{
				// An exception thrown by a handler propagates into the running operation.
				handler(this, args);
			}
		}
	}
}
