/*
 * Holds the settings for one badge print job and moves them between instances and an XML fragment.
 * The string ReadXml clears the values with Reset and then parses through the XmlReader overload.
 * The string WriteXml serializes through the XmlWriter overload, which writes the short element
 * names A to F. Reading accepts both those letters and longer names such as Printer or Copies.
 * OutputType takes no part in copying, resetting or XML.
 */
using System;
using System.Windows;
using Elledor;
using Elledor.Common;
using Elledor.Common.Mapping;
using Elledor.Common.BadgePrinting;
using System.Xml;
using System.IO;

namespace Elledor.Common.BadgePrinting
{
    public class PrintConfig : ICloneable, IPrintConfig
    {

        public PrintConfig()
        { }
        
        public PrintConfig(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Chains with a starting record number of 1.
        /// </summary>
        public PrintConfig(string printConfigName, string badgeDesign, string printer, string badgeProject, int copies) : this(printConfigName, badgeDesign, printer, badgeProject, copies, 1)
        {
        }

        public PrintConfig(string printConfigName, string badgeDesign, string printer, string badgeProject, int copies, int startingRecordNumber)
        {
            _name = printConfigName;
            _design = badgeDesign;
            _printer = printer;
            _proj = badgeProject;
            _numcopies = copies;
            _startingRecordNumber = startingRecordNumber;
        }

        public PrintConfig(string printConfigName, string badgeDesign, string printer, string badgeProject, int copies, int startingRecordNumber, string managedOptions)
        {
            _name = printConfigName;
            _design = badgeDesign;
            _printer = printer;
            _proj = badgeProject;
            _numcopies = copies;
            _startingRecordNumber = startingRecordNumber;
            _ManagedOptions = managedOptions;
        }

        public PrintConfig(PrintConfig config)
        {
            CopyFrom(config);
        }

        #region Properties

        private string _name = null;
        private string _printer = null;
        private string _proj = null;
        private string _design = null;
        private string _ManagedOptions = null;
        private string _OutputType = null;

        /// <summary>
        /// Both counts default to 1, the same value that Reset restores and that the XML parser
        /// falls back to when a number cannot be read.
        /// </summary>
        private int _numcopies = 1;
        private int _startingRecordNumber = 1;

        public string PrintConfigName
        {
            get { return _name; }
            set { _name = value; }
        }

        public string BadgePrinter
        {
            get { return _printer; }
            set { _printer = value; }
        }

        public string OutputType
        {
            get { return _OutputType; }
            set { _OutputType = value; }
        }

        public string BadgeProject
        {
            get { return _proj; }
            set { _proj = value; }
        }

        public string BadgeDesign
        {
            get { return _design; }
            set { _design = value; }
        }

        /// <summary>
        /// No range check is made, so a zero or negative copy count is stored as given.
        /// </summary>
        public int Copies
        {
            get { return _numcopies; }
            set { _numcopies = value; }
        }

        public int StartingRecordNumber
        {
            get { return _startingRecordNumber; }
            set { _startingRecordNumber = value; }
        }

        public string ManagedOptions
        {
            get { return _ManagedOptions; }
            set { _ManagedOptions = value; }
        }    

        #endregion Properties


        /// <summary>
        /// Copies every serialized value, including the name, but not OutputType. A null config
        /// throws on the first property read.
        /// </summary>
        public void CopyFrom(IPrintConfig config)
        {
            _name = config.PrintConfigName;
            _printer = config.BadgePrinter;
            _proj = config.BadgeProject;
            _design = config.BadgeDesign;
            _numcopies = config.Copies;
            _startingRecordNumber = config.StartingRecordNumber;
            _ManagedOptions = config.ManagedOptions;
        }

        /// <summary>
        /// Leaves the name in place, so a config read from empty XML keeps the name it had.
        /// </summary>
        public void Reset()
        {
            _printer = null;
            _proj = null;
            _design = null;
            _numcopies = 1;
            _startingRecordNumber = 1;
            _ManagedOptions = null;
        }
        
        public void ReadXml(string xml)
        {
            Reset();
            if (String.IsNullOrEmpty(xml))
                return;

            // The reader settings skip comments and processing instructions, so they never reach
            // the element switch.
            StringReader sr = new StringReader(xml);
            XmlReaderSettings xrs = new XmlReaderSettings();
            xrs.IgnoreComments = true;
            xrs.IgnoreProcessingInstructions = true;
            XmlReader xr = XmlReader.Create(sr, xrs);
            // No exception is caught here; the finally only closes the readers, so after a parse
            // error the config holds whatever was read after Reset.
            try
            {
                ReadXml(xr);
            }
            finally
            {
                xr.Close();
                xr = null;
                sr.Close();
                sr.Dispose();
                sr = null;
            }
        }

        public String WriteXml()
        {
            StringWriter sw = new StringWriter();
            XmlWriterSettings xws = new XmlWriterSettings();
            xws.OmitXmlDeclaration = true;
            XmlWriter xw = XmlWriter.Create(sw, xws);
            try
            {
                WriteXml(xw);
            }
            finally
            {
                xw.Close();
                xw = null;
                sw.Close();
            }
            // ToString is called after the finally because closing the XmlWriter flushes its
            // output into the StringWriter, whose text stays readable once closed.
            return sw.ToString();
        }

        public void ReadXml(XmlReader reader)
        {
            // IsStartElement first moves past leading non-content nodes. If the content is not a
            // PrintConfig element, nothing further is read.
            if (!reader.IsStartElement("PrintConfig"))
                return;

            // A missing Name attribute sets the name to null.
            _name = reader.GetAttribute("Name");
            if (reader.IsEmptyElement)
                return;

            bool complete = false;

            // Each node is matched by name, and unknown elements are ignored. The loop ends when
            // it meets a node named PrintConfig, normally the closing tag.
            while (!complete && reader.Read())
            {
                switch (reader.Name)
                {
                    case "Printer":
                    case "A":
                        _printer = reader.ReadString();
                        break;
                    case "Project":
                    case "B":
                        _proj = reader.ReadString();
                        break;
                    case "Design":
                    case "C":
                        _design = reader.ReadString();
                        break;
                    case "Copies":
                    case "D":
                        string amt = reader.ReadString();
                        // TryParse sets the field to 0 on failure, and the ternary then replaces
                        // that with 1: "3" gives 3, while "three" or an empty element gives 1.
                        this._numcopies = int.TryParse(amt, out this._numcopies) ? this._numcopies : 1;
                        break;
                    case "StartingRecordNumber":
                    case "E":
                        string rec = reader.ReadString();
                        this._startingRecordNumber = int.TryParse(rec, out this._startingRecordNumber) ? this._startingRecordNumber : 1;
                        break;
                    // Managed options are recognized only by the short name F.
                    case "F":
                        this._ManagedOptions = reader.ReadString();
                        break;

                    case "PrintConfig":
                        complete = true;
                        break;
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("PrintConfig");
            writer.WriteAttributeString("Name", _name);
            // Printer, project and design are omitted when null or empty, so reading such XML from
            // a string leaves them null after Reset.
            if (!string.IsNullOrEmpty(_printer))
                writer.WriteElementString("A", _printer);
            
            if (!string.IsNullOrEmpty(_proj))
                writer.WriteElementString("B", _proj);

            if (!string.IsNullOrEmpty(_design))
                writer.WriteElementString("C", _design);

            writer.WriteElementString("D", _numcopies.ToString());
            writer.WriteElementString("E", _startingRecordNumber.ToString());
            
            // Unlike A to C, F is written even when ManagedOptions is null or empty.
            writer.WriteElementString("F", _ManagedOptions);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Assigns exactly the same fields as CopyFrom, with OutputType excluded here as well.
        /// </summary>
        public void CopyPrintConfig(IPrintConfig config)
        {
            _name = config.PrintConfigName;
            _printer = config.BadgePrinter;
            _proj = config.BadgeProject;
            _design = config.BadgeDesign;
            _numcopies = config.Copies;
            _startingRecordNumber = config.StartingRecordNumber;
            _ManagedOptions = config.ManagedOptions;
        }

        #region ICloneable Members

        /// <summary>
        /// Goes through the copy constructor and thus CopyFrom, so the clone shares the name but
        /// not OutputType, which stays null.
        /// </summary>
        public Object Clone()
        {
            return new PrintConfig(this);
        }

        #endregion ICloneable Members

    }


}
