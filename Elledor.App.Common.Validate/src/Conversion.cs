using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Elledor.App.Common.Validate
{
    /// <summary>
    /// Reader settings as one string: a dictionary is written as &lt;D Name="..."&gt; with one
    /// child element per non-empty value, the same form 040's ReaderMgrConfiguration stores, so
    /// the two read each other's strings.
    /// </summary>
    public static class Conversion
    {
        public static string ConvertToString(this IDictionary<string, string> data, string name)
        {
            StringWriter sw = new StringWriter();
            XmlWriterSettings ws = new XmlWriterSettings();
            ws.OmitXmlDeclaration = true;
            using (XmlWriter writer = XmlWriter.Create(sw, ws))
            {
                writer.WriteStartElement("D");
                writer.WriteAttributeString("Name", name);
                if (data != null)
                {
                    foreach (KeyValuePair<string, string> pair in data)
                    {
                        if (!string.IsNullOrEmpty(pair.Value))
                            writer.WriteElementString(pair.Key, pair.Value);
                    }
                }
                writer.WriteEndElement();
            }
            return sw.ToString();
        }

        /// <summary>
        /// Empty text, or a root other than D, gives an empty dictionary. A repeated key keeps the
        /// last value.
        /// </summary>
        public static Dictionary<string, string> ConvertToDictionary(this string data)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(data)) return result;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(data);
            if (doc.DocumentElement == null || doc.DocumentElement.Name != "D") return result;
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                    result[node.Name] = node.InnerText;
            }
            return result;
        }
    }
}
