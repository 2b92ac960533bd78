namespace Elledor.Web.Common
{
    using System;
    using System.Xml;

    /// <summary>
    /// Plain holder for three codes and a TraxId. The parameterless constructor leaves every code
    /// null and TraxId at 0.
    /// </summary>
    internal class OrganizationInfo
    {
        /// <summary>
        /// The _code.
        /// </summary>
        private string _code;

        /// <summary>
        /// The _state.
        /// </summary>
        private string _state;

        /// <summary>
        /// The _type.
        /// </summary>
        private string _type;

        private int _traxId;

        /// <summary>
        /// Initializes a new instance of the <see cref="OrganizationInfo"/> class. 
        /// Initializes a new instance of the <see cref="OrganizationInfo"/> class.
        /// </summary>
        public OrganizationInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrganizationInfo"/> class. 
        /// Initializes a new instance of the <see cref="OrganizationInfo"/> class.
        /// </summary>
        /// <param name="identityCode">
        /// The identity code.
        /// </param>
        public OrganizationInfo(int traxId, string identityCode, string stateTerritoryCode, string typeCode)
        {
            // No argument is checked, so null or empty codes are stored as given and later reach
            // WriteXml.
            _code = identityCode;
            _state = stateTerritoryCode;
            _type = typeCode;
            _traxId = traxId;
        }

        /// <summary>
        /// The TraxId.
        /// </summary>
        public int TraxId
        {
            get
            {
                return _traxId;
            }

            set
            {
                _traxId = value;
            }
        }

        /// <summary>
        /// The IdentityCode.
        /// </summary>
        public string IdentityCode
        {
            get
            {
                return _code;
            }

            set
            {
                _code = value;
            }
        }

        /// <summary>
        /// The StateTerritoryCode.
        /// </summary>
        public string StateTerritoryCode
        {
            get
            {
                return _state;
            }

            set
            {
                _state = value;
            }
        }

        /// <summary>
        /// Gets or sets TypeCode.
        /// </summary>
        public string TypeCode
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// The write xml.
        /// </summary>
        /// <param name="w">
        /// The w.
        /// </param>
        public void WriteXml(XmlWriter w)
        {
            // Writes one self-contained Organization element whose children always come in the
            // order IdentityCode, StateTerritoryCode, TypeCode. TraxId is never written, so it is
            // lost if an object is rebuilt from this XML.
            w.WriteStartElement("Organization");
            w.WriteElementString("IdentityCode", _code);
            w.WriteElementString("StateTerritoryCode", _state);
            w.WriteElementString("TypeCode", _type);
            w.WriteEndElement();
        }
    }
}
