using System;
using System.Collections.Generic;  //  for IEnumerable
using System.Data;
using System.Linq;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
  /// <summary>Define the Victim view. </summary>
  public sealed class IncidentVictim : IncidentResourceView<IncidentVictimRecord>
  {
    /// <summary>Create an instance.</summary>
    public
    IncidentVictim()
      :
      base("IncidentVictim")
    {
    }
  

    /// <summary>Create a record from the specified row.</summary>
    /// <param name="row">The row.</param>
    /// <returns>The record.</returns>
    protected override IncidentVictimRecord
    MakeRecord(
      DataRow row
      )
    {
      // Each row of the filled table becomes one victim record bound to this view.
      return new IncidentVictimRecord(this, row);
    }


    /// <summary>The traxtype code for the resources</summary>
    /// <value>The traxtype.</value>
    protected override TraxType
    ResourceType
    {
      get
      {
        // Tells the base view which resource type this view selects.
        return TraxType.Victim;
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
        // The subquery keeps only the medical history entry with the latest ActivityDate for each
        // incident resource, so a victim gives one row and not one per history entry. A victim
        // with no history entry is dropped by the inner join. If two entries share the latest
        // date, top (1) picks either one. Rows are sorted by the code as a value, not by any
        // numeric priority.
        return
            "select\r\n" +
            "\ttp.TraxID,\r\n" +
            "\ttp.IdentityCode,\r\n" +
            "\tit.IncidentAssignmentID,\r\n" +
            "\tmh.TriagePriorityCode,\r\n" +
            "\tit.IncidentTraxID\r\n" +
            "from\r\n" +
            "\tTraxPerson tp inner join Trax t on tp.TraxID = t.TraxID\r\n" +
            "\tinner join IncidentTrax it on tp.TraxID = it.TraxID\r\n" +
            "\tinner join IncidentTraxMedicalHistory mh on it.IncidentTraxID = mh.IncidentTraxID\r\n" +
            "where\r\n" +
            "\t{0}\r\n" +
            "\tand {1}\r\n" +
            "    and mh.IncidentTraxMedicalHistoryID in (\r\n" +
            "\t\tselect top (1) IncidentTraxMedicalHistoryID\r\n" +
            "\t\tfrom IncidentTraxMedicalHistory\r\n" +
            "\t\twhere IncidentTraxID = it.IncidentTraxID\r\n" +
            "\t\torder by ActivityDate desc\r\n" +
            "\t)\r\n" +
            "order by mh.TriagePriorityCode";
      }
    }
  }
}
