/*
 * Presents one ResponseOrganization record, stored as a DataRow within a Table, as typed
 * properties that go through the GetField and SetField methods of the Row base. OrganizationID
 * passes int.MinValue and the two timestamps pass DateTime.MinValue to both calls. The four code
 * strings and RowStatus are written with the MaximumLength of their ResponseOrganizationTable
 * column. ToString prints all nine columns in declaration order.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Datacard
{
	public class ResponseOrganization : Row
	{
		#region Fields
		/// <summary>
		/// Column names used to address DataRow fields and reused as labels by ToString; renaming
		/// one changes both.
		/// </summary>
		public static readonly string C_ORGANIZATIONID = "OrganizationID";
		public static readonly string C_STATEPROVINCECODE = "StateProvinceCode";
		public static readonly string C_TYPECODE = "TypeCode";
		public static readonly string C_IDENTITYCODE = "IdentityCode";
		public static readonly string C_IDENTITYCODETYPECODE = "IdentityCodeTypeCode";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion

		#region Constructors
		/// <summary>
		/// Holds no state of its own; every property reads and writes the row passed to Row here.
		/// </summary>
		public ResponseOrganization(Table table, DataRow row):base(table, row)
		{
		}
		#endregion Constructors

		#region Properties
		public System.Int32 OrganizationID 
		{
			get
			{
				return GetField(C_ORGANIZATIONID, int.MinValue);
			}
			set
			{
				// The same int.MinValue goes to SetField as to GetField in the getter above, so
				// both use one value.
				SetField(C_ORGANIZATIONID, value, int.MinValue);
			}
		}

		public System.String StateProvinceCode
		{
			get
			{
				// The string form of GetField is cast to System.String; the int, Guid and DateTime
				// forms need no cast.
				return (System.String)GetField(C_STATEPROVINCECODE, string.Empty);
			}
			set
			{ 
				// Each string column takes its limit from its own ResponseOrganizationTable
				// column, so the four codes can differ in allowed length.
				SetField(C_STATEPROVINCECODE, value, ResponseOrganizationTable.StateProvinceCodeCol.MaximumLength);
			}
		}

		public System.String TypeCode
		{
			get
			{
				return (System.String)GetField(C_TYPECODE, string.Empty);
			}
			set
			{ 
				SetField(C_TYPECODE, value, ResponseOrganizationTable.TypeCodeCol.MaximumLength);
			}
		}

		public System.String IdentityCode
		{
			get
			{
				return (System.String)GetField(C_IDENTITYCODE, string.Empty);
			}
			set
			{ 
				SetField(C_IDENTITYCODE, value, ResponseOrganizationTable.IdentityCodeCol.MaximumLength);
			}
		}

		public System.String IdentityCodeTypeCode
		{
			get
			{
				return (System.String)GetField(C_IDENTITYCODETYPECODE, string.Empty);
			}
			set
			{ 
				// IdentityCodeTypeCode is a separate column with its own limit, distinct from
				// IdentityCode.
				SetField(C_IDENTITYCODETYPECODE, value, ResponseOrganizationTable.IdentityCodeTypeCodeCol.MaximumLength);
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
				// RowID is written with the two-argument SetField, without a limit or extra value.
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
				// RowCreated and RowVersion both use DateTime.MinValue on read and write.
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
				SetField(C_ROWSTATUS, value, ResponseOrganizationTable.RowStatusCol.MaximumLength);
			}
		}
		#endregion Properties

		#region ToString
		public override string ToString()
		{
            StringBuilder s = new StringBuilder();

            // With OrganizationID 12 and StateProvinceCode "ON" the text begins
            // "ResponseOrganization Row | OrganizationID=12 | StateProvinceCode=ON | TypeCode=",
            // one segment per column.
            s.Append("ResponseOrganization Row");
            s.Append( " | " + C_ORGANIZATIONID + "=");
            s.Append( OrganizationID);
            s.Append( " | " + C_STATEPROVINCECODE + "=");
            s.Append( StateProvinceCode);
            s.Append( " | " + C_TYPECODE + "=");
            s.Append( TypeCode);
            s.Append( " | " + C_IDENTITYCODE + "=");
            s.Append( IdentityCode);
            s.Append( " | " + C_IDENTITYCODETYPECODE + "=");
            s.Append( IdentityCodeTypeCode);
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
	} // ResponseOrganization end
} // Elledor.DataAccess.Model.Datacard end
// ResponseOrganization end
