/*
 * Wraps one row of the organisation identity query as a typed, mostly read-only object. The
 * constructor first replaces null IsExternal and IsObsolete values with false in the underlying
 * DataRow. The properties then read the five columns through GetField with fixed fallbacks, and
 * ToString prints all of them.
 */
using Elledor.DataAccess.Common;
using System.Data;
using System;
using System.Text;
using System.Linq;
namespace Elledor.DataAccess.Views.Incident
{
	public class OrganizationIdentityViewRow : Row
	{
		//
		//  public constants
		//
		public static readonly string C_TRAXID					= "TraxID";
		public static readonly string C_NAME					= "Name";
		public static readonly string C_ISEXTERNAL				= "IsExternal";
		public static readonly string C_ISOBSOLETE				= "IsObsolete";
		public static readonly string C_Identity				= "Identity";

		//
		//  constructor
		//
		public OrganizationIdentityViewRow(Table table, DataRow row) : base(table, row)
		{
			// Writing false back into the DataRow changes its RowState from Unchanged to Modified.
			// These literal column names must stay equal to C_ISEXTERNAL and C_ISOBSOLETE, and a
			// missing column makes the DataRow indexer throw.
			if (Convert.IsDBNull(row["IsExternal"]))
				row["IsExternal"] = false;

			if (Convert.IsDBNull(row["IsObsolete"]))
				row["IsObsolete"] = false;
		}

		//
		//  public properties
		//
		public int TraxID
		{
			// int.MinValue is passed as the fallback here, not 0 as in the incident row.
			get { return GetField(C_TRAXID, int.MinValue); }
		}

		public string Name
		{
			get { return GetField(C_NAME, String.Empty); }
		}

		public bool IsExternal
		{
			get { return GetField(C_ISEXTERNAL, false); }
		}

		public bool IsObsolete
		{
			get { return GetField(C_ISOBSOLETE, false); }
		}

		public string Identity
		{
			get { return GetField(C_Identity, String.Empty); }
		}
		//
		//  standard methods
		//
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();

			builder.Append("Organization Row");
			builder.Append(" | " + C_TRAXID + "=");
			builder.Append(this.TraxID);
			builder.Append(" | " + C_NAME + "=");
			builder.Append(this.Name);
			builder.Append(" | " + C_ISEXTERNAL + "=");
			builder.Append(this.IsExternal);
			builder.Append(" | " + C_ISOBSOLETE + "=");
			builder.Append(this.IsObsolete);
			builder.Append(" | " + C_Identity + "=");
			builder.Append(this.Identity);

			return builder.ToString();
		}
	}
}
