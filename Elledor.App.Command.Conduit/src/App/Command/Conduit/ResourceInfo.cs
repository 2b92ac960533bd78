namespace Elledor.App.Command.Conduit
{
  using Elledor.DataAccess.Model.Incident;

  public sealed class CardInfo : ResourceInfo, ICardInfo
  {
    #region public API

    /// <summary>
    /// Creates an instance of <see cref="CardInfo"/>.
    /// </summary>
    public CardInfo()
    {}

    /// <summary>
    /// Creates an instance of <see cref="CardInfo"/>.
    /// </summary>
    /// <param name="card">A TRAX card.</param>
    public CardInfo(TraxCard card) : this()
    {
      // TraxID goes through the base setter, so a card ID below 1 becomes int.MinValue.
      TraxID = card.TraxID;
      CardholderName = card.Name;
      CardType = card.CardType;
      IssuerName = card.Issuer;
      SerialNumber = card.SerialNumber;
      ExpireDate = card.ExpireDate;
    }
    
    /// <summary>
    /// Gets card number.
    /// </summary>
    public string CardholderName
    {
      get { return _cardholderName; }
      set { _cardholderName = GetStringValue(value); }
    }
    
    /// <summary>
    /// Gets card issuer.
    /// </summary>
    public string IssuerName
    {
      get { return _issuerName; }
      set { _issuerName = GetStringValue(value); }
    }
    
    /// <summary>
    /// Gets card serial number.
    /// </summary>
    public string SerialNumber
    {
      get { return _serialNumber; }
      set { _serialNumber = GetStringValue(value); }
    }

    /// <summary>
    /// Gets card type description.
    /// </summary>
    public string CardType
    {
      get { return _cardType; }
      set { _cardType = GetStringValue(value); }
    }
    
    /// <summary>
    /// Gets expiration date.
    /// </summary>
    public System.DateTime ExpireDate
    {
      get { return _expireDate; }
      set { _expireDate = value;}
    }

    #endregion

    private string _cardholderName = string.Empty;
    private string _issuerName = string.Empty;
    private string _serialNumber = string.Empty;
    private string _cardType = string.Empty;
    private System.DateTime _expireDate = System.DateTime.MinValue;
  }

  /// <summary>
  /// Declares information about a team.
  /// </summary>
  public sealed class TeamInfo : ResourceInfo, ITeamInfo
  {
    #region Public Properties

    /// <summary>
    /// Creates an instance of <see cref="TeamInfo"/>.
    /// </summary>
    public TeamInfo()
    {}

    /// <summary>
    /// Creates an instance of <see cref="TeamInfo"/>.
    /// </summary>
    /// <param name="team">An assignment team.</param>
    public TeamInfo(TraxAssignment team)
    {
      // Only identity, level, name and TraxID are copied from an assignment; NIMSType, Designation
      // and SubKind keep their defaults.
      this.IdentityCode = team.IdentityCode;
      this.Level = team.Level;
      this.Name = team.Description;
      this.TraxID = team.TraxID;
    }

    /// <summary>
    /// Creates an instance of <see cref="TeamInfo"/>.
    /// </summary>
    /// <param name="team">A resource team.</param>
    public TeamInfo(TraxTeam team)
    {
      IdentityCode = team.IdentityCode;
      Level = team.Level;
      Name = team.Name;
      TraxID = team.TraxID;
      // NIMSType allows 0 as a real value, unlike Level and TraxID, which need at least 1.
      NIMSType = team.NIMSType;
      Designation = team.Designation;
      SubKind = team.SubKind;
    }

    /// <summary>
    /// Gets the team's level.
    /// </summary>
    /// <remarks>
    /// The level is <c>int.MinValue</c> if the level is uninitialized.
    /// </remarks>
    public int Level
    {
      get { return _level; }
      // A level below 1 is stored as int.MinValue, matching the remark that this marks an
      // uninitialized level.
      set { _level = ItemInfo.GetIntValue(value); }
    }

    /// <summary>
    /// Gets the team's name.
    /// </summary>
    public string Name
    {
      get { return _name; }
      set { _name = ItemInfo.GetStringValue(value); }
    }

    /// <summary>
    /// Gets a value that represents the NIMs type of the team.
    /// </summary>
    public int NIMSType
    {
      get { return _NIMSType; }
      // Minimum 0, so 0 is valid and only negative values become int.MinValue.
      set { _NIMSType = ItemInfo.GetIntValue(value, 0); }
    }

    /// <summary>
    /// Gets the designation of the team.
    /// </summary>
    public string Designation
    {
      get { return _Designation; }
      set { _Designation = ItemInfo.GetStringValue(value); }
    }

    /// <summary>
    /// Gets the subkind of the team.
    /// </summary>
    public string SubKind
    {
      get { return _SubKind; }
      set { _SubKind = ItemInfo.GetStringValue(value); }
    }

    /// <summary>
    /// Gets team resources collection.
    /// </summary>
    public System.Collections.Generic.ICollection<IResourceInfo> Resources
    {
      get { return resources; }
      set
      {
        // The same linked-list instance is kept; null or empty input simply leaves the team with
        // no resources.
        resources.Clear();
        if (value != null && value.Count > 0)
        {
          foreach (var item in value)
          {
            resources.Add(item);
          }
        }
      }
    }

    #endregion

    private readonly System.Collections.Generic.ICollection<IResourceInfo> resources
      = new System.Collections.Generic.LinkedList<IResourceInfo>();
    private string _name = string.Empty;
    private int _level = int.MinValue;
    private int _NIMSType = int.MinValue;
    private string _Designation = string.Empty;
    private string _SubKind = string.Empty;
  }

}
