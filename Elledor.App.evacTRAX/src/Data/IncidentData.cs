/*
 * Holds four named identifiers that together describe an incident context: the incident, the
 * device, an external incident and an incident assignment. Each one is a mutable NamedID that the
 * class owns and exposes by reference. Copying and cloning build fresh NamedID instances, so a
 * copy can be changed without touching its source. Equality and hashing combine the per-field
 * NamedID equality, which compares ID, name and code but not ordinal.
 */
using System;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Views.Incident;

namespace Elledor.App.evacTRAX.Data
{
    internal class IncidentData : IIncidentData, ICloneable, IEquatable<IncidentData>
    {
#region Public Operators
        /// <summary>
        /// Two null references compare equal; a null left side against a non-null right side is
        /// unequal, and otherwise the value Equals decides.
        /// </summary>
        public static bool operator ==(IncidentData l, IncidentData r)
        {
            return (ReferenceEquals(l, r) || ((!ReferenceEquals(l, null)) && l.Equals(r)));
        }
        public static bool operator !=(IncidentData l, IncidentData r)
        {
            return ((!ReferenceEquals(l, r)) && (ReferenceEquals(l, null) || (!l.Equals(r))));
        }
#endregion


#region Private Members
        private NamedID _incident;
        private NamedID _device;

        private NamedID _extIncident;
        private NamedID _incAssignment;
#endregion


#region Constructor
        /// <summary>
        /// Starts every field as an empty NamedID (ID int.MinValue, blank name and code), so the
        /// properties never return null.
        /// </summary>
        public IncidentData()
        {
            _extIncident = new NamedID();
            _incAssignment = new NamedID();

            _incident = new NamedID();
            _device = new NamedID();
        }

        /// <summary>
        /// Deep copy: each field gets its own new NamedID, so later Set calls on the copy leave the
        /// source unchanged; data must not be null.
        /// </summary>
        public IncidentData(IncidentData data)
        {
            _extIncident = new NamedID(data._extIncident);
            _incAssignment = new NamedID(data._incAssignment);

            _incident = new NamedID(data._incident);
            _device = new NamedID(data._device);
        }
#endregion


#region Public Properties
        /// <summary>
        /// Returns the owned instance itself, so callers change this object's state by mutating the
        /// returned NamedID in place.
        /// </summary>
        public NamedID Incident
        {
            get { return _incident; }
        }

        public NamedID Device
        {
            get { return _device; }
        }

        public NamedID ExternalIncident
        {
            get { return _extIncident; }
        }

        public NamedID IncidentAssignment
        {
            get { return _incAssignment; }
        }
#endregion


#region Public Methods
        public override bool Equals(object obj)
        {
            return (obj is IncidentData && Equals((IncidentData)obj));
        }

        /// <summary>
        /// Uses NamedID's == on each field, so two objects whose fields differ only in Ordinal
        /// count as equal.
        /// </summary>
        public bool Equals(IncidentData data)
        {
            return ((data != null) &&
                (data._incAssignment == _incAssignment) &&
                (data._incident == _incident) &&
                (data._device == _device) &&
                (data._extIncident == _extIncident));
        }

        /// <summary>
        /// XOR of the field hashes stays consistent with Equals because NamedID's hash also ignores
        /// Ordinal.
        /// </summary>
        public override int GetHashCode()
        {
            return (_incident.GetHashCode() ^ _device.GetHashCode() ^ _extIncident.GetHashCode() ^ _incAssignment.GetHashCode());
        }

        public object Clone()
        {
            return new IncidentData(this);
        }
#endregion
    }
}
