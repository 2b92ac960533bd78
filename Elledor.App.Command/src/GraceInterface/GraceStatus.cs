/*
 * Flag sets for alarm, evacuation and automatic PAR states; each member is a distinct bit, so
 * values combine, and the byte-backed AlarmStatus has no zero member.
 */
using System;

namespace Elledor.App.GraceInterface {
    [Flags]
    public enum AlarmStatus : byte {
        Alarm = 0x01,
        AlarmCleared = 0x02,
        NoMotion = 0x04,
        NoMotionCleared = 0x08,
        Panic = 0x10,
        PanicCleared = 0x20,
        HeatAlarm = 0x40
    }

    [Flags]
    public enum EvacStatus {
        None = 0,
        Commanded = 0x01,
        Sent = 0x02,
        Received = 0x04,
        Acknowledged = 0x08,
    }

    [Flags]
    public enum AutoParStatus {
        None = 0,
        Commanded = 0x01,
        Sent = 0x02,
        Received = 0x04,
        Acknowledged = 0x08,
    }
}
