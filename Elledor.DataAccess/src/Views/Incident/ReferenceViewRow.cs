/*
 * Wraps one DataRow of a Table and reads its Description column through GetField, passing an empty
 * string as the default.
 */
using System.Collections.Generic;  //  for IEnumerable
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class ReferenceViewRow : Row
    {
        public ReferenceViewRow(Table table, DataRow row)
            : base(table, row)
        { }
        public string Description
        {
            get
            {
                return GetField<string>(Reference.C_DESCRIPTION, string.Empty);
            }
        }
    }
}
