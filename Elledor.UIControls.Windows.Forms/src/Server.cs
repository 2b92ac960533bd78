using System;
using System.Text;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.UIControls.Windows.Forms
{
	/// <summary>
	/// Represents a single server entry.
	/// </summary>
	public sealed class Server
	{
		/// <summary>
		/// Initializes a new instance of Server
		/// </summary>
		public Server ()
		{}
		/// <summary>
		/// Initializes a new instance of Server
		/// </summary>
		public Server (TraxServer server)
		{
			// Loaded values are set through Source, not the property setters, so SetValue's
			// protection check is not applied here.
			address.Source = server.Address;
			isSelected.Source = server.IsSelected;
			name.Source = server.Name;
			path.Source = server.Path;
			port.Source = server.Port;
			ServerProtocol p;
			// The match ignores case. A null or unmatched protocol string leaves protocol as
			// constructed.
			if(Enum.TryParse(server.Protocol, true, out p))
				protocol.Source = p;
			isProtected = server.IsProtected;
			// A TraxID loaded from a stored server is fixed. The parameterless constructor leaves
			// TraxID null and writable.
			isTraxIDReadOnly = true;
			traxID = server.TraxID;
		}

		/// <summary>
		/// Gets or sets the server's address.
		/// </summary>
		public string Address
		{
			get
			{
				return (string)address;
			}
			set
			{
				SetValue(value, address);
			}
		}
		/// <summary>
		/// Gets whether any values have changed since they were last saved.
		/// </summary>
		public bool IsDirty
		{
			get {
				// The non-short-circuit | reads every IsDirty. isProtected and TraxID never count
				// as changes.
				return
					address.IsDirty
					| isSelected.IsDirty
					| name.IsDirty
					| path.IsDirty
					| port.IsDirty
					| protocol.IsDirty;
			}
		}
		/// <summary>
		/// Gets or sets whether the server is selected for use.
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return (bool)isSelected;
			}
			set
			{
				// Selection skips the protection check, so a protected server can still be
				// selected or deselected.
				SetValue(value, isSelected, false);
			}
		}
		/// <summary>
		/// Gets whether the server is protected from being edited.
		/// </summary>
		public bool IsProtected
		{
			get
			{
				return isProtected;
			}
		}
		/// <summary>
		/// Gets or sets the server's name.
		/// </summary>
		public string Name
		{
			get
			{
				return (string)name;
			}
			set
			{
				SetValue(value, name);
			}
		}
		/// <summary>
		/// Gets or sets the server path.
		/// </summary>
		public string Path
		{
			get
			{
				return (string)path;
			}
			set
			{
				SetValue(value, path);
			}
		}
		/// <summary>
		/// Gets or sets the port used to access the Trax server.
		/// </summary>
		public int Port
		{
			get
			{
				return (int)port;
			}
			set
			{
				SetValue(value, port);
			}
		}
		/// <summary>
		/// Gets or sets the Trax server's communication protocol.
		/// </summary>
		public ServerProtocol Protocol
		{
			get
			{
				return (ServerProtocol)protocol;
			}
            set
			{
				SetValue(value, protocol);
			}
		}
		/// <summary>
		/// Saves any modified data.
		/// </summary>
		/// <exception cref="InvalidOperationException" />
		public void Save ()
		{
			// The selection is saved for every server, since IsSelected may change on a protected
			// one too; a protected server's other values are not saved.
			isSelected.Save();
			if(isProtected==false)
			{
				address.Save();
				name.Save();
				path.Save();
				port.Save();
				protocol.Save();
			}
		}

		/// <summary>
		/// Attempts to set a property's value.
		/// </summary>
		/// <exception cref="InvalidOperationException" />
		/// <exception cref="ArgumentOutOfRangeException" />
		void SetValue<T> (T value, DirtyValue<T> destination, bool checkProtected = true)
		{
			if(checkProtected && isProtected)
				throw new InvalidOperationException("The server is protected.");
			destination.Value = value;
		}

		readonly bool isProtected;
		readonly DirtyValue<string> address = new DirtyValue<string>();
		readonly DirtyValue<bool> isSelected = new DirtyValue<bool>();
		readonly DirtyValue<string> name = new DirtyValue<string>();
		readonly DirtyValue<string> path = new DirtyValue<string>();
		/// <summary>
		/// The lambda maps negative ports to 0, which Url treats as no port.
		/// </summary>
		readonly DirtyValue<int> port = new DirtyValue<int>(p => (p < 0) ? 0 : p);
		readonly DirtyValue<ServerProtocol> protocol = new DirtyValue<ServerProtocol>(ServerProtocol.unknown);
        /// <summary>
        /// Gets or sets the TRAX ID for this server.
        /// </summary>
        /// <exception cref="InvalidOperationException" />
        public int? TraxID
		{
			get
			{
				return traxID;
			}
			set
			{
				if(isTraxIDReadOnly)
					throw new InvalidOperationException("The server's TraxID is read-only.");
				traxID = value;
			}
		}
		bool isTraxIDReadOnly;
		int? traxID;

		/// <summary>
		/// Gets an assembly of the protocol, address and port to connect to the Trax server.
		/// </summary>
		public string Url
		{
			get
			{
				string
					adr = Address ?? string.Empty,
					pth = Path ?? string.Empty,
					prt = (Port > 0) ? Port.ToString() : string.Empty,
					pro = Protocol.ToString();

				// The extra 24 is only an initial capacity, and StringBuilder grows past it if
				// needed.
				StringBuilder url = new StringBuilder(adr.Length + pth.Length + prt.Length + pro.Length + 24);
				url
					.Append(pro)
					.Append("://")
					.Append(adr);
				if(prt.Length > 0)
					url
						.Append(':')
						.Append(prt);
				if(!string.IsNullOrEmpty(pth))
				{
					// url always contains "://", so url is never empty here. pth is non-empty
					// because of the check above.
					char last = url[url.Length - 1], first = pth[0];
					if(last == '/')
					{
						if(first == '/')
							url.Append(pth, 1, pth.Length - 1);
						else
							url.Append(pth);
					}
					else if(first == '/')
						url.Append(pth);
					else
						url
							.Append('/')
							.Append(pth);
				}
				// This ensures exactly one slash before Services.svc, even with an empty path.
				if(url[url.Length - 1] != '/')
					url.Append('/');
				return url
					.Append("Services.svc")
					.ToString();
			}
		}
	}
}
