namespace Elledor.App.Command.Conduit
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Provides access to items in an <see cref="Array"/> based on an
  /// <see cref="IEnumerable{T}"/> parameter.
  /// </summary>
  /// <typeparam name="T">A parameter that defines the item collection.</typeparam>
  public class ListedEventArgs<T> : EventArgs
  {
    #region Construtors

    /// <summary>
    /// Initializes an instance of <see cref="ListedEventArgs{T}"/>.
    /// </summary>
    /// <param name="item">An object containing information about
    /// an event of type <typeparamref name="T"/>.</param>
    public ListedEventArgs(T item)
    {
      items = new[] { item };
    }

    /// <summary>
    /// Initializes an instance of <see cref="ListedEventArgs{T}"/>.
    /// </summary>
    /// <param name="items">A collection of objects containing information about
    /// an event of type <typeparamref name="T"/>.</param>
    public ListedEventArgs(IEnumerable<T> items)
    {
      // An ICollection is copied directly through CopyTo; any other sequence is first enumerated
      // into a list so that its count is known.
      ICollection<T> coll = items as ICollection<T>;
      if (coll == null)
      {
        coll = new LinkedList<T>();
        foreach (var item in items)
        {
          coll.Add(item);
        }
      }

      // The array is a snapshot: later changes to the source collection do not show up in Items.
      this.items = new T[coll.Count];
      coll.CopyTo(this.items, 0);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets a collection of items of type <typeparamref name="T"/>.
    /// </summary>
    public T[] Items { get { return items; } }

    #endregion

    #region Private items

    private readonly T[] items;

    #endregion
  }
}
