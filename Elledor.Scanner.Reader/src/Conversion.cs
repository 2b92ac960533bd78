/*
 * Turns a string dictionary into an XML fragment and back, so a reader's settings can be held as
 * one string. It also reads dates and integers out of loosely typed values, falling back to a
 * default. Each public string method creates its own writer or reader, hands it to a private
 * overload that walks the elements, and closes it in a finally block. Output of ConvertToString
 * has the shape ConvertToDictionary parses: a root D element whose children are named after the
 * keys.
 */
namespace Elledor.Scanner.Reader
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;

    public class Conversion
    {
        // Convert a Dictionary<string,string> value to string
        public static string ConvertToString(IDictionary<string, string> data, string name)
        {
            // Example: {Port: COM1, Baud: ""} with name R1 gives <D
            // Name="R1"><Port>COM1</Port></D>, with no XML declaration, so the empty Baud value
            // does not survive a round trip.
            StringWriter sw = new StringWriter();
            XmlWriterSettings ws = new XmlWriterSettings();
            ws.OmitXmlDeclaration = true;
            XmlWriter writer = XmlWriter.Create(sw, ws);

            try
            {
                Conversion.ConvertToString(writer, name, data);
            }
            finally
            {
                // The writer is closed before sw.ToString is read so its buffered output reaches
                // the StringWriter first.
                writer.Close();
                writer = null;
                sw.Close();
            }
            return sw.ToString();
        }

        // Convert a string to Directory<string,string> value
        public static Dictionary<string, string> ConvertToDictionary(string data)
        {
            Dictionary<string, string> dsettings = new Dictionary<string, string>();
            // Null or empty input gives an empty dictionary instead of an XML parse error.
            if (string.IsNullOrEmpty(data))    // To be backwards compatible
            {
                return dsettings;
            }

            StringReader sr = new StringReader(data);
            XmlReaderSettings rs = new XmlReaderSettings();
            rs.IgnoreComments = true;
            rs.IgnoreProcessingInstructions = true;
            XmlReader reader = XmlReader.Create(sr, rs);

            try
            {
                dsettings = Conversion.ConvertToDictionary(reader);
            }
            finally
            {
                // Close the reader.
                reader.Close();
                reader = null;
                sr.Close();
                sr.Dispose();
                sr = null;
            }

            return dsettings;
        }

        /// <summary>
        /// Trace for &lt;D Name="R1"&gt;&lt;Port&gt;COM1&lt;/Port&gt;&lt;/D&gt;: Read lands on
        /// Port, ReadString returns COM1 and stops on &lt;/Port&gt;, and the next Read reaches
        /// &lt;/D&gt; at depth 0, which ends the loop with {Port: COM1}. A root other than D, or
        /// &lt;D/&gt;, gives an empty dictionary. A repeated child name makes Add throw. A
        /// self-closing child ends the loop, and ConvertToString never writes one.
        /// </summary>
        private static Dictionary<string, string> ConvertToDictionary(XmlReader reader)
        {
            Dictionary<string, string> dsettings = new Dictionary<string, string>();

            // read root element
            if (!reader.IsStartElement("D")) return dsettings;

            try
            {
                if (reader.HasAttributes)
                {
                    reader.GetAttribute("Name");
                }
            }
            catch
            {
            }

            if (reader.IsEmptyElement) return dsettings;

            while (reader.Read() && !reader.EOF)
            {
                if (reader.IsEmptyElement) 
                    break;

                if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == 0)
                    break;

                if (reader.NodeType == XmlNodeType.EndElement && !reader.IsEmptyElement)
                    dsettings.Add(reader.Name, reader.ReadElementContentAsString());
                else
                    dsettings.Add(reader.Name, reader.ReadString());
            }

            return dsettings;
        }

        /// <summary>
        /// Keys become element names, so they must be valid XML names.
        /// </summary>
        private static void ConvertToString(XmlWriter writer, string name, IDictionary<string, string> data)
        {
            writer.WriteStartElement("D");
            writer.WriteAttributeString("Name", name);

            foreach (string key in data.Keys)
            {
                if (!string.IsNullOrEmpty(data[key]))
                {
                    writer.WriteElementString(key, data[key]);
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Null, DBNull, an empty string, or anything Convert.ToDateTime rejects leaves dtDefault,
        /// because the exception is swallowed.
        /// </summary>
        public static DateTime ReadDateTime(object o, DateTime dtDefault)
        {
            DateTime dt = dtDefault;
            try
            {
                if (o != null && o != System.DBNull.Value)
                {
                    string s = o as string;
                    if (s == null)
                        dt = Convert.ToDateTime(o);
                    else if (!string.IsNullOrEmpty(s))
                        dt = Convert.ToDateTime(o);
                }
            }
            catch
            {
            }
            return dt;
        }

        public static int ReadInt32(object o)
        {
            return Conversion.ReadInt32(o, Int32.MinValue);
        }
        public static int ReadInt32(object o, int iDefault)
        {
            // DBNull or unconvertible input such as "abc" keeps iDefault, "12" gives 12, and null
            // converts to 0.
            int iValue = iDefault;
            try
            {
                if (o != System.DBNull.Value)
                {
                    iValue = Convert.ToInt32(o);
                }
            }
            catch
            {
            }
            return iValue;
        }
    }
}
