using System;

namespace Elledor.App.GraceInterface {
	/// <summary>
	/// Represents the status of temperature alarms
	/// </summary>
	[Flags]
	public enum TemperatureAlarmStatus : int {
		/// <summary>
		/// Each alarm is a distinct bit, so several can be active together.
		/// </summary>
		None = 0x00,
		TemperatureHighAlarm = 0x01,
		TemperatureLowAlarm = 0x02,
		TemperatureRateOfChangeAlarm = 0x04
	}
}
