/*
 * Immutable phone number that keeps only the digits of its input, at most 15, and compares, hashes
 * and indexes by those digits. ToString adds punctuation for 7- and 10-digit numbers. Implicit
 * conversions go both ways: to the formatted string, and from a string, giving null instead of
 * throwing for null or digit-free input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ProtoBuf;

namespace Elledor.Tags {

  #region public sealed class PhoneNumber :

  public sealed class PhoneNumber :
    ICloneable,
    IEquatable < PhoneNumber >,
    IEquatable < String >,
    IList < Char > {

    #region Private Fields

    private readonly String digits;

    #endregion

    #region Constructor(s)

    /// <summary>
    /// Keeps each character Char.IsDigit accepts and stops at the builder's capacity of 15; for
    /// example "+1 (555) 123-4567" gives "15551234567". Throws ArgumentNullException for null and
    /// ArgumentException for empty or digit-free input.
    /// </summary>
    public PhoneNumber( String source ) {

      if ( source == null )
        throw new ArgumentNullException();

      if ( source.Length < 1 )
        throw new ArgumentException();

      var result = new StringBuilder( 15 );

      foreach ( var c in source ) {

        if ( Char.IsDigit( c ) ) {
          result.Append( c );
        }

        if ( result.Length == result.Capacity )
          break;
      }

      if ( result.Length < 1 )
        throw new ArgumentException();

      this.digits = result.ToString();
    }

    #endregion

    #region Object Overriding Members

    /// <summary>
    /// Returns itself, since the digits cannot change after construction.
    /// </summary>
    object ICloneable.Clone() {
      return this;
    }

    public String Digits {
      get {
        return this.digits;
      }
    }

    public override bool Equals( object obj ) {
      return obj is PhoneNumber && Equals( (PhoneNumber) obj )
          || obj is String && Equals( (String) obj );
    }

    public bool Equals( PhoneNumber other ) {
      return (object) other != null && ( (object) other == (object) this || digits.Equals( other.digits ) );
    }

    /// <summary>
    /// Compares with the raw digits, so "5551234" matches but the formatted "555-1234" does not.
    /// </summary>
    public bool Equals( String other ) {
      return digits.Equals( other );
    }

    public override int GetHashCode() {
      return digits.GetHashCode();
    }

    /// <summary>
    /// Formats 7 digits as "555-1234" and 10 as "(555)123-4567", with the first three in brackets;
    /// any other length, such as 11 digits, comes back as the bare digits.
    /// </summary>
    public override string ToString() {

      if ( digits.Length != 7 && digits.Length != 10 )
        return digits;

      var result = new StringBuilder( 13 );
      int offset = 0;

      if ( digits.Length == 10 ) {
        offset = 3;
        result.Append( '(' ).Append( digits, 0, 3 ).Append( ')' );
      }

      result.Append( digits, offset, 3 ).Append( '-' ).Append( digits, offset + 3, 4 );

      return result.ToString();
    }

    #endregion

    #region IList < char > Implementation

    /// <summary>
    /// Read-only character view of the digits; each mutating member throws NotSupportedException.
    /// </summary>
    int IList < Char >.IndexOf( Char item ) {
      return digits.IndexOf( item );
    }

    void IList < Char >.Insert( int index, Char item ) {
      throw new NotSupportedException();
    }

    void IList < Char >.RemoveAt( int index ) {
      throw new NotSupportedException();
    }

    Char IList < Char >.this[ int index ] {
      get {
        return this.digits[ index ];
      }
      set {
        throw new NotSupportedException();
      }
    }

    void ICollection < Char >.Add( Char item ) {
      throw new NotSupportedException();
    }

    void ICollection < Char >.Clear() {
      throw new NotSupportedException();
    }

    bool ICollection < Char >.Contains( Char item ) {
      return digits.IndexOf( item ) > -1;
    }

    void ICollection < Char >.CopyTo( Char[ ] array, int arrayIndex ) {
      digits.CopyTo( 0, array, arrayIndex, digits.Length );
    }

    int ICollection < Char >.Count {
      get { return this.digits.Length; }
    }

    bool ICollection<Char>.IsReadOnly {
      get { return true; }
    }

    bool ICollection < Char >.Remove( Char item ) {
      throw new NotSupportedException();
    }

    IEnumerator < char > IEnumerable < Char >.GetEnumerator() {
      return digits.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return digits.GetEnumerator();
    }

    #endregion

    #region Type Conversions & Operator Overloading

    /// <summary>
    /// Gives the formatted ToString, not Digits, so a 10-digit number becomes "(555)123-4567".
    /// </summary>
    public static implicit operator String( PhoneNumber number ) {

      if ( number == null )
        return null;

      return number.ToString();
    }

    /// <summary>
    /// Swallows the constructor's argument exceptions and returns null, so assigning an invalid
    /// string yields no number instead of an error.
    /// </summary>
    public static implicit operator PhoneNumber( String number ) {
      try {
        return new PhoneNumber( number );
      }
      catch ( ArgumentNullException ) {
      }
      catch ( ArgumentException ) {
      }
      return null;
    }

    /// <summary>
    /// True when both references are the same, including both null; otherwise defers to Equals,
    /// which is false for a null right side.
    /// </summary>
    public static bool operator ==( PhoneNumber l, PhoneNumber r ) {
      return (object) l == (object) r || ( (object) l != null && l.Equals( r ) );
    }

    public static bool operator !=( PhoneNumber l, PhoneNumber r ) {
      return (object) l != (object) r && ( (object) l == null || !l.Equals( r ) );
    }

    #endregion

  }

  #endregion

}
