using System;
using System.Xml;
namespace Elledor.Common.Pii
{
    /// <summary>
    /// Holds a brief and a detailed medical history text, neither of which is ever null.
    /// </summary>
    public sealed class MedicalHistory : ICloneable, IEquatable<MedicalHistory>
    {
        /// <summary>
        /// Initializes a new instance of the MedicalHistory class.
        /// </summary>
        public MedicalHistory() { }
        /// <summary>
        /// Initializes a new instance of the MedicalHistory class.
        /// </summary>
        /// <param name="medHistory">MedicalHistory object to use for initialization.</param>
        public MedicalHistory(MedicalHistory medHistory) { this._brief = medHistory._brief; this._detailed = medHistory._detailed; }
        /// <summary>
        /// Initializes a new instance of the MedicalHistory class.
        /// </summary>
        /// <param name="brief">Brief summary.</param>
        /// <param name="detailed">Detailed description.</param>
        public MedicalHistory(string brief, string detailed) { Brief = brief; Detailed = detailed; }
        #region Brief
        private string _brief = string.Empty;
        /// <summary>
        /// Gets or sets the brief summary.
        /// </summary>
        public string Brief { get { return _brief; } set { _brief = (value == null ? string.Empty : value); } }
        #endregion
        #region Detailed
        private string _detailed = string.Empty;
        /// <summary>
        /// Gets or sets the detailed description.
        /// </summary>
        public string Detailed { get { return _detailed; } set { _detailed = (value == null ? string.Empty : value); } }
        #endregion
        #region ICloneable Members
        ///<summary>
        /// Creates a deep copy of the object.
        /// </summary>
        /// <returns>Copy of the object.</returns>
        public object Clone() { return new MedicalHistory(this); }
        #endregion
        #region MarkupWriter Members
        #region WriteXml
        /// <summary>
        /// Generates xml string representation of the medical history.
        /// </summary>
        /// <param name="elementName">xml name of the element.</param>
        internal void WriteXml(XmlWriter xWriter, string elementName)
        {
            if (string.IsNullOrEmpty(elementName)) elementName = "MedicalHistory";
            bool inElement = false;
            // The wrapper element is opened only when there is content, so an empty history writes
            // nothing.
            if (!string.IsNullOrEmpty(_brief)) { xWriter.WriteStartElement(elementName); inElement = true; xWriter.WriteElementString("Brief", _brief); }
            // Opens the wrapper here when Brief was empty.
            if (!string.IsNullOrEmpty(_detailed)) { if (!inElement) { xWriter.WriteStartElement(elementName); inElement = true; } xWriter.WriteElementString("Detailed", _detailed); }
            if (inElement) xWriter.WriteEndElement();
        }
        #endregion
        #region ReadXml
        /// <summary>
        /// Expects the reader positioned inside the history element; it loops until the reader
        /// reaches the end of input.
        /// </summary>
        internal void ReadXml(XmlReader xReader)
        {
            do
            {
                // Assigns the fields directly; ReadString returns empty rather than null, so the
                // non-null rule still holds.
                if (xReader.IsStartElement("Brief")) _brief = xReader.ReadString();
                else if (xReader.IsStartElement("Detailed")) _detailed = xReader.ReadString();
                else xReader.Skip();
            } while (xReader.IsStartElement() || xReader.Read());
        }
        #endregion
        #endregion
        #region IEquatable<MedicalHistory> Members

        /// <summary>
        /// Equals(object) and GetHashCode are not overridden, so this comparison applies only when
        /// called through this typed overload.
        /// </summary>
        public bool Equals(MedicalHistory other)
        {
            bool val = true;
            // Comparison is ordinal and case-sensitive; a null argument throws
            // NullReferenceException.
            if (!other.Brief.Equals(this.Brief)) { val = false; }
            if (!other.Detailed.Equals(this.Detailed)) { val = false; }
            return val;
        }
        #endregion

    }
}
