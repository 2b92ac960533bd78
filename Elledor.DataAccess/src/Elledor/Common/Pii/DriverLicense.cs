using System;
using System.Xml;
namespace Elledor.Common.Pii
{
    /// <summary>
    /// Represents driver license identity document.
    /// </summary>
    internal sealed class DriverLicense : IdentificationBase, IDriverLicense
    {
        /// <summary>
        /// Initializes a new instance of the DriverLicense class.
        /// </summary>
        public DriverLicense() : base(3) { ExcludeFromXml("StateName", true); }
        /// <summary>
        /// Initializes a new instance of the DriverLicense class.
        /// </summary>
        /// <param name="license">An IDriverLicense that will be the source of the property values.</param>
        public DriverLicense(IDriverLicense license) : base(license, 3)
        {
            // StateName is kept but never written to XML; OnHandleElement does not read it either,
            // so it does not survive a round trip.
            ExcludeFromXml("StateName", true);
            Issued      = license.Issued;
			Number      = license.Number;
			// Three additional properties (Issued, Number, StateCode) are declared in the base
			// call; StateName is the fourth.
			StateCode   = license.StateCode;
			StateName   = license.StateName;
        }
        /// <summary>
        /// Initializes a new instance of the DriverLicense class.
        /// </summary>
        /// <param name="license">A DriverLicense that will be the source of the property values.</param>
        internal DriverLicense(DriverLicense license) : base(license) { }

        #region IDriverLicense Members
        #region Issued
        /// <summary>
        /// Gets or sets the date of issue. If time portion is not specified, then assumed beginning of the day.
        /// </summary>
        /// <seealso cref="IDriverLicense"/>
        public DateTime Issued
        {
            get { return GetDateTime("Issued"); }
            set { SetDateTime("Issued", value); }
        }
        #endregion
        #region Number
        /// <summary>
        /// Gets or sets the license number.
        /// </summary>
        /// <seealso cref="IDriverLicense"/>
        public string Number
        {
            get { return GetString("Number"); }
            set { SetString("Number", value); }
        }
        #endregion
        #region StateCode
        /// <summary>
        /// Gets or sets a valid data source code of the state that issued the license. 
        /// Typically, this should correspond to the USPS abbreviation.
        /// </summary>
        /// <seealso cref="IDriverLicense"/>
        public string StateCode
        {
            get { return GetString("StateCode"); }
            set { SetString("StateCode", value); }
        }
        #endregion
        #region StateName
        /// <summary>
        /// Gets or sets the name of the state that issued the license.
        /// </summary>
        /// <seealso cref="IDriverLicense"/>
        public string StateName
        {
            get { return GetString("StateName"); }
            set { SetString("StateName", value); }
        }
        #endregion
        #endregion
        #region Overrides
        /// <summary>
        /// Creates a copy of the DriverLicense object.
        /// </summary>
        /// <returns>Copy of the object.</returns>
        public override object Clone() { return new DriverLicense(this); }
        /// <summary>
        /// Returns false for unknown elements so that the base reader skips them.
        /// </summary>
        protected override bool OnHandleElement(XmlReader xReader)
        {
            // Handles only the license fields; Expires is handled by the base reader before this
            // is called.
            if (xReader.IsStartElement("Issued"))       Issued      = PiiHelper.ParseDate(xReader.ReadString());
            else if (xReader.IsStartElement("Number"))  Number      = xReader.ReadString();
            else if (xReader.IsStartElement("StateCode")) StateCode = xReader.ReadString();
            else return false;
            // The recognized branch has already consumed the element with ReadString.
            return true;
        }
        #endregion
    }
}
