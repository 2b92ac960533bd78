/*
 * Keeps at most one alternate identifier per AlternateIDType in a dictionary keyed by that type.
 * It exposes the entries both as a collection of AlternateID objects and as a type-to-string
 * lookup. The Add methods reject a type already present, while the indexer and the copying
 * constructor overwrite or update. Cloning builds new AlternateID instances, so edits to a clone's
 * entries don't reach the source.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Elledor.Tags.Properties;

namespace Elledor.Tags {

  #region public sealed class AlternateIDCollection : ICloneable, ICollection < AlternateID >

  public sealed class AlternateIDCollection : ICloneable, ICollection < AlternateID > {

    private readonly Dictionary < AlternateIDType, AlternateID > source;

    #region Constructor(s)

    public AlternateIDCollection() {
      this.source = new Dictionary < AlternateIDType, AlternateID >();
    }

    /// <summary>
    /// Each entry is copied, so the new collection never shares AlternateID objects with the input;
    /// when two inputs share a type, the later one wins. The dictionary is presized only when the
    /// input reports a Count.
    /// </summary>
    public AlternateIDCollection( IEnumerable < AlternateID > ids ) {

      if ( ids is ICollection < AlternateID > )
        this.source = new Dictionary < AlternateIDType, AlternateID >( ( (ICollection < AlternateID >) ids ).Count );
      else
        this.source = new Dictionary < AlternateIDType, AlternateID >();

      foreach ( var id in ids ) {
        source[ id.IdentifierType ] = new AlternateID( id );
      }
    }

    #endregion

    /// <summary>
    /// Dictionary.Add throws ArgumentException if the item's type is already present; use the
    /// indexer to replace an entry instead.
    /// </summary>
    public void Add( AlternateID item ) {
      if ( item == null )
        throw new ArgumentNullException( "item" );

      source.Add( item.IdentifierType, item );
    }

    public string this[ AlternateIDType identifierType ] {
      get {
        AlternateID id;

        if ( !source.TryGetValue( identifierType, out id ) )
          return null;

        return id.Identifier;
      }
      // An existing entry is changed in place, so every holder of that AlternateID sees the new
      // text; the AlternateID setter or constructor rejects a null or unparseable value.
      set {
        AlternateID id;
        if ( source.TryGetValue( identifierType, out id ) ) {
          id.Identifier = value;
        }
        else {
          source[ identifierType ] = new AlternateID( identifierType, value );
        }
      }
    }

    public void Add( AlternateIDType identifierType, string identifier ) {
      source.Add( identifierType, new AlternateID( identifierType, identifier ) );
    }

    public void Clear() {
      source.Clear();
    }

    public Object Clone() {
      return new AlternateIDCollection( this );
    }

    /// <summary>
    /// Matches on both type and identifier text; an entry of the same type with different text
    /// gives false.
    /// </summary>
    public bool Contains( AlternateID item ) {

      AlternateID id;

      return item != null && source.TryGetValue( item.IdentifierType, out id )
        && id.Identifier == item.Identifier;

    }

    public bool ContainsKey( AlternateIDType identifierType ) {
      return source.ContainsKey( identifierType );
    }

    public void CopyTo( AlternateID[ ] array, int arrayIndex ) {
      source.Values.CopyTo( array, arrayIndex );
    }

    public int Count {
      get { return source.Count; }
    }

    public IEnumerator < AlternateID > GetEnumerator() {
      return source.Values.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return source.Values.GetEnumerator();
    }

    public bool IsReadOnly {
      get { return false; }
    }

    public bool Remove( AlternateIDType identifierType ) {
      return source.Remove( identifierType );
    }

    /// <summary>
    /// Removes only when the stored identifier also matches, unlike Remove(AlternateIDType), which
    /// removes by type alone.
    /// </summary>
    bool ICollection < AlternateID >.Remove( AlternateID item ) {

      AlternateID id;

      return item != null && source.TryGetValue( item.IdentifierType, out id )
        && item.Identifier == id.Identifier && source.Remove( item.IdentifierType );
    }

    public bool TryGetValue( AlternateIDType identifierType, out string identifier ) {

      AlternateID id;

      if ( source.TryGetValue( identifierType, out id ) ) {
        identifier = id.Identifier;
        return true;
      }

      identifier = null;
      return false;
    }

  }

  #endregion

}
