/*
 * Flag enums for status bits whose powers-of-two values can be combined; ParStatus and
 * RollCallStatus share one layout, and OnlineStatus is byte-sized.
 */
using System;

namespace Elledor.App.GraceInterface
{
    [Flags]
    public enum ParStatus
    {
        None = 0,
        /// <summary>
        /// Each stage is its own bit, so Commanded and Sent together give 3.
        /// </summary>
        Commanded = 1,
        Sent = 2,
        Received = 4,
        Acknowledged = 8
    }

    [Flags]
    public enum RollCallStatus
    {
        None = 0,
        Commanded = 1,
        Sent = 2,
        Received = 4,
        Acknowledged = 8
    }

    [Flags]
    public enum OnlineStatus : byte
    {
        /// <summary>
        /// No member is zero, so a default OnlineStatus matches no named flag; the byte type leaves
        /// room for eight flags.
        /// </summary>
        Online = 1,
        Off = 2,
        Rehab = 4,
        NoSignal = 8,
        NoSignalCleared = 16,
        LowBattery = 32
    }

    [Flags]
    public enum PressureAlarmStatus
    {
        None = 0,
        PressureLowAlarm = 1,
        PressureLeakAlarm = 2
    }

    [Flags]
    public enum TemperatureAlarmStatus
    {
        None = 0,
        TemperatureHighAlarm = 1,
        TemperatureLowAlarm = 2,
        TemperatureRateOfChangeAlarm = 4
    }
}
