/*
 * Works out which trax records subscribed by one device need sending. The constructor queries the
 * device's subscriptions together with each trax's type, last sync date and PII row version.
 * GetTraxTables groups those rows by the detail table their type maps to, fills each table with
 * rows changed since the sync, and adds the matching Trax rows. It then places every non-empty
 * table, with its relations, into the outgoing DataSet. Each sent row is recorded through
 * DataRowInSet into the key dictionary set at the start of GetTraxTables.
 */
using System;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using System.Collections.Generic;
using System.Data;

namespace Elledor.DataAccess.Views.Incident
{
   public class SubscribedTraxTypesView : View
   {
      public const string VIEW_NAME = "SubscribedTraxTypes";
      /// <summary>
      /// Stored incident ID, loaded on demand. int.MinValue means it has not been loaded yet.
      /// </summary>
      private int _incidentDeviceID;
      private int _incidentID;

      public int IncidentDeviceID { get { return _incidentDeviceID; } }
      public int IncidentID
      {
         get
         {
            // Loads the ID through the device table on first use. If the device is not found the
            // result is int.MinValue, which stays below 1, so every later read queries again.
            if (_incidentID < 1) _incidentID = GetIncidentID();
            return _incidentID;
         }
      }
      public SubscribedTraxTypesRow this[int index] { get { return new SubscribedTraxTypesRow(this, DataTable.Rows[index]); } }

      public SubscribedTraxTypesView(int incidentDeviceID)
         : base("Incident", VIEW_NAME)
      {
         _incidentDeviceID = incidentDeviceID;
         _incidentID = int.MinValue;

         // Here the device ID is a bound parameter, qualified with the s alias of SubscribeTrax.
         Parameter incidentDeviceParam = new Parameter(IncidentDeviceTable.ColumnsDict[IncidentDevice.C_INCIDENTDEVICEID], incidentDeviceID, Parameter.Operator.EQ, "s");
         AddSelectParameter(incidentDeviceParam);

         SelectCommandText = "select s.TraxID, s.SyncDate, t.ReferenceTraxTypeID, tp.RowVersion as PIIRowVersion"
                           + " from SubscribeTrax s inner join Trax t on s.TraxID = t.TraxID"
                           + " left join TraxPII tp on tp.TraxID = t.TraxID";
         SelectWhereText = " where " + incidentDeviceParam.Clause;
      }

      /// <summary>
      /// Must run after the view is filled, because the grouping reads DataTable. The updateSet
      /// gains only the tables that end up holding rows.
      /// </summary>
      public void GetTraxTables(DataSet updateSet, IDictionary<string, IDictionary<int, int>> keyDict)
      {
         IDictionary<Type, LinkedList<SubscribedTraxTypesRow>> rowsByType = GetRecordsByType();

         // One Table instance per table type, shared by all rows, so each type's changes collect
         // in a single DataTable.
         var tableCollection = new Dictionary<Type, Table>(5);

         // Make sure there is always an entry in the collection for Trax.
         var traxType = typeof(TraxTable);
         // KeyDict is set before any DataRowInSet call below records sent rows into it.
         KeyDict = keyDict;
         // Without this entry, the lookups by traxType inside the loop would throw
         // KeyNotFoundException.
         tableCollection[traxType] = new TraxTable();
         tableCollection[traxType].Transaction = Transaction;

         foreach (var kvp1 in rowsByType)
         {
            var tableName = kvp1.Key;
            var rows = kvp1.Value;
            // GetTable creates the table the first time its type is seen and returns the same
            // instance after that.
            Table table = GetTable(tableName, tableCollection);

            // Persons also carry a TraxPII row, so a person can need sending even when the person
            // row itself is unchanged.
            if (tableName == typeof(TraxPersonTable))
            {
               // The PII table sits in the same collection, so it is added to updateSet with the
               // others if it holds rows at the end.
               TraxPIITable piiTable = (TraxPIITable)GetTable(typeof(TraxPIITable), tableCollection);

               foreach (SubscribedTraxTypesRow row in rows)
               {
                  // If the Subscribe Sync date is less then the modified date of the TraxPII, send the PII 
                  // If this table's row does not have a newer modified date, it is possile that the PII row was updated more recenty.
                  if (table.FillByUpdated(row.SyncDate, row.TraxID))
                  {
                     // Reset the PII table if we are writing one.
                     piiTable.Clear(false);
                     // Fill the PII table.  Fills with nothing if table empty.
                     piiTable.FillByPk(row.TraxID);
                     // Fill the Trax table with the appropriate row.
                     UpdateTraxTable((TraxTable)tableCollection[traxType], row.TraxID);
                     DataRowInSet(table.TableName, row.TraxID);
                  }
                  else if (row.PIIRowVersion > row.SyncDate)
                  {
                     // Edit table to be a Trax Person, we know it is a person
                     table.Clear(false);
                     ((TraxPersonTable)table).FillByPk(row.TraxID);
                     // Reset the PII table if we are writing one.
                     piiTable.Clear(false);
                     // Fill the PII table.  Fills with nothing if table empty.
                     piiTable.FillByPk(row.TraxID);
                     // Fill the Trax table with the appropriate row.
                     UpdateTraxTable((TraxTable)tableCollection[traxType], row.TraxID);
                     DataRowInSet(table.TableName, row.TraxID);
                  }
               }
            }
            else
            {
               // Other types need only their own row and the Trax row, and only when FillByUpdated
               // finds a change since the sync date.
               foreach (SubscribedTraxTypesRow row in rows)
               {
                  if (table.FillByUpdated(row.SyncDate, row.TraxID))
                  {
                     // Fill the Trax table with the appropriate row.
                     UpdateTraxTable((TraxTable)tableCollection[traxType], row.TraxID);
                     DataRowInSet(table.TableName, row.TraxID);
                  }
               }
            }
         }

         // Skip any empty tables.
         foreach (Table table in tableCollection.Values)
         {
            // The Trax table only has rows here if some detail row was sent, because
            // UpdateTraxTable runs only after a detail change.
            if (table.DataTable.Rows.Count > 0)
            {
               updateSet.Tables.Add(table.DataTable);

               // Fill all the table rows to get related data
               table.FillRelations(updateSet, keyDict);
            }
         }
      }

      /// <summary>
      /// Returns the stored table for the type, or creates one by reflection. The type needs a
      /// public parameterless constructor, because GetConstructor otherwise returns null and the
      /// Invoke call fails.
      /// </summary>
      private Table GetTable(Type tableType, Dictionary<Type, Table> tables)
      {
         if (tables.ContainsKey(tableType))
            return tables[tableType];

         var table = (Table)tableType.GetConstructor(new Type[] { }).Invoke(null);
         table.Transaction = Transaction;

         tables[tableType] = table;
         return table;
      }

      /// <summary>
      /// Adds the Trax row with this ID to the shared Trax table, alongside the detail row already
      /// filled, and records it as sent.
      /// </summary>
      private void UpdateTraxTable(TraxTable t, int id)
      {
         // Fill the Trax table with the appropriate row.
         t.FillByPk(id, false);
         DataRowInSet(t.TableName, id);
      }

      /// <summary>
      /// Collects TraxID from every loaded row, skipping nulls. The array keeps the query's row
      /// order.
      /// </summary>
      public int[] GetTraxIDs()
      {
         List<int> traxIDs = new List<int>(DataTable.Rows.Count);

         foreach (DataRow row in DataTable.Rows)
         {
            var id = row[SubscribeTrax.C_TRAXID];
            if (!Convert.IsDBNull(id))
               traxIDs.Add((int)id);
         }

         return traxIDs.ToArray();
      }

      private int GetIncidentID()
      {
         var deviceTable = new IncidentDeviceTable();
         deviceTable.Transaction = Transaction;
         deviceTable.FillByPk(IncidentDeviceID);
         return (deviceTable.DataTable.Rows.Count > 0) ? deviceTable[0].IncidentID : int.MinValue;
      }

      /// <summary>
      /// Groups rows by the table type their trax type maps to, keeping the view's row order within
      /// each group. Equipment and Vehicle share the equipment table, and Responder and Victim
      /// share the person table.
      /// </summary>
      private IDictionary<Type, LinkedList<SubscribedTraxTypesRow>> GetRecordsByType()
      {
         var dictionary = new Dictionary<Type, LinkedList<SubscribedTraxTypesRow>>();

         for (Int32 i = 0; i < DataTable.Rows.Count; i++)
         {
            SubscribedTraxTypesRow row = this[i];

            Type tableToSync;
            switch(row.TraxType)
            {
               case TraxType.Assignment:
                  tableToSync = typeof(TraxAssignmentTable);
                  break;

               case TraxType.Card:
                  tableToSync = typeof(TraxCardTable);
                  break;

               case TraxType.Equipment:
               case TraxType.Vehicle:
                  tableToSync = typeof(TraxEquipmentTable);
                  break;

               case TraxType.Responder:
               case TraxType.Victim:
                  tableToSync = typeof(TraxPersonTable);
                  break;

               case TraxType.Team:
                  tableToSync = typeof(TraxTeamTable);
                  break;

               default:
                  // Rows of any trax type not listed above, including undefined values, skip the
                  // grouping step and are not synced.
                  continue;
            }

            if (!dictionary.ContainsKey(tableToSync))
            {
               dictionary[tableToSync] = new LinkedList<SubscribedTraxTypesRow>();
            }

            dictionary[tableToSync].AddLast(row);
         }

         return dictionary;
      }
   }

   public class SubscribedTraxTypesRow : Row
   {
      public SubscribedTraxTypesRow(Table table, DataRow row) : base(table, row) { }
      public int TraxID { get { return this.GetField(SubscribeTrax.C_TRAXID, int.MinValue); } }
      public DateTime SyncDate { get { return this.GetField(SubscribeTrax.C_SYNCDATE, DateTime.MinValue); } }
      public int ReferenceTraxTypeID { get { return this.GetField(Trax.C_REFERENCETRAXTYPEID, int.MinValue); } }
      /// <summary>
      /// Integers that TraxType does not define are mapped to -1; for example, int.MinValue read
      /// from a null column becomes -1.
      /// </summary>
      public TraxType TraxType
      {
         get
         {
            int typeID = this.ReferenceTraxTypeID;
            return (Enum.IsDefined(typeof(TraxType), typeID)) ? (TraxType)typeID : (TraxType)(-1);
         }
      }
      /// <summary>
      /// Reads the PIIRowVersion alias that the query gives TraxPII.RowVersion, so the name is a
      /// literal string rather than a constant.
      /// </summary>
      public DateTime PIIRowVersion { get { return this.GetField("PIIRowVersion", DateTime.MinValue); } }
   }
}
