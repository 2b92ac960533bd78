/*
 * Loads the TraxVictim rows of one IncidentTrax record. Fill builds a select over the victim
 * columns and joins IncidentTrax on TraxID. It then registers the IncidentTraxID value as a named
 * select parameter, appends that parameter's clause as the WHERE condition and runs the base Fill.
 */
using System;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
	class GetIncidentVictimView : View
	{
    public GetIncidentVictimView()
      : base("Incident", "TraxVictim")
    {
    }

    public void Fill(int incidentTraxID)
    {
      StringBuilder ssql = new StringBuilder();

      ssql.Append("SELECT  "); 
      ssql.Append("TraxVictim.TraxID, TraxVictim.ParentTraxID, TraxVictim.VictimID, ");
      ssql.Append("TraxVictim.LastName, TraxVictim.FirstName, TraxVictim.GenderCode, TraxVictim.BirthDate, ");
      ssql.Append("TraxVictim.AddressLine1, TraxVictim.AddressLine2, TraxVictim.AddressCity, TraxVictim.AddressStateCode, ");
      ssql.Append("TraxVictim.AddressStateCode, TraxVictim.AddressPostalCode, TraxVictim.DriverLicenseNumber, ");
      ssql.Append("TraxVictim.DriverLicenseStateCode, TraxVictim.DriverLicenseExpirationDate, ");
      ssql.Append("TraxVictim.RowID, TraxVictim.RowCreated, TraxVictim.RowVersion, TraxVictim.RowStatus ");
      // This is an inner join, so a victim is returned only if an IncidentTrax row shares its
      // TraxID.
      ssql.Append("FROM TraxVictim INNER JOIN ");
      ssql.Append("IncidentTrax ON IncidentTrax.TraxID = TraxVictim.TraxID ");   

      Parameter parmIncidentTraxID = new Parameter(IncidentTrax.C_INCIDENTTRAXID, Parameter.DataType.Int32, incidentTraxID, "@IncidentTraxID");
      AddSelectParameter(parmIncidentTraxID);

      // The FROM text ends with a space, so WHERE and the clause join onto it without further
      // padding.
      ssql.Append("WHERE ");
      ssql.Append(parmIncidentTraxID.Clause);

      SelectCommandText = ssql.ToString();
      Fill();
    }
	}
}
