using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
  /// <summary>
  /// Selects every victim column with no filter; the VictimID argument is never used in the query.
  /// </summary>
  class VictimView : View
  {
    public VictimView(string VictimID)
      : base("Incident", "TraxVictim")
    {
      SelectCommandText = "SELECT TRAXID, PARENTTRAXID, VICTIMID, LASTNAME, FIRSTNAME, GENDERCODE, " +
                          "BIRTHDATE, ADDRESSLINE1, ADDRESSLINE2, ADDRESSCITY, ADDRESSSTATECODE, " +
                          "ADDRESSPOSTALCODE, DRIVERLICENSENUMBER, DRIVERLICENSESTATECODE, DRIVERLICENSEEQPIRATIONDATE, " +
                          "ROWID, ROWCREATED, ROWVERSION, ROWSTATUS FROM TraxVictim";
    }
  }
}
