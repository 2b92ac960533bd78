/*
 * Postal address with city, country, territory and postal codes plus free-text lines, serialized
 * with protobuf-net. Public setters run values through ParseIdentifier, while the private
 * underscore accessors used for serialization store them as given. Lines is exposed as a live
 * mutable collection rather than through a setter.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Elledor.Tags {

  #region public sealed class PostalAddress : ICloneable

  [ProtoContract]
  public sealed class PostalAddress : ICloneable {

    #region Private Fields

    private string city;
    private string countryCode;
    /// <summary>
    /// Readonly and getter-only, so serialization and callers add to this same list; LinkedList
    /// keeps lines in insertion order.
    /// </summary>
    readonly ICollection < string > lines = new LinkedList < string >();
    private string postalCode;
    private string territoryCode;

    #endregion

    #region private const string FLD_

    private const string FLD_CITY = "City";
    private const string FLD_COUNTRYCODE = "CountryCode";
    private const string FLD_TERRRITORYCODE = "TerritoryCode";
    private const string FLD_POSTALCODE = "PostalCode";
    private const string FLD_LINES = "Lines";

    #endregion

    #region private const int TAG_

    /// <summary>
    /// Wire field numbers; these, not the member order, decide how stored data maps back to
    /// properties.
    /// </summary>
    private const int TAG_COUNTRYCODE = 1;
    private const int TAG_TERRITORYCODE = 2;
    private const int TAG_POSTALCODE = 3;
    private const int TAG_CITY = 4;
    private const int TAG_LINES = 5;

    #endregion

    public PostalAddress() {
    }

    /// <summary>
    /// Copies the lines into a new LinkedList so the clone's lines can change independently; the
    /// strings themselves are shared.
    /// </summary>
    public PostalAddress( PostalAddress address ) {
      this.city = address.city;
      this.countryCode = address.countryCode;
      this.lines = new LinkedList < string >( address.Lines );
      this.postalCode = address.postalCode;
      this.territoryCode = address.territoryCode;
    }

    public string City {
      get {
        return city;
      }
      // ParseIdentifier decides what is stored; the raw input is not kept.
      set {
        city = value.ParseIdentifier();
      }
    }

    object ICloneable.Clone() {
      return new PostalAddress( this );
    }

    public string CountryCode {
      get {
        return countryCode;
      }
      set {
        countryCode = value.ParseIdentifier();
      }
    }

    public ICollection < string > Lines {
      get {
        return lines;
      }
    }

    public string PostalCode {
      get {
        return postalCode;
      }
      set {
        postalCode = value.ParseIdentifier();
      }
    }

    public string TerritoryCode {
      get {
        return territoryCode;
      }
      set {
        territoryCode = value.ParseIdentifier();
      }
    }

    #region Serialization-Related

    /// <summary>
    /// Assigns directly, bypassing ParseIdentifier, so deserialized values are kept as written.
    /// </summary>
    [ProtoMember( TAG_CITY, Name = FLD_CITY )]
    private String City_ {
      get {
        return this.city;
      }
      set {
        this.city = value;
      }
    }

    [ProtoMember( TAG_COUNTRYCODE, Name = FLD_COUNTRYCODE )]
    private String CountryCode_ {
      get {
        return this.countryCode;
      }
      set {
        this.countryCode = value;
      }
    }

    /// <summary>
    /// No setter: protobuf-net appends deserialized lines to the existing list instead of replacing
    /// it.
    /// </summary>
    [ProtoMember( TAG_LINES, Name = FLD_LINES )]
    private ICollection < String > Lines_ {
      get {
        return this.lines;
      }
    }

    [ProtoMember( TAG_POSTALCODE, Name = FLD_POSTALCODE )]
    private String PostalCode_ {
      get {
        return this.postalCode;
      }
      set {
        this.postalCode = value;
      }
    }

    [ProtoMember( TAG_TERRITORYCODE, Name = FLD_TERRRITORYCODE )]
    private String TerritoryCode_ {
      get {
        return this.territoryCode;
      }
      set {
        this.territoryCode = value;
      }
    }

    #endregion

  }

  #endregion

}
