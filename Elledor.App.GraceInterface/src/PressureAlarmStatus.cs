/*
 * Bit flags for pressure alarms; None means no alarm set.
 */
using System;

namespace Elledor.App.GraceInterface {
	[Flags]
	public enum PressureAlarmStatus : int {
		None = 0x00,
		PressureLowAlarm = 0x01,
		PressureLeakAlarm = 0x02
	}
}
