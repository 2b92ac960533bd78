/*
 * Immutable device record with a value copied from each builder property at construction; it is
 * marked serializable, so it can be carried inside a CommandIncident across remoting.
 */
using System;

namespace Elledor.App.Command.Remoting {

	[Serializable]
	public sealed class CommandDevice : ICloneable {
		private readonly int id;
		private readonly string name;
		private readonly Guid rowId;
		private readonly string uid;

		internal CommandDevice(CommandDeviceBuilder builder) {
			this.id = builder.Id;
			this.name = builder.Name;
			this.rowId = builder.RowId;
			this.uid = builder.Uid;
		}

		/// <summary>
		/// Returning the same instance is enough, because every field is readonly and set once in
		/// the constructor.
		/// </summary>
		object ICloneable.Clone() {
			return this;
		}

		public int Id {
			get { return this.id; }
		}

		public string Name {
			get { return this.name; }
		}

		public Guid RowId {
			get { return this.rowId; }
		}

		public string Uid {
			get { return this.uid; }
		}
	}
}
