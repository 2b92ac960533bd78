using System;
using System.Collections.Generic;  //  for IEnumerable
using System.Data;
using System.Linq;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;


namespace Elledor.DataAccess.Views.Incident
{
  /// <summary>Represents the orgarnaization view.</summary>
  public sealed class OrganizationView
    :
      View,
      IEnumerable<OrganizationRow>
  {
    /// <summary>Create an instance.</summary>
    public
    OrganizationView()
      :
      base("Incident", "OrganizationView")
    {
    }


    /// <summary>Gets the record object based on the index.</summary>
    /// <param name="index">The index.</param>
    /// <returns>The record.</returns>
    public OrganizationRow
    this[
      int index
      ]
    {
      get
      {
        // Wraps the row at that position in a new object each time; an index out of range throws
        // from the rows collection.
        return  new OrganizationRow(this, DataTable.Rows[index]);
      }
    }


    /// <summary>This method fills the data by the specified criteria.</summary>
    /// <param name="traxID">The traxID.</param>
    /// <param name="clearTable">if set to <c>true</c> clear the table.</param>
    /// <returns>The record or null if the record could not be found.</returns>
    public OrganizationRow
    FillByPk(
      int   traxID,
      bool  clearTable
      )
    {
      // With clearTable false, earlier rows stay and this fill adds to them; the return value
      // below depends on that.
      Clear(clearTable);

      Parameter selectParameter =
        new Parameter(
          TraxOrganizationTable.TraxIDCol,
          traxID,
          Parameter.Operator.EQ,
          "o");

      AddSelectParameter(selectParameter);

      // The clause text is built by the parameter for the alias "o", so it must match the table
      // alias in the query.
      string  selectParamsWhereText = selectParameter.Clause;

      // State codes are matched against reference category 2, and the parent of that reference
      // supplies the country code. An organization whose state code has no such reference is not
      // returned.
      const string
      staticWhereText =
        "select \r\n" +
        "    o.TraxID as TraxID,\r\n" +
        "    o.IdentityCode as IdentityCode,\r\n" +
        "    o.TypeCode as CategoryCode,\r\n" +
        "    o.StateTerritoryCode as StateCode,\r\n" +
        "    cr.Code as CountryCode,\r\n" +
        "    o.Name as Name\r\n" +
        "from\r\n" +
        "\tTraxOrganization o\r\n" +
        "\tinner join Reference sr on sr.Code = o.StateTerritoryCode\r\n" +
        "\tinner join Reference cr on sr.ParentReferenceID = cr.ReferenceID\r\n" +
        "where sr.ReferenceCategoryID = 2 and ";

      // The parameter clause is appended right after the trailing "and ", so the static text has
      // to keep ending that way.
      SelectWhereText =
        new StringBuilder(
          staticWhereText.Length + selectParamsWhereText.Length)
        .Append(staticWhereText)
        .Append(selectParamsWhereText)
        .ToString();

      // The row count is taken before the fill so the new row can be found even when old rows were
      // kept.
      int numRowsBefore = DataTable.Rows.Count;
      
      Fill();

      // Returns the first row added by this fill, or null when the lookup added nothing.
      return
        DataTable.Rows.Count > numRowsBefore
          ? this[numRowsBefore] : null;
    }


    #region IEnumerable<OrganizationRow> Members

    IEnumerator<OrganizationRow>
    IEnumerable<OrganizationRow>.GetEnumerator()
    {
      foreach (DataRow r in DataTable.Rows)
      {
        yield return new OrganizationRow(this, r);
      }
      yield break;
    }
    #endregion
  }
}
