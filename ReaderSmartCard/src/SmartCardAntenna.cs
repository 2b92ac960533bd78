/*
 * A smart card reader that switches the named reader's antenna on through a native OmniKey wrapper
 * before the base reader starts, and off after it stops. Antenna errors are swallowed, so start
 * and stop results come only from the base class.
 */
using System;

namespace Elledor.Scanner.Reader
{
    public class SmartCardAntenna : ReaderSmartCard
    {
        #region Variables
        /// <summary>
        /// A new GUID per instance keeps each antenna reader's ID distinct.
        /// </summary>
        private string _ReaderID = Guid.NewGuid().ToString();
        #endregion

        #region Constructor & Destructor
        public SmartCardAntenna(IReadManager readerManager) : base(readerManager) { }
        #endregion

        #region Properties
        public override string ReaderID
        {
            get { return _ReaderID; }
        }

        public override Enum_ReaderSourceObject ReaderSourceObject
        {
            get { return Enum_ReaderSourceObject.SmartCardAntenna; }
        }
        #endregion

        public override bool ReaderStart()
        {
            // Without a reader name there is no antenna to address, so the native call is skipped.
            if (!string.IsNullOrEmpty(ReaderName))
            {
                try
                {
                    Elledor.Smartcard.OmniKeyNative omnikey = new Elledor.Smartcard.OmniKeyNative();
                    omnikey.EnableAntenna(ReaderName);
                }
                catch { }
            }

            return base.ReaderStart();
        }

        public override bool ReaderStop()
        {
            // The base stop runs before the antenna is disabled, and its result is returned
            // whatever the antenna step does.
            bool bRet = base.ReaderStop();

            if (!string.IsNullOrEmpty(ReaderName))
            {
                try
                {
                    Elledor.Smartcard.OmniKeyNative omnikey = new Elledor.Smartcard.OmniKeyNative();
                    omnikey.DisableAntenna(ReaderName);
                }
                catch { }
            }

            return bRet;
        }
    }
}
