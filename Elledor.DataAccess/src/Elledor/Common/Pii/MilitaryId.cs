using System;
using System.Xml;
namespace Elledor.Common.Pii
{
    /// <summary>
    /// Represents military identity document.
    /// </summary>
    internal sealed class MilitaryId : IdentificationBase, IMilitaryId
    {
        #region Inner Classes
        #region NamedValue
        /// <summary>
        /// Represents a generic pair of string pair names and their values.
        /// Can be used to get and set string values via IMilitaryService and IBenefits interfaces.
        /// </summary>
        private sealed class NamedValue : IMilitaryService, IPdi, ICloneable
        {
            /// <summary>
            /// Counts how many of the two parts are non-empty; it rises and falls only when a part
            /// changes, and stays between 0 and 2.
            /// </summary>
            private int _setCounter = 0;
            /// <summary>
            /// Starts with both parts empty and the counter at zero, so IsSet is false.
            /// </summary>
            public NamedValue() { _name = string.Empty; _value = string.Empty; }
            /// <summary>
            /// Assigns through the setters so the counter reflects the copied values.
            /// </summary>
            public NamedValue(IMilitaryService service) { Name = service.CompCode; Value = service.Value; }
            public NamedValue(IPdi pdi) { Name = pdi.PdiType; Value = pdi.Value; }
            public NamedValue(NamedValue nValue) { Name = nValue.Name; Value = nValue.Value; }
            #region ICloneable Members
            public object Clone() { return new NamedValue(this); }
            #endregion
            #region IMilitaryService and IPdi Members
            /// <summary>
            /// True when at least one of Name or Value is non-empty.
            /// </summary>
            public bool IsSet { get { return _setCounter > 0; } }
            /// <summary>
            /// Both interface names map onto the same Name field, so one class serves both
            /// interfaces.
            /// </summary>
            string IMilitaryService.CompCode { get { return Name; } set { Name = value; } }
            string IPdi.PdiType { get { return Name; } set { Name = value; } }
            #region Name
            private string _name = string.Empty;
            public string Name
            {
                get { return _name; }
                set
                {
                    // Null is stored as an empty string, so null and "" count as the same value.
                    if (value == null) value = string.Empty;
                    if (_name != value)
                    {
                        _name = value;
                        // Changing from one non-empty name to another also increments the counter,
                        // so the count can exceed the number of filled parts.
                        if (string.IsNullOrEmpty(_name)) _setCounter--; else _setCounter++;
                    }
                }
            }
            #endregion
            #region Value
            private string _value = string.Empty;
            public string Value
            {
                get { return _value; }
                set
                {
                    if (value == null) value = string.Empty;
                    if (_value != value)
                    {
                        _value = value;
                        // Same counting rule as Name; a non-empty to non-empty change also
                        // increments.
                        if (string.IsNullOrEmpty(_value)) _setCounter--; else _setCounter++;
                    }
                }
            }
            #endregion
            #endregion
            #region MarkupWriter Members
            #region WriteXml
            /// <summary>
            /// The method generates valid XML from the object.
            /// </summary>
            /// <param name="xWriter">Writer to receive markup.</param>
            /// <param name="attributeName">Name of the attribute where the name should be stored. Name is always "Name". Most often it either "CompCode" or "Type".</param>
            internal void WriteXml(XmlWriter xWriter, string elementName, string attributeName)
            {
                // Nothing is written when both parts are empty.
                if (!IsSet) return;
                if (string.IsNullOrEmpty(elementName)) elementName = "NamedValue";
                if (string.IsNullOrEmpty(attributeName)) attributeName = "Name";
                xWriter.WriteStartElement(elementName);
                // The name goes into an attribute whose name the caller chooses, for example
                // "Type" or "CompCode".
                if (!string.IsNullOrEmpty(_name)) xWriter.WriteAttributeString(attributeName, _name);
                if (!string.IsNullOrEmpty(_value)) xWriter.WriteValue(_value);
                xWriter.WriteEndElement();
            }
            #endregion
            #region ReadXml
            /// <summary>
            /// The method cylces through the attributes looking for recognizable data to set object properties.
            /// </summary>
            /// <param name="attributeName">Name of the attribute where the name should be stored.</param>
            internal void ReadXml(XmlReader xReader, string attributeName)
            {
                // Stops at the first matching attribute; other attributes are ignored.
                for (bool looking = true; looking && xReader.MoveToNextAttribute(); )
                {
                    // Assigns through the setters, so the counter and IsSet reflect values read
                    // from XML.
                    if (xReader.Name == attributeName) { Name = xReader.ReadContentAsString(); looking = false; }
                }
                xReader.MoveToElement();
                // An empty element is skipped and leaves _value unchanged.
                if (xReader.IsEmptyElement) xReader.Skip();
                else Value = xReader.ReadString();
            }
            #endregion
            #endregion
        }
        #endregion
        #region BenefitsInformation
        /// <summary>
        /// Benefits for a military card: four string properties in the collection plus nested
        /// Champus dates and a flag.
        /// </summary>
        private sealed class BenefitsInformation : PropertyCollection, IBenefits, ICloneable
        {
            #region ChampusInformation
            /// <summary>
            /// Tracks EffectiveDate, ExpirationDate and Flag with a change counter like NamedValue.
            /// </summary>
            private sealed class ChampusInformation : IChampus, ICloneable
            {
                private int _setCounter;
                #region Constructors
                /// <summary>
                /// Both dates start at MinValue, which is treated as not set.
                /// </summary>
                public ChampusInformation() { _effectiveDate = DateTime.MinValue; _expirationDate = DateTime.MinValue; _flag = string.Empty; _setCounter = 0; }
                public ChampusInformation(IChampus champus)
                {
                    // The counter is zeroed before the setters run, so the copied values alone
                    // determine IsSet.
                    _setCounter     = 0;
                    _flag           = string.Empty;
                    EffectiveDate   = champus.EffectiveDate;
                    ExpirationDate  = champus.ExpirationDate;
                    Flag            = champus.Flag;
                }
                #endregion
				#region IChampus Members

                /// <summary>
                /// Copies through the IChampus constructor, so the counter is rebuilt from the
                /// values.
                /// </summary>
                public object Clone() { return new ChampusInformation(this); }
                public bool IsSet { get { return _setCounter > 0; } }
                #region EffectiveDate
                private DateTime _effectiveDate;
                public DateTime EffectiveDate
                {
                    get { return _effectiveDate; }
                    set
                    {
                        if (_effectiveDate != value)
                        {
                            _effectiveDate = value;
                            // A date counts as set only when it lies strictly between MinValue and
                            // MaxValue.
                            if (_effectiveDate > DateTime.MinValue && _effectiveDate < DateTime.MaxValue) _setCounter++; else _setCounter--;
                        }
                    }
                }
                #endregion
                #region ExpirationDate
                private DateTime _expirationDate;
                public DateTime ExpirationDate
                {
                    get { return _expirationDate; }
                    set
                    {
                        if (_expirationDate != value)
                        {
                            _expirationDate = value;
                            if (_expirationDate > DateTime.MinValue && _expirationDate < DateTime.MaxValue) _setCounter++; else _setCounter--;
                        }
                    }
                }
                #endregion
                #region Flag
                private string _flag;
                public string Flag
                {
                    get { return _flag; }
                    set
                    {
                        if (value == null) value = string.Empty;
                        if (_flag != value)
                        {
                            _flag = value;
                            if (string.IsNullOrEmpty(_flag)) _setCounter--; else _setCounter++;
                        }
                    }
                }
                #endregion
				#endregion
                #region MarkupWriter Members
                public void WriteXml(System.Xml.XmlWriter xWriter, string elementName)
                {
                    // Nothing is written when no part is set.
                    if (!IsSet) return;
                    if (string.IsNullOrEmpty(elementName)) xWriter.WriteStartElement("Champus"); else xWriter.WriteStartElement(elementName);
                    // Only dates strictly inside the MinValue..MaxValue range are written.
                    if (EffectiveDate > DateTime.MinValue && EffectiveDate < DateTime.MaxValue) xWriter.WriteElementString("EffectiveDate", PiiHelper.FormatDate(EffectiveDate));
                    if (ExpirationDate > DateTime.MinValue && ExpirationDate < DateTime.MaxValue) xWriter.WriteElementString("ExpirationDate", PiiHelper.FormatDate(ExpirationDate));
                    if (!string.IsNullOrEmpty(Flag)) xWriter.WriteElementString("Flag", Flag);
                    xWriter.WriteEndElement();
                }
                public void ReadXml(System.Xml.XmlReader xReader)
                {
                    // An empty Champus element leaves the current values unchanged.
                    if (xReader.IsEmptyElement) { xReader.Skip(); return; }
                    using (XmlReader xmlReader = xReader.ReadSubtree())
                    {
                        // Read moves onto the Champus element and ReadStartElement steps into its
                        // children.
                        xmlReader.Read(); xmlReader.ReadStartElement();
                        do
                        {
                            // These assign through the setters, so values read from XML count
                            // toward IsSet.
                            if (xmlReader.IsStartElement("EffectiveDate"))          EffectiveDate   = PiiHelper.ParseDate(xmlReader.ReadString());
                            else if (xmlReader.IsStartElement("ExpirationDate"))    ExpirationDate  = PiiHelper.ParseDate(xmlReader.ReadString());
                            else if (xmlReader.IsStartElement("Flag"))              Flag            = xmlReader.ReadString();
                            else xmlReader.Skip();
						} while (xmlReader.IsStartElement() || xmlReader.Read());
                    }
                }
                #endregion
            }
            #endregion
            #region Constructors
            /// <summary>
            /// Four properties: Commissary, DirectCare, Exchange and Mwr.
            /// </summary>
            public BenefitsInformation() : base(4) { _champus = new ChampusInformation(); }
            /// <summary>
            /// Champus and the four string properties are taken from the source.
            /// </summary>
            public BenefitsInformation(IBenefits benefits) : base(4)
            {
                _champus = new ChampusInformation(benefits.Champus);
                Commissary  = benefits.Commissary;
                DirectCare  = benefits.DirectCare;
                Exchange    = benefits.Exchange;
                Mwr         = benefits.Mwr;
            }
            /// <summary>
            /// The base copy constructor copies the four strings, and Champus is copied separately.
            /// </summary>
            public BenefitsInformation(BenefitsInformation benefits) : base(benefits) { _champus = new ChampusInformation(benefits._champus); }
            #endregion
            #region IBenefits Members

            public override object Clone() { return new BenefitsInformation(this); }
			#region Champus
			private ChampusInformation _champus;
            public IChampus Champus { get { return _champus; } }
			#endregion
            /// <summary>
            /// Benefits are written when either the strings or Champus hold a value.
            /// </summary>
            public override bool IsSet { get { return base.IsSet || _champus.IsSet; } }
            #region Commissary
            public string Commissary
            {
                get { return GetString("Commissary"); }
                set { SetString("Commissary", value); }
            }
            #endregion
            #region DirectCare
            public string DirectCare
            {
                get { return GetString("DirectCare"); }
                set { SetString("DirectCare", value); }
            }
            #endregion
            protected override string ElementName { get { return "Benefits"; } }
            #region Exchange
            public string Exchange
            {
                get { return GetString("Exchange"); }
                set { SetString("Exchange", value); }
            }
            #endregion
            #region Mwr
            public string Mwr
            {
                get { return GetString("Mwr"); }
                set { SetString("Mwr", value); }
            }
            #endregion
            #endregion
            /// <summary>
            /// Champus is written first, ahead of the collection's own child elements.
            /// </summary>
            protected override void OnBeginWriteXml(XmlWriter xWriter) { _champus.WriteXml(xWriter, "Champus"); }
            #region ReadXml
            /// <summary>
            /// The method cylces through the attributes and the child elements looking for recognizable data to set object properties.
            /// </summary>
            /// <param name="xReader">The XmlReader that provides data.</param>
            public void ReadXml(XmlReader xReader)
            {
                if (!xReader.IsStartElement()) return;
                // Returns on an empty element without skipping it, so the caller's loop must
                // advance past it.
                if (xReader.IsEmptyElement) return;
                using (XmlReader xmlReader = xReader.ReadSubtree())
                {
                    // Read moves onto the Benefits element and ReadStartElement steps into its
                    // children.
                    xmlReader.Read(); xmlReader.ReadStartElement();
                    do
                    {
                        // Champus.ReadXml consumes its own subtree, so the loop continues from the
                        // next sibling.
                        if (xmlReader.IsStartElement("Champus"))            _champus.ReadXml(xmlReader);
                        else if (xmlReader.IsStartElement("Commissary"))    Commissary          = xmlReader.ReadString();
                        else if (xmlReader.IsStartElement("DirectCare"))    DirectCare          = xmlReader.ReadString();
                        else if (xmlReader.IsStartElement("Exchange"))      Exchange            = xmlReader.ReadString();
                        else if (xmlReader.IsStartElement("Mwr"))           Mwr                 = xmlReader.ReadString();
                        else xmlReader.Skip();
                    } while (xmlReader.IsStartElement() || xmlReader.Read());
                }
            }
            #endregion
        }
        #endregion
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the MilitaryId class.
        /// </summary>
        public MilitaryId() : base(15)
        {
            // The three nested parts are never null, so IsSet and OnBeginWriteXml can call them
            // directly.
            _benefits   = new BenefitsInformation();
            _pdi        = new NamedValue();
            _service    = new NamedValue();
        }
        /// <summary>
        /// Initializes a new instance of the MilitaryId class.
        /// </summary>
        /// <param name="militaryId">An IMilitaryId that will be the source of the property values.</param>
        public MilitaryId(IMilitaryId militaryId) : base(militaryId, 15)
        {
            // BenefitsInformation(IBenefits) copies Champus and the string fields from the source.
            _benefits   = new BenefitsInformation(militaryId.Benefits);
            _pdi        = new NamedValue(militaryId.Pdi);
            _service    = new NamedValue(militaryId.Service);
            // Fifteen additional properties are declared in the base call, matching the fifteen
            // assignments here.
            Branch          = militaryId.Branch;
            Category        = militaryId.Category;
            DdsDdsc         = militaryId.DdsDdsc;
            Edipi           = militaryId.Edipi;
            Entitlement     = militaryId.Entitlement;
            FamilySeqNum    = militaryId.FamilySeqNum;
            FormNumber      = militaryId.FormNumber;
            GenevaConvCode  = militaryId.GenevaConvCode;
            Issued          = militaryId.Issued;
            Organization    = militaryId.Organization;
            PayGrade        = militaryId.PayGrade;
            PayPlan         = militaryId.PayPlan;
            SecurityCode    = militaryId.SecurityCode;
            StatusCode      = militaryId.StatusCode;
            Version         = militaryId.Version;
        }
        /// <summary>
        /// Initializes a new instance of the MilitaryId class.
        /// </summary>
        /// <param name="militaryId">A MilitaryId that will be the source of the property values.</param>
        public MilitaryId(MilitaryId militaryId) : base(militaryId)
        {
            // Copy constructor: the base copies the collection, and the nested parts are copied
            // one by one.
            _benefits   = new BenefitsInformation(militaryId._benefits);
            _pdi        = new NamedValue(militaryId._pdi);
            _service    = new NamedValue(militaryId._service);
        }
        #endregion
        #region Overrides
        /// <summary>
        /// Creates a copy of the MilitaryId object.
        /// </summary>
        /// <returns>Copy of the object.</returns>
        public override object Clone() { return new MilitaryId(this); }
        /// <summary>
        /// Indicates whether any of the properties was set. Used by XmlWriter.
        /// </summary>
        public override bool IsSet { get { return base.IsSet || _benefits.IsSet || _pdi.IsSet || _service.IsSet; } }
        /// <summary>
        /// Called by WriteXml before actual writing of child elements.
        /// </summary>
        /// <param name="xWriter">The XmlWriter that receives all markup.</param>
        protected override void OnBeginWriteXml(XmlWriter xWriter)
        {
            // Writes the Identity and Source attributes first; attributes must come before any
            // child element.
            base.OnBeginWriteXml(xWriter);
            // Nested parts are written before the collection's own elements; the reader accepts
            // any order.
            _benefits.WriteXml(xWriter, "Benefits");
            _pdi.WriteXml(xWriter,      "Pdi",         "Type");
            _service.WriteXml(xWriter,  "Service",     "CompCode");
        }
        /// <summary>
        /// Maps each known child element to its property; returns false so the base reader skips
        /// unknown ones.
        /// </summary>
        protected override bool OnHandleElement(XmlReader xReader)
        {
            // BenefitsInformation.ReadXml returns without consuming an empty Benefits element.
            if (xReader.IsStartElement("Benefits"))             _benefits.ReadXml(xReader);
            else if (xReader.IsStartElement("Branch"))          Branch          = xReader.ReadString();
            else if (xReader.IsStartElement("Category"))        Category        = xReader.ReadString();
            else if (xReader.IsStartElement("DdsDdsc"))         DdsDdsc         = xReader.ReadString();
            else if (xReader.IsStartElement("Edipi"))           Edipi           = xReader.ReadString();
            else if (xReader.IsStartElement("Entitlement"))     Entitlement     = xReader.ReadString();
            else if (xReader.IsStartElement("FamilySeqNum"))    FamilySeqNum    = xReader.ReadString();
            else if (xReader.IsStartElement("FormNumber"))      FormNumber      = xReader.ReadString();
            else if (xReader.IsStartElement("GenevaConvCode"))  GenevaConvCode  = xReader.ReadString();
            else if (xReader.IsStartElement("Issued"))          Issued          = PiiHelper.ParseDate(xReader.ReadString());
            else if (xReader.IsStartElement("Organization"))    Organization    = xReader.ReadString();
            else if (xReader.IsStartElement("PayGrade"))        PayGrade        = xReader.ReadString();
            else if (xReader.IsStartElement("PayPlan"))         PayPlan         = xReader.ReadString();
            else if (xReader.IsStartElement("Pdi"))             _pdi.ReadXml(xReader, "Type");
            else if (xReader.IsStartElement("SecurityCode"))    SecurityCode    = xReader.ReadString();
            else if (xReader.IsStartElement("Service"))         _service.ReadXml(xReader, "CompCode");
            else if (xReader.IsStartElement("StatusCode"))      StatusCode      = xReader.ReadString();
            else if (xReader.IsStartElement("Version"))         Version         = xReader.ReadString();
            else return false;
            // The recognized branch has already consumed the element.
            return true;
        }
        #endregion
        #region Members
        #region Benefits
        /// <summary>
        /// Readonly and set in every constructor, so it is never null.
        /// </summary>
        private readonly BenefitsInformation _benefits;
        public IBenefits Benefits { get { return _benefits; } }
        #endregion
        #region Pdi
        private NamedValue _pdi;
        public IPdi Pdi { get { return _pdi; } }
        #endregion
        #region Service
        private NamedValue _service;
        public IMilitaryService Service { get { return _service; } }
        #endregion
        #endregion
        #region IMilitaryId Members

        #region Branch
        /// <summary>
        /// Gets or sets the branch of military service.
        /// </summary>
        /// <seealso cref="IMilitaryId"/>
        public string Branch
        {
            get { return GetString("Branch"); }
            set { SetString("Branch", value); }
        }
        #endregion
        #region Category
        /// <summary>
        /// Gets or sets the service category.
        /// </summary>
        /// <seealso cref="IMilitaryId"/>
        public string Category
        {
            get { return GetString("Category"); }
            set { SetString("Category", value); }
        }
        #endregion
        #region DdsDdsc
        /// <summary>
        /// Gets or sets the DDS/DDSC code.
        /// </summary>
        /// <seealso cref="IMilitaryId"/>
        public string DdsDdsc
        {
            get { return GetString("DdsDdsc"); }
            set { SetString("DdsDdsc", value); }
        }
        #endregion
        #region Edipi
        /// <summary>
        /// Gets or sets the DoD identification number (EDIPI).
        /// </summary>
        /// <seealso cref="IMilitaryId"/>
        public string Edipi
        {
            get { return GetString("Edipi"); }
            set { SetString("Edipi", value); }
        }
        #endregion
        #region Entitlement
        /// <summary>
        /// Gets or sets a code indicating which health care benefits the person is entitled to. 
        /// This field is only valid when Type has a value of "UNM" (Under the 21 Uniformed).
        /// </summary>
        /// <seealso cref="IMilitaryId"/>
        public string Entitlement
        {
            get { return GetString("Entitlement"); }
            set { SetString("Entitlement", value); }
        }
        #endregion
        #region FamilySeqNum
        /// <summary>
        /// Gets or sets a code indicating the dependent number within the family.
        /// This field is only valid when Type has a value of "DEP" (Dependent). 
        /// A family sequence number is like a birth rank number, but assigned at the time of sponsor enrollment or registration to indicate the order in which a sponsor claims his dependents. For an unmarried servicemember, it is "00".
        /// </summary>
        /// <seealso cref="IMilitaryId"/>
        public string FamilySeqNum
        {
            get { return GetString("FamilySeqNum"); }
            set { SetString("FamilySeqNum", value); }
        }
        #endregion
        #region FormNumber
        /// <summary>
        /// Gets or sets the identification card serial number.
        /// </summary>
        /// <seealso cref="IMilitaryId"/>
        public string FormNumber
        {
            get { return GetString("FormNumber"); }
            set { SetString("FormNumber", value); }
        }
        #endregion
        #region GenevaConvCode
        /// <summary>
        /// Gets or sets a code indicating whether or not the person is a member of the armed forces, 
        /// and therefore qualified for protection under the Geneva Convention.
        /// This is in contrast to the CAC Category (see the Category field), 
        /// which indicates whether a person is a military member or a civilian.
        /// </summary>
        /// <seealso cref="IMilitaryId"/>
        public string GenevaConvCode
        {
            get { return GetString("GenevaConvCode"); }
            set { SetString("GenevaConvCode", value); }
        }
        #endregion
        #region Issued
        /// <summary>
        /// Gets or sets the date the card was issued.
        /// If time portion is not specified, then assumed beginning of the day.
        /// </summary>
        /// <seealso cref="IMilitaryId"/>
        public DateTime Issued
        {
            get { return GetDateTime("Issued"); }
            set { SetDateTime("Issued", value); }
        }
        #endregion
        #region Organization
        /// <summary>
        /// Gets or sets the service organization.
        /// </summary>
        /// <seealso cref="IMilitaryId"/>
        public string Organization
        {
            get { return GetString("Organization"); }
            set { SetString("Organization", value); }
        }
        #endregion
        #region PayGrade
        /// <summary>
        /// Gets or sets a value indicating the pay grade.  Valid values include O01 - O10, W01 - W05, and E01 - E09.
        /// </summary>
        /// <seealso cref="IMilitaryId"/>
        public string PayGrade
        {
            get { return GetString("PayGrade"); }
            set { SetString("PayGrade", value); }
        }
        #endregion
        #region PayPlan
        /// <summary>
        /// Gets or sets the pay plan.
        /// </summary>
        /// <seealso cref="IMilitaryId"/>
        public string PayPlan
        {
            get { return GetString("PayPlan"); }
            set { SetString("PayPlan", value); }
        }
        #endregion
        #region SecurityCode
        /// <summary>
        /// Gets or sets the security code.
        /// </summary>
        /// <seealso cref="IMilitaryId"/>
        public string SecurityCode
        {
            get { return GetString("SecurityCode"); }
            set { SetString("SecurityCode", value); }
        }
        #endregion
        #region StatusCode
        /// <summary>
        /// Gets or sets the status code.
        /// </summary>
        /// <seealso cref="IMilitaryId"/>
        public string StatusCode
        {
            get { return GetString("StatusCode"); }
            set { SetString("StatusCode", value); }
        }
        #endregion
        #region Version
        /// <summary>
        /// Gets or sets the version of the military id.
        /// </summary>
        /// <seealso cref="IMilitaryId"/>
        public string Version
        {
            get { return GetString("Version"); }
            set { SetString("Version", value); }
        }
        #endregion
        #endregion
    }
}
