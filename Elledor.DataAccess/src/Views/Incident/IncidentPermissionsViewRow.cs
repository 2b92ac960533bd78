/*
 * Gives typed, read-only access to one DataRow of a permissions view: each property reads its
 * column by name through GetField, passing a fallback of int.MinValue, an empty string or false.
 * The five Item flags accept either a bool column or an integer column, and the column type is
 * checked on every read. The set-only _DataRow and _Table properties attach a row and table after
 * the parameterless constructor. ToString writes every column as name=value pairs.
 */
using System;
using System.Text;
using System.Data;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
	/// <summary>
	/// An instance of this type holds information for a row in a <see cref="IncidentPermissionsView"/>.
	/// </summary>
	public class IncidentPermissionsViewRow : Elledor.DataAccess.Common.Row, Elledor.DataAccess.Common.IRowSetter
	{
		//Columns		
		public static readonly string C_UserID = "UserID";
		/// <summary>
		/// Each constant must equal a column name in the bound table, because every getter and
		/// ToString look values up through these names.
		/// </summary>
		public static readonly string C_TypeCode = "TypeCode";
		public static readonly string C_ItemCreate = "ItemCreate";
		public static readonly string C_ItemRead = "ItemRead";
		public static readonly string C_ItemUpdate = "ItemUpdate";
		public static readonly string C_ItemDelete = "ItemDelete";
		public static readonly string C_ItemPrint = "ItemPrint";
		public static readonly string C_OrgState = "OrgState";
		public static readonly string C_OrgTypeCode = "OrgTypeCode";
		public static readonly string C_OrgIdentityCode = "OrgIdentityCode";
		public static readonly string C_OrgResourceTraxID = "OrgResourceTraxID";
		public static readonly string C_OrgResourceName = "OrgResourceName";
		public static readonly string C_OrgIncidentTraxID = "OrgIncidentTraxID";
		public static readonly string C_OrgIncidentName = "OrgIncidentName";
		public static readonly string C_OrgIntegrationTraxID = "OrgIntegrationTraxID";
		public static readonly string C_OrgIntegrationName = "OrgIntegrationName";
		public static readonly string C_OrgPivTraxID = "OrgPivTraxID";
		public static readonly string C_OrgPivName = "OrgPivName";
		public static readonly string C_OrgSalid = "OrgSalid";
		public int UserID
		{
			get
			{
				// int.MinValue is the fallback passed to GetField for this and every other int
				// column; string columns pass an empty string.
				return this.GetField<int>(C_UserID, int.MinValue);
			}
		}
		public int TypeCode
		{
			get
			{
				return this.GetField<int>(C_TypeCode, int.MinValue);
			}
		}
		public bool ItemCreate
		{
			get
			{
				// A bool column is returned as is. Any other type is read as int and only 1 yields
				// true, so 0, 2 or -1 give false. If the table has no such column, the name
				// indexer returns null and reading DataType throws.
				if (_row.Table.Columns[C_ItemCreate].DataType == typeof(bool))
				{
					return this.GetField<bool>(C_ItemCreate, false);
				}
				else
				{
					return this.GetField<int>(C_ItemCreate, 0) == 1;
				}
			}
		}
		public bool ItemRead
		{
			get
			{
				// Same bool-or-int rule as ItemCreate.
				if (_row.Table.Columns[C_ItemRead].DataType == typeof(bool))
				{
					return this.GetField<bool>(C_ItemRead, false);
				}
				else
				{
					return this.GetField<int>(C_ItemRead, 0) == 1;
				}
			}
		}
		public bool ItemUpdate
		{
			get
			{
				// Same bool-or-int rule as ItemCreate.
				if (_row.Table.Columns[C_ItemUpdate].DataType == typeof(bool))
				{
					return this.GetField<bool>(C_ItemUpdate, false);
				}
				else
				{
					return this.GetField<int>(C_ItemUpdate, 0) == 1;
				}
			}
		}
		public bool ItemDelete
		{
			get
			{
				// Same bool-or-int rule as ItemCreate.
				if (_row.Table.Columns[C_ItemDelete].DataType == typeof(bool))
				{
					return this.GetField<bool>(C_ItemDelete, false);
				}
				else
				{
					return this.GetField<int>(C_ItemDelete, 0) == 1;
				}
			}
		}
		public bool ItemPrint
		{
			get
			{
				// Same bool-or-int rule as ItemCreate.
				if (_row.Table.Columns[C_ItemPrint].DataType == typeof(bool))
				{
					return this.GetField<bool>(C_ItemPrint, false);
				}
				else
				{
					return this.GetField<int>(C_ItemPrint, 0) == 1;
				}
			}
		}
		public string OrgState
		{
			get
			{
				return this.GetField<string>(C_OrgState, string.Empty);
			}
		}
		public string OrgTypeCode
		{
			get
			{
				return this.GetField<string>(C_OrgTypeCode, string.Empty);
			}
		}
		public string OrgIdentityCode
		{
			get
			{
				return this.GetField<string>(C_OrgIdentityCode, string.Empty);
			}
		}
		public int OrgResourceTraxID
		{
			get
			{
				return this.GetField<int>(C_OrgResourceTraxID, int.MinValue);
			}
		}
		public string OrgResourceName
		{
			get
			{
				return this.GetField<string>(C_OrgResourceName, string.Empty);
			}
		}
		public int OrgIncidentTraxID
		{
			get
			{
				return this.GetField<int>(C_OrgIncidentTraxID, int.MinValue);
			}
		}
		public string OrgIncidentName
		{
			get
			{
				return this.GetField<string>(C_OrgIncidentName, string.Empty);
			}
		}
		public int OrgIntegrationTraxID
		{
			get
			{
				return this.GetField<int>(C_OrgIntegrationTraxID, int.MinValue);
			}
		}
		public string OrgIntegrationName
		{
			get
			{
				return this.GetField<string>(C_OrgIntegrationName, string.Empty);
			}
		}
		public int OrgPivTraxID
		{
			get
			{
				return this.GetField<int>(C_OrgPivTraxID, int.MinValue);
			}
		}
		public string OrgPivName
		{
			get
			{
				return this.GetField<string>(C_OrgPivName, string.Empty);
			}
		}
		public string OrgSalid
		{
			get
			{
				return this.GetField<string>(C_OrgSalid, string.Empty);
			}
		}

		/// <summary>
		/// Leaves the row and table unset; the _DataRow and _Table setters must be called before
		/// any property is read, since the Item getters dereference the row directly.
		/// </summary>
		public IncidentPermissionsViewRow()
		{ }
		/// <summary>
		/// Binds to the given table and row through the base Row constructor.
		/// </summary>
		public IncidentPermissionsViewRow(Elledor.DataAccess.Common.Table view, DataRow row)
			: base(view, row)
		{ }
		public override string ToString()
		{
			// Produces one line such as "IncidentPermissionsViewRow Row | UserID=12 | TypeCode=3 |
			// ItemCreate=True ...". Every value goes through its getter, so the same fallbacks and
			// bool conversion appear in the text.
			StringBuilder s = new StringBuilder();

			s.Append("IncidentPermissionsViewRow Row");
			s.Append(" | " + C_UserID + "=");
			s.Append(UserID);
			s.Append(" | " + C_TypeCode + "=");
			s.Append(TypeCode);
			s.Append(" | " + C_ItemCreate + "=");
			s.Append(ItemCreate);
			s.Append(" | " + C_ItemRead + "=");
			s.Append(ItemRead);
			s.Append(" | " + C_ItemUpdate + "=");
			s.Append(ItemUpdate);
			s.Append(" | " + C_ItemDelete + "=");
			s.Append(ItemDelete);
			s.Append(" | " + C_ItemPrint + "=");
			s.Append(ItemPrint);
			s.Append(" | " + C_OrgState + "=");
			s.Append(OrgState);
			s.Append(" | " + C_OrgTypeCode + "=");
			s.Append(OrgTypeCode);
			s.Append(" | " + C_OrgIdentityCode + "=");
			s.Append(OrgIdentityCode);
			s.Append(" | " + C_OrgResourceTraxID + "=");
			s.Append(OrgResourceTraxID);
			s.Append(" | " + C_OrgResourceName + "=");
			s.Append(OrgResourceName);
			s.Append(" | " + C_OrgIncidentTraxID + "=");
			s.Append(OrgIncidentTraxID);
			s.Append(" | " + C_OrgIncidentName + "=");
			s.Append(OrgIncidentName);
			s.Append(" | " + C_OrgIntegrationTraxID + "=");
			s.Append(OrgIntegrationTraxID);
			s.Append(" | " + C_OrgIntegrationName + "=");
			s.Append(OrgIntegrationName);
			s.Append(" | " + C_OrgPivTraxID + "=");
			s.Append(OrgPivTraxID);
			s.Append(" | " + C_OrgPivName + "=");
			s.Append(OrgPivName);
			s.Append(" | " + C_OrgSalid + "=");
			s.Append(OrgSalid);
			return s.ToString();
		}
		/// <summary>
		/// Set-only. Assigns the row directly, so nothing checks that it belongs to the table given
		/// through _Table.
		/// </summary>
		public DataRow _DataRow
		{
			set { _row = value; }
		}
		public Elledor.DataAccess.Common.Table _Table
		{
			set { _table = value; }
		}
	}
}
