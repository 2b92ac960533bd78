/*
 * Mutable staging for a CommandDevice: set properties, then call Build, which copies the current
 * values into a new device, leaving the builder reusable.
 */
using System;

namespace Elledor.App.Command.Remoting {

	public sealed class CommandDeviceBuilder {
		private int id;
		private string name = string.Empty;
		private Guid rowId;
		private string uid = string.Empty;

		public CommandDevice Build() {
			return new CommandDevice(this);
		}

		public int Id {
			get { return this.id; }
			set { this.id = value; }
		}

		public string Name {
			get { return this.name; }
			// Null becomes an empty string, so a built device never carries a null Name; Uid below
			// follows the same rule.
			set { this.name = value ?? string.Empty; }
		}

		public Guid RowId {
			get { return this.rowId; }
			set { this.rowId = value; }
		}

		public string Uid {
			get { return this.uid; }
			set { this.uid = value ?? string.Empty; }
		}
	}
}
