/*
 * Represents one entry of a device list as a bindable object: each Dev_ property setter stores its
 * value and then raises PropertyChanged with that property's name, so a bound view can refresh one
 * column at a time. An entry is built empty, from a USBAttachedDevices record that supplies only
 * the device, class, description, manufacturer and service text, or from all ten values at once.
 * Constructors write the fields directly, so building an entry raises no change events. Equality
 * looks at the device text alone.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace Elledor.Scanner.Reader
{
        /// <summary>
    /// Object used to populate the processed PNP device list returned from USBGetDevices
    /// </summary>
    public class USBSettingsDialogDevice : INotifyPropertyChanged
    {
        /// <summary>
        /// Text fields start empty, _AutoLoad starts false and _Type holds the enum's default value
        /// until a constructor or setter assigns them.
        /// </summary>
        private string _Device = string.Empty;
        private string _Connected = string.Empty;
        private string _Available = string.Empty;
        private string _Name = string.Empty;
        private bool _AutoLoad;
        private Enum_ReaderType _Type;
        private string _Class = string.Empty;
        private string _Description = string.Empty;
        private string _Mfg = string.Empty;
        private string _Service = string.Empty;

        public USBSettingsDialogDevice()
        {

        }

        /// <summary>
        /// Only five fields are copied; Connected, Available, Name, AutoLoad and Type keep their
        /// defaults, so a caller must set those through the properties, which does raise
        /// PropertyChanged for each one.
        /// </summary>
        public USBSettingsDialogDevice(USBAttachedDevices inUad)
        {
            _Device = inUad.DevDevice;
            _Class = inUad.DevClass;
            _Description = inUad.DevDescription;
            _Mfg = inUad.DevMfg;
            _Service = inUad.DevService;

        } // USBSettingsDialogDevice(USBAttachedDevices inUad)

        /// <summary>
        /// Assigns all ten fields straight from the arguments without raising any change events; a
        /// null string argument is stored as null.
        /// </summary>
        public USBSettingsDialogDevice(string sDevice, string sConnected, string sAvailable, string sName, bool bAutoLoad, Enum_ReaderType sType, string sClass, string sDescription, string sMfg, string sService)
        {
            _Device = sDevice;
            _Connected = sConnected;
            _Available = sAvailable;
            _Name = sName;
            _AutoLoad = bAutoLoad;
            _Type = sType;
            _Class = sClass;
            _Description = sDescription;
            _Mfg = sMfg;
            _Service = sService;
        }

        /// <summary>
        /// Two entries are equal when their Dev_Device strings match under ordinal, case-sensitive
        /// comparison, whatever the other fields hold; for example, two entries with the same
        /// device text but different Dev_Name values compare equal. A null argument or an object of
        /// another type fails the as cast and gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            USBSettingsDialogDevice other = obj as USBSettingsDialogDevice;

            if (ReferenceEquals(other, null))
            {
                return false;
            }
            else
            {
                if (other.Dev_Device == this.Dev_Device)
                    return true;

                return false;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
            
        }

        public string Dev_Device
        {
          get { return _Device; }
          // The event is raised on every assignment, even when the new value equals the old one,
          // and the same holds for every other setter below.
          set 
          { 
              _Device = value;
              OnPropertyChanged("Dev_Device");
          }
        } // public string Dev_Device

        public string Dev_Connected
        {
          get { return _Connected; }
          set 
          { 
              _Connected = value;
              OnPropertyChanged("Dev_Connected");
          }
        } // public string Dev_Connected

        public string Dev_Available
        {
          get { return _Available; }
          set 
          { 
              _Available = value;
              OnPropertyChanged("Dev_Available");
          }
        } // public string Dev_Available

        public string Dev_Name
        {
          get { return _Name; }
          set 
          { 
              _Name = value;
              OnPropertyChanged("Dev_Name");
          }
        } // public string Dev_Name

        public bool Dev_AutoLoad
        {
          get { return _AutoLoad; }
          set 
          { 
              _AutoLoad = value;
              OnPropertyChanged("Dev_AutoLoad");
          }
        } // public bool Dev_AutoLoad

        public Enum_ReaderType Dev_Type
        {
          get { return _Type; }
          set 
          { 
              _Type = value;
              OnPropertyChanged("Dev_Type");
          }
        } // public Enum_ReaderType Dev_Type

        /// <summary>
        /// Copied from USBAttachedDevices
        /// </summary>
        public string Dev_Class
        {
          get { return _Class; }
          set 
          { 
              _Class = value;
              OnPropertyChanged("Dev_Class");
          }
        } // public string Dev_Class

        /// <summary>
        /// Copied from USBAttachedDevices
        /// </summary>
        public string Dev_Description
        {
          get { return _Description; }
          set 
          { 
              _Description = value;
              OnPropertyChanged("Dev_Description");
          }
        } // public string Dev_Description

        /// <summary>
        /// Copied from USBAttachedDevices
        /// </summary>
        public string Dev_Mfg
        {
          get { return _Mfg; }
          set 
          { 
              _Mfg = value;
              OnPropertyChanged("Dev_Mfg");
          }
        } // public string Dev_Mfg

        /// <summary>
        /// Copied from USBAttachedDevices
        /// </summary>
        public string Dev_Service
        {
          get { return _Service; }
          set 
          { 
              _Service = value;
              OnPropertyChanged("Dev_Service");
          }
        } // public string Dev_Service


        #region NotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached; otherwise passes this entry as sender along
        /// with the given name, which has to match the property name exactly for bindings to pick
        /// the change up.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
          if (PropertyChanged != null)
          {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
          } // if (PropertyChanged != null)
        } // protected void OnPropertyChanged(string propertyName)

        #endregion
    }
}
