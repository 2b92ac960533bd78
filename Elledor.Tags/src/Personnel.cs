/*
 * Describes an individual person as a qualified resource tag: names, rank, role, seat position,
 * birth date and alternate identifiers, plus identity, organization and category state handled by
 * the base. Public setters pass text through ParseIdentifier, while the private underscore
 * properties give protobuf-net direct field access under fixed tag numbers, so deserialized values
 * skip that parsing. GetFields describes the values for validation, and PostValidate adds the rule
 * that role and seat position need a team. Serialize writes the object with protobuf-net and
 * reports PayloadType.Personnel. AlternateID, the entry type kept in AlternateIDCollection, is
 * declared here too.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Elledor.Tags.Validation;

namespace Elledor.Tags {

  #region public sealed class Personnel : QualifiedResourceTag, IPersonTag

  [ProtoContract]
  public sealed class Personnel : QualifiedResourceTag, IPersonTag {

    #region private const int TAG_

    /// <summary>
    /// Protobuf field numbers for the serialized members; changing one makes previously written
    /// data read into the wrong member.
    /// </summary>
    private const int TAG_IDENTITYCODE = 1;
    private const int TAG_UID = 2;
    private const int TAG_ORGANIZATION = 3;
    private const int TAG_LASTNAME = 4;
    private const int TAG_FIRSTNAME = 5;
    private const int TAG_QUALIFICATIONS = 6;
    private const int TAG_RANK = 7;
    private const int TAG_RESOURCETYPE = 8;
    private const int TAG_BIRTHDATE = 9;
    private const int TAG_ALTERNATEIDS = 10;
    private const int TAG_ROLE = 11;
    private const int TAG_SEATPOSITION = 12;
    private const int TAG_CATEGORY = 16;
    private const int TAG_EXPIRATIONDATE = 17;

    #endregion

    #region private const string FLD_

    /// <summary>
    /// These names are used both to build validation fields in GetFields and to look them up in
    /// PostValidate, so the two must agree.
    /// </summary>
    private const string FLD_ALTERNATEIDS = "AlternateIDs";
    private const string FLD_RANK = "Rank";
    private const string FLD_ROLE = "Role";
    private const string FLD_SEATPOSITION = "SeatPosition";

    #endregion

    /// <summary>
    /// Readonly, so the instance handed out by AlternateIDs is the same object that deserialization
    /// fills.
    /// </summary>
    private readonly AlternateIDCollection alternateIDs;
    private DateTime? birthDate;
    private string firstName;
    private string lastName;
    private string rank;
    private string role;
    private string seatPosition;

    #region Constructor(s)

    public Personnel() {
      alternateIDs = new AlternateIDCollection();
    }

    /// <summary>
    /// Copies the person-level fields and builds a new alternate ID collection with fresh entries,
    /// so editing the copy's IDs leaves the source unchanged; inherited state goes through the base
    /// constructor.
    /// </summary>
    public Personnel( Personnel personnel )
      : base( personnel ) {
      birthDate = personnel.birthDate;
      firstName = personnel.firstName;
      lastName = personnel.lastName;
      rank = personnel.rank;
      role = personnel.role;
      seatPosition = personnel.seatPosition;
      alternateIDs = new AlternateIDCollection( personnel.alternateIDs );
    }

    #endregion

    #region public AlternateIDCollection AlternateIDs {}

    public AlternateIDCollection AlternateIDs {
      get {
        return alternateIDs;
      }
    }

    #endregion

    #region public DateTime? BirthDate {}

    public DateTime? BirthDate {
      get {
        return birthDate;
      }
      // The value is stored through DateField.GetDate, which writes birthDate via its out
      // parameter instead of a direct assignment.
      set {

        DateField.GetDate( value, out birthDate );

      }
    }

    #endregion

    #region public override Object Clone()

    public override Object Clone() {
      return new Personnel( this );
    }

    #endregion

    #region public String FirstName {}

    public string FirstName {
      get {
        return firstName;
      }
      set {
        firstName = value.ParseIdentifier();
      }
    }

    #endregion

    #region public override NIMSKind Kind {}

    /// <summary>
    /// The kind is fixed; the setter ignores any value, so assigning Kind never changes it.
    /// </summary>
    public override NIMSKind Kind {
      get {
        return NIMSKind.Personnel;
      }
      set {
      }
    }

    #endregion

    #region protected override FieldCollection GetFields()

    /// <summary>
    /// Extends the base field list with this type's current values: identity code, first name and
    /// last name are marked required, and each of the five string fields here is built with the
    /// bounds 0 and 25.
    /// </summary>
    protected override FieldCollection GetFields() {

      var fields = base.GetFields();

      fields.Add( new StringField( FLD_IDENTITYCODE, 0, MAXL_IDENTITYCODE, isRequired: true ) { Value = IdentityCode } );

      fields.Add( new DateField( "BirthDate" ) { Value = birthDate } );

      fields.Add( new StringField( "FirstName", 0, 25, isRequired: true ) { Value = firstName } );
      fields.Add( new StringField( "LastName", 0, 25, isRequired: true ) { Value = lastName } );
      fields.Add( new StringField( FLD_RANK, 0, 25 ) { Value = rank } );
      fields.Add( new StringField( FLD_ROLE, 0, 25 ) { Value = role } );
      fields.Add( new StringField( FLD_SEATPOSITION, 0, 25 ) { Value = seatPosition } );

      return fields;
    }

    #endregion

    #region public String LastName {}

    public string LastName {
      get {
        return lastName;
      }
      set {
        lastName = value.ParseIdentifier();
      }
    }

    #endregion

    #region protected override void PostValidate( FieldCollection fields, ICollection < ValidationError > errors )

    /// <summary>
    /// Runs after the base checks: without a Team, any non-null role or seat position is reported
    /// as InvalidContext against its own field, so those values pass validation only in a team
    /// context.
    /// </summary>
    protected override void PostValidate( FieldCollection fields, ICollection < ValidationError > errors ) {

      base.PostValidate( fields, errors );

      if ( this.Team == null ) {

        if ( this.role != null )
          errors.Add( new ValidationError( this, fields[ FLD_ROLE ], ValidationResult.InvalidContext ) );

        if ( this.seatPosition != null )
          errors.Add( new ValidationError( this, fields[ FLD_SEATPOSITION ], ValidationResult.InvalidContext ) );

      }
    }

    #endregion

    #region public String Rank {}

    public string Rank {
      get {
        return rank;
      }
      set {
        rank = value.ParseIdentifier();
      }
    }

    #endregion

    #region public String Role {}

    public string Role {
      get {
        return role;
      }
      set {
        role = value.ParseIdentifier();
      }
    }

    #endregion

    #region public String SeatPosition {}

    public string SeatPosition {
      get {
        return seatPosition;
      }
      set {
        seatPosition = value.ParseIdentifier();
      }
    }

    #endregion

    #region protected override PayloadType Serialize( System.IO.Stream stream )

    /// <summary>
    /// Writes this object in protobuf format to the stream and returns PayloadType.Personnel so the
    /// caller can label what the bytes contain.
    /// </summary>
    protected override IO.PayloadType Serialize( System.IO.Stream stream ) {

      Serializer.Serialize( stream, this );

      return IO.PayloadType.Personnel;
    }

    #endregion

    #region public override String ToString()

    public override string ToString() {
      return this.MakeString();
    }

    #endregion

    #region Serialization-Related

    /// <summary>The Qualification instance(s) associated with this ResourceTag instance.</summary>
    [ProtoMember( TAG_QUALIFICATIONS, Name = "Qualifications" )]
    private ICollection < Qualification > Qualifications_ {
      get {
        return this.Qualifications;
      }
    }

    /// <summary>
    /// These overrides attach this type's tag numbers to inherited state and pass each value
    /// straight through to the base property.
    /// </summary>
    [ProtoMember( TAG_EXPIRATIONDATE, Name = "ExpirationDate" )]
    protected override DateTime? ExpirationDate_ {
      get {
        return base.ExpirationDate_;
      }
      set {
        base.ExpirationDate_ = value;
      }
    }


    /// <summary>Identifies a qualifiable individual resource in EDXL-RM using a unique identifier issued by a specific authority.
    /// This is primarily used to uniquely identify persons.</summary>
    [ProtoMember( TAG_IDENTITYCODE, Name = "IdentityCode" )]
    protected override String IdentityCode_ {
      get {
        return base.IdentityCode_;
      }
      set {
        base.IdentityCode_ = value;
      }
    }

    /// <summary>A unique identifier for a resource for a given identity code.</summary>
    [ProtoMember( TAG_UID, Name = "UID" )]
    protected override Byte[] UID_ {
      get {
        return base.UID_;
      }
      set {
        base.UID_ = value;
      }
    }

    [ProtoMember( TAG_ORGANIZATION, Name = "Organization" )]
    protected override Organization Organization_ {
      get {
        return base.Organization_;
      }
      set {
        base.Organization_ = value;
      }
    }

    /// <summary>
    /// The private serialization accessors read and write the backing fields directly, bypassing
    /// ParseIdentifier, so deserialized text is kept as stored.
    /// </summary>
    [ProtoMember( TAG_LASTNAME, Name = "LastName" )]
    private String LastName_ {
      get {
        return lastName;
      }
      set {
        lastName = value;
      }
    }

    [ProtoMember( TAG_FIRSTNAME, Name = "FirstName" )]
    private String FirstName_ {
      get {
        return firstName;
      }
      set {
        firstName = value;
      }
    }

    [ProtoMember( TAG_RANK, Name = FLD_RANK )]
    private string Rank_ {
      get {
        return rank;
      }
      set {
        rank = value;
      }
    }

    [ProtoMember( TAG_RESOURCETYPE, Name = "ResourceType" )]
    protected override int ResourceType_ {
      get {
        return base.ResourceType_;
      }
      set {
        base.ResourceType_ = value;
      }
    }

    [ProtoMember( TAG_BIRTHDATE, Name = "BirthDate" )]
    private DateTime? BirthDate_ {
      get {
        return birthDate;
      }
      set {
        birthDate = value;
      }
    }

    /// <summary>
    /// Getter only: protobuf-net adds deserialized entries to the existing collection, so
    /// AlternateIDCollection's rule of one entry per type applies while reading.
    /// </summary>
    [ProtoMember( TAG_ALTERNATEIDS, Name = FLD_ALTERNATEIDS )]
    private ICollection < AlternateID > AlternateIDs_ {
      get {
        return alternateIDs;
      }
    }

    [ProtoMember( TAG_ROLE )]
    private string Role_ {
      get {
        return role;
      }
      set {
        role = value;
      }
    }

    [ProtoMember( TAG_SEATPOSITION )]
    private string SeatPosition_ {
      get {
        return seatPosition;
      }
      set {
        seatPosition = value;
      }
    }

    [ProtoMember( TAG_CATEGORY, Name = "Category" )]
    protected override int Category_ {
      get {
        return base.Category_;
      }
      set {
        base.Category_ = value;
      }
    }

    #endregion

  }

  #endregion

  /// <summary>
  /// One alternate identifier: a type plus its text. The two-argument constructor and the
  /// Identifier setter validate text through GetIdentifier, while the copy constructor and the
  /// serialization accessor assign it directly. The type has no public setter and is fixed once
  /// constructed.
  /// </summary>
  [ProtoContract]
  public sealed class AlternateID : ICloneable {

    private const int TAG_IDENTIFIERTYPE = 1;
    private const int TAG_IDENTIFIER = 2;

    private const string FLD_IDENTIFIERTYPE = "IdentifierType";
    private const string FLD_IDENTIFIER = "Identifier";

    private AlternateIDType identifierType;
    private string identifier;

    /// <summary>
    /// Parameterless constructor used by protobuf-net; the type keeps its default value and the
    /// identifier stays null.
    /// </summary>
    public AlternateID() {
    }

    public AlternateID( AlternateID id ) {
      this.identifierType = id.identifierType;
      this.identifier = id.identifier;
    }

    /// <summary>
    /// Leaves the identifier null until Identifier is set.
    /// </summary>
    public AlternateID( AlternateIDType identifierType ) {
      this.identifierType = identifierType;
    }

    public AlternateID( AlternateIDType identifierType, string identifier ) {
      this.identifierType = identifierType;
      this.identifier = GetIdentifier( identifier );
    }

    public object Clone() {
      return new AlternateID( this );
    }

    #region Helpers

    /// <summary>
    /// Rejects null with ArgumentNullException and text that ParseIdentifier turns into null with
    /// ArgumentException; otherwise returns the parsed form, not the raw input.
    /// </summary>
    static string GetIdentifier( string value ) {

      if ( value == null )
        throw new ArgumentNullException( "value" );

      var identifier = value.ParseIdentifier();

      if ( identifier == null )
        throw new ArgumentException( Properties.Resources.err_stringid_invalid, "value" );

      return identifier;
    }

    #endregion

    public AlternateIDType IdentifierType {
      get {
        return this.identifierType;
      }
    }

    public string Identifier {
      get {
        return this.identifier;
      }
      set {
        this.identifier = GetIdentifier( value );
      }
    }

    #region Serialization

    /// <summary>
    /// The enum travels as its int value, and any int read is cast to AlternateIDType as is.
    /// </summary>
    [ProtoMember( TAG_IDENTIFIERTYPE, Name = FLD_IDENTIFIERTYPE )]
    private int IdentifierType_ {

      get {
        return (int) identifierType;
      }
      set {
        identifierType = (AlternateIDType) value;
      }
    }

    /// <summary>
    /// Assigns directly, skipping GetIdentifier, so a deserialized identifier is not re-parsed.
    /// </summary>
    [ProtoMember( TAG_IDENTIFIER, Name = FLD_IDENTIFIER )]
    private string Identifier_ {

      get {
        return identifier;
      }
      set {
        identifier = value;
      }
    }

    #endregion

  }


}
