/*
 * Checks that an incident exported to XML can be imported back, and that a template loads into an
 * incident and can be written out again. The export tests start an incident with StartIncident and
 * add child rows. They write the export through an XmlWriter into a StringWriter, remove the rows
 * from the database and read the same text back with ImportDataHandler. Rows are then found again
 * by their RowID Guid rather than their int key, and imported rows carry status "R". The template
 * test writes a template file into Database.Dir and checks the written-back XML with namespaced
 * XPath.
 */
using System;
using System.IO;
using System.Xml;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Replication;
using Xunit;

namespace DataAccess.Tests
{
    /// <summary>
    /// The incident file export/import and the incident template, as Command (028) uses them.
    /// </summary>
    public class ReplicationTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so Database.Init runs before
        /// every test.
        /// </summary>
        public ReplicationTests()
        {
            Database.Init();
        }

        [Fact]
        public void ExportedIncidentImportsBack()
        {
            int deviceID;
            // The device ID from the out parameter is not used here.
            Incident incident = new IncidentTable().StartIncident("Exported", "R7", "C", DateTime.UtcNow, false, 1, 1, "dev-x", "Device X", false, out deviceID, int.MinValue);
            var logs = new IncidentLogTable();
            logs.AddIncidentLog(incident.IncidentID, "exported entry", "ALE");
            // The log entry is saved before the export, so the exported text can hold it, as the
            // Contains check below confirms.
            logs.Update();

            var xml = new StringWriter();
            // The writer is disposed by the using block before xml.ToString() is read, so its
            // buffered output is flushed into the StringWriter first.
            using (XmlWriter w = XmlWriter.Create(xml))
                new ExportDataHandler().ExportIncidentData(w, incident.IncidentID);
            Assert.Contains("exported entry", xml.ToString());

            // Remove the incident from the database, then import the file.
            logs.Remove(logs[0]);
            // The log and device rows are removed and saved before the incident row, so no saved
            // child row is left pointing at a removed incident.
            logs.Update();
            var devices = new IncidentDeviceTable();
            devices.FillByIncidentID(incident.IncidentID);
            // devices[0] is taken to be the device row that StartIncident added for this incident.
            devices.Remove(devices[0]);
            devices.Update();
            var incidents = new IncidentTable();
            incidents.Remove(incidents.FillByPk(incident.IncidentID, true));
            incidents.Update();

            using (XmlReader r = XmlReader.Create(new StringReader(xml.ToString())))
                new ImportDataHandler().ImportIncidentData(r);

            var back = new IncidentTable();
            // The row is looked up by its RowID Guid, and the log below by back[0].IncidentID, so
            // the test still holds if the import gives the incident a new int key.
            back.FillByLk(incident.RowID);
            Assert.Equal(1, back.DataTable.Rows.Count);
            Assert.Equal("Exported", back[0].Name);
            // A freshly started incident has status "C" (see TableTests); after import the row
            // reads "R".
            Assert.Equal("R", back[0].RowStatus);
            var backLogs = new IncidentLogTable();
            backLogs.FillByIncident(back[0].IncidentID);
            Assert.Equal("exported entry", backLogs[0].Entry);
        }

        [Fact]
        public void ImportedIncidentAssignmentIsMarkedReplicated()
        {
            int deviceID;
            Incident incident = new IncidentTable().StartIncident("Assigned", "R10", "C", DateTime.UtcNow, false, 1, 1, "dev-a", "Device A", false, out deviceID, int.MinValue);
            TraxAssignment staging = new TraxAssignmentTable().AddTraxAssignment(1, "STG", "Staging", 1, false, false);
            var assignments = new IncidentAssignmentTable();
            IncidentAssignment assignment = assignments.AddUpdateIncidentAssignment(incident.IncidentID, staging.TraxID);
            // The RowID is copied out first, because the assignment object is removed below and
            // the imported row is found again only by this Guid.
            Guid rowID = assignment.RowID;

            var xml = new StringWriter();
            using (XmlWriter w = XmlWriter.Create(xml))
                new ExportDataHandler().ExportIncidentData(w, incident.IncidentID);

            // Remove the assignment row, then import the file: it comes back as a replicated row.
            assignments.Remove(assignment);
            assignments.Update();
            using (XmlReader r = XmlReader.Create(new StringReader(xml.ToString())))
                new ImportDataHandler().ImportIncidentData(r);

            var back = new IncidentAssignmentTable();
            back.FillByLk(rowID);
            Assert.Equal(1, back.DataTable.Rows.Count);
            Assert.Equal("R", back[0].RowStatus);
        }

        [Fact]
        public void ExportOfAParentHoldsItsChildsDiagram()
        {
            int deviceID;
            Incident parent = new IncidentTable().StartIncident("Parent", "R8", "C", DateTime.UtcNow, false, 1, 1, "dev-p", "Device P", false, out deviceID, int.MinValue);
            Incident child = new IncidentTable().StartIncident("Child", "R9", "C", DateTime.UtcNow, false, 1, 1, "dev-c", "Device C", false, out deviceID, int.MinValue);
            // The link puts the child under the parent, and the diagram is added only to the
            // child; the parent's export still holds "Child page", so the export takes in linked
            // children.
            new IncidentLinkTable().UpdateIncidentLink(child.IncidentID, parent.IncidentID, true, false);
            new IncidentDiagramTable().AddIncidentDiagram(child.IncidentID, "Child page", 1, 1m);

            var xml = new StringWriter();
            using (XmlWriter w = XmlWriter.Create(xml))
                new ExportDataHandler().ExportIncidentData(w, parent.IncidentID);
            Assert.Contains("Child page", xml.ToString());
        }

        [Fact]
        public void TemplateLoadsAndWritesBack()
        {
            int deviceID;
            Incident incident = new IncidentTable().StartIncident("Templated", "R8", "C", DateTime.UtcNow, false, 1, 1, "dev-t", "Device T", false, out deviceID, int.MinValue);
            string path = Path.Combine(Database.Dir, "template.xml");
            File.WriteAllText(path,
                "<Template Name=\"\" xmlns=\"urn:salamander-technologies:template\">"
                + "<Page Name=\"Main\" Ordinal=\"1\"><Node ID=\"1\" Description=\"Command\" Level=\"1\" />"
                + "<Node ID=\"2\" ParentID=\"1\" Description=\"Rescue\" Level=\"2\" /></Page>"
                + "<Checklist><Item Name=\"Size up\" Ordinal=\"1\" /></Checklist></Template>");

            var handler = new TemplateDataHandler();
            handler.LoadTemplate(incident.IncidentID, path);
            string written = handler.GetTemplate(incident.IncidentID, false);

            var doc = new XmlDocument();
            doc.LoadXml(written);
            // The elements are in a default namespace, so XPath needs a prefix bound to it; an
            // unprefixed path would match nothing.
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("t", "urn:salamander-technologies:template");
            Assert.Equal("Main", doc.SelectSingleNode("/t:Template/t:Page", ns).Attributes["Name"].Value);
            Assert.Equal(2, doc.SelectNodes("/t:Template/t:Page/t:Node", ns).Count);
            XmlNode child = doc.SelectSingleNode("/t:Template/t:Page/t:Node[@Description='Rescue']", ns);
            XmlNode parent = doc.SelectSingleNode("/t:Template/t:Page/t:Node[@Description='Command']", ns);
            // The child's ParentID is compared with the parent's ID as written, not with the
            // literal "1", so the check holds even if node IDs are renumbered on load.
            Assert.Equal(parent.Attributes["ID"].Value, child.Attributes["ParentID"].Value);
            Assert.Equal("Size up", doc.SelectSingleNode("/t:Template/t:Checklist/t:Item", ns).Attributes["Name"].Value);
        }
    }
}
