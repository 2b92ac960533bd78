/*
 * Sets up a view that loads one victim's row from the TraxVictim table, filtered by victim ID. The
 * constructor registers the ID parameter, then sets the select text and a separate where clause
 * built from that parameter; it never calls Fill itself.
 */
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
  /// <summary>
  /// Selects every victim column for the row whose VICTIMID matches the VictimID argument.
  /// </summary>
  class VictimView : View
  {
    public VictimView(string VictimID)
      : base("Incident", "TraxVictim")
    {
      // The ID is bound as a String parameter.
      Parameter victimIDParameter = new Parameter("VictimID", Parameter.DataType.String, VictimID, "@VictimID");
      AddSelectParameter(victimIDParameter);
      SelectCommandText = "SELECT TRAXID, PARENTTRAXID, VICTIMID, LASTNAME, FIRSTNAME, GENDERCODE, " +
                          "BIRTHDATE, ADDRESSLINE1, ADDRESSLINE2, ADDRESSCITY, ADDRESSSTATECODE, " +
                          "ADDRESSPOSTALCODE, DRIVERLICENSENUMBER, DRIVERLICENSESTATECODE, DRIVERLICENSEEQPIRATIONDATE, " +
                          "ROWID, ROWCREATED, ROWVERSION, ROWSTATUS FROM TraxVictim";
      // The condition comes from the registered parameter's Clause, so the filter and the bound
      // value stay paired.
      SelectWhereText = " WHERE " + victimIDParameter.Clause;
    }
  }
}
