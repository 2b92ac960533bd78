/*
 * Describes one piece of equipment as a resource, adding make, model, description, type, a
 * manufacture date number and an in-service date, filled directly or from a TraxEquipment record.
 * String fields pass through GetStringValue. The public MfgDate setter enforces the MAX_MFGDATE
 * limit, while the record constructor goes through MfgDateInt, which maps values below 1 to the
 * unset value 0.
 */
using System;
using Elledor.App.Command.Conduit.Properties;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.App.Command.Conduit
{
    public sealed class EquipmentInfo : ResourceInfo, IEquipmentInfo
    {
        public const uint MAX_MFGDATE = 9999;
        string _make, _model, _desc, _type;
        uint _mfgdate;

        public string Make
        {
            get { return _make; }
            set { _make = GetStringValue(value); }
        }

        public string Model
        {
            get { return _model; }
            set { _model = GetStringValue(value); }
        }

        public string Description
        {
            get { return _desc; }
            set { _desc = GetStringValue(value); }
        }

        public string Type
        {
            get { return _type; }
            set { _type = GetStringValue(value); }
        }

        public uint MfgDate
        {
            get { return _mfgdate; }
            set
            {
                // A value above 9999 throws with the formatted resource message, and the stored
                // value stays unchanged. 0 is accepted and reads back through MfgDateInt as
                // int.MinValue.
                if (value > MAX_MFGDATE)
                {
                    throw new ArgumentException(string.Format(Resources.ErrEquipmentMfgDate, MAX_MFGDATE));
                }

                _mfgdate = value;
            }
        }

        public int MfgDateInt
        {
            // Stored 0 means unset. Example: 0 reads as int.MinValue, and 1998 reads as 1998.
            get { return _mfgdate >= 1 ? (int)_mfgdate : int.MinValue; }
            // Zero or negative input stores 0. Example: -5 becomes 0 and later reads as
            // int.MinValue.
            private set { _mfgdate = (uint)(value < 1 ? 0 : value); }
        }

        DateTime _serviceDate = DateTime.MinValue;
        public DateTime InServiceDate
        {
            get { return _serviceDate; }
            set { _serviceDate = value; }
        }

        public EquipmentInfo()
        {
        }

        public EquipmentInfo(TraxEquipment equipment)
        {
            Description = equipment.Description;
            IdentityCode = equipment.IdentityCode;
            InServiceDate = equipment.InServiceDate;
            Make = equipment.MfgMake;
            // Assigned through MfgDateInt so that a record value below 1 becomes 0 instead of
            // being cast directly to uint.
            MfgDateInt = equipment.MfgDate;
            Model = equipment.Model;
            Type = equipment.Type;
            TraxID = equipment.TraxID;
        }
    }
}
