using System;
using System.Diagnostics;

namespace Elledor.GraceInterface
{
    /// <summary>
    /// Keeps the last 100 writes in memory; older entries are overwritten.
    /// </summary>
    public sealed class MemoryBufferLogListener : TraceListener
    {
        // Similar to a ring buffer, but we assume there won't be much of
        // a burst of log messages at all
        private String[] buffer;
        private int next, count;

        public MemoryBufferLogListener()
        {
            buffer = new String[100];
        }

        public override void Write(String message)
        {
            buffer[next] = message;
            if (count < buffer.Length)
                count++;
            // Wraps to 0 after slot 99, so next always points at the oldest entry once count
            // reaches 100.
            next = (next + 1) % buffer.Length;
        }

        /// <summary>
        /// No newline is stored; each line is one buffer entry.
        /// </summary>
        public override void WriteLine(String message)
        {
            Write(message);
        }
    }

}
