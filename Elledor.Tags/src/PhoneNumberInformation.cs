/*
 * Pairs a phone number with its class and serializes them with protobuf-net as the number's digits
 * plus the class as an int. On reading, the digits go back through the implicit string conversion
 * to PhoneNumber.
 */
using System;
using ProtoBuf;

namespace Elledor.Tags {
  #region public sealed class PhoneNumberInformation : ICloneable

  [ProtoContract]
  public sealed class PhoneNumberInformation : ICloneable {

    #region Private Members

    private PhoneNumber number;
    private PhoneNumberClass numberClass;

    #endregion

    #region private const int TAG_

    private const int TAG_NUMBER = 1;
    private const int TAG_NUMBERCLASS = 2;

    #endregion

    #region Constructor(s)

    public PhoneNumberInformation() {
    }

    /// <summary>
    /// Shares the PhoneNumber instance, which cannot change, so the copy is still independent.
    /// </summary>
    public PhoneNumberInformation( PhoneNumberInformation other ) {
      this.number = other.number;
      this.numberClass = other.numberClass;
    }

    #endregion

    #region ICloneable Implementation

    object ICloneable.Clone() {
      return new PhoneNumberInformation( this );
    }

    #endregion

    #region Properties

    public PhoneNumber Number {

      get {
        return this.number;
      }

      set {
        this.number = value;
      }
    }

    public PhoneNumberClass NumberClass {

      get {
        return this.numberClass;
      }

      set {
        this.numberClass = value;
      }
    }

    #endregion

    /// <summary>
    /// Empty string when there is no number, otherwise the formatted number.
    /// </summary>
    public override string ToString() {

      if ( this.number == null ) {
        return String.Empty;
      }

      return this.number.ToString();
    }

    #region Serialization-Related

    /// <summary>
    /// Writes Digits rather than the formatted text, so reading reparses the same digits; a null or
    /// digit-free string reads back as a null number.
    /// </summary>
    [ProtoMember( TAG_NUMBER, Name = "Number" )]
    private String Number_ {
      get {
        return this.number == null ? null : this.number.Digits;
      }

      set {
        this.number = value;
      }
    }

    [ProtoMember( TAG_NUMBERCLASS, Name = "NumberClass" )]
    private int NumberClass_ {
      get {
        return (int) this.numberClass;
      }

      set {
        this.numberClass = (PhoneNumberClass) value;
      }
    }

    #endregion

  }

  #endregion

}
