/*
 * Loads an XML file and reads the text of three assignment entries, named Online, Off and Rehab,
 * from GraceConfig/Assignments/Assignment elements.
 */
using System;
using System.Xml.Linq;
using System.Linq;

namespace Elledor.App.GraceInterface
{
    public class GraceConfig
    {
        public string Online { get; private set; }
        public string Off { get; private set; }
        public string Rehab { get; private set; }

        public GraceConfig(string path)
        {
            // XDocument.Load throws if the file is missing or is not well-formed XML.
            XDocument doc = XDocument.Load(path);

            if (doc != null)
            {
                // Single requires exactly one Assignment with this name and throws if there are
                // none or several. A missing GraceConfig or Assignments element causes a
                // NullReferenceException.
                var onlineAssignment = (from x in doc.Element("GraceConfig").Element("Assignments").Elements("Assignment")
                                     where (string)x.Attribute("name") == "Online"
                                     select x).Single();

                if (onlineAssignment != null)
                    Online = onlineAssignment.Value;

                var offAssignment = (from x in doc.Element("GraceConfig").Element("Assignments").Elements("Assignment")
                                     where (string)x.Attribute("name") == "Off"
                                     select x).Single();

                if (offAssignment != null)
                    Off = offAssignment.Value;

                var rehabAssignment = (from x in doc.Element("GraceConfig").Element("Assignments").Elements("Assignment")
                                     where (string)x.Attribute("name") == "Rehab"
                                     select x).Single();

                if (rehabAssignment != null)
                    Rehab = rehabAssignment.Value;
            }
        }		
    }
}
