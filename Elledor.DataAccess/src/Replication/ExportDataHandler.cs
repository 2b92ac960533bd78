/*
 * Exports an incident's data, and that of its linked incidents, from the Incident database into an
 * XML document. The public ExportIncidentData opens a connection and transaction and decides
 * whether the incident is a parent with linked children. It then calls the private overload once
 * per incident, and that overload fills a series of tables using hand-written WHERE text. Every
 * filled table goes through AddRows, which merges its rows into one shared DataSet and skips rows
 * whose first key value is already there, so an incident reached twice adds no duplicate rows. The
 * DataSet is written to the XmlWriter only after all tables are merged.
 */
namespace Elledor.DataAccess.Replication {
    using Elledor.DataAccess;
    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Model.Incident;
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Xml;

    public class ExportDataHandler {

        /// <summary>
        /// Merges the table's current rows into set under the same table name, creating the target
        /// table on first use, so tables enter set in the order they are first passed here.
        /// </summary>
        public void AddRows(DataSet set, Table table) {
            DataTable dt = set.Tables[table.TableName];
            if (dt == null) {
                // Clone copies columns and constraints but no rows, so the loop below supplies all
                // rows.
                dt = table.DataTable.Clone();
                set.Tables.Add(dt);
            }
            // Each row is checked by its first primary key column only, and that value is cast to
            // int, so the first key column must hold an int. With key column IncidentID and value
            // 42 the filter is IncidentID = 42, and the row is imported only when that filter
            // matches nothing.
            foreach (DataRow row in table.DataTable.Rows) {
                int key = (int)row[table.PrimaryKeyColumns[0]];
                string col = table.PrimaryKeyColumns[0];
                DataRow[] rows = dt.Select(String.Format("{0} = {1}", col, key));
                if (rows.Length == 0) dt.ImportRow(row);
            }
    }

        /// <summary>
        /// Reads on a connection from the Incident factory inside one transaction. Any exception
        /// rolls the transaction back and is rethrown, and the connection is returned to the
        /// factory in every case.
        /// </summary>
        public void ExportIncidentData(XmlWriter xmlWriter,int incidentID) {
            ConnectionFactory factory = new ConnectionFactory("Incident");
            DbConnection dbconn = factory.Open();
            // Every table filled below is given this transaction, so all reads share one
            // connection and one transaction.
            DbTransaction trans = dbconn.BeginTransaction();
            DataSet set = new DataSet("IncidentDataSet");
            set.Namespace = "urn:example-vendor:message";
            
            try {
                // first, determine if this is a parent and has children
                IncidentLinkTable linkTable = new IncidentLinkTable();
                linkTable.Transaction = trans;
                // A non-empty result means incidentID is the parent of the incidents listed in
                // linkTable.
                linkTable.FillByParentIncidentID(incidentID);

                IncidentTable incident;
                if (linkTable.DataTable.Rows.Count == 0) {
                    // this is a child, just add this incidentID
                    ExportIncidentData(incidentID, set, trans);
                    // The incident row is read again by primary key only to learn its
                    // ExternalIncidentID.
                    incident = new IncidentTable();
                    incident.Transaction = trans;
                    incident.FillByPk(incidentID);
                    // Int32.MinValue is treated as no external incident; any other value exports
                    // that incident's data as well.
                    if (incident[0].ExternalIncidentID != Int32.MinValue) {
                        ExportIncidentData(incident[0].ExternalIncidentID, set, trans);
                    }
                }
                else {
                    // this is a parent, add children
                    incident = new IncidentTable();
                    incident.Transaction = trans;
                    foreach (IncidentLink row in linkTable.Rows) {
                        ExportIncidentData(row.IncidentID, set, trans);

                        // The one IncidentTable is reused across link rows, so Clear drops the
                        // previous child and incident[0] is the row just filled by FillByPk.
                        incident.Clear();
                        incident.FillByPk(row.IncidentID);
                        if (incident[0].ExternalIncidentID != Int32.MinValue) {
                            ExportIncidentData(incident[0].ExternalIncidentID, set, trans);
                        }

                        // Only incidents whose ApplicationCode is "C" also export diagram and node
                        // rows.
                        if (incident[0].ApplicationCode == "C") {
                            IncidentDiagramTable diagramTable = new IncidentDiagramTable();
                            diagramTable.Transaction = trans;
                            // This overload takes "d" as the table alias, so the Clause text
                            // refers to the diagram table by the alias that both WHERE texts below
                            // declare.
                            Parameter parm = new Parameter(
                                IncidentDiagramTable.IncidentIDCol,
                                row.IncidentID, Parameter.Operator.EQ, "d");
                            diagramTable.AddSelectParameter(parm);
                            diagramTable.SelectWhereText = " d WHERE " + parm.Clause;
                            diagramTable.Fill();
                            AddRows(set, diagramTable);

                            IncidentDiagramNodeTable diagramNodeTable =
                            new IncidentDiagramNodeTable();
                            diagramNodeTable.Transaction = trans;
                            diagramNodeTable.AddSelectParameter(parm);
                            // Node rows are picked through IncidentDiagramID, keeping only those
                            // whose diagram matches parm's incident.
                            diagramNodeTable.SelectWhereText =
                            " n where exists (select 1 from IncidentDiagram d \r\n" +
                                " WHERE d.IncidentDiagramID = n.IncidentDiagramID AND " +
                                parm.Clause + ")";
                            diagramNodeTable.Fill();
                            AddRows(set, diagramNodeTable);
                        }
                    }
                    // COmmit the links at the end here to ensure data integrity when loading this data onto the Master
                    AddRows(set, linkTable);
                }

                // Written once, after every table has been merged; nothing reaches xmlWriter if
                // any fill above throws.
                set.WriteXml(xmlWriter);
            }
            catch {
                trans.Rollback();
                throw;
            }
            finally {
                // Runs after the catch, so a failed export has already rolled back before the
                // transaction is disposed and the connection is returned.
                trans.Dispose();
                trans = null;
                factory.ReturnConnection(dbconn);
                set.Dispose();
                set = null;
            }
        }

        /// <summary>
        /// Each table gets its own WHERE text built from incidentID; for incidentID 42 the two
        /// strings are " = 42" and " WHERE IncidentID = 42". Tables filtered without IncidentID
        /// reach the incident through subqueries on IncidentTrax, IncidentAssignment,
        /// IncidentDevice or Incident.
        /// </summary>
        private void ExportIncidentData(int incidentID, DataSet set, DbTransaction trans) {
            string wherePkEquals = " = " + incidentID;
            string whereIncidentIdEquals = " WHERE IncidentID = " + incidentID;

            IncidentTable incident = new IncidentTable();
            incident.Transaction = trans;
            incident.SelectWhereText = whereIncidentIdEquals;
            incident.Fill();
            AddRows(set, incident);

            IncidentTraxTable incidentTrax = new IncidentTraxTable();
            incidentTrax.Transaction = trans;
            incidentTrax.SelectWhereText = whereIncidentIdEquals;
            incidentTrax.Fill();
            AddRows(set, incidentTrax);

            IncidentDeviceTable incidentDevice = new IncidentDeviceTable();
            incidentDevice.Transaction = trans;
            incidentDevice.SelectWhereText = whereIncidentIdEquals;
            incidentDevice.Fill();
            AddRows(set, incidentDevice);

            IncidentAssignmentTable incidentAssignment = new IncidentAssignmentTable();
            incidentAssignment.Transaction = trans;
            incidentAssignment.SelectWhereText = whereIncidentIdEquals;
            incidentAssignment.Fill();
            AddRows(set, incidentAssignment);

            // This table and the following history, link, medical, card, verify and credential
            // tables are selected by IncidentTraxID among this incident's IncidentTrax rows.
            IncidentTraxHistoryTable traxHistory = new IncidentTraxHistoryTable();
            traxHistory.Transaction = trans;
            traxHistory.SelectWhereText = " WHERE IncidentTraxID in (Select IncidentTraxID \r\n"+
                "                    from IncidentTrax " + whereIncidentIdEquals + ")";
            traxHistory.Fill();
            AddRows(set, traxHistory);

            IncidentTraxHistoryLinkTable traxHistoryLink = new IncidentTraxHistoryLinkTable();
            traxHistoryLink.Transaction = trans;
            traxHistoryLink.SelectWhereText = " WHERE IncidentTraxID in (Select IncidentTraxID \r\n" +
                "                    from IncidentTrax " + whereIncidentIdEquals + ")";
            traxHistoryLink.Fill();
            AddRows(set, traxHistoryLink);

            IncidentTraxMedicalHistoryTable traxMedicalHistory = new IncidentTraxMedicalHistoryTable();
            traxMedicalHistory.Transaction = trans;
            traxMedicalHistory.SelectWhereText = " WHERE IncidentTraxID in (Select IncidentTraxID \r\n" +
                "                    from IncidentTrax " + whereIncidentIdEquals + ")";
            traxMedicalHistory.Fill();
            AddRows(set, traxMedicalHistory);

            IncidentTraxCardHistoryTable traxCardHistory = new IncidentTraxCardHistoryTable();
            traxCardHistory.Transaction = trans;
            traxCardHistory.SelectWhereText = " WHERE IncidentTraxID in (Select IncidentTraxID \r\n" +
                "                    from IncidentTrax " + whereIncidentIdEquals + ")";
            traxCardHistory.Fill();
            AddRows(set, traxCardHistory);

            IncidentTraxVerifyHistoryTable traxVerifyHistory = new IncidentTraxVerifyHistoryTable();
            traxVerifyHistory.Transaction = trans;
            traxVerifyHistory.SelectWhereText = " WHERE IncidentTraxID in (Select IncidentTraxID \r\n" +
                "                    from IncidentTrax " + whereIncidentIdEquals + ")";
            traxVerifyHistory.Fill();
            AddRows(set, traxVerifyHistory);

            IncidentCredentialTable credential = new IncidentCredentialTable();
            credential.Transaction = trans;
            credential.SelectWhereText = " WHERE IncidentTraxID in (Select IncidentTraxID \r\n" +
                "                    from IncidentTrax " + whereIncidentIdEquals + ")";
            credential.Fill();
            AddRows(set, credential);

            IncidentChecklistTable checklist = new IncidentChecklistTable();
            checklist.Transaction = trans;
            checklist.SelectWhereText = whereIncidentIdEquals;
            checklist.Fill();
            AddRows(set, checklist);

            IncidentLogTable incidentLog = new IncidentLogTable();
            incidentLog.Transaction = trans;
            incidentLog.SelectWhereText = whereIncidentIdEquals;
            incidentLog.Fill();
            AddRows(set, incidentLog);

            // The Trax tables use alias t and an exists test, so a row is kept when any
            // IncidentTrax row of this incident points at its TraxID.
            TraxTable trax = new TraxTable();
            trax.Transaction = trans;
            trax.SelectWhereText =" t where exists (select 1 from IncidentTrax it \r\n"+
                "                    where t.TraxID = it.TraxID and it.IncidentID "+
                wherePkEquals + ")";
            trax.Fill();
            AddRows(set, trax);

            TraxPersonTable traxPerson = new TraxPersonTable();
            traxPerson.Transaction = trans;
            traxPerson.SelectWhereText = " t where exists (select 1 from IncidentTrax it \r\n" +
                "                    where t.TraxID = it.TraxID and it.IncidentID " +
                wherePkEquals + ")";
            traxPerson.Fill();
            AddRows(set, traxPerson);

            TraxPIITable traxPII = new TraxPIITable();
            traxPII.Transaction = trans;
            traxPII.SelectWhereText = " t where exists (select 1 from IncidentTrax it \r\n" +
                "                    where t.TraxID = it.TraxID and it.IncidentID " +
                wherePkEquals + ")";
            traxPII.Fill();
            AddRows(set, traxPII);

            TraxEquipmentTable traxEquipment = new TraxEquipmentTable();
            traxEquipment.Transaction = trans;
            traxEquipment.SelectWhereText = " t where exists (select 1 from IncidentTrax it \r\n" +
                "                    where t.TraxID = it.TraxID and it.IncidentID " +
                wherePkEquals + ")";
            traxEquipment.Fill();
            AddRows(set, traxEquipment);

            TraxQualificationTable traxQualification = new TraxQualificationTable();
            traxQualification.Transaction = trans;
            traxQualification.SelectWhereText = " t where exists (select 1 from IncidentTrax it \r\n" +
                "                    where t.TraxID = it.TraxID and it.IncidentID " +
                wherePkEquals + ")";
            traxQualification.Fill();
            AddRows(set, traxQualification);

            TraxTeamTable traxTeam = new TraxTeamTable();
            traxTeam.Transaction = trans;
            traxTeam.SelectWhereText = " t where exists (select 1 from IncidentTrax it \r\n" +
                "                    where t.TraxID = it.TraxID and it.IncidentID " +
                wherePkEquals + ")";
            traxTeam.Fill();
            AddRows(set, traxTeam);

            TraxCardTable traxCard = new TraxCardTable();
            traxCard.Transaction = trans;
            traxCard.SelectWhereText = " t where exists (select 1 from IncidentTrax it \r\n" +
                "                    where t.TraxID = it.TraxID and it.IncidentID " +
                wherePkEquals + ")";
            traxCard.Fill();
            AddRows(set, traxCard);

            // Assignment rows are matched through IncidentAssignment.assignmenttraxid rather than
            // through IncidentTrax.
            TraxAssignmentTable assignment = new TraxAssignmentTable();
            assignment.Transaction = trans;
            assignment.SelectWhereText = " t where exists (select 1 from IncidentAssignment ia\r\n" +
                "                    where t.traxid = ia.assignmenttraxid \r\n" +
                "                    and ia.incidentid" + wherePkEquals + ")";
            assignment.Fill();
            AddRows(set, assignment);

            // trax is cleared and refilled with new WHERE text. Rows from the earlier fill are
            // already merged, and AddRows skips any TraxID that is already in set.
            trax.Clear();
            // The added condition follows the closing parenthesis of the exists test, so it
            // filters the outer Trax row t, not the assignment subquery.
            trax.SelectWhereText = assignment.SelectWhereText + " and referencetraxtypeid != 10";
            trax.Fill();
            AddRows(set, trax);

            TraxOrganizationTable org = new TraxOrganizationTable();
            org.Transaction = trans;
            // Collects the orgTraxID values from person, equipment, assignment and team rows tied
            // to this incident, and from the incident itself; UNION drops repeated ids.
            org.SelectWhereText = " WHERE TraxID in (" +
                " select orgTraxID from TraxPerson t " +
                " inner join IncidentTrax it on t.TraxID = it.TraxID and it.IncidentID " + wherePkEquals + 
                " UNION" +
                " select orgTraxID from TraxEquipment t " +
                " inner join IncidentTrax it on t.TraxID = it.TraxID and it.IncidentID " + wherePkEquals +
                " UNION" +
                " select orgTraxID from TraxAssignment t " +
                " inner join IncidentTrax it on t.TraxID = it.TraxID and it.IncidentID " + wherePkEquals +
                " UNION" +
                " select orgTraxID from TraxTeam t " +
                " inner join IncidentTrax it on t.TraxID = it.TraxID and it.IncidentID " + wherePkEquals +
                " UNION" +
                " select orgTraxID from Incident i where i.IncidentID "+ wherePkEquals +
                ")" ;
            org.Fill();
            AddRows(set, org);

            trax.Clear();
            // Reuses the organization filter, which starts with " WHERE TraxID in", so the Trax
            // rows of those organizations are exported too.
            trax.SelectWhereText = org.SelectWhereText;
            trax.Fill();
            AddRows(set, trax);

            LocationTable loc = new LocationTable();
            loc.Transaction = trans;
            // Gathers every location and assigned location named by the incident, its IncidentTrax
            // rows and their history rows.
            loc.SelectWhereText = 
                " where locationid in (" +
                " select locationid from Incident i where i.IncidentID "+ wherePkEquals + 
                " UNION" +
                " select locationid from IncidentTrax i where i.IncidentID " + wherePkEquals +
                " UNION" +
                " select assignedlocationid from IncidentTrax i where i.IncidentID " + wherePkEquals +
                " UNION" +
                " select h.locationid from IncidentTraxHistory h " +
                " inner join IncidentTrax i on h.IncidentTraxID = i.IncidentTraxID AND i.IncidentID " + wherePkEquals +
                " UNION " +
                " select h.assignedlocationid from IncidentTraxHistory h " +
                " inner join IncidentTrax i on h.IncidentTraxID = i.IncidentTraxID AND i.IncidentID " + wherePkEquals +
                ")" ;
            loc.Fill();
            AddRows(set, loc);

            // Always include ALL subscriber terminals
            SubscribeTraxTable st = new SubscribeTraxTable();
            st.Transaction = trans;
            // Keeps only SubscribeTrax rows whose incidentdeviceid belongs to a device of this
            // incident.
            st.SelectWhereText =" s where exists\r\n" +
                "                    (select 1 from incidentdevice i where i.incidentdeviceid = s.incidentdeviceid and i.incidentid " + 
                wherePkEquals + ")";
            st.Fill();
            AddRows(set, st);
        }
    }
}
