using System;
using System.Collections.Generic;  //  for IEnumerable
using System.Data;
using System.Linq;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;


namespace Elledor.DataAccess.Views.Incident
{
  /// <summary>Represents a single row from the Team view.</summary>
  public sealed class IncidentTeamRecord : IncidentResourceRecord<IncidentTeam>
  {
    /// <summary>Create an instance.</summary>
    /// <param name="view">The associated Team instance.</param>
    /// <param name="row">The row to get the record from.</param>
    internal
    IncidentTeamRecord(
      IncidentTeam  view,
      DataRow       row
      )
      :
      base(view, row)
    {
    }


    /// <summary>Gets the team name.</summary>
    /// <value>The team name.</value>
    public string
    Name
    {
      get
      {
        // A null or missing name reads as an empty string rather than null.
        return  this.GetField<string>("Name", string.Empty);
      }
    }


    /// <summary>Gets the organization id.</summary>
    /// <value>The organization id.</value>
    public int
    OrgTraxID
    {
      get
      {
        // Int32.MinValue stands in for a null or missing organization id, so callers should test
        // for it before using the value as a key.
        return  this.GetField<int>("OrgTraxID", Int32.MinValue);
      }
    }


    /// <summary>Gets the team incident assignment identifier.</summary>
    /// <value>The team incident assignment id.</value>
    public int
    TeamIncidentAssignmentID
    {
      get
      {
        // This is the assignment joined on the team's own Trax id, returned under an alias so it
        // does not clash with IncidentAssignmentID; Int32.MinValue means no value.
        return  this.GetField<int>("TeamIncidentAssignmentID", Int32.MinValue);
      }
    }
  }
}
