/*
 * Imports an incident XML document into the "Incident" database in one transaction. The XML is
 * read into a DataSet shaped by an embedded XSD, and then a fixed sequence of table objects copies
 * the data out, each one enlisted in the same transaction and marked with SetReplicate. Every
 * table call receives the same relationMap, so the call order decides what each call finds there.
 * The transaction is committed only after the last call succeeds; any exception rolls it back and
 * is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Xml;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;


namespace Elledor.DataAccess.Replication
{

	public class ImportDataHandler
	{
		/// <summary>
		/// Opens the file with XmlReader and passes the reader to the other overload; the using
		/// block disposes the reader whether the import returns or throws.
		/// </summary>
		public void ImportIncidentData(String filename)
		{
			using (XmlReader xmlReader = XmlReader.Create(filename))
			{
				ImportIncidentData(xmlReader);
			}
		}

		/// <summary>
		/// The caller keeps ownership of xmlReader; the method reads from it but does not dispose
		/// it.
		/// </summary>
		public void ImportIncidentData(XmlReader xmlReader)
		{
			// The one map shared by every Sync call below, keyed by string and holding
			// Int32-to-Int32 pairs. Anything an earlier call puts in it is visible to later calls,
			// so moving a call changes what that call can look up.
			IDictionary<String, IDictionary<Int32, Int32>> relationMap = new Dictionary<String, IDictionary<Int32, Int32>>();
			// The connection comes from the factory and is handed back in the finally block with
			// ReturnConnection, not closed here.
			ConnectionFactory connectionFactory = new ConnectionFactory("Incident");
			DbConnection connection = connectionFactory.Open();
			// Every table below writes through this one transaction, so a failure in any step
			// undoes the writes of all earlier steps.
			DbTransaction transaction = connection.BeginTransaction();
			DataSet dataSet = new DataSet();
			
			try
			{
				// If the resource name does not match an embedded resource, the stream is null and
				// XmlReader.Create throws, which sends control to the rollback.
				using (Stream schemaStream = typeof(Table).Assembly.GetManifestResourceStream("Elledor.DataAccess.xml.incident.xsd"))
				{
					XmlReader schemaReader = XmlReader.Create(schemaStream);
					dataSet.ReadXmlSchema(schemaReader);
				}

				// Runs after the schema is loaded, because the tables and columns exist only then,
				// and before ReadXml, so DateTime values are stored in UTC mode as the rows are
				// read.
				foreach (DataTable dataTable in dataSet.Tables)
				{
					foreach (DataColumn dataColumn in dataTable.Columns)
					{
						if (dataColumn.DataType == typeof(DateTime))
							dataColumn.DateTimeMode = DataSetDateTime.Utc;
					}
				}

				// Loads the rows into the tables that the embedded schema defined.
				dataSet.ReadXml(xmlReader, XmlReadMode.InferTypedSchema);

				#region Sync Data

				// Organization, assignment, person, equipment and card are synced before team,
				// link, location and the incident tables, so the map already holds their entries
				// when the later tables run.
				TraxOrganizationTable organizationTable = new TraxOrganizationTable();
				organizationTable.Transaction = transaction;
				organizationTable.SetReplicate();
				organizationTable.SyncParent(dataSet, relationMap);


				TraxAssignmentTable assignmentTable = new TraxAssignmentTable();
				assignmentTable.Transaction = transaction;
				assignmentTable.SetReplicate();
				assignmentTable.SyncParent(dataSet, relationMap);


				TraxPersonTable personTable = new TraxPersonTable();
				personTable.Transaction = transaction;
				personTable.SetReplicate();
				personTable.SyncParent(dataSet, relationMap);
				// Person and equipment also call SyncChildren, in the same order as the other
				// steps; the remaining tables call only one of Sync, SyncParent or
				// SyncCorrelation.
				personTable.SyncChildren(dataSet, relationMap);


				TraxEquipmentTable equipmentTable = new TraxEquipmentTable();
				equipmentTable.Transaction = transaction;
				equipmentTable.SetReplicate();
				equipmentTable.SyncParent(dataSet, relationMap);
				equipmentTable.SyncChildren(dataSet, relationMap);
				
				
				TraxCardTable cardTable = new TraxCardTable();
				cardTable.Transaction = transaction;
				cardTable.SetReplicate();
				cardTable.SyncParent(dataSet, relationMap);


				TraxTeamTable teamTable = new TraxTeamTable();
				teamTable.Transaction = transaction;
				teamTable.SetReplicate();
				teamTable.Sync(dataSet, relationMap);
				
				TraxLinkTable linkTable = new TraxLinkTable();
				linkTable.Transaction = transaction;
				linkTable.SetReplicate();
				linkTable.SyncCorrelation(dataSet, relationMap);

				
				LocationTable locationTable = new LocationTable();
				locationTable.Transaction = transaction;
				locationTable.SetReplicate();
				locationTable.Sync(dataSet, relationMap);


				IncidentTable incidentTable = new IncidentTable();
				incidentTable.Transaction = transaction;
				incidentTable.SetReplicate();
				incidentTable.Sync(dataSet, relationMap);
				
				IncidentLinkTable incidentLinkTable = new IncidentLinkTable();
				incidentLinkTable.Transaction = transaction;
				incidentLinkTable.SetReplicate();
				incidentLinkTable.SyncCorrelation(dataSet, relationMap);
				
				IncidentDeviceTable incidentDeviceTable = new IncidentDeviceTable();
				incidentDeviceTable.Transaction = transaction;
				incidentDeviceTable.SetReplicate();
				incidentDeviceTable.Sync(dataSet, relationMap);

				
				IncidentAssignmentTable incidentAssignmentTable = new IncidentAssignmentTable();
				incidentAssignmentTable.Transaction = transaction;
				incidentAssignmentTable.SetReplicate();
				incidentAssignmentTable.Sync(dataSet, relationMap);
				// SyncParentRelation runs only after this table's own Sync has finished.
				incidentAssignmentTable.SyncParentRelation(dataSet, relationMap);


				IncidentTraxTable incidentTraxTable = new IncidentTraxTable();
				incidentTraxTable.Transaction = transaction;
				incidentTraxTable.SetReplicate();
				incidentTraxTable.Sync(dataSet, relationMap);


				IncidentTraxMedicalHistoryTable incidentTraxMedicalHistoryTable = new IncidentTraxMedicalHistoryTable();
				incidentTraxMedicalHistoryTable.Transaction = transaction;
				incidentTraxMedicalHistoryTable.SetReplicate();
				incidentTraxMedicalHistoryTable.Sync(dataSet, relationMap);


				IncidentTraxVerifyHistoryTable incidentTraxVerifyHistoryTable = new IncidentTraxVerifyHistoryTable();
				incidentTraxVerifyHistoryTable.Transaction = transaction;
				incidentTraxVerifyHistoryTable.SetReplicate();
				incidentTraxVerifyHistoryTable.Sync(dataSet, relationMap);


				IncidentTraxCardHistoryTable incidentTraxCardHistoryTable = new IncidentTraxCardHistoryTable();
				incidentTraxCardHistoryTable.Transaction = transaction;
				incidentTraxCardHistoryTable.SetReplicate();
				incidentTraxCardHistoryTable.Sync(dataSet, relationMap);


				IncidentTraxHistoryTable incidentTraxHistoryTable = new IncidentTraxHistoryTable();
				incidentTraxHistoryTable.Transaction = transaction;
				incidentTraxHistoryTable.SetReplicate();
				incidentTraxHistoryTable.Sync(dataSet, relationMap);


				IncidentTraxHistoryLinkTable incidentTraxHistoryLinkTable = new IncidentTraxHistoryLinkTable();
				incidentTraxHistoryLinkTable.Transaction = transaction;
				incidentTraxHistoryLinkTable.SetReplicate();
				incidentTraxHistoryLinkTable.Sync(dataSet, relationMap);
				

				IncidentLogTable incidentLogTable = new IncidentLogTable();
				incidentLogTable.Transaction = transaction;
				incidentLogTable.SetReplicate();
				incidentLogTable.Sync(dataSet, relationMap);


				IncidentChecklistTable incidentChecklistTable = new IncidentChecklistTable();
				incidentChecklistTable.Transaction = transaction;
				incidentChecklistTable.SetReplicate();
				incidentChecklistTable.Sync(dataSet, relationMap);


				IncidentCredentialTable incidentCredentialTable = new IncidentCredentialTable();
				incidentCredentialTable.Transaction = transaction;
				incidentCredentialTable.SetReplicate();
				incidentCredentialTable.Sync(dataSet, relationMap);


				SubscribeTraxTable subscribeTraxTable = new SubscribeTraxTable();
				subscribeTraxTable.Transaction = transaction;
				subscribeTraxTable.SetReplicate();
				subscribeTraxTable.SyncCorrelation(dataSet, relationMap);


				IncidentDiagramTable incidentDiagramTable = new IncidentDiagramTable();
				incidentDiagramTable.Transaction = transaction;
				incidentDiagramTable.SetReplicate();
				incidentDiagramTable.Sync(dataSet, relationMap);
				
				IncidentDiagramNodeTable incidentDiagramNodeTable = new IncidentDiagramNodeTable();
				incidentDiagramNodeTable.Transaction = transaction;
				incidentDiagramNodeTable.SetReplicate();
				incidentDiagramNodeTable.Sync(dataSet, relationMap);

				#endregion


				// Reached only when every sync call above has completed without an exception.
				transaction.Commit();
			}
			catch (Exception ex)
			{
				// The rollback undoes every write made in this call, and then the exception goes
				// back to the caller.
				transaction.Rollback();
				throw ex;
			}
			finally
			{
				// The finally block runs on both paths: it disposes the transaction, then returns
				// the connection to the factory, then disposes the DataSet.
				transaction.Dispose();
				connectionFactory.ReturnConnection(connection);
				dataSet.Dispose();
			}
		}
	}
}
