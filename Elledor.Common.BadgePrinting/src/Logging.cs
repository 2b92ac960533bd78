// Error log of DatacardPrinterControl (Logging.LogError).
using System;
using System.Diagnostics;

namespace Elledor.Common.BadgePrinting
{
    internal static class Logging
    {
        /// <summary>Writes the failure and where it happened to the trace listeners.</summary>
        public static void LogError(string source, Exception ex)
        {
            Trace.TraceError("{0}: {1}", source, ex);
        }
    }
}
