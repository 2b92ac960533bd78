/*
 * Looks up mapped element data for a partner interface by joining InterfaceMap, ElementMap,
 * ElementData and PartnerInterface. A static constructor builds two fixed select prefixes once:
 * one for single rows, and one that also joins each row to its parent ElementData and that
 * parent's ElementMap. Each Fill method clears the select parameters, registers equality
 * parameters, appends their clauses as a WHERE and runs the base Fill. FillBySourceKey,
 * FillBySourceValue and FillBySourceCode differ only in the ElementData column they match.
 */
using System.Text;
using System.Linq;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Integration;

namespace Elledor.DataAccess.Views.Integration
{
	public class ElementDataView : View
	{
    /// <summary>
    /// Query prefix used by the three single-level Fill methods, which append their WHERE text to
    /// it.
    /// </summary>
    private static string SelectSqlStatement;
    /// <summary>
    /// Query prefix that adds each row's parent data and parent map, using Parent-prefixed aliases
    /// so they don't clash with the child's column names.
    /// </summary>
    private static string SelectSqlStatement2;

    public ElementDataView()
      : base("Integration", "ElementDataView")
    {
    }

    /// <summary>
    /// Runs once per type before first use, so both prefixes are built a single time and shared by
    /// every instance.
    /// </summary>
    static ElementDataView()
    {
      StringBuilder sb = new StringBuilder();

      sb.Append("select em.SourceSystem, em.SourceElementName, ");
      sb.Append("       em.TargetSystem, ");
      sb.Append("       em.TargetElementName, ");
      // Each fragment ends in a space, so the next fragment, and the WHERE text appended later,
      // doesn't run into it.
      sb.Append("       d.SourceKey, d.SourceValue, d.TargetKey, d.TargetValue ");
      sb.Append("  from InterfaceMap im ");
      sb.Append("       inner join ElementMap em on im.InterfaceMapID = em.InterfaceMapID ");
      sb.Append("       inner join ElementData d on em.ElementMapID = d.ElementMapID ");
      sb.Append("       inner join PartnerInterface pi on pi.PartnerInterfaceID = d.PartnerInterfaceID ");

      SelectSqlStatement = sb.ToString();

      StringBuilder sb2 = new StringBuilder();

      sb2.Append("select pem.SourceSystem as ParentSourceSystem, ");
      sb2.Append("       pem.SourceElementName as ParentSourceElementName, ");
      sb2.Append("       pem.TargetSystem as ParentTargetSystem, ");
      sb2.Append("       pem.TargetElementName as ParentTargetElementName, ");
      sb2.Append("       ped.SourceKey as ParentSourceKey, ");
      sb2.Append("       ped.SourceValue as ParentSourceValue, ");
      sb2.Append("       ped.TargetKey as ParentTargetKey, ");
      sb2.Append("       ped.TargetValue as ParentTargetValue, ");
      sb2.Append("       em.SourceSystem, ");
      sb2.Append("       em.SourceElementName, ");
      sb2.Append("       em.TargetSystem, ");
      sb2.Append("       em.TargetElementName, ");
      sb2.Append("       d.SourceKey, ");
      sb2.Append("       d.SourceValue, ");
      sb2.Append("       d.TargetKey, ");
      sb2.Append("       d.TargetValue  ");
      sb2.Append("  from InterfaceMap im ");
      sb2.Append("       inner join ElementMap em on im.InterfaceMapID = em.InterfaceMapID ");
      sb2.Append("       inner join ElementData d on em.ElementMapID = d.ElementMapID ");
      sb2.Append("       inner join PartnerInterface pi on pi.PartnerInterfaceID = d.PartnerInterfaceID ");
      // This is an inner join on ParentElementDataID, so rows whose parent id is null are left out
      // of this query.
      sb2.Append("       inner join ElementData ped on d.ParentElementDataID = ped.ElementDataID ");
      sb2.Append("       inner join ElementMap pem on ped.ElementMapID = pem.ElementMapID ");

      SelectSqlStatement2 = sb2.ToString();
    }

    /// <summary>
    /// Finds a child data row by its own element name and source key together with its parent's
    /// element name and source key, within one partner interface. All five conditions are ANDed,
    /// and only rows that have a parent can match.
    /// </summary>
    public void FillByParentChildSourceKeys(string ParentSourceElementName, string ParentSourceKey,
                                            string SourceElementName, string SourceKey,
                                            int PartnerInterfaceID)
    {
      // The parent parameters get explicit names because they filter the same columns as the child
      // parameters below. The pem, ped, em, d and pi arguments match the table aliases in the
      // prefix.
      Parameter parmPSourceElementName = new Parameter(ElementMapTable.SourceElementNameCol, ParentSourceElementName, Parameter.Operator.EQ, "@ParentSourceElementName", "pem");
      Parameter parmPSourceKey = new Parameter(ElementDataTable.SourceKeyCol, ParentSourceKey, Parameter.Operator.EQ, "@ParentSourceKey", "ped");
      Parameter parmSourceElementName = new Parameter(ElementMapTable.SourceElementNameCol, SourceElementName, Parameter.Operator.EQ, "em");
      Parameter parmSourceKey = new Parameter(ElementDataTable.SourceKeyCol, SourceKey, Parameter.Operator.EQ, "d");
      Parameter parmPartnerInterfaceID = new Parameter(PartnerInterfaceTable.PartnerInterfaceIDCol, PartnerInterfaceID, Parameter.Operator.EQ, "pi");

      // Clears parameters left from an earlier fill on this instance, so only the five registered
      // below are bound.
      ClearSelectParameters();

      AddSelectParameter(parmPSourceElementName);
      AddSelectParameter(parmPSourceKey);
      AddSelectParameter(parmSourceElementName);
      AddSelectParameter(parmSourceKey);
      AddSelectParameter(parmPartnerInterfaceID);

      StringBuilder sb = new StringBuilder();

      sb.Append(" WHERE ");
      sb.Append(parmPSourceElementName.Clause);
      sb.Append(" AND ");
      sb.Append(parmPSourceKey.Clause);
      sb.Append(" AND ");
      sb.Append(parmSourceElementName.Clause);
      sb.Append(" AND ");
      sb.Append(parmSourceKey.Clause);
      sb.Append(" AND ");
      sb.Append(parmPartnerInterfaceID.Clause);

      SelectCommandText = SelectSqlStatement2 + sb.ToString();

      Fill();
    }
    /// <summary>
    /// Finds top-level data rows for an element name and source key within one partner interface.
    /// The closing IS NULL test on ParentElementDataID excludes child rows.
    /// </summary>
    public void FillBySourceKey(string SourceElementName, string SourceKey, int PartnerInterfaceID)
    {
      Parameter parmSourceElementName = new Parameter(ElementMapTable.SourceElementNameCol, SourceElementName, Parameter.Operator.EQ, "em");
      Parameter parmSourceKey = new Parameter(ElementDataTable.SourceKeyCol, SourceKey, Parameter.Operator.EQ, "d");
      Parameter parmPartnerInterfaceID = new Parameter(PartnerInterfaceTable.PartnerInterfaceIDCol, PartnerInterfaceID, Parameter.Operator.EQ, "pi");

      ClearSelectParameters();

      AddSelectParameter(parmSourceElementName);
      AddSelectParameter(parmSourceKey);
      AddSelectParameter(parmPartnerInterfaceID);

      StringBuilder sb = new StringBuilder();

      sb.Append(" WHERE ");
      sb.Append(parmSourceElementName.Clause);
      sb.Append(" AND ");
      sb.Append(parmSourceKey.Clause);
      sb.Append(" AND ");
      sb.Append(parmPartnerInterfaceID.Clause);
      // This condition is written directly rather than through a Parameter, so the d alias is
      // typed into the text and nothing is registered for it.
      sb.Append(" AND d.");
      sb.Append(ElementData.C_PARENTELEMENTDATAID);
      sb.Append(" IS NULL ");

      SelectCommandText = SelectSqlStatement + sb.ToString();

      Fill();
    }

    /// <summary>
    /// Same lookup as FillBySourceKey, but matches on the SourceValue column instead of SourceKey.
    /// </summary>
    public void FillBySourceValue(string SourceElementName, string SourceValue, int PartnerInterfaceID)
    {
      Parameter parmSourceElementName = new Parameter(ElementMapTable.SourceElementNameCol, SourceElementName, Parameter.Operator.EQ, "em");
      Parameter parmSourceValue = new Parameter(ElementDataTable.SourceValueCol, SourceValue, Parameter.Operator.EQ, "d");
      Parameter parmPartnerInterfaceID = new Parameter(PartnerInterfaceTable.PartnerInterfaceIDCol, PartnerInterfaceID, Parameter.Operator.EQ, "pi");

      ClearSelectParameters();

      AddSelectParameter(parmSourceElementName);
      AddSelectParameter(parmSourceValue);
      AddSelectParameter(parmPartnerInterfaceID);

      StringBuilder sb = new StringBuilder();

      sb.Append(" WHERE ");
      sb.Append(parmSourceElementName.Clause);
      sb.Append(" AND ");
      sb.Append(parmSourceValue.Clause);
      sb.Append(" AND ");
      sb.Append(parmPartnerInterfaceID.Clause);
      sb.Append(" AND d.");
      sb.Append(ElementData.C_PARENTELEMENTDATAID);
      sb.Append(" IS NULL ");

      SelectCommandText = SelectSqlStatement + sb.ToString();

      Fill();
    }

    /// <summary>
    /// Same lookup again, matching on the SourceCode column. The select prefix returns SourceKey,
    /// SourceValue, TargetKey and TargetValue, but not SourceCode itself.
    /// </summary>
    public void FillBySourceCode(string SourceElementName, string SourceCode, int PartnerInterfaceID)
    {
      Parameter parmSourceElementName = new Parameter(ElementMapTable.SourceElementNameCol, SourceElementName, Parameter.Operator.EQ, "em");
      Parameter parmSourceCode = new Parameter(ElementDataTable.SourceCodeCol, SourceCode, Parameter.Operator.EQ, "d");
      Parameter parmPartnerInterfaceID = new Parameter(PartnerInterfaceTable.PartnerInterfaceIDCol, PartnerInterfaceID, Parameter.Operator.EQ, "pi");

      ClearSelectParameters();

      AddSelectParameter(parmSourceElementName);
      AddSelectParameter(parmSourceCode);
      AddSelectParameter(parmPartnerInterfaceID);

      StringBuilder sb = new StringBuilder();

      sb.Append(" WHERE ");
      sb.Append(parmSourceElementName.Clause);
      sb.Append(" AND ");
      sb.Append(parmSourceCode.Clause);
      sb.Append(" AND ");
      sb.Append(parmPartnerInterfaceID.Clause);
      sb.Append(" AND d.");
      sb.Append(ElementData.C_PARENTELEMENTDATAID);
      sb.Append(" IS NULL ");

      SelectCommandText = SelectSqlStatement + sb.ToString();

      Fill();
    }
	}
}
