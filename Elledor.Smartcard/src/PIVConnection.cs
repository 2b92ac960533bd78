/*
 * Talks to a PIV smart card through PC/SC calls and exposes the card's data containers as
 * properties that are fetched lazily and then cached. The expected order is GetReaders to create
 * the resource manager context, then Open to connect to a reader and select the PIV application,
 * then VerifyPIN before any PIN-guarded container is read. Every card command uses the hCard and
 * hActiveProtocol handles set by Open, together with the PIVSmartCard instance that Open creates.
 * The Verify methods check each container against the digests held in PIVSecurityObject, and the
 * Write methods save image or signature bytes to files.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Elledor.Smartcard
{
    /// <summary>
    /// Handles the connection and commands to the card.
    /// </summary>
    public class PIVConnection
    {
        // schard resource manager context
        private IntPtr hContext;
        // smartcard connection handle
        private IntPtr hCard;
        // active protocol
        private uint hActiveProtocol;

        // holder of piv command apdu's
        private PIVSmartCard pivSmartCard;
        // used to simulate if pin is verified.
        private bool _verifyPIN;

        /// <summary>
        /// List the available card readers
        /// </summary>
        /// <returns>Reader names</returns>
        public string[] GetReaders()
        {
            // Establishes a user-scope context into hContext and replaces any earlier one; Open
            // connects through this context, so GetReaders has to run before Open.
            SmartcardNative.SCardEstablishContext(SmartcardNative.SCARD_SCOPE_USER, IntPtr.Zero, IntPtr.Zero,
                ref hContext);
            return SmartcardNative.SCardListReaders(hContext);
        }

        /// <summary>
        /// Open a connection to card reader
        /// </summary>
        /// <param name="reader">Reader selected</param>
        /// <returns>true if connection is created, false otherwise</returns>
        public bool Open(string reader)
        {
            bool retVal = false;

            // Exclusive sharing keeps other applications off the card while connected, and either
            // T0 or T1 is accepted. hCard and the negotiated hActiveProtocol are filled here, then
            // passed to every later card command and to Close. Container getters also rely on the
            // PIVSmartCard created next, so Open must run before any of them.
            SmartcardNative.SCardConnectDLL(hContext, reader,
                SmartcardNative.SCARD_SHARE_EXCLUSIVE,
                SmartcardNative.SCARD_PROTOCOL_T0 | SmartcardNative.SCARD_PROTOCOL_T1, ref hCard, ref hActiveProtocol);

            // instanciate a piv api wrapper
            pivSmartCard = new PIVSmartCard();

            // The length is passed by reference to SCardTransmitDLL and is then read below as the
            // number of bytes received.
            byte[] arrResponse = new byte[96];
            int iResponseLenth = 96;

            // select PIV Application
            SmartcardNative.SCardTransmitDLL(hCard, hActiveProtocol, PIVSmartCard.PIV_SELECT_APP, arrResponse,
                ref iResponseLenth);

            // The status word is the last two bytes received, so with 12 bytes received sw1 is
            // arrResponse[10] and sw2 is arrResponse[11]. Only sw1 decides the result.
            byte sw1 = arrResponse[iResponseLenth - 2];
            byte sw2 = arrResponse[iResponseLenth - 1];
            if (sw1 == 0x90)
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Verify the PIV pin
        /// </summary>
        /// <param name="PIN">PIN</param>
        /// <returns>true it is verified, false retry is required</returns>
        public bool VerifyPIN(string PIN, out int retries)
        {
            retries = -1;
            // verify pin
            byte[] pid;
            // The command is sized like the template: bytes 0 to 4 are copied from its header, and
            // the PIN fills the 8 bytes after them.
            byte[] APDU_CMD_11 = new byte[PIVSmartCard.PIV_VERIFY_PIN.Length];
            int i;
            // copy command header
            for (i = 0; i < 5; i++)
            {
                APDU_CMD_11[i] = PIVSmartCard.PIV_VERIFY_PIN[i];
            }
            // copy pin
            byte[] pin = System.Text.Encoding.ASCII.GetBytes(PIN);
            // At most 8 PIN characters are copied, as ASCII.
            for (int j = 0; j < pin.Length && j < 8; j++)
            {
                APDU_CMD_11[j + 5] = pin[j];
            }
            // Pads with 0xFF up to 8 bytes; PIN "1234" fills bytes 5 to 8, and 0xFF fills bytes 9
            // to 12.
            for (int j = 0; j < 8 - pin.Length; j++)
            {
                APDU_CMD_11[j + 5 + pin.Length] = 0xff;
            }
            // The reply lands in pid, and its first two bytes are read as the status word.
            PIVSmartCard.GetDataExtended(hCard, hActiveProtocol, APDU_CMD_11, out pid, 0x102);
            // _verifyPIN is set only here. A later failed attempt clears it, and the PIN-guarded
            // getters then return null even for containers already cached.
            if (pid[0] == 0x90 && pid[1] == 0x00)
            {
                _verifyPIN = true;
            }
            else
            {
                _verifyPIN = false;

                // A 63 Cx reply carries the remaining tries in the low nibble: 0x63 0xC2 gives
                // 0xC2 & 0x0F = 2. Any other failure leaves retries at -1.
                if (pid[0] == 0x63)
                {
                    retries = pid[1] & 0x0f;
                }
            }

            return _verifyPIN;
        }

        // PIV containers
        private PIVPrintedInformation _piContainer;
        /// <summary>
        /// PIN-guarded; the container is read from the card on first access after verification and
        /// is then served from _piContainer.
        /// </summary>
        public PIVPrintedInformation PrintedInformation
        {
            get
            {
                // check that pin was verified
                if (!this._verifyPIN) { return null; }

                if (_piContainer == null)
                {
                    _piContainer = pivSmartCard.GetPrintedInformation(hCard, hActiveProtocol);
                }

                return _piContainer;
            }
        }

        private PIVCardHolderUniqueId _chuidContainer;
        /// <summary>
        /// Not PIN-guarded, so it can be read right after Open; it is fetched once and cached.
        /// </summary>
        public PIVCardHolderUniqueId PIVCardHolderUniqueId
        {
            get
            {
                if (_chuidContainer == null)
                {
                    _chuidContainer = pivSmartCard.GetCardHolderUniqueId(hCard, hActiveProtocol);
                }

                return _chuidContainer;
            }
        }

        private PIVCardCapabilities _ccContainer;
        /// <summary>
        /// Not PIN-guarded; it is fetched once and cached.
        /// </summary>
        public PIVCardCapabilities PIVCardCapabilities
        {
            get
            {
                if (_ccContainer == null)
                {
                    _ccContainer = pivSmartCard.GetCardCapabilities(hCard, hActiveProtocol);
                }

                return _ccContainer;
            }
        }

        private PIVCertForAuthentication _cfaContainer;
        /// <summary>
        /// Returns null until the PIN is verified, then fetches the certificate once.
        /// </summary>
        public PIVCertForAuthentication PIVCertForAuthentication
        {
            get
            {
                // make sure pin has been verified
                if (!_verifyPIN) { return null; }

                if (_cfaContainer == null)
                {
                    _cfaContainer = pivSmartCard.GetCertPIVAuthentication(hCard, hActiveProtocol);
                }

                return _cfaContainer;
            }
        }

        private PIVSecurityObject _soContainer;
        /// <summary>
        /// Fetched once and cached; every Verify method compares container digests against this one
        /// instance.
        /// </summary>
        public PIVSecurityObject PIVSecurityObject
        {
            get
            {
                if (_soContainer == null)
                {
                    _soContainer = pivSmartCard.GetSecurityObject(hCard, hActiveProtocol);
                }

                return _soContainer;
            }
        }

        public bool VerifySecurityObject()
        {
            // Compares the signed digest with a SHA-1 computed over the security object's content.
            return this.PIVSecurityObject.CheckSignature();
        }

        public bool VerifyChuid()
        {
            // Check the CHUID container's signature
            bool retVal = this.PIVCardHolderUniqueId.CheckMessageDigestChuid();
            
            // Verify the CHUID container's message digest
            bool retVal2 = this.PIVCardHolderUniqueId.CheckMessageDigest(this.PIVSecurityObject);

            // Both checks have already run at this point, so the security object is fetched even
            // when the CHUID check fails. The result is true only when both pass.
            if (retVal)
            {
                return retVal2;
            }
            else
            {
                return false;
            }

        }

        public bool VerifyCardCapabilities()
        {
            // Not PIN-guarded, so it works right after Open.
            return this.PIVCardCapabilities.CheckMessageDigest(this.PIVSecurityObject);
        }

        public bool VerifyPrintedInfo()
        {
            // make sure pin has been verified
            if (!_verifyPIN) { return false; }

            // The guard above also keeps PrintedInformation from returning null here.
            return this.PrintedInformation.CheckMessageDigest(this.PIVSecurityObject);
        }

        public bool VerifyFingerprints()
        {
            // make sure pin has been verified
            if (!_verifyPIN) { return false; }

            // As with printed information, the guard keeps PIVFingerprints non-null.
            return this.PIVFingerprints.CheckMessageDigest(this.PIVSecurityObject);
        }

        public bool VerifyFacialImage()
        {
            // make sure pin has been verified
            if (!_verifyPIN) { return false; }

            return this.PIVFacialImage.CheckMessageDigest(this.PIVSecurityObject);
        }

        private PIVFingerprints _fpContainer;
        /// <summary>
        /// PIN-guarded like the other biometric containers; it is fetched once and cached.
        /// </summary>
        public PIVFingerprints PIVFingerprints
        {
            get
            {
                // make sure pin has been verified
                if (!_verifyPIN) { return null; }
                
                if (_fpContainer == null)
                {
                    _fpContainer = pivSmartCard.GetFingerprints(hCard, hActiveProtocol);
                }

                return _fpContainer;
            }
        }

        private PIVFacialImage _fiContainer;
        public PIVFacialImage PIVFacialImage
        {
            get
            {
                // make sure pin has been verified
                if (!_verifyPIN) { return null; }
                
                if (_fiContainer == null)
                {
                    _fiContainer = pivSmartCard.GetFacialImage(hCard, hActiveProtocol);
                }

                return _fiContainer;
            }
        }

        /// <summary>
        /// Writes the facial image
        /// </summary>
        /// <param name="filename"></param>
        public void WriteFacialImage(string filename)
        {
            if (!_verifyPIN) { return; }

            // The facial image bytes are wrapped in PIVPatronFormat, and its Image is passed to
            // PIVFacesFormat, which writes the file.
            PIVPatronFormat pf = new PIVPatronFormat(this.PIVFacialImage.Image);
            PIVFacesFormat ff = new PIVFacesFormat(pf.Image);
            ff.Write(filename);
        }

        /// <summary>
        /// Writes the CHUID issuer signature
        /// </summary>
        /// <param name="file"></param>
        public void WriteCHUID(string file)
        {
            if (!_verifyPIN) { return; }

            // Only the issuer signature is saved, to file + "_1.dat"; nothing is written when it
            // is null or empty.
            byte[] buf = this.PIVCardHolderUniqueId.IssuerAsymmetricSignature;
            if (buf != null && buf.Length > 0)
            {
                // FileMode.Create replaces any existing file with that name.
                System.IO.FileStream fs = new System.IO.FileStream(file + "_1.dat", System.IO.FileMode.Create);
                fs.Write(buf, 0, buf.Length);
                fs.Flush();
                fs.Close();
            }
        }
        /// <summary>
        /// Writes fingerprint images
        /// </summary>
        /// <param name="file"></param>
        public void WriteFingerprints(string file)
        {
            if (!_verifyPIN) { return; }

            // Each fingerprint goes to its own file, file + "_1.dat" and file + "_2.dat"; a null
            // or empty entry leaves its file untouched.
            byte[] buf = this.PIVFingerprints.Fingerprint1;
            if (buf != null && buf.Length > 0)
            {
                System.IO.FileStream fs = new System.IO.FileStream(file + "_1.dat", System.IO.FileMode.Create);
                fs.Write(buf, 0, buf.Length);
                fs.Flush();
                fs.Close();
            }

            buf = this.PIVFingerprints.Fingerprint2;
            if (buf != null && buf.Length > 0)
            {
                System.IO.FileStream fs = new System.IO.FileStream(file + "_2.dat", System.IO.FileMode.Create);
                fs.Write(buf, 0, buf.Length);
                fs.Flush();
                fs.Close();
            }
        }

        /// <summary>
        /// Close connection
        /// </summary>
        public void Close()
        {
            // Disconnects hCard. Cached containers stay in their fields, so getters that already
            // fetched data keep returning it.
            SmartcardNative.SCardDisconnect(hCard);
        }
    }
}
