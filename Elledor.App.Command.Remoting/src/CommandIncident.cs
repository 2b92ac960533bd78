/*
 * Immutable, serializable incident snapshot built from a CommandIncidentBuilder, and the type that
 * ISignaler.GetCommandIncident returns.
 */
using System;

namespace Elledor.App.Command.Remoting {

	[Serializable]
	public sealed class CommandIncident : ICloneable {
		private readonly int id;
		private readonly CommandDevice device;
		private readonly string name;
		private readonly string number;
		/// <summary>
		/// Null means the time was never set or was set to DateTime.MinValue, which the builder
		/// stores as null.
		/// </summary>
		private readonly DateTime? timeEnd;
		private readonly DateTime? timeStart;
		private readonly Guid rowId;

		internal CommandIncident(CommandIncidentBuilder builder) {
			// The nested device builder is built only now, so later changes to it do not affect
			// this incident; a null builder leaves Device null.
			var d = builder.Device;
			this.id = builder.Id;
			this.device = d == null ? null : d.Build();
			this.name = builder.Name;
			this.number = builder.Number;
			this.timeEnd = builder.TimeEnd;
			this.timeStart = builder.TimeStart;
			this.rowId = builder.RowId;
		}

		/// <summary>
		/// The same instance is returned because no field can change after construction.
		/// </summary>
		object ICloneable.Clone() {
			return this;
		}

		public CommandDevice Device {
			get { return this.device; }
		}

		public int Id {
			get { return this.id; }
		}

		public string Name {
			get { return this.name; }
		}

		public string Number {
			get { return this.number; }
		}

		public DateTime? TimeEnd {
			get { return this.timeEnd; }
		}

		public DateTime? TimeStart {
			get { return this.timeStart; }
		}

		public Guid RowId {
			get { return this.rowId; }
		}
	}
}
