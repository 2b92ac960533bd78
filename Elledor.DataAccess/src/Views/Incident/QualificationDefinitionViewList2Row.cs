/*
 * Gives typed, read-only access to one row of a qualification definition list view held in a
 * DataTable. Each C_ constant names a column, and each property passes that name to the base Row's
 * GetField together with a fallback value. ToString joins most of those values into one line of
 * text.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
	/// <summary>
	/// Wraps a single DataRow; the Table the row came from and the row itself go straight to the
	/// base Row.
	/// </summary>
	public class QualificationDefinitionViewList2Row : Row
	{
	    /// <summary>
	    /// No work of its own; all column reads go through the base Row.
	    /// </summary>
	    public QualificationDefinitionViewList2Row(Table view, DataRow row)
            : base(view, row)
	    {
	    }

	    #region Defined Fields
		/// <summary>
		/// These strings are the names handed to GetField and printed by ToString, so each one must
		/// match a column name of the DataTable the row belongs to.
		/// </summary>
		public static readonly string C_PK = "PK";
		public static readonly string C_OrganizationPK = "OrganizationPK";
		public static readonly string C_CODE = "Code";
		public static readonly string C_DESCRIPTION = "Description";
		public static readonly string C_LOCKED = "Locked";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWSTATUS = "RowStatus";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ResourceKind = "ResourceKind";
		public static readonly string C_ResourceType = "ResourceType";
		public static readonly string C_OrganizationIdentityCode = "OrganizationIdentityCode";
		public static readonly string C_OrganizationName = "OrganizationName";
		public static readonly string C_OrganizationStateTerritoryName = "OrganizationStateTerritoryName";
		public static readonly string C_AllowUpdate = "AllowUpdate";
		public static readonly string C_AllowDelete = "AllowDelete";
		public static readonly string C_AccountName = "AccountName";
		public static readonly string C_AccountRelationship = "AccountRelationship";
		#endregion
		#region Typed Field Accessors
		public int PK 
		{
			get
			{
				// Int32.MinValue is the fallback argument; OrganizationPK passes the same one.
				return GetField<int>( C_PK, Int32.MinValue );
			}
		}

		public int OrganizationPK 
		{
			get
			{
				return GetField<int>( C_OrganizationPK, Int32.MinValue );
			}
		}

		public string Code 
		{
			get
			{
				return GetField<string>( C_CODE, String.Empty );
			}
		}

		public string Description 
		{
			get
			{
				return GetField<string>( C_DESCRIPTION, String.Empty );
			} 
		}

		public bool Locked 
		{
			get
			{
				// Locked is read directly as a bool, unlike AllowUpdate and AllowDelete, which are
				// read as ints.
				return GetField<bool>( C_LOCKED, false );
			}
		}

		/// <summary>
		/// RowID and the three properties below override base Row members; the fallbacks passed are
		/// Guid.Empty, DateTime.MinValue and String.Empty.
		/// </summary>
		public override Guid RowID
		{
			get 
			{
				return GetField<Guid>( C_ROWID, Guid.Empty );
			}
		}

		public override DateTime RowCreated
		{
			get 
			{
				return GetField<DateTime>( C_ROWCREATED, DateTime.MinValue );
			}
		}

		public override DateTime RowVersion
		{
			get 
			{
				return GetField<DateTime>( C_ROWVERSION, DateTime.MinValue );
			}
		}

		public override string RowStatus
		{
			get
			{
				return GetField<string>( C_ROWSTATUS, String.Empty );
			}
		}

		/// <summary>
		/// The string columns from here down all pass String.Empty as their fallback.
		/// </summary>
		public string ResourceKind
		{
			get
			{
				return GetField<string>( C_ResourceKind, String.Empty );
			}
		}

		public string ResourceType
		{
			get
			{
				return GetField<string>( C_ResourceType, String.Empty );
			}
		}

		public string OrganizationIdentityCode
		{
			get
			{
				return GetField<string>( C_OrganizationIdentityCode, String.Empty );
			}
		}

		public string OrganizationName
		{
			get
			{
				return GetField<string>( C_OrganizationName, String.Empty );
			}
		}

		public string OrganizationStateTerritoryName
		{
			get
			{
				return GetField<string>( C_OrganizationStateTerritoryName, String.Empty );
			}
		}

		public bool AllowUpdate 
		{
			get
			{
				// Read as an int and compared with 1, so a stored 1 gives true, while 0, any other
				// number or the fallback 0 gives false.
				return GetField<int>( C_AllowUpdate, 0 ) == 1;
			}
		}

		public bool AllowDelete 
		{
			get
			{
				// Same rule as AllowUpdate: only an int value of exactly 1 reads as true.
				return GetField<int>( C_AllowDelete, 0 ) == 1;
			}
		}

		public string AccountName 
		{
			get
			{
				return GetField<string>( C_AccountName, String.Empty );
			}
		}

		public string AccountRelationship 
		{
			get
			{
				return GetField<string>( C_AccountRelationship, String.Empty );
			}
		}
		#endregion
		#region Convert to string
		/// <summary>
		/// Produces text such as "QualificationDefinitionViewList2Row Row | PK=7 | OrganizationPK=3
		/// | Code=..." with the labels taken from the C_ constants, so renaming a constant changes
		/// this text as well. Locked, AllowUpdate and AllowDelete are not included.
		/// </summary>
		public override string ToString()
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append( "QualificationDefinitionViewList2Row Row" );
			buffer.Append( " | " + C_PK + "=" );
			buffer.Append( PK );
			buffer.Append( " | " + C_OrganizationPK + "=" );
			buffer.Append( OrganizationPK );
			buffer.Append( " | " + C_CODE + "=" );
			buffer.Append( Code  );
			buffer.Append( " | " + C_DESCRIPTION + "=" );
			buffer.Append( Description  );
			buffer.Append( " | " + C_ROWCREATED + "=" );
			buffer.Append( RowCreated );
			buffer.Append( " | " + C_ROWID + "=" );
			buffer.Append( RowID );
			buffer.Append( " | " + C_ROWSTATUS + "=" );
			buffer.Append( RowStatus );
			buffer.Append( " | " + C_ROWVERSION + "=" );
			buffer.Append( RowVersion );
			buffer.Append( " | " + C_ResourceKind + "=" );
			buffer.Append( ResourceKind );
			buffer.Append( " | " + C_ResourceType + "=" );
			buffer.Append( ResourceType );
			buffer.Append( " | " + C_OrganizationIdentityCode + "=" );
			buffer.Append( OrganizationIdentityCode );
			buffer.Append( " | " + C_OrganizationName + "=" );
			buffer.Append( OrganizationName );
			buffer.Append( " | " + C_OrganizationStateTerritoryName + "=" );
			buffer.Append( OrganizationStateTerritoryName );
			buffer.Append( " | " + C_AccountName + "=" );
			buffer.Append( AccountName );
			buffer.Append( " | " + C_AccountRelationship + "=" );
			buffer.Append( AccountRelationship );
			return buffer.ToString();
		}
		#endregion
	}
}
