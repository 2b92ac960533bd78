// The Parse*XML calls of DatacardPrinterControl. Each parser fills the public fields of its values class
// from the reply XML of the printer's bidi interface: field "_xyz" takes the text of the first element
// named "Xyz" (case-insensitive).
// Fields whose element is missing or unreadable keep their defaults.
using System;
using System.Reflection;
using System.Xml;

namespace dxp01sdk {
    public static class Util {
        public static JobStatusValues ParseJobStatusXML(string xml) { return Parse(new JobStatusValues(), xml); }
        public static PrinterOptionsValues ParsePrinterOptionsXML(string xml) { return Parse(new PrinterOptionsValues(), xml); }
        public static PrinterStatusValues ParsePrinterStatusXML(string xml) { return Parse(new PrinterStatusValues(), xml); }

        private static T Parse<T>(T values, string xml) {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                string name = field.Name.TrimStart('_');
                foreach (XmlNode node in doc.SelectNodes("//*")) {
                    if (!string.Equals(node.LocalName, name, StringComparison.OrdinalIgnoreCase)) continue;
                    try { field.SetValue(values, Convert.ChangeType(node.InnerText, field.FieldType)); }
                    catch (FormatException) { }
                    break;
                }
            }
            return values;
        }
    }
}
