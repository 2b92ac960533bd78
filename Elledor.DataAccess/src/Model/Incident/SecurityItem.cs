/*
 * Wraps one DataRow as a typed Row that carries five create, read, update, delete and print flags
 * plus its identifying columns. Each property reads or writes the column named by its C_ constant
 * through the base GetField and SetField. Before any property is read, the constructor stores
 * false in each flag cell that is DBNull, so those flags hold real bools in the DataRow from then
 * on. Integer columns pass Int32.MinValue both ways. String writes carry column lengths from
 * SecurityItemTable.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class SecurityItem : Row
	{
		//---------------------------------------------
		// Constructor.
		//---------------------------------------------
		public SecurityItem(Elledor.DataAccess.Common.Table table, DataRow row)
			: base(table, row )
		{
			// All five flag columns are filled in turn, and each indexer call needs that column to
			// exist in the row's table. A row loaded with any null flag is left marked as modified
			// in its DataTable by these writes.
			if(Convert.IsDBNull(row[C_ITEMCREATE])) row[C_ITEMCREATE] = false;
			if(Convert.IsDBNull(row[C_ITEMREAD])) row[C_ITEMREAD] = false;
			if(Convert.IsDBNull(row[C_ITEMUPDATE])) row[C_ITEMUPDATE] = false;
			if(Convert.IsDBNull(row[C_ITEMDELETE])) row[C_ITEMDELETE] = false;
			if(Convert.IsDBNull(row[C_ITEMPRINT])) row[C_ITEMPRINT] = false;
		}

		//---------------------------------------------
		// ColumnNames
		//---------------------------------------------
		public static readonly string C_SECURITYITEMID = "SecurityItemID";
		public static readonly string C_SECURITYGROUP = "SecurityGroup";
		public static readonly string C_TYPECODE = "TypeCode";
		public static readonly string C_DESCRIPTION = "Description";
		public static readonly string C_ITEMCREATE = "ItemCreate";
		public static readonly string C_ITEMREAD = "ItemRead";
		public static readonly string C_ITEMUPDATE = "ItemUpdate";
		public static readonly string C_ITEMDELETE = "ItemDelete";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		/// <summary>
		/// ItemPrint is declared after the row-tracking names, and its property and ToString entry
		/// keep that same place at the end.
		/// </summary>
		public static readonly string C_ITEMPRINT = "ItemPrint";
		//---------------------------------------------
		// ColumnValue (Properties)
		//---------------------------------------------                
		public int SecurityItemID
		{
			get { return GetField<int>(C_SECURITYITEMID, Int32.MinValue);}
			set { SetField<int>(C_SECURITYITEMID, value, Int32.MinValue);}
		}
		public int SecurityGroup
		{
			get { return GetField<int>(C_SECURITYGROUP, Int32.MinValue);}
			// Inside this class the name SecurityGroup refers to this int property, not to the
			// SecurityGroup row type, so code here that needs that type must qualify it.
			set { SetField<int>(C_SECURITYGROUP, value, Int32.MinValue);}
		}
		public int TypeCode
		{
			get { return GetField<int>(C_TYPECODE, Int32.MinValue);}
			set { SetField<int>(C_TYPECODE, value, Int32.MinValue);}
		}
		public string Description
		{
			get { return GetField<string>(C_DESCRIPTION, string.Empty);}
			set { SetField(C_DESCRIPTION, value, SecurityItemTable.DescriptionCol.MaximumLength);}
		}
		public bool ItemCreate
		{
			// The flag getters read with false, matching what the constructor writes into null
			// flag cells. The setters pass no extra value to SetField.
			get { return GetField<bool>(C_ITEMCREATE, false);}
			set { SetField<bool>(C_ITEMCREATE, value);}
		}
		public bool ItemRead
		{
			get { return GetField<bool>(C_ITEMREAD, false);}
			set { SetField<bool>(C_ITEMREAD, value);}
		}
		public bool ItemUpdate
		{
			get { return GetField<bool>(C_ITEMUPDATE, false);}
			set { SetField<bool>(C_ITEMUPDATE, value);}
		}
		public bool ItemDelete
		{
			get { return GetField<bool>(C_ITEMDELETE, false);}
			set { SetField<bool>(C_ITEMDELETE, value);}
		}
		public override Guid RowID {
			get { return GetField<Guid>(C_ROWID, Guid.Empty);}
			set { SetField<Guid>(C_ROWID, value);}
		}
		public override DateTime RowCreated {
			get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue);}
			set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue);}
		}
		public override DateTime RowVersion {
			get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue);}
			set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue);}
		}
		public override string RowStatus {
			get { return GetField<string>(C_ROWSTATUS, string.Empty);}
			set { SetField(C_ROWSTATUS, value, SecurityItemTable.RowStatusCol.MaximumLength);}
		}
		public bool ItemPrint
		{
			get { return GetField<bool>(C_ITEMPRINT, false);}
			set { SetField<bool>(C_ITEMPRINT, value);}
		}

		//----------------------------------------------
		//	ToString
		//----------------------------------------------
		public override string ToString()
		{
			// Lists the fields in declaration order, with bools shown as True or False. For
			// example, SecurityItemID 9 with ItemCreate true starts 'SecurityItem Row |
			// SecurityItemID=9 | SecurityGroup=… | TypeCode=… | Description=… | ItemCreate=True',
			// and ItemPrint comes last.
			var sb = new StringBuilder();
			sb.Append("SecurityItem Row");
			sb.Append(" | " + C_SECURITYITEMID+ "=");
			sb.Append(SecurityItemID);
			sb.Append(" | " + C_SECURITYGROUP+ "=");
			sb.Append(SecurityGroup);
			sb.Append(" | " + C_TYPECODE+ "=");
			sb.Append(TypeCode);
			sb.Append(" | " + C_DESCRIPTION+ "=");
			sb.Append(Description);
			sb.Append(" | " + C_ITEMCREATE+ "=");
			sb.Append(ItemCreate);
			sb.Append(" | " + C_ITEMREAD+ "=");
			sb.Append(ItemRead);
			sb.Append(" | " + C_ITEMUPDATE+ "=");
			sb.Append(ItemUpdate);
			sb.Append(" | " + C_ITEMDELETE+ "=");
			sb.Append(ItemDelete);
			sb.Append(" | " + C_ROWID + "=");
			sb.Append(RowID);
			sb.Append(" | " + C_ROWCREATED + "=");
			sb.Append(RowCreated);
			sb.Append(" | " + C_ROWVERSION + "=");
			sb.Append(RowVersion);
			sb.Append(" | " + C_ROWSTATUS + "=");
			sb.Append(RowStatus);
			sb.Append(" | " + C_ITEMPRINT+ "=");
			sb.Append(ItemPrint);

			return sb.ToString();
		}
	}
}
