/*
 * Maps one Reference record, kept as a DataRow inside a Table, onto typed properties through the
 * GetField and SetField methods of the Row base. The three integer IDs pass int.MinValue and the
 * two timestamps pass DateTime.MinValue to both the getter and setter call. Code, Description,
 * AlternateCode and RowStatus take their write limit from the matching ReferenceTable column.
 * ToString joins all ten columns in declaration order for display.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Datacard
{
	public class Reference : Row
	{
		#region Fields
		/// <summary>
		/// Each constant is the column name used both to address the DataRow field and as the label
		/// in ToString, so a change here affects both.
		/// </summary>
		public static readonly string C_REFERENCEID = "ReferenceID";
		public static readonly string C_REFERENCECATEGORYID = "ReferenceCategoryID";
		public static readonly string C_PARENTREFERENCEID = "ParentReferenceID";
		public static readonly string C_CODE = "Code";
		public static readonly string C_DESCRIPTION = "Description";
		public static readonly string C_ALTERNATECODE = "AlternateCode";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion

		#region Constructors
		/// <summary>
		/// Nothing is kept on this class; all state stays in the table and row handed to Row.
		/// </summary>
		public Reference(Table table, DataRow row):base(table, row)
		{
		}
		#endregion Constructors

		#region Properties
		public System.Int32 ReferenceID 
		{
			get
			{
				return GetField(C_REFERENCEID, int.MinValue);
			}
			set
			{
				SetField(C_REFERENCEID, value, int.MinValue);
			}
		}

		public System.Int32 ReferenceCategoryID 
		{
			get
			{
				// Follows the same pattern as ReferenceID, with int.MinValue given to both
				// GetField and SetField so reads and writes use the same value.
				return GetField(C_REFERENCECATEGORYID, int.MinValue);
			}
			set
			{
				SetField(C_REFERENCECATEGORYID, value, int.MinValue);
			}
		}

		public System.Int32 ParentReferenceID 
		{
			get
			{
				return GetField(C_PARENTREFERENCEID, int.MinValue);
			}
			set
			{
				SetField(C_PARENTREFERENCEID, value, int.MinValue);
			}
		}

		public System.String Code
		{
			get
			{
				// The string overload of GetField needs a cast to System.String, while the int,
				// Guid and DateTime reads are returned without one.
				return (System.String)GetField(C_CODE, string.Empty);
			}
			set
			{ 
				SetField(C_CODE, value, ReferenceTable.CodeCol.MaximumLength);
			}
		}

		public System.String Description
		{
			get
			{
				return (System.String)GetField(C_DESCRIPTION, string.Empty);
			}
			set
			{ 
				SetField(C_DESCRIPTION, value, ReferenceTable.DescriptionCol.MaximumLength);
			}
		}

		public System.String AlternateCode
		{
			get
			{
				return (System.String)GetField(C_ALTERNATECODE, string.Empty);
			}
			set
			{ 
				// AlternateCode has its own limit from ReferenceTable.AlternateCodeCol, separate
				// from the one used for Code.
				SetField(C_ALTERNATECODE, value, ReferenceTable.AlternateCodeCol.MaximumLength);
			}
		}

		public override System.Guid RowID
		{
			get
			{
				return GetField(C_ROWID, Guid.Empty);
			}
			set
			{
				// RowID is the only setter called without a third argument.
				SetField(C_ROWID, value);
			}
		}

		public override System.DateTime RowCreated
		{
			get
			{
				return GetField(C_ROWCREATED, DateTime.MinValue);
			}
			set
			{
				// Both timestamps use DateTime.MinValue on read and write, matching the getters.
				SetField(C_ROWCREATED, value, DateTime.MinValue);
			}
		}

		public override System.DateTime RowVersion
		{
			get
			{
				return GetField(C_ROWVERSION, DateTime.MinValue);
			}
			set
			{
				SetField(C_ROWVERSION, value, DateTime.MinValue);
			}
		}

		public override System.String RowStatus
		{
			get
			{
				return (System.String)GetField(C_ROWSTATUS, string.Empty);
			}
			set
			{ 
				// RowStatus overrides the Row member but still draws its limit from
				// ReferenceTable.RowStatusCol.
				SetField(C_ROWSTATUS, value, ReferenceTable.RowStatusCol.MaximumLength);
			}
		}
		#endregion Properties

		#region ToString
		public override string ToString()
		{
            StringBuilder s = new StringBuilder();

            // With ReferenceID 7 and ReferenceCategoryID 2 the text starts "Reference Row |
            // ReferenceID=7 | ReferenceCategoryID=2 | ParentReferenceID=", adding one segment per
            // column.
            s.Append("Reference Row");
            s.Append( " | " + C_REFERENCEID + "=");
            s.Append( ReferenceID);
            s.Append( " | " + C_REFERENCECATEGORYID + "=");
            s.Append( ReferenceCategoryID);
            s.Append( " | " + C_PARENTREFERENCEID + "=");
            s.Append( ParentReferenceID);
            s.Append( " | " + C_CODE + "=");
            s.Append( Code);
            s.Append( " | " + C_DESCRIPTION + "=");
            s.Append( Description);
            s.Append( " | " + C_ALTERNATECODE + "=");
            s.Append( AlternateCode);
            s.Append( " | " + C_ROWID + "=");
            s.Append( RowID);
            s.Append( " | " + C_ROWCREATED + "=");
            s.Append( RowCreated);
            s.Append( " | " + C_ROWVERSION + "=");
            s.Append(RowVersion );
            s.Append( " | " + C_ROWSTATUS + "=");
            s.Append( RowStatus);
            return s.ToString();
		}
		#endregion ToString
	} // Reference end
} // Elledor.DataAccess.Model.Datacard end
// Reference end
