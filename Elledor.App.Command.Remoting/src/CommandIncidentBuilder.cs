/*
 * Mutable staging for a CommandIncident. It holds a CommandDeviceBuilder rather than a finished
 * device, so device fields can still change until Build runs, and each Build yields a separate
 * incident.
 */
using System;

namespace Elledor.App.Command.Remoting {

	public sealed class CommandIncidentBuilder {
		private int id;
		/// <summary>
		/// May stay null, in which case the built incident has no device.
		/// </summary>
		private CommandDeviceBuilder device;
		private string name = string.Empty;
		private string number = string.Empty;
		private DateTime? timeEnd;
		private DateTime? timeStart;
		private Guid rowId;

		public CommandIncident Build() {
			return new CommandIncident(this);
		}

		public int Id {
			get { return this.id; }
			set { this.id = value; }
		}

		public CommandDeviceBuilder Device {
			get { return this.device; }
			set { this.device = value; }
		}

		public string Name {
			get { return this.name; }
			set { this.name = value ?? string.Empty; }
		}

		public string Number {
			get { return this.number; }
			set { this.number = value ?? string.Empty; }
		}

		public DateTime? TimeEnd {
			get { return this.timeEnd; }
			// DateTime.MinValue counts as no time: assigning default(DateTime) leaves TimeEnd
			// null, and TimeStart below does the same.
			set { this.timeEnd = value == DateTime.MinValue ? null : value; }
		}

		public DateTime? TimeStart {
			get { return this.timeStart; }
			set { this.timeStart = value == DateTime.MinValue ? null : value; }
		}

		public Guid RowId {
			get { return this.rowId; }
			set { this.rowId = value; }
		}
	}
}
