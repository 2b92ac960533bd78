using System;
using System.Text.RegularExpressions;
using System.Xml;
namespace Elledor.Common.Pii
{
    /// <summary>
    /// Represents a credit card.
    /// </summary>
    internal sealed class CreditCard : IdentificationBase, ICreditCard
    {
        /// <summary>
        /// Initializes a new instance of the CreditCard class.
        /// </summary>
        public CreditCard() : base(2) { }
        /// <summary>
        /// Initializes a new instance of the CreditCard class.
        /// </summary>
        /// <param name="card">An ICreditCard that will be the source of the property values.</param>
        public CreditCard(ICreditCard card) : base(card, 2)
        {
			// These go through the Account setter, so the source's value is filtered and truncated
			// again.
			Account		= card.Account;
			Issuer		= card.Issuer;
        }
        /// <summary>
        /// Initializes a new instance of the CreditCard class.
        /// </summary>
        /// <param name="card">A CreditCard that will be the source of the property values.</param>
        internal CreditCard(CreditCard card) : base(card) {}

        #region ICreditCard Members
        #region Account
        /// <summary>
        /// Gets or sets the last four digits of the credit card account number.
        /// </summary>
        /// <seealso cref="ICreditCard"/>
        public string Account
        {
            get { return GetString("Account"); }
            set
            {
                if (value != null)
                {
                    // Strips every character outside 0-9; "1234-56" becomes "123456".
                    value = Regex.Replace(value, "[^0-9]+", String.Empty); // leave digits
                    // Keeps at most the last four characters, so "123456" is stored as "3456"; a
                    // value with nothing left is stored as null.
                    if (value.Length > 4) this["Account"] = value.Substring(value.Length - 4);
                    else if (value.Length < 1) this["Account"] = null;
                    else this["Account"] = value;
                }
                else this["Account"] = null;
            }
        }
        #endregion
        #region Issuer
        /// <summary>
        /// Gets or sets the issuer of the credit card, just the human readable name of the credit card issuing company.
        /// </summary>
        /// <seealso cref="ICreditCard"/>
        public string Issuer
        {
            get { return GetString("Issuer"); }
            set { SetString("Issuer", value); }
        }
        #endregion
        #endregion
        #region Overrides
        /// <summary>
        /// Creates a copy of the CreditCard object.
        /// </summary>
        /// <returns>Copy of the object.</returns>
        public override object Clone() { return new CreditCard(this); }
        /// <summary>
        /// The account text read from XML is filtered by the same setter rules.
        /// </summary>
        protected override bool OnHandleElement(XmlReader xReader)
        {
            if (xReader.IsStartElement("Account"))          Account = xReader.ReadString();
            else if (xReader.IsStartElement("Issuer"))      Issuer = xReader.ReadString();
            else return false;
            return true;
        }
        #endregion
    }
}
