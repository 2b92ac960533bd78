/*
 * Lists the distinct descriptions of one reference category: the public constructor sets the
 * select text and a where clause on the category ID, and rows in the DataTable are exposed by
 * index, Count and enumeration, each wrapped in a new ReferenceViewRow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public sealed class ReferenceView : View, IEnumerable<ReferenceViewRow>
  {
    private int _ReferenceCategoryID = Int32.MinValue;


    /// <summary>
    /// Sets no query text and leaves the category ID at Int32.MinValue.
    /// </summary>
    private ReferenceView()
      : base("Incident", "Reference")
    { }
    
    public ReferenceView(int referenceCategoryID)
      : base("Incident", "Reference")
    {
      _ReferenceCategoryID = referenceCategoryID;
      SelectCommandText = "select distinct Description from Reference";
            // For category 2 the where text becomes " where ReferenceCategoryID=2".
            SelectWhereText = string.Format(" where ReferenceCategoryID={0}", _ReferenceCategoryID);
    }
    public ReferenceViewRow this[int index]
    {
      get
      {
        return new ReferenceViewRow(this, DataTable.Rows[index]);
      }
    }
    public int Count
    {
      get
      {
        return DataTable.Rows.Count;
      }
    }
    #region IEnumerable<ReferenceViewRow> Members

    /// <summary>
    /// Walks rows by index and builds a new wrapper for each one, re-reading Count on every step.
    /// </summary>
    public IEnumerator<ReferenceViewRow>
    GetEnumerator()
    {
      for (int i = 0; i < Count; i++)
      {
        yield return this[i];
      }
      yield break;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      for (int i = 0; i < Count; i++)
      {
        yield return this[i];
      }
      yield break;
    }
    #endregion
  }
}
