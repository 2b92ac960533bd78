using System;
using System.Xml;
namespace Elledor.Common.Pii
{
    /// <summary>
    /// Base class for all types of identification cards.
    /// </summary>
    internal abstract class IdentificationBase : PropertyCollection, IIdentityCard
    {
        #region OnHandleElement
        /// <summary>
        /// Handles additional elements during XML parsing. Supposed to be overriden by the descendants.
        /// </summary>
        /// <returns>true if the element is recognized; false otherwise</returns>
        protected abstract bool OnHandleElement(System.Xml.XmlReader xReader);
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the IdentificationBase class.
        /// </summary>
        /// <param name="additionalProps">Number of additional properties.</param>
        protected IdentificationBase(int additionalProps) : base(additionalProps+1)
        {
            // A new card counts as identity by default, and its source is unknown until it is read
            // or set.
            _identity = true;
            _source = IdSource.Unknown;
        }
        /// <summary>
        /// Initializes a new instance of the IdentificationBase class.
        /// </summary>
        /// <param name="idCard">An IIdentityCard that will be the source of the property values.</param>
        /// <param name="additionalProps">Number of additional properties.</param>
        protected IdentificationBase(IIdentityCard idCard, int additionalProps) : base(additionalProps+1)
        {
            // Expires is stored in the property collection, while Identity and Source live in
            // fields outside it, so each is copied separately.
            Expires		= idCard.Expires;
			_identity	= idCard.Identity;
            _source     = idCard.Source;
        }
        /// <summary>
        /// Initializes a new instance of the IdentificationBase class.
        /// </summary>
        /// <param name="idCard">An IdentificationBase that will be the source of the property values.</param>
        protected IdentificationBase(IdentificationBase idCard) : base(idCard)
        {
            // The base copy constructor copies the collected properties, so only the two fields
            // kept outside the collection need copying here.
            _identity   = idCard._identity;
			_source     = idCard._source;
        }
        #endregion
        #region IIdentityCard Members

        #region Expires
        /// <summary>
        /// Gets or sets the date and time when the card expires.
        /// If time portion is not specified then assumed end of the day.
        /// </summary>
        /// <seealso cref="IIdentityCard"/>
        public DateTime Expires
        {
            get { return GetDateTime("Expires"); }
            set { SetDateTime("Expires", value); }
        }
        #endregion
        #region Identity
        private bool _identity;
        /// <summary>
        /// Gets or sets a value indicating whether this card is considered an item of identity.
        /// </summary>
        /// <seealso cref="IIdentityCard"/>
        public bool Identity
        {
            get { return _identity; }
            set { _identity = value; }
        }
        #endregion
        #region Source
        private Elledor.Common.Pii.IdSource _source;
        /// <summary>
        /// Gets or sets the source where the information comes from authenticating the card.
        /// </summary>
        /// <seealso cref="IIdentityCard"/>
        public IdSource Source
        {
            get { return _source; }
            set { _source = value; }
        }
        #endregion
        #endregion
        #region PropertyCollection Members
        /// <summary>
        /// Gets element name derived from the real type name.
        /// </summary>
        protected override string ElementName { get { return this.GetType().Name; } }
        #endregion
        #region MarkupWriter Members
        #region OnBeginWriteXml
        /// <summary>
        /// Called by WriteXml before actual writing of child elements.
        /// </summary>
        /// <param name="xWriter">The XmlWriter that receives all markup.</param>
        protected override void OnBeginWriteXml(XmlWriter xWriter)
        {
            // WriteValue writes the boolean in XML form ("true" or "false"), which
            // ReadContentAsBoolean reads back.
            xWriter.WriteStartAttribute("Identity"); xWriter.WriteValue(_identity); xWriter.WriteEndAttribute();
            // Source is written by enum name; the reader parses it case-insensitively.
            xWriter.WriteAttributeString("Source", _source.ToString());
        }
        #endregion
        #region ReadXml
        /// <summary>
        /// The method cylces through the attributes and the child elements looking for recognizable data to set object properties.
        /// </summary>
        /// <param name="xReader">The XmlReader that provides data.</param>
        internal void ReadXml(XmlReader xReader)
        {
            // Does nothing unless the reader is positioned on a start element.
            if (!xReader.IsStartElement()) return;
            // An empty element carries no children, and its attributes are then ignored, so an
            // empty card element keeps the default Identity and Source.
            if (xReader.IsEmptyElement) { xReader.Skip(); return; }
            // Attributes must be read before the subtree reader is created, while the reader is
            // still on the card element.
            while (xReader.MoveToNextAttribute())
            {
                // An unknown Source name makes Enum.Parse throw ArgumentException and aborts the
                // read.
                if (xReader.Name == "Identity") _identity = xReader.ReadContentAsBoolean();
                else if (xReader.Name == "Source")
                    _source = (IdSource)Enum.Parse(typeof(IdSource), xReader.ReadContentAsString(), true);
            }
            // Returns from the attributes to the element so that ReadSubtree starts at the card
            // element.
            xReader.MoveToElement();
            // The subtree reader confines the loop to this card; disposing it leaves the outer
            // reader at the card's end tag.
            using (XmlReader xmlReader = xReader.ReadSubtree())
            {
                // Read moves onto the card element and ReadStartElement steps past it to the first
                // child.
                xmlReader.Read(); xmlReader.ReadStartElement();
                do
                {
                    // Each branch consumes its element, so the loop condition checks for a
                    // following start element before advancing.
                    if (xmlReader.IsStartElement("Expires"))  Expires = PiiHelper.ParseDate(xmlReader.ReadString());
                    else if (!OnHandleElement(xmlReader))   xmlReader.Skip();
                } while (xmlReader.IsStartElement() || xmlReader.Read());
            }
        }
        #endregion
        #endregion
    }
}
