/*
 * Exposes one Rank record, held as a DataRow inside a Table, as typed properties that read and
 * write named columns through the GetField and SetField methods of the Row base. Each property
 * pairs a column-name constant with a value passed to both calls: int.MinValue for the integer,
 * and DateTime.MinValue for the dates. String setters instead pass the MaximumLength of the
 * matching RankTable column. ToString lists all seven columns in declaration order.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Datacard
{
	public class Rank : Row
	{
		#region Fields
		/// <summary>
		/// Column names shared by the property accessors and ToString; changing one changes both
		/// the column looked up and the label printed.
		/// </summary>
		public static readonly string C_RANKID = "RankID";
		public static readonly string C_CODE = "Code";
		public static readonly string C_DESCRIPTION = "Description";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion

		#region Constructors
		/// <summary>
		/// The body is empty, so table and row live only in Row, and every property below goes
		/// through them.
		/// </summary>
		public Rank(Table table, DataRow row):base(table, row)
		{
		}
		#endregion Constructors

		#region Properties
		public System.Int32 RankID 
		{
			get
			{
				return GetField(C_RANKID, int.MinValue);
			}
			set
			{
				SetField(C_RANKID, value, int.MinValue);
			}
		}

		public System.String Code
		{
			get
			{
				return (System.String)GetField(C_CODE, string.Empty);
			}
			set
			{ 
				// The limit comes from RankTable.CodeCol, so editing that column definition
				// changes what this setter hands to SetField.
				SetField(C_CODE, value, RankTable.CodeCol.MaximumLength);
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
				SetField(C_DESCRIPTION, value, RankTable.DescriptionCol.MaximumLength);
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
				// Unlike the other setters, no extra argument is passed here, so a Guid goes
				// through the two-argument SetField.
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
				SetField(C_ROWSTATUS, value, RankTable.RowStatusCol.MaximumLength);
			}
		}
		#endregion Properties

		#region ToString
		public override string ToString()
		{
            StringBuilder s = new StringBuilder();

            // With RankID 3 and Code "LT" the result begins "Rank Row | RankID=3 | Code=LT |
            // Description=", one " | Name=value" segment per column.
            s.Append("Rank Row");
            s.Append( " | " + C_RANKID + "=");
            s.Append( RankID);
            s.Append( " | " + C_CODE + "=");
            s.Append( Code);
            s.Append( " | " + C_DESCRIPTION + "=");
            s.Append( Description);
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
	} // Rank end
} // Elledor.DataAccess.Model.Datacard end
// Rank end
