#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

#endregion

namespace Elledor.UIControls.Windows.Forms
{
	/// <summary>
	/// Represents a collection of servers.
	/// </summary>
	public class ServerListView : ListView
	{

		#region Fields

		private ServerListViewItem activeServer;
		private ICollection<Server> removedServers;
		private ICollection<Server> dirtyServers;

		#endregion Fields

		#region Events (3)

		/// <summary>
		/// Occurs when the server properties have been edited.
		/// </summary>
		public event EventHandler<ResultEventArgs<Server>> ServerEdited;

		/// <summary>
		/// Occurs when the active server changes.
		/// </summary>
		public event EventHandler<ResultEventArgs<Server>> ServerActivated;

		/// <summary>
		/// Occurs when the an error occurs while initializing the listview.
		/// </summary>
		public event EventHandler<ResultEventArgs<Exception>> InitializationError;

		#endregion Events

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ServerListView"/> class.
		/// </summary>
		public ServerListView()
		{
			//Setup columns.
			Columns.AddRange(new[] {
					new ColumnHeader() { Text = "Name", Width = 70 },
					new ColumnHeader() { Text = "Server", Width = 63  },
					new ColumnHeader() { Text = "Protocol" },
					new ColumnHeader() { Text = "Port", TextAlign = HorizontalAlignment.Center, Width = 75 },
					new ColumnHeader() { Text = "Selected", TextAlign = HorizontalAlignment.Center, Width = 75 }
				});

			//Setup view.
			FullRowSelect = true;
			MultiSelect = false;
			// Ascending sorting orders items by their first column, the name; ItemUpdated calls
			// Sort so edited or added items move to their place.
			Sorting = SortOrder.Ascending;
			UseCompatibleStateImageBehavior = false;
			View = System.Windows.Forms.View.Details;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets the selected server in the list view.
		/// </summary>
		/// <remarks>
		/// Returns <b>null</b> if no server is selected.
		/// </remarks>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		public Server SelectedServer
		{
			get
			{
				var item = this.SelectedServerItem;
				return item != null
					? item.Server
					: null;
			}
		}

		/// <summary>
		/// Gets the active server in the list view.
		/// </summary>
		/// <remarks>
		/// Returns <b>null</b> if no server is active.
		/// </remarks>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		public Server ActiveServer
		{
			get
			{
				return this.activeServer != null
					? this.activeServer.Server
					: null;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the data has changed since the last save.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("State"), Description("Gets whether the data has changed since the last save.")]
		public bool IsDirty
		{
			// Pending edits or pending deletions make the list dirty; a list that was never
			// created counts as empty.
			get { return (this.dirtyServers != null && this.dirtyServers.Count > 0)
					|| (this.removedServers != null && this.removedServers.Count > 0); }
		}

		/// <summary>
		/// Gets the selected <see cref="ServerListViewItem"/>.
		/// </summary>
		/// <remarks>
		/// Returns <b>null</b> if no server item is selected.
		/// </remarks>
		private ServerListViewItem SelectedServerItem
		{ get { return (this.SelectedItems.Count > 0) ? (this.SelectedItems[0] as ServerListViewItem) : null; } }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Activates the selected server.
		/// </summary>
		/// <returns>
		/// <b>true</b> if the active server was changed; <b>false</b> otherwise.
		/// </returns>
		public bool ActivateServer()
		{
			var selectedServer = this.SelectedServerItem;
			// Activating the server that is already active does nothing, returns false and raises
			// no event.
			if(selectedServer == null || selectedServer.Server.IsSelected)
				return false;

			//Remove active server.
			if(this.activeServer != null)
			{ this.activeServer.Server.IsSelected = false; this.activeServer.Update(); }

			//Activate selected server.
			selectedServer.Server.IsSelected = true;
			selectedServer.Update();
			// Both the previous and the new active items are rechecked because each one's
			// IsSelected flag just changed; the previous one may leave the dirty list if it is
			// back to its saved state. This runs before activeServer is reassigned so the previous
			// item is still reachable.
			this.UpdateDirtyState(this.activeServer, selectedServer);
			this.activeServer = selectedServer;

			//Report change to active server.
			this.OnServerActivated(new ResultEventArgs<Server>(selectedServer.Server));
			return true;
		}

		/// <summary>
		/// Creates a new server and prompts the user for the server properties.
		/// </summary>
		public void CreateServer()
		{
			var result = new ResultEventArgs<Server>(new Server());
			this.OnServerEdited(result);

			// A ServerEdited handler sets Cancel to abandon the new server. With no handler
			// attached, the blank server is added as is.
			if(!result.Cancel)
			{
				var item = new ServerListViewItem(result.Result);
				this.Items.Add(item);
				this.ItemUpdated(item);
			}
		}

		/// <summary>
		/// Deletes the selected server.
		/// </summary>
		/// <returns>
		/// <b>true</b> if the selected server was deleted; <b>false</b> otherwise.
		/// </returns>
		/// <remarks>
		/// Active or protected servers cannot be deleted. 
		/// </remarks>
		public bool DeleteServer()
		{
			var item = this.SelectedServerItem;
			if(item == null || item.Server.IsSelected || item.Server.IsProtected)
				return false;

			//Remember index.
			int index = item.Index;

			//Remove item from collection.
			this.Items.Remove(item);

			//Track removed items.
			if(item.Server.TraxID.HasValue)
			{
				// Only servers with a TraxID exist in the database and need a delete on save; an
				// unsaved new server is simply dropped.
				if(this.removedServers == null)
					this.removedServers = new LinkedList<Server>();
				this.removedServers.Add(item.Server);
			}

			//Remove from dirty collection.
			if(this.dirtyServers != null)
				this.dirtyServers.Remove(item.Server);

			//Update selection.
			if(!this.MultiSelect && this.Items.Count > 0)
			{
				// Selection moves to the item that took the removed one's place, or to the new
				// last item when the last one was deleted. For example, deleting index 2 of 3
				// items selects index 1.
				if(index < this.Items.Count)
					this.Items[index].Selected = true;
				else
					this.Items[index - 1].Selected = true;
			}

			return true;
		}

		/// <summary>
		/// Edits the selected server.
		/// </summary>
		public void EditServer()
		{
			var item = this.SelectedServerItem;
			if(item == null)
				return;

			var result = new ResultEventArgs<Server>(item.Server);
			this.OnServerEdited(result);

			// If the edit is cancelled, the item is neither refreshed nor rechecked for dirtiness.
			if(!result.Cancel)
			{
				item.Update();
				this.ItemUpdated(item);
			}
		}

		/// <summary>
		/// Initializes the list view.
		/// </summary>
		/// <returns>
		/// <b>true</b> if the list view was loaded; <b>false</b> otherwise.
		/// </returns>
		public bool Init()
		{
			var manager = new TransactionManager();
			TraxServerTable serverTbl = null;
			List<Server> servers = null;
			try
			{
				//Open database.
				manager.Open("Incident");

				//Load data.
				serverTbl = manager.SetTransaction(new TraxServerTable());
				serverTbl.FillSorted(TraxServer.C_NAME);

				//Convert to server info to friendlier structure.
				IList<TraxServer> rows = serverTbl.Rows;
				servers = new List<Server>(rows.Count);
				foreach(var row in rows)
				{ servers.Add(new Server(row)); }
			}
			catch(Exception exc)
			{
				// The error is traced with a UTC timestamp before InitializationError is raised;
				// with no subscriber, the trace is the only record.
				Trace.WriteLine(string.Format("{0:yyyy/MM/dd HH:mm:ss.fff} ({1} INIT ERROR) = {2}", DateTime.UtcNow, typeof(ServerListView), exc));
				if(this.InitializationError != null)
					this.InitializationError(this, new ResultEventArgs<Exception>(exc));
			}
			finally
			{
				// Runs whether loading succeeded or threw, so the connection is always closed and
				// the loaded DataTable released.
				manager.Close();

				//Free resources.
				if(serverTbl != null)
					serverTbl.DataTable.Dispose();
			}

			// servers stays null only when loading threw; the list then keeps its previous items
			// and tracking state.
			if(servers == null)
				return false;

			//Clear removal list.
			if(this.removedServers != null)
				this.removedServers.Clear();

			//Clear dirty list.
			if(this.dirtyServers != null)
				this.dirtyServers.Clear();

			//Populate items.
			this.BeginUpdate();
			// Items are rebuilt between BeginUpdate and EndUpdate so the control does not redraw
			// after every added item.
			this.Items.Clear();
			foreach(var server in servers)
			{
				var item = new ServerListViewItem(server);
				this.Items.Add(item);

				//Track active server.
				if(server.IsSelected)
					this.activeServer = item;
			}
			this.EndUpdate();

			//Update column widths.
			UIHelper.AutoResizeListViewColumns(this);

			return true;
		}

		/// <summary>
		/// Handles a change to the specified <paramref name="item"/>.
		/// </summary>
		/// <param name="item">The item.</param>
		private void ItemUpdated(ServerListViewItem item)
		{
			//Update position.
			this.Sort();

			//Update column widths.
			UIHelper.AutoResizeListViewColumns(this);

			//Add new server to dirty collection.
			this.UpdateDirtyState(item);
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.ListView.FontChanged"/> event.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);

			//Update column widths.
			UIHelper.AutoResizeListViewColumns(this);
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.ListView.ItemActivate"/> event.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnItemActivate(EventArgs e)
		{
			// Activating an item, for example by double-click or Enter, makes it the active server
			// before the base event is raised.
			this.ActivateServer();

			base.OnItemActivate(e);
		}

		/// <summary>
		/// Raises the <see cref="E:ServerActivated"/> event.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected virtual void OnServerActivated(ResultEventArgs<Server> e)
		{ if(this.ServerActivated != null) this.ServerActivated(this, e); }

		/// <summary>
		/// Raises the <see cref="E:ServerEdited"/> event.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected virtual void OnServerEdited(ResultEventArgs<Server> e)
		{ if(this.ServerEdited != null) this.ServerEdited(this, e); }

		/// <summary>
		/// Saves changes to the servers.
		/// </summary>
		public void Save()
		{
			//Commit if there is changes to save.
			if(!this.IsDirty)
				return;

			//Create database helpers.
			var manager = new TransactionManager();
			var cache = new TableCache(manager);
			var addedServers = new List<Server>();

			try
			{
				//Open database.
				manager.Open("Incident");

				//Load tables.
				TraxServerTable svrTbl = cache.GetTable<TraxServerTable>(false);
				TraxTable traxTbl = null;

				//Remove/update rows.
				TraxServer svrRow;
				Trax traxRow;

				//Save new servers.
				if(this.dirtyServers != null && this.dirtyServers.Count > 0)
				{
					//Add/update rows.
					foreach(var server in this.dirtyServers)
					{
						svrRow = null;

						//Create parent row for new server.
						if(server.TraxID == null)
						{
							//Create new trax table.
							if(traxTbl == null)
								traxTbl = cache.GetTable<TraxTable>(false);

							//Create trax row.
							traxRow = traxTbl.AddNewRow();
							traxRow.DecodeType = TraxType.Server.ToString();
							traxRow.ReferenceTraxTypeID = (int)TraxType.Server;
							// Each server row has a parent trax row of type Server. The trax table
							// is updated first so the generated TraxID exists before the server
							// row references it.
							traxTbl.Update();

							//Create server row.
							svrRow = svrTbl.AddNewRow();
							svrRow.TraxID = traxRow.TraxID;
							// The new ID is written back to the server so a later save updates
							// this row instead of inserting it again.
							server.TraxID = traxRow.TraxID;
							addedServers.Add(server);
						}
						else
						{
							//Load server row.
							svrRow = svrTbl.GetByPK(server.TraxID.Value);
						}

						if(svrRow != null)
						{
							//Update server row.
							svrRow.Address = server.Address;
							svrRow.IsSelected = server.IsSelected;
							svrRow.Name = server.Name;
							svrRow.Path = server.Path;
							svrRow.Port = server.Port;
							svrRow.Protocol = server.Protocol.ToString();
						}
					}
					// A single Update after the loop writes all added and changed server rows.
					svrTbl.Update();
				}

				//Remove servers.
				if(this.removedServers != null && this.removedServers.Count > 0)
				{
					//Create trax table.
					if(traxTbl == null)
						traxTbl = cache.GetTable<TraxTable>(false);

					foreach(var server in this.removedServers)
					{
						//Remove server row.
						svrRow = svrTbl.GetByPK(server.TraxID.Value);
						// The server row is deleted before its parent trax row so the child row is
						// removed first.
						svrRow.DataRow.Delete();
						svrTbl.Update();

						//Remove trax row.
						traxRow = traxTbl.FillByPk(server.TraxID.Value, false);
						traxRow.DataRow.Delete();
						traxTbl.Update();
					}
				}

				// All inserts, updates and deletes commit as one transaction. On any failure it
				// rolls back and rethrows before the tracking lists are cleared, so pending
				// changes remain and Save can be retried.
				manager.Commit();
			}
			catch
			{
				foreach(var added in addedServers)
				{ added.TraxID = null; }
				manager.Rollback();
				throw;
			}
			finally
			{
				manager.Close();
				cache.Dispose();
			}

			//Update stored servers.
			if(this.dirtyServers != null)
			{
				//Update dirty rows.
				foreach(var server in this.dirtyServers)
				{ server.Save(); }

				//Clear tracking.
				this.dirtyServers.Clear();
			}

			//Update removed servers.
			if(this.removedServers != null)
				this.removedServers.Clear();
		}

		/// <summary>
		/// Updates tracking on whether the specified <paramref name="items"/>
		/// have unsaved changes.
		/// </summary>
		/// <param name="items">The items to update.</param>
		private void UpdateDirtyState(params ServerListViewItem[] items)
		{
			if(items == null || items.Length < 1) return;

			foreach(var item in items)
			{
				if(item != null)
				{
					if(item.Server.IsDirty)
					{
						if(this.dirtyServers == null)
							this.dirtyServers = new LinkedList<Server>();

						// The Contains check keeps each server in the list only once, so Save
						// writes each changed server a single time.
						if(!this.dirtyServers.Contains(item.Server))
							this.dirtyServers.Add(item.Server);
					}
					else if(this.dirtyServers != null)
						this.dirtyServers.Remove(item.Server);
				}
			}
		}

		#endregion Methods

		#region Class ServerListViewItem

		/// <summary>
		/// Represents an item in a list view containing information about a server.
		/// </summary>
		private sealed class ServerListViewItem : ListViewItem
		{

			#region Fields (1)

			private readonly Server server;

			#endregion Fields

			#region Constructors (1)

			/// <summary>
			/// Initializes a new instance of the <see cref="ServerListViewItem"/> class.
			/// </summary>
			/// <param name="server">The server.</param>
			public ServerListViewItem(Server server)
				: base(GetSubItems(server), 0)
			{
				this.server = server;
			}

			#endregion Constructors

			#region Properties (1)

			/// <summary>
			/// Gets the server represented by the item.
			/// </summary>
			public Server Server { get { return this.server; } }

			#endregion

			#region Methods

			/// <summary>
			/// Updates the user interface to correctly display the current data.
			/// </summary>
			public void Update()
			{
				this.SubItems[0].Text = this.server.Name;
				this.SubItems[1].Text = this.server.Address;
				this.SubItems[2].Text = this.server.Protocol.ToString();
				// The sub-item order must match the column order built in the constructor and in
				// GetSubItems. A port below 1 is shown as "-".
				this.SubItems[3].Text = this.server.Port < 1
					? "-"
					: this.server.Port.ToString();
				this.SubItems[4].Text = this.server.IsSelected
					? "Yes"
					: "-";
			}

			/// <summary>
			/// Get the sub-items for the specified server.
			/// </summary>
			private static ListViewItem.ListViewSubItem[] GetSubItems(Server server)
			{
				// Must produce the same texts as Update so a new item looks the same as one that
				// was refreshed.
				return new[]
				{
					new ListViewItem.ListViewSubItem() { Text = server.Name },
					new ListViewItem.ListViewSubItem() { Text = server.Address },
					new ListViewItem.ListViewSubItem() { Text = server.Protocol.ToString() },
					new ListViewItem.ListViewSubItem() { Text = server.Port < 1 ? "-" : server.Port.ToString() },
					new ListViewItem.ListViewSubItem() { Text = server.IsSelected ? "Yes" : "-" }
				};
			}

			#endregion

		}
		#endregion
	}

	#region Class ResultEventArgs

	/// <summary>
	/// Represents information about an event which the the result of an operation.
	/// </summary>
	/// <typeparam name="T">The result type.</typeparam>
	public sealed class ResultEventArgs<T> : EventArgs
	{

		#region Fields (1)

		private readonly T result;

		#endregion Fields

		#region Constructors (1)

		/// <summary>
		/// Initializes a new instance of the <see cref="ResultEventArgs&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="result">The result.</param>
		public ResultEventArgs(T result)
		{
			this.result = result;
		}

		#endregion Constructors

		#region Properties (2)

		/// <summary>
		/// Gets or sets whether the event should be canceled.
		/// </summary>
		public bool Cancel { get; set; }

		/// <summary>
		/// Gets the result of the event.
		/// </summary>
		public T Result { get { return this.result; } }

		#endregion Properties
	}

	#endregion Class ResultEventArgs
}
