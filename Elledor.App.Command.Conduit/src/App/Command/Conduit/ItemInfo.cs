namespace Elledor.App.Command.Conduit
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.Common;
  using Elledor.Common.Interfaces.Data;
  using Elledor.DataAccess.Common;
  using Elledor.DataAccess.Model.Incident;

  /// <summary>
  /// Declares the basic information components common to all items.
  /// </summary>
  public abstract class ItemInfo : IItemInfo
  {
    /// <summary>
    /// Gets the item's identity code.
    /// </summary>
    public string IdentityCode
    {
      get { return _identityCode; }
      set { _identityCode = (value == null) ? string.Empty : value.Trim(); }
    }

    /// <summary>
    /// Gets the item's TRAX ID.
    /// </summary>
    public int TraxID
    {
      get { return _traxID; }
      set { _traxID = (value < 1) ? int.MinValue : value; }
    }

    /// <summary>
    /// Gets TraxID of the assignment's parent.
    /// </summary>
    public int ParentTraxID
    {
      get { return _parentTraxID; }
      set
      {
        _parentTraxID = (value < 1) ? int.MinValue : value;
      }
    }

    /// <summary>
    /// Gets the ID of the item in the Incident Device Service.
    /// </summary>
    public int IncidentDeviceID
    {
      get { return _incidentDeviceID; }
      set
      {
        _incidentDeviceID = (value < 1) ? int.MinValue : value;
      }
    }

    /// <summary>
    /// Gets the organization associated with the item.
    /// </summary>
    public IOrganization Organization { get { return _org; } }

    /// <summary>
    /// Gets or sets a value indicating whether the item was machine read.
    /// </summary>
    public bool IsItemMachineRead
    {
      get { return _isItemMachineRead; }
      set { _isItemMachineRead = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the assignment was machine read.
    /// </summary>
    public bool IsAssignmentMachineRead
    {
      get { return _isAssignmentMachineRead; }
      set { _isAssignmentMachineRead = value; }
    }

    /// <summary>
    /// Sets the organization information for the item.
    /// </summary>
    /// <param name="orgTraxId">The TRAX ID of the organization.</param>
    public void SetItemOrganization(int orgTraxId, DbTransaction transaction)
    {
      // Nothing is looked up for an unset ID, so the organization keeps whatever it held before.
      if (orgTraxId < 1)
        return;

      var orgTable = new TraxOrganizationTable { Transaction = transaction };
      orgTable.FillByPk(orgTraxId);
      // Only an exact single-row match fills the organization; zero or several rows leave _org
      // unchanged.
      if (orgTable.DataTable.Rows.Count == 1)
      {
        var org = orgTable[0];
        var refTable = new ReferenceTable { Transaction = transaction };
        // Category 2 is searched by code with the state/territory code; the country is then
        // reached through the state's parent reference.
        refTable.FillByCode((int)Enum_ReferenceCategory.State, org.StateTerritoryCode);

        string stateName = null;
        string countryName = null;
        string countryCode = null;
        if (refTable.DataTable.Rows.Count > 0)
        {
          var stateRef = refTable[0];
          stateName = stateRef.Description;

          var parentId = stateRef.ParentReferenceID;
          // A state with no parent reference leaves the country name and code null rather than
          // failing.
          if (parentId > 0)
          {
            // The same table object is reused, so it must be cleared before each fill or earlier
            // rows would stay at index 0.
            refTable.Clear();
            refTable.FillByPk(parentId);
            if (refTable.DataTable.Rows.Count > 0)
            {
              var countryRef = refTable[0];
              countryName = countryRef.Description;
              countryCode = countryRef.Code;
            }
          }
        }

        string orgTypeName = null;
        refTable.Clear();
        // Category 3 is searched by alternate code, unlike the state lookup, which searches by
        // code.
        refTable.FillByAlternateCode((int)Enum_ReferenceCategory.Organization_Type, org.TypeCode);
        if (refTable.DataTable.Rows.Count > 0)
        {
          orgTypeName = refTable[0].Description;
        }

        // Every field is overwritten together, so lookups that found nothing set their fields to
        // null instead of keeping old values.
        _org.OrgCode = org.IdentityCode;
        _org.OrgName = org.Name;
        _org.OrgState = org.StateTerritoryCode;
        _org.OrgCountry = countryCode;
        _org.OrgType = org.TypeCode;
        _org.OrgStateName = stateName;
        _org.OrgCountryName = countryName;
        _org.OrgTypeName = orgTypeName;
      }
    }

    /// <summary>
    /// Determines whether the item has organizational information.
    /// </summary>
    /// <returns>true if the organization has organizational information; false, otherwise.</returns>
    /// <remarks>The TraxID is not always present.</remarks>
    public bool HasOrganization()
    {
      // _org is readonly and always constructed, so in practice validity depends only on
      // IsValidOrg.
      return _org != null && _org.IsValidOrg;
    }

    /// <summary>
    /// Gets a null protected, trimmed string.
    /// </summary>
    /// <param name="value">an unprotected string.</param>
    /// <returns>The trimmed string, or an empty string if <paramref name="value"/> is null.</returns>
    internal static string GetStringValue(string value)
    {
      if (value == null)
        return string.Empty;

      return value.Trim();
    }

    /// <summary>
    /// Gets an int.Minvalue protected integer.
    /// </summary>
    /// <param name="value">an unprotected integer</param>
    /// <returns>An int value >= 1.</returns>
    /// <remarks>This is a protective measure for int fields in the TRAX tables.</remarks>
    internal static int GetIntValue(int value)
    {
      // Example: 5 returns 5, while 0 and -3 both return int.MinValue, the sentinel for "unset" in
      // the TRAX tables.
      if (value >= 1)
        return value;

      return int.MinValue;
    }

    /// <summary>
    /// Gets an integer value that is not less than the specified minimum value.
    /// </summary>
    /// <param name="value">An unprotected int.</param>
    /// <param name="minimumvalue">The minimum value</param>
    /// <returns>An int value &gt;= minimumvalue.</returns>
    /// <remarks>This is a protective measure for int fields in the TRAX tables.</remarks>
    internal static int GetIntValue(int value, int minimumvalue)
    {
      // Example: with minimum 0, a value of 0 is kept, while -1 becomes int.MinValue.
      if (value >= minimumvalue)
        return value;

      return int.MinValue;
    }

    private string _identityCode = string.Empty;
    private int _traxID = int.MinValue;
    private int _parentTraxID = int.MinValue;
    private int _incidentDeviceID = int.MinValue;
    private bool _isItemMachineRead;
    private bool _isAssignmentMachineRead;
    private readonly OrgInfo _org = new OrgInfo();
  }

  /// <summary>
  /// Defines the end point resources collection information
  /// </summary>
  public abstract class ResourceInfo : ItemInfo
  {
    /// <summary>
    /// Gets role designation.
    /// </summary>
    public string Role
    {
      get { return _role; }
      set { _role = GetStringValue(value); }
    }
    
    /// <summary>
    /// Gets item qualifications list.
    /// </summary>
    public ICollection<string> Qualifications
    {
      get { return _quals; }
      set
      {
        // The collection instance is kept and its contents replaced, so references already handed
        // out see the new list; null only empties it.
        _quals.Clear();
        if (value != null)
        {
          foreach (var qual in value)
          {
            _quals.Add(qual);
          }
        }
      }
    }

    internal void SetItemQualifications(DbTransaction transaction)
    {
      var table = new TraxQualificationTable { Transaction = transaction };
      // Rows are appended without clearing first, so calling this twice duplicates qualifications
      // unless the collection refuses duplicates.
      table.FillByTraxID(TraxID, false);
      foreach (TraxQualification row in table.Rows)
      {
        _quals.Add(row.IdentityCode);
      }
    }

    private string _role;
    private readonly ICollection<string> _quals = new QualCollection();
  }

}
