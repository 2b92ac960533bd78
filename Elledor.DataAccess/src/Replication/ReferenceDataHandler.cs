/*
 * Moves organisation settings and reference data between the database and XML, in both directions.
 * The ReceiveProgramSettings overloads read organisation, application-setting, server and Trax
 * rows in one transaction and write them as DataSet XML. UpdateProgramSettings reads that XML back
 * through an embedded schema and then rewrites stored OrgID settings to the new keys.
 * ReceiveReferenceData and ReceiveExternalReferenceData wrap DataSet XML in a fixed ElledorMessage
 * envelope. The matching Update methods unwrap that envelope and sync each table in a fixed order.
 * All the sync steps share one primary-key mapping dictionary, and each database round trip
 * commits or rolls back its own transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Xml;
using System.IO;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Replication
{
    /// <summary>
    /// Every instance method that works for one organisation uses the orgTraxID field set by the
    /// constructor. Each public method opens its own connection and transaction, so calls on the
    /// same instance do not share database state.
    /// </summary>
    public class ReferenceDataHandler
    {
        /// <summary>
        /// Builds a new namespace manager on each get, binding the prefix "m" to the envelope
        /// namespace. The envelope declares that namespace as its default, so unprefixed XPath
        /// steps would match none of its elements. Every SelectSingleNode call in this class
        /// therefore uses m: steps together with this manager.
        /// </summary>
        public XmlNamespaceManager InitNamespaceManager
        {
            get
            {
                NameTable nt = new NameTable();
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(nt);
                nsmgr = new XmlNamespaceManager(nt);
                nsmgr.AddNamespace("m", "urn:example-vendor:message");
                return nsmgr;
            }
        }

        /// <summary>
        /// Stays -1 when the default constructor is used, or when the code lookup does not find
        /// exactly one row. That value is still passed as-is to FillByPk and to the Sync and
        /// SyncParent calls below.
        /// </summary>
        int orgTraxID = -1;
        
        public ReferenceDataHandler()
        {

        }
        
        /// <summary>
        /// FillByLk takes its arguments in the order state, type, code, which is the reverse of
        /// this constructor's parameter list.
        /// </summary>
        public ReferenceDataHandler(string OrgCode, string OrgType, string OrgState)
        {
            TraxOrganizationTable org = new TraxOrganizationTable();
            org.FillByLk(OrgState, OrgType, OrgCode);

            // Zero or several matching rows leave orgTraxID at -1, so an ambiguous code never
            // picks one organisation at random.
            if (org.Rows.Count == 1)
            {
                this.orgTraxID = org[0].TraxID;
            }
        }

        public ReferenceDataHandler(int orgTraxID)
        {
            this.orgTraxID = orgTraxID;
        }

        /// <summary>
        /// Writes indented XML with four-space indents. CloseOutput is false, so the caller's
        /// TextWriter stays open after the XmlWriter is disposed.
        /// </summary>
        public void ReceiveProgramSettings(string appNameFilter, TextWriter settingsWriter)
        {
            using (XmlWriter writer = XmlWriter.Create(settingsWriter, new XmlWriterSettings() { CloseOutput = false, OmitXmlDeclaration = false, Indent = true, IndentChars = "    " }))
            {
                ReceiveProgramSettings(appNameFilter, writer);
                writer.Close();
            }

            return;
        }

        /// <summary>
        /// Writes UTF-8 XML with no indentation. CloseOutput is false, so the caller still owns the
        /// stream and must close it.
        /// </summary>
        public void ReceiveProgramSettings(string appNameFilter, Stream settingsStream)
        {
            using (XmlWriter writer = XmlWriter.Create(settingsStream,new XmlWriterSettings() { CloseOutput = false, Encoding = System.Text.Encoding.UTF8, OmitXmlDeclaration = false }))
            {
                ReceiveProgramSettings(appNameFilter, writer);
                writer.Close();
            }
        }

        /// <summary>
        /// Loads all four tables inside one transaction and commits before any XML is written. The
        /// connection is therefore back in the factory while the caller's writer is being filled,
        /// and a slow writer never holds a database connection.
        /// </summary>
        public void ReceiveProgramSettings(string appNameFilter, XmlWriter settingXmlWriter)
        {            
            ConnectionFactory cf = null;
            DbConnection cn = null;
            DbTransaction tn = null;

            DataSet settingSet = new DataSet();
            try
            {
                cf = new ConnectionFactory("Incident");
                cn = cf.Open();
                tn = cn.BeginTransaction();

                // Each table is added to the DataSet under its own name, which becomes the element
                // name in the XML that UpdateProgramSettings reads back.
                TraxOrganizationTable orgTable = new TraxOrganizationTable() { Transaction = tn };
                orgTable.FillByPk(orgTraxID);
                settingSet.Tables.Add(orgTable.DataTable);

                AppSettingTable appTable = new AppSettingTable() { Transaction = tn };                
                // The first call fills settings for this organisation, passing false and a
                // one-item name list. The second call fills settings with int.MinValue in the
                // organisation position. Both use the same appNameFilter, and their rows go into
                // the same AppSetting table.
                appTable.Fill(appNameFilter, orgTraxID, false, new[] { "ExternalDataDate" });
                appTable.Fill(appNameFilter, int.MinValue);
                settingSet.Tables.Add(appTable.DataTable);

                TraxServerTable servTable = new TraxServerTable() { Transaction = tn };
                servTable.Fill();
                settingSet.Tables.Add(servTable.DataTable);

                TraxTable traxTable = new TraxTable() { Transaction = tn };
                // The organisation's own Trax row is fetched first. The loop then calls
                // Clear(false) and fetches the Trax row of each server found above, and the flag
                // passed to Clear decides what stays in the table between fetches.
                traxTable.FillByPk(orgTraxID);
                foreach (TraxServer ts in servTable.Rows)
                {
                    traxTable.Clear(false);
                    traxTable.FillByPk(ts.TraxID);
                }
                settingSet.Tables.Add(traxTable.DataTable);

                tn.Commit();
            }
            catch
            {
                // On failure the partly filled DataSet is disposed before rethrowing, because the
                // using block that would otherwise dispose it is never reached.
                if (tn != null)
                    tn.Rollback();
                settingSet.Dispose();
                throw;
            }
            finally
            {
                // The finally block runs on both success and failure, so the transaction is always
                // disposed and an opened connection is always handed back to the factory.
                if (tn != null)
                    tn.Dispose();
                if (cn != null)
                    cf.ReturnConnection(cn);
            }

            // Disposes the DataSet once its XML has been written, including when WriteXml throws.
            using (settingSet)
            {
                settingSet.WriteXml(settingXmlWriter);
            }
        }

        /// <summary>
        /// Passes a null application filter and collects the whole XML in memory.
        /// StringWriter.ToString still returns the buffered text after Close, so reading it after
        /// the close is valid.
        /// </summary>
        public string ReceiveProgramSettings()
        {
            using (StringWriter settingStream = new StringWriter())
            {
                ReceiveProgramSettings(null, settingStream);
                settingStream.Close();

                return settingStream.ToString();
            }
        }

        /// <summary>
        /// Builds an empty DataSet from the mobilesettings.xsd resource embedded in the assembly
        /// that holds Table. It then fills the DataSet from the reader if one is given; a null
        /// reader returns the shaped but empty DataSet.
        /// </summary>
        private static DataSet CreateDataSet(XmlReader settingsXmlReader)
        {
            DataSet ds = null;
            XmlReader dsReader = null;

            try
            {
                // The resource name must match the embedded file's full manifest name exactly,
                // otherwise no stream is found and schema loading fails.
                using (Stream schemaStream = typeof(Elledor.DataAccess.Common.Table).Assembly.GetManifestResourceStream("Elledor.DataAccess.xml.mobilesettings.xsd"))
                {
                    dsReader = XmlReader.Create(schemaStream);

                    ds = new DataSet();
                    ds.ReadXmlSchema(dsReader);
                }
            }
            catch
            {
                // Only the DataSet is disposed here; the schema stream is released by its using
                // block, and the reader is closed in the finally block.
                if (ds != null)
                    ds.Dispose();
                throw;
            }
            finally
            {
                if (dsReader != null)
                    dsReader.Close();
            }

            // DateTimeMode is switched to Utc while the tables have no rows, because the mode
            // cannot be changed freely once data is loaded. Setting it before ReadXml makes every
            // date column hold its values as UTC.
            foreach (DataTable dsTable in ds.Tables)
            {
                foreach (DataColumn dsCol in dsTable.Columns)
                {
                    if (dsCol.DataType == typeof(DateTime))
                    {
                        if (dsCol.DateTimeMode != DataSetDateTime.Utc)
                            dsCol.DateTimeMode = DataSetDateTime.Utc;
                    }
                }
            }

            if (null != settingsXmlReader)
            {
                try
                {
                    // If the settings XML does not fit the schema, the DataSet is disposed and the
                    // parse error is rethrown to the caller.
                    ds.ReadXml(settingsXmlReader);
                }
                catch
                {
                    ds.Dispose();
                    throw;
                }
            }

            return ds;
        }

        /// <summary>
        /// Writes settings XML of the shape produced by ReceiveProgramSettings back into the
        /// database within one transaction. If any step throws, the whole transaction is rolled
        /// back, including the OrgID rewrite.
        /// </summary>
        public void UpdateProgramSettings(XmlReader settingsXmlReader)
        {
            ConnectionFactory cf = null;
            DbConnection cn = null;
            DbTransaction tn = null;

            Table[] tables = null;
            DataSet ds = CreateDataSet(settingsXmlReader);

            // Keyed by table name, each entry maps integer keys to integer keys. The same
            // dictionary is passed to every Sync and SyncParent call, so later tables can read
            // entries written by earlier ones.
            IDictionary<string, IDictionary<int, int>> pKeyMapping;

            try
            {
                cf = new ConnectionFactory("Incident");
                cn = cf.Open();
                tn = cn.BeginTransaction();

                // The array order matters: the organisation table must be synced first, and code
                // below reaches the organisation table as tables[0] and the setting table as
                // tables[1] by index.
                tables = new Table[]
                {
                    new TraxOrganizationTable() { Transaction = tn}
                    , new AppSettingTable() { Transaction = tn}
                    , new TraxServerTable() { Transaction = tn}
                };

                pKeyMapping = new Dictionary<string, IDictionary<int, int>>();

                foreach (Table table in tables)
                {
                    table.SetReplicate();

                    // The setting table goes through Sync while the organisation and server tables
                    // go through SyncParent. Each table is switched into replicate mode by
                    // SetReplicate before it syncs.
                    if (table is AppSettingTable)
                        table.Sync(ds, pKeyMapping);
                    else
                        table.SyncParent(ds, pKeyMapping);
                }

                // update Trax.OrgID in AppSetting table
                IDictionary<int, int> orgMap;
                // The rewrite runs only if the organisation sync left a map under that table's
                // name. With no organisation entry, stored OrgID values are left unchanged.
                if (pKeyMapping.TryGetValue(tables[0].TableName, out orgMap))
                {
                    AppSettingTable appTable = (AppSettingTable)tables[1];

                    // The table is cleared and refilled, asking only for "OrgID" settings with
                    // true as the third argument. Each row's Value holds an organisation key
                    // written as text.
                    appTable.Clear();
                    appTable.Fill(null, null, true, new[] { "OrgID" });
                    for (int rIdx = 0; rIdx < appTable.DataTable.Rows.Count; ++rIdx)
                    {
                        int oldOrgId;
                        try
                        {
                            // A Value that is not an integer, such as an empty string or "abc",
                            // raises an exception here and the row is skipped unchanged.
                            oldOrgId = int.Parse(appTable[rIdx].Value);
                        }
                        catch
                        {
                            continue;
                        }

                        // For example, a Value of "12" with orgMap holding 12 mapped to 40 becomes
                        // "40". A key with no mapping keeps its old text.
                        int newOrgId;
                        if (orgMap.TryGetValue(oldOrgId, out newOrgId))
                            appTable[rIdx].Value = newOrgId.ToString();
                    }

                    // Update runs once after the loop, so all rewritten rows are saved in one call
                    // within the same transaction.
                    appTable.Update();
                }

                tn.Commit();
            }
            catch
            {
                if (tn != null)
                    tn.Rollback();
                throw;
            }
            finally
            {
                // The three table objects and the incoming DataSet are disposed on every path,
                // including when CreateDataSet succeeded but the sync later failed.
                if (null != tables)
                    for (int i = 0; i < tables.Length; ++i)
                        tables[i].DataTable.Dispose();

                if (tn != null)
                    tn.Dispose();
                if (cn != null)
                    cf.ReturnConnection(cn);
                ds.Dispose();
            }
        }
        
        /// <summary>
        /// Reads the reference, category and Trax type tables in one transaction and returns them
        /// as the Message body of a new envelope. It sets MessageType to "ReceiveReferenceData" and
        /// MessageDateTime to the current UTC time.
        /// </summary>
        public string ReceiveReferenceData()
        {
            IDictionary<string, IDictionary<int, int>> pKeyMapping = new Dictionary<string, IDictionary<int, int>>();

            // The skeleton holds every envelope element empty; only Message, MessageType and
            // MessageDateTime are filled in below.
            string elledorMsg = "<ElledorMessage xmlns=\"urn:example-vendor:message\"><MessageType/><MessageVersion/><MessageDateTime/><MessageOrigin/><MessageDesination/>\t<MessageContentType/><MessageObjectType/><Message/><MessageStatus/></ElledorMessage>";

            DataSet ds = new DataSet();
            ConnectionFactory cf = new ConnectionFactory("Incident");
            DbConnection conn = cf.Open();
            DbTransaction tn = conn.BeginTransaction();

            try
            {
                ReferenceTable refTable = new ReferenceTable();
                refTable.Transaction = tn;
                // Each FillSet adds its rows to the shared DataSet ds and is passed the same
                // key-mapping dictionary. The order matches the Sync order in UpdateReferenceData.
                refTable.FillSet(ds, (Parameter[])null, pKeyMapping);

                ReferenceCategoryTable categoryTable = new ReferenceCategoryTable();
                categoryTable.Transaction = tn;
                categoryTable.FillSet(ds, (Parameter[])null, pKeyMapping);

                ReferenceTraxTypeTable traxTypeTable = new ReferenceTraxTypeTable();
                traxTypeTable.Transaction = tn;
                traxTypeTable.FillSet(ds, (Parameter[])null, pKeyMapping);

                tn.Commit();
            }
            catch
            {
                tn.Rollback();
                throw;
            }
            finally
            {
                tn.Dispose();
                cf.ReturnConnection(conn);
            }

            XmlDocument msgXmlDoc = new XmlDocument();
            // Assigning InnerXml parses the skeleton, so the m-prefixed queries find its
            // default-namespace elements.
            msgXmlDoc.InnerXml = elledorMsg;

            XmlNamespaceManager nsmgr = InitNamespaceManager;
            // Set envelope Message element
            XmlNode refeMessageNode = msgXmlDoc.SelectSingleNode("//m:ElledorMessage/m:Message", nsmgr);
            using (StringWriter refeStringWriter = new StringWriter())
            {
                // The DataSet's XML is placed as child markup of Message, not as escaped text, so
                // the receiver can read it back as InnerXml.
                ds.WriteXml(refeStringWriter);
                refeStringWriter.Flush();
                refeStringWriter.Close();
                refeMessageNode.InnerXml = refeStringWriter.ToString();
            }
            refeMessageNode = msgXmlDoc.SelectSingleNode("//m:ElledorMessage/m:MessageType", nsmgr);
            refeMessageNode.InnerText = "ReceiveReferenceData";
            refeMessageNode = msgXmlDoc.SelectSingleNode("//m:ElledorMessage/m:MessageDateTime", nsmgr);
            // The time is UTC but is formatted with the current culture's default pattern, so the
            // text form depends on the server's culture settings.
            refeMessageNode.InnerText = DateTime.UtcNow.ToString();

            using (StringWriter stringWriter = new StringWriter())
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.OmitXmlDeclaration = true;
                settings.Indent = false;
                // The envelope is written without an XML declaration and without indentation, so
                // the returned string starts directly with the root element.
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings))
                {
                    msgXmlDoc.WriteContentTo(xmlWriter);
                    xmlWriter.Flush();
                    xmlWriter.Close();

                    return stringWriter.ToString();
                }
            }
        }

        /// <summary>
        /// Reverses ReceiveReferenceData: it takes the envelope text and the XSD for the reference
        /// tables from the caller. If the envelope has no Message element, the method returns
        /// without touching the database.
        /// </summary>
        public void UpdateReferenceData(string elledorMsg, string referenceDataXsd)
        {
            IDictionary<string, IDictionary<int, int>> pKeyMapping = new Dictionary<string, IDictionary<int, int>>();

            XmlDocument elledorMsgXmlDoc = new XmlDocument();
            // With XmlResolver set to null, no external DTD or entity is fetched while the
            // caller's envelope is parsed.
            elledorMsgXmlDoc.XmlResolver = null;
            elledorMsgXmlDoc.LoadXml(elledorMsg);

            XmlNode refeNode = elledorMsgXmlDoc.SelectSingleNode("//m:ElledorMessage/m:Message", InitNamespaceManager);

            if (null != refeNode)
            {
                DataSet ds = new DataSet();

                StringReader stringReader = new StringReader(referenceDataXsd);
                StringReader messageReader = new StringReader(refeNode.InnerXml);

                // The schema is read before the data so that columns get their declared types.
                // Date columns are switched to UTC while the tables are still empty, as in
                // CreateDataSet.
                ds.ReadXmlSchema(stringReader);
                foreach (DataTable dsTable in ds.Tables)
                {
                    foreach (DataColumn dsCol in dsTable.Columns)
                    {
                        if (dsCol.DataType == typeof(DateTime))
                            dsCol.DateTimeMode = DataSetDateTime.Utc;
                    }
                }
                ds.ReadXml(messageReader);

                ConnectionFactory cf = new ConnectionFactory("Incident");
                DbConnection conn = cf.Open();
                DbTransaction tn = conn.BeginTransaction();

                try
                {
                    // Reference, category and Trax type are synced in that order within one
                    // transaction, and all three share pKeyMapping. A failure in any of them rolls
                    // back all three.
                    ReferenceTable refTable = new ReferenceTable();
                    refTable.Transaction = tn;
                    
                    refTable.SetReplicate();
                    refTable.Sync(ds, pKeyMapping);

                    ReferenceCategoryTable categoryTable = new ReferenceCategoryTable();
                    categoryTable.Transaction = tn;
                    categoryTable.SetReplicate();
                    categoryTable.Sync(ds, pKeyMapping);

                    ReferenceTraxTypeTable traxTypeTable = new ReferenceTraxTypeTable();
                    traxTypeTable.Transaction = tn;
                    traxTypeTable.SetReplicate();
                    traxTypeTable.Sync(ds, pKeyMapping);

                    tn.Commit();
                }
                catch
                {
                    tn.Rollback();
                    throw;
                }
                finally
                {
                    tn.Dispose();
                    cf.ReturnConnection(conn);
                }
            }
        }

        /// <summary>
        /// Answers a client's request for external reference data. It finds the requesting
        /// organisation from MessageOrigin and compares the client's data date with the stored
        /// ExternalDataDate setting. It returns a filled envelope when the client's data is older,
        /// and an empty envelope otherwise.
        /// </summary>
        public string ReceiveExternalReferenceData(XmlDocument elledorMsg)
        {
            // Three states drive the reply: null gives "Not Found", true gives
            // "ClientDataCurrent", and false gives a data load with "Success".
            bool? isDataCurrent = null;

            IDictionary<string, IDictionary<int, int>> pKeyMapping = new Dictionary<string, IDictionary<int, int>>();

            string elledorMsgSkeleton = "<ElledorMessage xmlns=\"urn:example-vendor:message\"><MessageType/><MessageVersion/><MessageDateTime/><MessageOrigin/><MessageDesination/>\t<MessageContentType/><MessageObjectType/><Message/><MessageStatus/></ElledorMessage>";

            XmlNamespaceManager nsmgr = InitNamespaceManager;

            XmlNode msgOriginXmlNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageOrigin/m:Organization", nsmgr);
            // A request without MessageOrigin/Organization is rejected. If Organization is present
            // but one of its three code children is missing, the InnerText read that follows
            // throws instead.
            if (null == msgOriginXmlNode)
                throw new Exception("Invalid ElledorMessage for ReceiveExternalReferenceData message type!");
            string identityCode = msgOriginXmlNode.SelectSingleNode("m:IdentityCode", nsmgr).InnerText;
            string stateTerritoryCode = msgOriginXmlNode.SelectSingleNode("m:StateTerritoryCode", nsmgr).InnerText;
            string typeCode = msgOriginXmlNode.SelectSingleNode("m:TypeCode", nsmgr).InnerText;

            TraxOrganizationTable orgTable = new TraxOrganizationTable();
            // An unknown organisation leaves isDataCurrent null, so the reply is the empty "Not
            // Found" envelope.
            TraxOrganization org = orgTable.GetByUniqueID(identityCode, stateTerritoryCode, typeCode);
            string returnElledorMsg = null;

            if (null != org)
            {
                // Determine whether client has current ExernalReference data.
                // datatime comparison is all to millisec

                // get datetime timestamp of extrernal data load
                XmlNode dataDateNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:ElementDataDate/text()", nsmgr);
                DateTime updateDate = DateTime.MinValue;
                DateTime curDate = DateTime.MinValue;
                if (null != dataDateNode)
                {
                    try
                    {
                        // A date with no zone is taken as UTC, and a date with an offset is
                        // converted to UTC. It is parsed with the server's current culture. A
                        // missing or unreadable client date stays at MinValue, which the test
                        // below treats as no client date.
                        updateDate = DateTime.Parse(dataDateNode.Value, CultureInfo.CurrentCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                    }
                    catch
                    {
                        updateDate = DateTime.MinValue;
                    }
                }

                // get datetime timestamp of local app settings copy
                AppSettingTable appTable = new AppSettingTable();
                // Looks up the ExternalDataDate setting for the "Elledor.App.MobileCE" application
                // and this organisation. Anything other than exactly one row leaves curDate at
                // MinValue.
                appTable.FillByUniqueID(@"Elledor.App.MobileCE", "ExternalDataDate", org.TraxID);
                if (appTable.Rows.Count == 1)
                {
                    try
                    {
                        curDate = DateTime.Parse(appTable[0].Value, CultureInfo.CurrentCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                    }
                    catch
                    {
                        // A stored value that cannot be parsed becomes MaxValue. The later
                        // updateDate >= curDate test then fails for any real client date, so a
                        // full load is sent.
                        curDate = DateTime.MaxValue;
                    }
                }
                // Worked cases: the client date equals or follows the stored date, so the result
                // is true. The client date is one second earlier, or missing, while a stored date
                // exists, so the result is false. There is no stored date, so the result stays
                // null whatever the client sent.
                if (!curDate.Equals(DateTime.MinValue) && !updateDate.Equals(DateTime.MinValue))
                    isDataCurrent = (curDate > DateTime.MinValue && updateDate >= curDate);
                else if (!curDate.Equals(DateTime.MinValue))
                    isDataCurrent = false;

                if ((null != org) && isDataCurrent.HasValue && !isDataCurrent.Value)
                {
                    DataSet ds = new DataSet();
                    ConnectionFactory cf = new ConnectionFactory("Incident");
                    DbConnection conn = cf.Open();
                    DbTransaction tn = conn.BeginTransaction();
                    try
                    {
                        AppSettingTable appTable2 = new AppSettingTable();
                        appTable2.Transaction = tn;
                        Parameter appTablePara = new Parameter(AppSettingTable.OrgTraxIDCol, org.TraxID);
                        // The fills share one DataSet and one key-mapping dictionary. They load
                        // this organisation's settings, its non-obsolete external references,
                        // locations and child organisations, and its non-obsolete external
                        // incidents.
                        appTable2.FillSet(ds, new Parameter[] { appTablePara }, pKeyMapping);

                        ExternalReferenceTable extRefTable = new ExternalReferenceTable();
                        extRefTable.Transaction = tn;
                        Parameter extRefTablePara = new Parameter(ExternalReferenceTable.OrgTraxIDCol, org.TraxID);
                        Parameter extRefTablePara2 = new Parameter(ExternalReferenceTable.IsObsoleteCol, false);
                        extRefTable.FillSet(ds, new Parameter[] { extRefTablePara, extRefTablePara2 }, pKeyMapping);

                        LocationTable locTable = new LocationTable();
                        locTable.Transaction = tn;
                        Parameter locPara = new Parameter(LocationTable.OrgTraxIDCol, org.TraxID);
                        Parameter locPara1 = new Parameter(LocationTable.IsExternalCol, true);
                        Parameter locPara2 = new Parameter(LocationTable.IsObsoleteCol, false);
                        locTable.FillSet(ds, new Parameter[] { locPara, locPara1, locPara2 }, pKeyMapping);

                        TraxOrganizationTable childOrgTable = new TraxOrganizationTable();
                        childOrgTable.Transaction = tn;
                        Parameter orgPara = new Parameter(TraxOrganizationTable.ParentOrgTraxIDCol, org.TraxID);
                        Parameter orgPara1 = new Parameter(TraxOrganizationTable.IsExternalCol, true);
                        Parameter orgPara2 = new Parameter(TraxOrganizationTable.IsObsoleteCol, false);
                        childOrgTable.FillSet(ds, new Parameter[] { orgPara, orgPara1, orgPara2 }, pKeyMapping);
                        IncidentTable incidentTable = new IncidentTable();
                        incidentTable.Transaction = tn;
                        Parameter incPara = new Parameter(IncidentTable.OrgTraxIDCol, org.TraxID);
                        Parameter incPara1 = new Parameter(IncidentTable.IsExternalCol, true);
                        Parameter incPara2 = new Parameter(IncidentTable.IsObsoleteCol, false);
                        incidentTable.FillSet(ds, new Parameter[] { incPara, incPara1, incPara2 }, pKeyMapping);

                        IncidentAssignmentTable incAsgnTable = new IncidentAssignmentTable();
                        incAsgnTable.Transaction = tn;
                        IncidentReferenceTable IncRefTable = new IncidentReferenceTable();
                        IncRefTable.Transaction = tn;
                        // For each incident read above, the assignment and reference tables are
                        // cleared and refilled for that incident ID. FillSet adds each incident's
                        // rows to ds, so the DataSet gathers every incident's rows.
                        foreach (Incident incident in incidentTable.Rows)
                        {
                            incAsgnTable.Clear();
                            Parameter incAsgnPara = new Parameter(IncidentAssignmentTable.IncidentIDCol, incident.IncidentID);
                            Parameter incAsgnPara1 = new Parameter(IncidentAssignmentTable.IsObsoleteCol, false);
                            incAsgnTable.FillSet(ds, new Parameter[] { incAsgnPara,incAsgnPara1 }, pKeyMapping);

                            IncRefTable.Clear();
                            Parameter refPara = new Parameter(IncidentReferenceTable.IncidentIDCol, incident.IncidentID);
                            IncRefTable.FillSet(ds, new Parameter[] { refPara }, pKeyMapping);
                        }

                        // When every table is empty, the tables themselves are removed, so the
                        // Message body carries no empty table structure.
                        if (DataUtility.IsDataSetEmpty(ds))
                            ds.Tables.Clear();
                        tn.Commit();
                    }
                    catch
                    {
                        tn.Rollback();
                        throw;
                    }
                    finally
                    {
                        tn.Dispose();
                        cf.ReturnConnection(conn);
                    }

                    XmlDocument msgXmlDoc = new XmlDocument();
                    msgXmlDoc.InnerXml = elledorMsgSkeleton;

                    // Set envelope Message element
                    XmlNode extRefeMessageNode = msgXmlDoc.SelectSingleNode("//m:ElledorMessage/m:Message", nsmgr);
                    using (StringWriter stringWriter = new StringWriter())
                    {
                        // The loaded data is serialised into the Message element of a fresh
                        // skeleton, as in ReceiveReferenceData.
                        ds.WriteXml(stringWriter);
                        stringWriter.Flush();
                        stringWriter.Close();
                        extRefeMessageNode.InnerXml = stringWriter.ToString();
                    }

                    // Set envelope MessageStatus 
                    XmlNode statusNode = msgXmlDoc.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", nsmgr);
                    statusNode.InnerText = "ReceiveExternalReferenceData Success";

                    // Set envelope MessageType
                    XmlNode msgNode = msgXmlDoc.SelectSingleNode("//m:ElledorMessage/m:MessageType", nsmgr);
                    msgNode.InnerText = "ReceiveExternalReferenceData";

                    msgNode = msgXmlDoc.SelectSingleNode("//m:ElledorMessage/m:MessageDateTime", nsmgr);
                    msgNode.InnerText = DateTime.UtcNow.ToString();

                    using (StringWriter stringWriter = new StringWriter())
                    {
                        XmlWriterSettings settings = new XmlWriterSettings();
                        settings.OmitXmlDeclaration = true;
                        settings.Indent = false;
                        using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings))
                        {
                            msgXmlDoc.WriteContentTo(xmlWriter);
                            xmlWriter.Flush();
                            xmlWriter.Close();

                            returnElledorMsg = stringWriter.ToString();
                        }
                    }
                }
            }

            // else org does not exist (probably not yet synced) or indeterminate - distribute nothing.
            if (!isDataCurrent.HasValue || (isDataCurrent.HasValue && isDataCurrent.Value))
            {
                XmlDocument msgXmlDoc = new XmlDocument();
                msgXmlDoc.InnerXml = elledorMsgSkeleton;

                // An empty DataSet is serialised so that Message has the same DataSet-wrapper
                // shape as a data reply, but with no tables.
                DataSet ds = new DataSet();
                using (StringWriter stringWriter = new StringWriter())
                {
                    ds.WriteXml(stringWriter);
                    stringWriter.Flush();
                    stringWriter.Close();

                    // Set envelope Message element
                    XmlNode extRefeMessageNode = msgXmlDoc.SelectSingleNode("//m:ElledorMessage/m:Message", nsmgr);
                    extRefeMessageNode.InnerXml = stringWriter.ToString();
                }

                // Set envelope Message type
                XmlNode msgNode = msgXmlDoc.SelectSingleNode("//m:ElledorMessage/m:MessageType", nsmgr);
                msgNode.InnerText = "ReceiveExternalReferenceData";

                XmlNode statusNode = msgXmlDoc.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", nsmgr);
                if (!isDataCurrent.HasValue)
                    statusNode.InnerText = "ReceiveExternalReferenceData Not Found";
                else
                    statusNode.InnerText = "ReceiveExternalReferenceData ClientDataCurrent";

                msgNode = msgXmlDoc.SelectSingleNode("//m:ElledorMessage/m:MessageDateTime", nsmgr);
                msgNode.InnerText = DateTime.UtcNow.ToString();

                using (StringWriter stringWriter = new StringWriter())
                {
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.OmitXmlDeclaration = true;
                    settings.Indent = false;
                    using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings))
                    {
                        msgXmlDoc.WriteContentTo(xmlWriter);
                        xmlWriter.Flush();
                        xmlWriter.Close();

                        returnElledorMsg = stringWriter.ToString();
                    }
                }
            }
            // Every path that returns normally leaves returnElledorMsg set: false by the data
            // branch, and null or true by the block above.
            return returnElledorMsg;
        }
        
        /// <summary>
        /// Applies external reference data to the database in one transaction and timestamps each
        /// step through Logger.PerfMon. A null DataSet, a DataSet with no tables, or one that
        /// DataUtility reports as empty returns at once without opening a connection.
        /// </summary>
        public void UpdateExternalReferenceData(DataSet updateSet)
        {
            if (null == updateSet || updateSet.Tables.Count < 1 || DataUtility.IsDataSetEmpty(updateSet))
                return;

            IDictionary<string, IDictionary<int, int>> pKeyMapping = new Dictionary<string, IDictionary<int, int>>();

            ConnectionFactory cf = new ConnectionFactory("Incident");
            DbConnection conn = cf.Open();
            DbTransaction tn = conn.BeginTransaction();

            try
            {
                // entityEntry keeps the start time for the final total, while timestamp is reset
                // before each table so each PerfMon entry measures a single step.
                long entityEntry = Logger.GetTimeMilliSeconds();
                long timestamp = entityEntry;

                // update trax organization
                TraxOrganizationTable orgBinder = new TraxOrganizationTable();
                orgBinder.Transaction = tn;

                orgBinder.SetReplicate();
                // Organisations are synced first through SyncParent. The later steps pass the same
                // pKeyMapping, so they can read the key maps it records.
                orgBinder.SyncParent(updateSet, pKeyMapping, this.orgTraxID);
                Logger.PerfMon(timestamp, Logger.GetTimeMilliSeconds(), "UpdateExternalReferenceData-TraxOrganizationTable", LogType.ExternalReferenceSync);

                // update app setting
                timestamp = Logger.GetTimeMilliSeconds();
                AppSettingTable appBinder = new AppSettingTable();
                appBinder.Transaction = tn;

                appBinder.SetReplicate();
                appBinder.Sync(updateSet, pKeyMapping);
                Logger.PerfMon(timestamp, Logger.GetTimeMilliSeconds(), "UpdateExternalReferenceData-AppSettingTable", LogType.ExternalReferenceSync);

                // update external reference
                timestamp = Logger.GetTimeMilliSeconds();
                ExternalReferenceTable extRefBinder = new ExternalReferenceTable();
                extRefBinder.Transaction = tn;

                extRefBinder.SetReplicate();
                // Most steps pass this.orgTraxID, which is -1 if the handler was built without a
                // resolved organisation. The setting and incident-reference steps take no
                // organisation argument.
                extRefBinder.Sync(updateSet, pKeyMapping, this.orgTraxID);
                Logger.PerfMon(timestamp, Logger.GetTimeMilliSeconds(), "UpdateExternalReferenceData-ExternalReferenceTable", LogType.ExternalReferenceSync);

                // update location
                timestamp = Logger.GetTimeMilliSeconds();
                LocationTable locBinder = new LocationTable();
                locBinder.Transaction = tn;

                locBinder.SetReplicate();
                locBinder.Sync(updateSet, pKeyMapping, this.orgTraxID);
                Logger.PerfMon(timestamp, Logger.GetTimeMilliSeconds(), "UpdateExternalReferenceData-LocationTable", LogType.ExternalReferenceSync);

                // update incident
                timestamp = Logger.GetTimeMilliSeconds();
                IncidentTable incidentBinder = new IncidentTable();
                incidentBinder.Transaction = tn;

                incidentBinder.SetReplicate();
                incidentBinder.Sync(updateSet, pKeyMapping, this.orgTraxID);
                Logger.PerfMon(timestamp, Logger.GetTimeMilliSeconds(), "UpdateExternalReferenceData-IncidentTable", LogType.ExternalReferenceSync);

                // update incident assignment
                timestamp = Logger.GetTimeMilliSeconds();
                TraxAssignmentTable assignmentBinder = new TraxAssignmentTable();
                assignmentBinder.Transaction = tn;

                assignmentBinder.SetReplicate();
                // Trax assignments are synced as a parent step before incident assignments.
                // Incident references are synced last.
                assignmentBinder.SyncParent(updateSet, pKeyMapping, this.orgTraxID);
                Logger.PerfMon(timestamp, Logger.GetTimeMilliSeconds(), "UpdateExternalReferenceData-TraxAssignmentTable", LogType.ExternalReferenceSync);

                timestamp = Logger.GetTimeMilliSeconds();
                IncidentAssignmentTable incAssignmentBinder = new IncidentAssignmentTable();
                incAssignmentBinder.Transaction = tn;

                incAssignmentBinder.SetReplicate();
                incAssignmentBinder.Sync(updateSet, pKeyMapping, this.orgTraxID);
                Logger.PerfMon(timestamp, Logger.GetTimeMilliSeconds(), "UpdateExternalReferenceData-IncidentAssignmentTable", LogType.ExternalReferenceSync);

                timestamp = Logger.GetTimeMilliSeconds();
                IncidentReferenceTable incRefeBinder = new IncidentReferenceTable();
                incRefeBinder.Transaction = tn;

                incRefeBinder.SetReplicate();
                incRefeBinder.Sync(updateSet, pKeyMapping);
                Logger.PerfMon(timestamp, Logger.GetTimeMilliSeconds(), "UpdateExternalReferenceData-IncidentReferenceTable", LogType.ExternalReferenceSync);

                Logger.PerfMon(entityEntry, Logger.GetTimeMilliSeconds(), "UpdateExternalReferenceData Finish", LogType.ExternalReferenceSync);

                // The commit happens only after every step and the final PerfMon entry; an
                // exception in any step rolls back all of them.
                tn.Commit();
            }
            catch
            {
                tn.Rollback();
                throw;
            }
            finally
            {
                tn.Dispose();
                cf.ReturnConnection(conn);
            }
        }

        /// <summary>
        /// Unwraps an envelope the same way UpdateReferenceData does, using the caller's XSD and
        /// reading date columns as UTC, and passes the resulting DataSet to the overload above. An
        /// envelope without a Message element is ignored.
        /// </summary>
        public void UpdateExternalReferenceData(string elledorMsg, string extReferenceDataXsd)
        {
            XmlDocument elledorMsgXmlDoc = new XmlDocument();
            elledorMsgXmlDoc.XmlResolver = null;
            elledorMsgXmlDoc.LoadXml(elledorMsg);

            XmlNode refeNode = elledorMsgXmlDoc.SelectSingleNode("//m:ElledorMessage/m:Message", InitNamespaceManager);

            if (null != refeNode)
            {
                DataSet ds = new DataSet();

                StringReader stringReader = new StringReader(extReferenceDataXsd);
                StringReader messageReader = new StringReader(refeNode.InnerXml);

                ds.ReadXmlSchema(stringReader);
                foreach (DataTable dsTable in ds.Tables)
                {
                    foreach (DataColumn dsCol in dsTable.Columns)
                    {
                        if (dsCol.DataType == typeof(DateTime))
                            dsCol.DateTimeMode = DataSetDateTime.Utc;
                    }
                }
                // The DataSet is fully loaded before any connection is opened, so malformed
                // message XML fails here without starting a transaction.
                ds.ReadXml(messageReader);

                this.UpdateExternalReferenceData(ds);
            }
        }
    }
}
