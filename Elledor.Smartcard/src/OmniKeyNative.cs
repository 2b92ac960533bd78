using System;
using System.Runtime.InteropServices;

namespace Elledor.Smartcard
{
    /// <summary>
    /// This is wrapper for Omnikey power API library used to control
    /// antenna power function. This function is required for one card
    /// reader supporting dual technology(13.56Mhz and 125Khz) antenna.
    /// Currently, this function is only required for Integtrator of slot
    /// machine as to save the cost and space of a dual technology card
    /// reder. The function only enabled when an Omtnikey one card reader
    /// environment variable setting is setup as evidence of device
    /// dependency.
    /// </summary>
    public class OmniKeyNative
    {
        private uint hSmartcard;

        public static Byte SCARD_POWERAPI_SUCCESS = 1;

        #region DLL API

        [DllImport("okpwrce.dll", CharSet = CharSet.Auto, SetLastError = true)] 
        extern static Byte OKPWR_AntennaOff(UInt32 hReader);

        [DllImport("okpwrce.dll", CharSet = CharSet.Auto, SetLastError = true)] 
        extern static Byte OKPWR_AntennaOn(UInt32 hReader);

        [DllImport("okpwrce.dll", CharSet = CharSet.Auto, SetLastError = true)] 
        extern static Byte OKPWR_CloseReader(UInt32 hReader);

        [DllImport("okpwrce.dll", CharSet = CharSet.Auto, SetLastError = true)] 
        extern static Byte OKPWR_IdleOff(UInt32 hReader);

        [DllImport("okpwrce.dll", CharSet = CharSet.Auto, SetLastError = true)] 
        extern static Byte OKPWR_IdleOn(UInt32 hReader, Byte uchLedMode);

        [DllImport("okpwrce.dll", CharSet = CharSet.Auto, SetLastError = true)] 
        extern static Byte OKPWR_OpenReader([MarshalAs(UnmanagedType.LPTStr)] String strReaderName, ref UInt32 hReader);
        #endregion

        public uint SmartcardId
        {
            get { return hSmartcard; }
        }

        /// <summary>
        /// Enable antenna for 13.56M used for slot machine
        /// integrator with OmniKey card reader(Model 6121/R31/3121/3021)
        /// which is dual technology environment variable of the 125Khz
        /// must not be exsting when calling this funciton.
        /// </summary>
        /// <param name="reader">Smartacard reader device name.</param>
        public void EnableAntenna(string reader)
        {
            try
            {
                if (OKPWR_OpenReader(reader, ref hSmartcard) == SCARD_POWERAPI_SUCCESS)
                {
                    if (OKPWR_AntennaOn(hSmartcard) != SCARD_POWERAPI_SUCCESS)
                    {
                        throw new Exception("Enable OmniKey AntennaOn error!");
                    }
                }
                else
                {
                    hSmartcard = 0;
                    throw new Exception("Openning OmniKey SmartCard reader device failed!");
                }
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this line.
                throw ex;
            }
            finally
            {
                CloseReader();
            }
        }

        /// <summary>
        /// Disable antenna for 13.56M used for slot machine
        /// integrator with OmniKey card reader(Model 6121/R31/3121/3021)
        /// which is dual technology environment variable of the 125Khz
        /// must not be exsting when calling this funciton.
        /// </summary>
        /// <param name="reader">Smartacard reader device name.</param>
        public void DisableAntenna(string reader)
        {
            try
            {

                if (OKPWR_OpenReader(reader, ref hSmartcard) == SCARD_POWERAPI_SUCCESS)
                {
                    if (OKPWR_AntennaOff(hSmartcard) != SCARD_POWERAPI_SUCCESS)
                    {
                        throw new Exception("Enable OmniKey AntennaOn error!");
                    }
                }
                else
                {
                    throw new Exception("Openning OmniKey SmartCard reader device failed!");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CloseReader();
            }
        }

        /// <summary>
        /// Close smartcard reader.
        /// </summary>
        private void CloseReader()
        {
            try
            {
                if ((hSmartcard != 0) && (OKPWR_CloseReader(hSmartcard) != SCARD_POWERAPI_SUCCESS))
                {
                    throw new Exception("Closing SmartCard reader device failed!");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (hSmartcard != 0) 
                { 
                    hSmartcard = 0;
                }
            }
        }
    }
}
