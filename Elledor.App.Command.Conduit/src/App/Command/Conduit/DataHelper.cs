/*
 * Runs read-only lookups against the "Incident" database. It resolves a resource's organization
 * and TraxID and checks whether the resource belongs to an incident. It also finds which
 * assignment holds a resource, and maps a reference code to its ID. Each method opens its own
 * connection or transaction manager and releases it in a finally block. Failures are written to
 * Trace and turned into a sentinel return value (false, -1) instead of an exception.
 */
namespace Elledor.App.Command.Conduit
{
  using System;
  using System.Data;
  using System.Data.Common;
  using Elledor.DataAccess.Common;
  using Elledor.DataAccess.Model.Incident;

  public sealed class DataHelper
  {
    #region Internal API

    internal DataHelper()
    {
    }

    #endregion

    #region Public API

    /// <summary>
    /// Works as a chain of lookups. The org category gives the org type, which with the code and
    /// state gives the org TraxID. The org TraxID and identity code then give the resource TraxID,
    /// which is checked against the incident. Any missing link returns false. As a side effect it
    /// writes OrgType, OrgTypeName and OrgID into the item's organization and TraxID into the item.
    /// </summary>
    public bool IsResourceInIncident(IResourceInfo item, int incidentID)
    {
      // Organization must be an OrgInfo. The cast runs before the try block, so another type
      // throws to the caller rather than being logged.
      var org = (OrgInfo)item.Organization;
      var tm = new TransactionManager();
      var cache = new TableCache(tm);
      try
      {
        tm.Open("Incident");
        var reference = cache.GetTable<ReferenceTable>(false)
                                    .FillByPk((int)org.OrgCategoryID, false);
        if ((reference != null))
        {
          org.OrgType = reference.AlternateCode;
          org.OrgTypeName = reference.Description;

          var orgInfo = cache.GetTable<TraxOrganizationTable>(false)
                                    .FillByUniqueID(org.OrgCode, org.OrgState, org.OrgType, false);
          if (orgInfo != null)
          {
            org.OrgID = orgInfo.TraxID;
            int? itemId = null;

            if (item is ITeamInfo)
            {
              var team = cache.GetTable<TraxTeamTable>(false)
                                    .GetTraxTeam(org.OrgID, item.IdentityCode);
              if (team != null)
                itemId = team.TraxID;
            }
            else if (item is IPersonInfo)
            {
              var person = cache.GetTable<TraxPersonTable>(false)
                                    .FillByUniqueID(org.OrgID, item.IdentityCode);
              if (person != null)
                itemId = person.TraxID;
            }
            else if (item is IEquipmentInfo)
            {
              var equip = cache.GetTable<TraxEquipmentTable>(false)
                                    .FillByUniqueID(org.OrgID, item.IdentityCode);
              if (equip != null)
                itemId = equip.TraxID;
            }

            // itemId stays null for resource types other than team, person or equipment, and for
            // unmatched rows. Both cases fall through to false.
            if (itemId != null)
            {
              item.TraxID = itemId.Value;
              var incidentTrax = cache.GetTable<IncidentTraxTable>(false)
                                      .FillByUniqueID(itemId.Value, incidentID, false);
              return incidentTrax != null;
            }
          }
        }
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine(string.Format(
          "({0}): An error occurred while looking for team '{1}' in incident {2} - {3}",
          DateTime.Now, item.IdentityCode, incidentID, ex));
      }
      finally
      {
        // Runs on success, on a caught error and on an early return alike.
        tm.Close();
        cache.Dispose();
      }

      return false;
    }

    /// <summary>
    /// Finds a resource on an incident and returns-aoutputs information regarding it.
    /// </summary>
    /// <param name="type">The type of resource.</param>
    /// <param name="orgTraxId">The TRAX ID of the resource's organization</param>
    /// <param name="identityCode">The resource's identity code.</param>
    /// <param name="assignmentTraxId">The TRAX ID of the assignment claiming the resource.</param>
    /// <returns>
    /// The TRAX ID on the incident of the assigned or unassigned <paramref name="type"/>
    /// of resource on the incident. If the incidenet does not have a resource meeting
    /// specifications, <c>int.MinValue</c> is returned.  If an error was encountered during
    /// the lookup, <c>-1</c> is returned.
    /// </returns>
    /// <remarks>
    /// Generally this lookup is performed when the resource is in a <c>TRANSFERRED</c>
    /// assignment. The transfer state is not yet complete, however.
    /// </remarks>
    public int FindResource(ItemType type, int orgTraxId, string identityCode, out int assignmentTraxId)
    {
      // Uses the static ConduitManager.IncidentID, not a parameter. Results: the resource's TraxID
      // if it is on the incident, int.MinValue if not found, -1 on error. assignmentTraxId is set
      // only once the holding incident assignment row is found.
      var connFac = new ConnectionFactory("Incident");
      var connection = connFac.Open();
      var transaction = connection.BeginTransaction();

      int itemIncidentId = int.MinValue;
      int asstTraxId = int.MinValue;
      try
      {
        DataTable itemTable = null;
        int itemAssignmentId = int.MinValue;

        switch (type)
        {
          // An assignment is matched through IncidentAssignmentTable rather than
          // IncidentTraxTable. Its ParentID is treated as the incident assignment that holds it.
          case ItemType.Assignment:
            var assignmentTable = new TraxAssignmentTable {Transaction = transaction};
            assignmentTable.FillByLk(identityCode, orgTraxId);
            if (assignmentTable.DataTable.Rows.Count > 0)
            {
              var assignment = assignmentTable[0];
              var instTable = new IncidentAssignmentTable
                                  {Transaction = transaction};
              instTable.FillByUniqueID(ConduitManager.IncidentID, assignment.TraxID);
              if (instTable.DataTable.Rows.Count > 0)
              {
                itemIncidentId = assignment.TraxID;
                itemAssignmentId = instTable[0].ParentID;
              }
            }
            break;
          case ItemType.Team:
            var teamTable = new TraxTeamTable {Transaction = transaction};
            teamTable.FillByLk(identityCode, orgTraxId);
            itemTable = teamTable.DataTable;
            break;
          case ItemType.Equipment:
            var equipmentTable = new TraxEquipmentTable {Transaction = transaction};
            equipmentTable.FillByLk(identityCode, orgTraxId);
            itemTable = equipmentTable.DataTable;
            break;
          // Responders and victims are both looked up in the person table.
          case ItemType.Responder:
          case ItemType.Victim:
            var personTable = new TraxPersonTable {Transaction = transaction};
            personTable.FillByLk(identityCode, orgTraxId);
            itemTable = personTable.DataTable;
            break;
        }

        // Only the first matching row is used. itemTable stays null for assignments and for
        // unlisted types.
        if (itemTable != null && itemTable.Rows.Count > 0)
        {
          var itemRow = itemTable.Rows[0];
          var instTable = new IncidentTraxTable { Transaction = transaction };
          instTable.FillByUniqueID((int)itemRow["TraxID"], ConduitManager.IncidentID);
          if (instTable.DataTable.Rows.Count > 0)
          {
            // the item is in the incident
            itemIncidentId = (int)itemRow["TraxID"];
            itemAssignmentId = instTable[0].IncidentAssignmentID;
          }
        }

        // itemAssignmentId is only positive when the item was found on the incident with a holding
        // assignment.
        if (itemAssignmentId > 0)
        {
          // look up the assignment holding the item in the incident
          var instTable = new IncidentAssignmentTable { Transaction = transaction };
          instTable.FillByPk(itemAssignmentId);
          if (instTable.DataTable.Rows.Count > 0)
          {
            asstTraxId = instTable[0].AssignmentTraxID;
          }
        }
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine(string.Format("{0}: An attempt to find a resource failed - {1}",
                                                  DateTime.Now, ex));
        // The error result -1 overrides any ID found before the exception.
        itemIncidentId = -1;
      }
      finally
      {
        // The transaction is disposed without a commit, since only reads are made.
        transaction.Dispose();
        connFac.ReturnConnection(connection);
      }
      assignmentTraxId = asstTraxId;
      return itemIncidentId;
    }

    /// <summary>
    /// Returns the ReferenceID only when exactly one row matches. Zero or several rows give
    /// int.MinValue, and an exception gives -1.
    /// </summary>
    public int LookupReferenceId(int categoryId, string code)
    {
      var refTable = new ReferenceTable();
      try
      {
        refTable.FillByCode(categoryId, code);
      }
      catch (Exception ex)
      {
        const string fmt = "{0}: Unable to lookup reference ID for '{1}' of category '{2}' - {3}";
        System.Diagnostics.Trace.WriteLine(string.Format(
          fmt, DateTime.Now, code, categoryId, ex));
        return -1;
      }
      return (refTable.DataTable.Rows.Count == 1) ? refTable[0].ReferenceID : int.MinValue;
    }

    #endregion
  }
}
