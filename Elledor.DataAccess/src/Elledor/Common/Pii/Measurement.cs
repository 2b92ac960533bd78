using System;
using System.Xml;
namespace Elledor.Common.Pii
{
    /// <summary>
    /// Structure that represents a measure of something with units and magnitude.
    /// </summary>
    public struct Measurement
    {
        /// <summary>
        /// Initializes a new instance of the Measurement class.
        /// </summary>
        public Measurement(double magnitude, UnitOfMeasure units) { _units = units; _magnitude = magnitude; }
        #region Units
        /// <summary>
        /// The default value is UnitOfMeasure.Unspecified, in which case WriteXml writes nothing.
        /// </summary>
        private UnitOfMeasure _units;
        /// <summary>
        /// Gets or sets the units used for measuring.
        /// </summary>
        /// <seealso cref="UnitOfMeasure"/>
        public UnitOfMeasure Units { get { return _units; } set { _units = value; } }
        #endregion
        #region Magnitude
        private double _magnitude;
        /// <summary>
        /// Gets or sets the magnitude of the mesurement.
        /// </summary>
        public double Magnitude { get { return _magnitude; } set { _magnitude = value; } }
        #endregion
        #region MarkupWriter Members
        #region WriteXml
        /// <summary>
        /// The method generates valid XML from the object.
        /// </summary>
        /// <param name="xWriter">Writer to receive markup.</param>
        internal void WriteXml(XmlWriter xWriter, string elementName)
        {
            // A measurement with unspecified units is omitted entirely, whatever its magnitude.
            if (_units != UnitOfMeasure.Unspecified)
            {
                if (!string.IsNullOrEmpty(elementName)) xWriter.WriteStartElement(elementName); else xWriter.WriteStartElement("Measurement");
                xWriter.WriteAttributeString("Units", _units.ToString());
                // WriteValue writes the double in XML form, which ReadElementContentAsDouble reads
                // back.
                xWriter.WriteValue(_magnitude);
                xWriter.WriteEndElement();
            }
        }
        #endregion
        #region ReadXml
        /// <summary>
        /// The method cylces through the attributes looking for measurement data to set _units and _magnitude.
        /// </summary>
        internal void ReadXml(XmlReader xReader)
        {
            // A missing Units attribute gives null, and Enum.Parse then throws
            // ArgumentNullException.
            string units = xReader.GetAttribute("Units");
            // Units are matched by name, ignoring case; the magnitude is read after them because
            // reading the content moves past the attributes.
            _units = (UnitOfMeasure)Enum.Parse(typeof(UnitOfMeasure), units, true);
            _magnitude = xReader.ReadElementContentAsDouble();
        }
        #endregion
        #endregion
    }
}
