using System;

namespace Elledor.App.GraceInterface {
	/// <summary>
	/// Represents the status of alarm-related commands and responses
	/// </summary>
	[Flags]
	public enum AlarmStatus : byte {
		/// <summary>
		/// Each status is its own bit, so raised and cleared states combine in one byte.
		/// </summary>
		Alarm = 0x01,
		AlarmCleared = 0x02,
		NoMotion = 0x04,
		NoMotionCleared = 0x08,
		Panic = 0x10,
		PanicCleared = 0x20,
		HeatAlarm = 0x40
	}
}
