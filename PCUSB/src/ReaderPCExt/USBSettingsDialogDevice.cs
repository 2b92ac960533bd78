/*
 * Holds one entry of a processed Plug and Play device list as ten text values, each exposed
 * through a matching Dev_ property with a plain getter and setter. An entry is filled either
 * property by property after the parameterless constructor, or all at once through the
 * ten-argument constructor. No value is checked, converted or compared, and nothing is raised when
 * a property changes, so readers see exactly the text last stored.
 */
using System;
using System.Linq;

namespace Elledor.Scanner.Reader.ReaderPCExt
{
    /// <summary>
    /// Object used to populate the processed PNP device list returned from USBGetDevices
    /// </summary>
    public class USBSettingsDialogDevice
    {
        /// <summary>
        /// Every field starts as an empty string, so an entry built with the parameterless
        /// constructor returns empty text rather than null from each property until a setter
        /// assigns it.
        /// </summary>
        private string _Device = string.Empty;
        private string _Connected = string.Empty;
        private string _Available = string.Empty;
        private string _Name = string.Empty;
        private string _AutoLoad = string.Empty;
        private string _Type = string.Empty;
        private string _Class = string.Empty;
        private string _Description = string.Empty;
        private string _Mfg = string.Empty;
        private string _Service = string.Empty;

        /// <summary>
        /// Leaves every field at its empty-string default; callers are expected to fill the entry
        /// through the properties afterwards.
        /// </summary>
        public USBSettingsDialogDevice()
        {

        }

        /// <summary>
        /// Arguments are stored as given, in the same order as the fields, with no checks; passing
        /// null replaces the empty-string default with null. AutoLoad and Type are kept as text
        /// here rather than as a flag or an enum.
        /// </summary>
        public USBSettingsDialogDevice(string sDevice, string sConnected, string sAvailable, string sName, string sAutoLoad, string sType, string sClass, string sDescription, string sMfg, string sService)
        {
            _Device = sDevice;
            _Connected = sConnected;
            _Available = sAvailable;
            _Name = sName;
            _AutoLoad = sAutoLoad;
            _Type = sType;
            _Class = sClass;
            _Description = sDescription;
            _Mfg = sMfg;
            _Service = sService;
        }

        public string Dev_Device
        {
          get { return _Device; }
          set { _Device = value; }
        } // public string Dev_Device

        public string Dev_Connected
        {
          get { return _Connected; }
          set { _Connected = value; }
        } // public string Dev_Connected

        public string Dev_Available
        {
          get { return _Available; }
          set { _Available = value; }
        } // public string Dev_Available

        public string Dev_Name
        {
          get { return _Name; }
          set { _Name = value; }
        } // public string Dev_Name

        public string Dev_AutoLoad
        {
          get { return _AutoLoad; }
          set { _AutoLoad = value; }
        } // public string Dev_AutoLoad

        public string Dev_Type
        {
          get { return _Type; }
          set { _Type = value; }
        } // public string Dev_Type

        public string Dev_Class
        {
          get { return _Class; }
          set { _Class = value; }
        } // public string Dev_Class

        public string Dev_Description
        {
          get { return _Description; }
          set { _Description = value; }
        } // public string Dev_Description

        public string Dev_Mfg
        {
          get { return _Mfg; }
          set { _Mfg = value; }
        } // public string Dev_Mfg

        public string Dev_Service
        {
          get { return _Service; }
          set { _Service = value; }
        } // public string Dev_Service
    }
}
