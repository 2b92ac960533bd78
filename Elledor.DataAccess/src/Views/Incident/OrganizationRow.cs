using System;
using System.Collections.Generic;  //  for IEnumerable
using System.Data;
using System.Linq;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;


namespace Elledor.DataAccess.Views.Incident
{
  /// <summary>This class holds the data for a single record in the Lookup query.</summary>
  public sealed class OrganizationRow : Row
  {
    /// <summary>Initializes a new instance of the <see cref="OrganizationRow"/> class.</summary>
    /// <param name="view">The <see cref="OrganizationView"/> object that holds this record.</param>
    /// <param name="row">The underlying data row.</param>
    internal
    OrganizationRow(
      OrganizationView  view,
      DataRow       row
      )
      :
      base(view, row)
    {
    }


    /// <summary>Gets the category code.</summary>
    /// <value>The category code.</value>
    public string
    CategoryCode
    {
      get
      {
        // Holds the organization type code, renamed CategoryCode in the query; a null value reads
        // as an empty string.
        return  GetField<string>("CategoryCode", string.Empty);
      }
    }


    /// <summary>Gets the country code.</summary>
    /// <value>The country code.</value>
    public string
    CountryCode
    {
      get
      {
        // Taken from the parent reference of the state entry, not from the organization row.
        return  GetField<string>("CountryCode", string.Empty);
      }
    }


    /// <summary>Gets the identity code.</summary>
    /// <value>The identity code.</value>
    public string
    IdentityCode
    {
      get
      {
        // A null identity code reads as an empty string.
        return  GetField<string>("IdentityCode", string.Empty);
      }
    }


    /// <summary>Gets the name.</summary>
    /// <value>The name.</value>
    public string
    Name
    {
      get
      {
        // A null name reads as an empty string.
        return  GetField<string>("Name", string.Empty);
      }
    }


    /// <summary>Gets the state code.</summary>
    /// <value>The state code.</value>
    public string
    StateCode
    {
      get
      {
        // Holds the organization's state or territory code as stored; a null value reads as an
        // empty string.
        return  GetField<string>("StateCode", string.Empty);
      }
    }


    /// <summary>Gets the identifier.</summary>
    /// <value>The identifier.</value>
    public int
    TraxID
    {
      get
      {
       // Int32.MinValue stands in for a null or missing id.
       return GetField<int>("TraxID", Int32.MinValue);
      }
    }
  }
}
