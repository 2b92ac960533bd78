/*
 * Writes timing lines and message lines to the debug output, gated by a single static Enabled flag
 * that starts false. PerfMon takes two tick values, usually taken from GetTimeMilliSeconds, and
 * prints their difference as the duration. For example, start 1000 and end 1250 print Duration:
 * 250.
 */
using System;
using System.Diagnostics;

namespace Elledor.DataAccess.Interface
{
    public class Logger
    {
        static private bool _enabled = false;
        static public bool Enabled
        {
            set
            {
                _enabled = value;
            }
            get
            {
                return _enabled;
            }
        }



        static public void PerfMon(long start, long end, string method, LogType logType)
        {
            if (!Enabled) return;
            // ConnectionPool and TableSync match no case and write nothing.
            switch (logType)
            {
                case LogType.MessageHandler:
                case LogType.Mobile:
                case LogType.TableEventHandler:
                case LogType.ExternalReferenceSync:
                case LogType.ResponderID:
                    {
                        Debug.WriteLine(string.Format(
                            "{0} | Duration: {1} | {2}"
                            , DateTime.Now
                            , end - start
                            , method
                            ));
                        break;
                    }
            }
        }
        static public void Log(string message, LogType logType)
        {
            if (!Enabled) return;
            // Only ConnectionPool and MessageHandler messages are written, and every other LogType
            // is dropped silently.
            switch (logType)
            {
                case LogType.ConnectionPool:
                case LogType.MessageHandler:
                    {
                        Debug.WriteLine(string.Format(
                            "{0} | {1}"
                            , DateTime.Now
                            , message
                            ));
                        break;
                    }
            }
        }
        static public long GetTimeMilliSeconds()
        {
            // Environment.TickCount counts milliseconds since system start as an int, widened here
            // to long. It wraps to negative after about 24.9 days, so a pair of readings that
            // spans the wrap gives a negative duration.
            return Environment.TickCount;
        }


    }
}
