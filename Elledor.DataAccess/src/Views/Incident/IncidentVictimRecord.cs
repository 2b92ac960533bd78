using System.Collections.Generic;  //  for IEnumerable
using System.Data;
using System.Linq;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;


namespace Elledor.DataAccess.Views.Incident
{
  /// <summary>Represents a row from the Victim view.</summary>
  public sealed class IncidentVictimRecord : IncidentResourceRecord<IncidentVictim>
  {
    /// <summary>Create an instance.</summary>
    /// <param name="view">The associated Victim instance.</param>
    /// <param name="row">The row to get the record from.</param>
    internal
    IncidentVictimRecord(
      IncidentVictim  view,
      DataRow       row
      )
      :
      base(view, row)
    {
    }


    /// <summary>Gets the triage priority code.</summary>
    public string
    TriagePriorityCode
    {
      get
      {
        // A null priority code reads as an empty string, so callers cannot tell null from an empty
        // value.
        return  GetField<string>("TriagePriorityCode", string.Empty);
      }
    }
  }
}
