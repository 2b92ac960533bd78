using System;

namespace Elledor.Common.Pii
{
    /// <summary>
    /// Represents physician information.
    /// </summary>
    public sealed class PhysicianInfo : ICloneable, IEquatable<PhysicianInfo>
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the PhysicianInfo class as a copy of the specified object.
        /// </summary>
        /// <param name="info">PhysicianInfo instance to copy.</param>
        public PhysicianInfo(PhysicianInfo info)
        {
            // The copy shares the same PhoneNumber reference as the source.
            if (info == null)
                throw new ArgumentNullException();

            this._name = info._name;
            this._phoneNumber = info._phoneNumber;
        }

        /// <summary>
        /// Initializes a new instance of the PhysicianInfo class with the specified values.
        /// </summary>
        /// <param name="name">Name of the physician.</param>
        /// <param name="number">Physician's phone number.</param>
        public PhysicianInfo(string name, PhoneNumber number)
        {
            this.Name = name;
            this.PhoneNumber = number;
        }

        #endregion


        #region Parameters

        /// <summary>
        /// Gets or sets the name of the physician.
        /// </summary>
        public string Name
        {
            get { return this._name; }
            // Null becomes an empty string, which keeps GetHashCode from failing on the name.
            set { this._name = value == null ? string.Empty : value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the phone number of the physician.
        /// </summary>
        public PhoneNumber PhoneNumber
        {
            get { return this._phoneNumber; }
            set { this._phoneNumber = value; }
        }

        #endregion


        #region Interface Implementation

        #region ICloneable Members

        /// <summary>
        /// Returns a copy of this instance.
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            return new PhysicianInfo(this);
        }

        #endregion

        #endregion


        #region Overridden Methods

        /// <summary>
        /// Returns a combination of the hashcodes of the different values.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Equal names and equal phone numbers give equal hashes, which matches Equals.
            int hCode = this._name.GetHashCode();
            if (this._phoneNumber != null) hCode ^= this._phoneNumber.GetHashCode();

            return hCode;
        }

        /// <summary>
        /// Checks the equivalence of this instance with the specified object.
        /// </summary>
        /// <param name="obj">Object to check against.</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return (obj is PhysicianInfo) && this.Equals((PhysicianInfo)obj);
        }


        #region IEquatable<PhysicianInfo> Members

        /// <summary>
        /// Checks the equivalence of this instance with the specified PhysicianInfo instance.
        /// </summary>
        /// <param name="info">PhysicianInfo instance to check against.</param>
        /// <returns></returns>
        public bool Equals(PhysicianInfo info)
        {
            // Phone numbers are compared with ==, so equality depends on the PhoneNumber operator;
            // with none defined it is reference equality.
            return info != null && info._name == this._name && info._phoneNumber == this._phoneNumber;
        }

        #endregion

        #endregion


        private string _name;
        private PhoneNumber _phoneNumber;
    }
}
