using System;
using System.Collections.Generic;  //  for IEnumerable
using System.Data;
using System.Linq;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
  /// <summary>Define the Team view. </summary>
  public sealed class IncidentTeam : IncidentResourceView<IncidentTeamRecord>
  {
    /// <summary>Create an instance.</summary>
    public
    IncidentTeam()
      :
      base("IncidentTeam")
    {
    }


    /// <summary>Create a record from the specified row.</summary>
    /// <param name="row">The row.</param>
    /// <returns>The record.</returns>
    protected override IncidentTeamRecord
    MakeRecord(
      DataRow row
      )
    {
      // Each row of the filled table becomes one record bound to this view.
      return new IncidentTeamRecord(this, row);
    }


    /// <summary>The traxtype code for the resources</summary>
    /// <value>The traxtype.</value>
    protected override TraxType
    ResourceType
    {
      get
      {
        // Tells the base view which resource type this view selects; the matching filter is likely
        // one of the placeholders in SQLFormatString.
        return TraxType.Team;
      }
    }


    /// <summary>Gets the SQL format for the view that the Fill method uses.</summary>
    /// <value>The SQL format.</value>
    /// <exception cref="System.ArgumentNullException">SQLFormat</exception>
    /// <exception cref="System.FormatException"></exception>
    protected override string
    SQLFormatString
    {
      get
      {
        // The string is a format whose {0} and {1} placeholders are filled with the where
        // conditions, so literal braces must not be added. Every join is inner, so a team lacking
        // an organization, a Trax row or a matching assignment for the same incident is left out.
        return
          "select\r\n" +
          "    tt.TraxID,\r\n" +
          "    tt.IdentityCode,\r\n" +
          "    tt.Name,\r\n" +
          "    tt.OrgTraxID,\r\n" +
          "    it.IncidentTraxID,\r\n" +
          "    it.IncidentAssignmentID,\r\n" +
          "    ia.IncidentAssignmentID as TeamIncidentAssignmentID\r\n" +
          "from\r\n" +
          "    TraxTeam tt\r\n" +
          "    inner join Trax t on t.TraxID = tt.TraxID\r\n" +
          "    inner join TraxOrganization o on o.TraxID = tt.OrgTraxID\r\n" +
          "    inner join IncidentTrax it on it.TraxID = tt.TraxID\r\n" +
          "    inner join IncidentAssignment ia on ia.AssignmentTraxID = it.TraxID and ia.IncidentID = it.IncidentID\r\n" +
          "where {0} and {1}";
      }
    }
  }
}
