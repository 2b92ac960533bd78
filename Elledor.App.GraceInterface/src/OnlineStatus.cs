using System;

namespace Elledor.App.GraceInterface {
	/// <summary>
	/// Represents the online status of a device
	/// </summary>
	[Flags]
	public enum OnlineStatus : byte {
		/// <summary>
		/// Flags combine, so one value can carry several conditions, such as Online with
		/// LowBattery.
		/// </summary>
		Online = 0x01,
		Off = 0x02,
		Rehab = 0x04,
		NoSignal = 0x08,
		NoSignalCleared = 0x10,
		LowBattery = 0x20
	}
}
