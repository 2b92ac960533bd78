using System;

namespace Elledor.App.GraceInterface {
	/// <summary>
	/// Represents the status of autoPAR command and response messages
	/// </summary>
	[Flags]
	public enum AutoParStatus : int {
		/// <summary>
		/// Each stage is a separate bit, so several stages can be recorded together; None is zero.
		/// </summary>
		None = 0x00,
		Commanded = 0x01,
		Sent = 0x02,
		Received = 0x04,
		Acknowledged = 0x08
	}
}
