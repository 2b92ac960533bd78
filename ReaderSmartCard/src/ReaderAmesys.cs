using System;
using System.Runtime.InteropServices;

namespace Elledor.Scanner.Reader
{
    /// <summary>
    /// AMESys
    /// </summary>
    public class ReaderAmesys : ReaderSmartCard
    {
        #region Constructor & Destructor
        public ReaderAmesys(IReadManager readerManager) : base(readerManager) { }
        #endregion

        #region Properties
        public override Enum_ReaderSourceObject ReaderSourceObject
        {
            get { return Enum_ReaderSourceObject.SmartCardAmesys; }
        }
        #endregion

        /// <summary>
        /// SH_Init_Library is declared here but never called in this class; only the exit call is
        /// used.
        /// </summary>
        [DllImport("wce_stelhost.dll")]
        public static extern int SH_Init_Library(byte PortAddr, IntPtr PollParam);

        [DllImport("wce_stelhost.dll")]
        public static extern void SH_Exit_Library();

        public override bool ReaderStart()
        {
            return base.ReaderStart();
        }

        public override bool ReaderStop()
        {
            bool res = base.ReaderStop();
            // The vendor library is shut down after the base reader has stopped, so base shutdown
            // never runs against an exited library; the base result is still returned. Off the
            // Motorola handheld the vendor library is absent, and there is nothing to shut down.
            try { SH_Exit_Library(); }
            catch (DllNotFoundException) { }
            return res;
        }

        public override bool ReaderShowSettings()
        {
            return false;
        }
    }
}
