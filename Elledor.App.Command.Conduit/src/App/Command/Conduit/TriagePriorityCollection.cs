/*
 * Maps triage priority codes to display strings. The dictionary is created only when needed, so a
 * collection with no entries can hold no dictionary at all. Enumerating it yields PriorityItem
 * code/name pairs.
 */
namespace Elledor.App.Command.Conduit
{
  using System;
  using System.Collections.Generic;

  public class TriagePriorityCollection : IEnumerable<TriagePriorityCollection.PriorityItem>
  {
    public TriagePriorityCollection()
    {
      _triageStrings = null;
    }

    /// <summary>
    /// A capacity of zero or less leaves the dictionary unallocated until the first write.
    /// </summary>
    public TriagePriorityCollection(int capacity)
    {
      if (capacity > 0)
        _triageStrings = new Dictionary<string, string>(capacity);
      else
        _triageStrings = null;
    }
    /// <summary>
    /// A missing code, or an unallocated dictionary, reads as null. Writing null stores an empty
    /// string, so null always means the code is absent.
    /// </summary>
    public string this[string priorityCode]
    {
      get
      {
        if (_triageStrings != null && _triageStrings.ContainsKey(priorityCode))
          return _triageStrings[priorityCode];

        return null;
      }
      internal set
      {
        if (_triageStrings == null)
          _triageStrings = new Dictionary<string, string>();

        _triageStrings[priorityCode] = (value == null) ? string.Empty : value;
      }
    }

    public int Count
    {
      get { return (_triageStrings == null) ? 0 : _triageStrings.Count; }
    }

    /// <summary>
    /// Yields nothing when no dictionary exists, and otherwise follows dictionary order.
    /// </summary>
    IEnumerator<PriorityItem> IEnumerable<PriorityItem>.GetEnumerator()
    {
      if (_triageStrings != null)
      {
        foreach (var triageKeyValue in _triageStrings)
        {
          yield return new PriorityItem(triageKeyValue);
        }
      }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      if (_triageStrings != null)
      {
        foreach (var triageKeyValue in _triageStrings)
        {
          yield return new PriorityItem(triageKeyValue);
        }
      }
    }

    private Dictionary<string, string> _triageStrings;

    public class PriorityItem : ICloneable
    {
      public PriorityItem(KeyValuePair<string, string> triageKeyValue)
      {
        _code = triageKeyValue.Key;
        _name = triageKeyValue.Value;
      }

      public PriorityItem(string code, string name)
      {
        _code = code;
        _name = name;
      }

      public PriorityItem(PriorityItem item)
      {
        _code = item._code;
        _name = item._name;
      }

      public string Code { get { return _code; } }

      public string Name { get { return _name; } }

      /// <summary>
      /// Copies only the code and name references into a new item.
      /// </summary>
      public object Clone()
      {
        return new PriorityItem(this);
      }

      private string _code;
      private string _name;
    }
  }
}
