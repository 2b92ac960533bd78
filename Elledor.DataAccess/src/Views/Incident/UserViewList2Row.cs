/*
 * Gives typed, read-only access to one row loaded by UserViewList2. Each C_ constant is the column
 * name the view maps and filters on, and each property passes that name to the base Row's GetField
 * with a fallback value. ToString prints most of the values on one line.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
	/// <summary>
	/// Created by UserViewList2's indexer and its read-only row list, each time around the current
	/// DataRow.
	/// </summary>
	public class UserViewList2Row : Row
	{
	    public UserViewList2Row(Table view, DataRow row)
            : base(view, row)
	    {
	    }

	    #region Defined Fields
		/// <summary>
		/// These names are shared with UserViewList2, which uses them as keys for labels, source
		/// mappings and filters. Renaming one here changes every one of those lookups.
		/// </summary>
		public static readonly string C_PK = "PK";
		public static readonly string C_UserName = "UserName";
		public static readonly string C_FullName = "FullName";
		public static readonly string C_Inactive = "Inactive";
		public static readonly string C_OrganizationPK = "OrganizationPK";
		public static readonly string C_OrganizationName = "OrganizationName";
		public static readonly string C_AllowUpdate = "AllowUpdate";
		public static readonly string C_AllowDelete = "AllowDelete";
		public static readonly string C_RowID = "RowID";
		public static readonly string C_RowCreated = "RowCreated";
		public static readonly string C_RowVersion = "RowVersion";
		public static readonly string C_RowStatus = "RowStatus";
		public static readonly string C_ResponderPK = "ResponderPK";
		public static readonly string C_ResponderFirstName = "ResponderFirstName";
		public static readonly string C_ResponderLastName = "ResponderLastName";
		public static readonly string C_ResponderIdentity = "ResponderIdentity";
		public static readonly string C_ResponderOrganizationPK = "ResponderOrganizationPK";
		public static readonly string C_ResponderOrganizationName = "ResponderOrganizationName";
		public static readonly string C_AccountName = "AccountName";
		public static readonly string C_AccountRelationship = "AccountRelationship";
		public static readonly string C_TAGAPP = "TagApp";
		public static readonly string C_TRACKAPP = "TrackApp";
		#endregion
		#region Typed Field Accessors
		public int PK 
		{
			get
			{
				// Int32.MinValue is passed as the fallback here; the other int key columns in this
				// class pass the same value.
				return GetField<int>( C_PK, Int32.MinValue );
			}
		}

		public string UserName 
		{
			get
			{
				return GetField<string>( C_UserName, String.Empty );
			}
		}

		public string FullName 
		{
			get
			{
				return GetField<string>( C_FullName, String.Empty );
			}
		}

		public bool Inactive 
		{
			get
			{
				// Inactive, TagApp and TrackApp are read directly as bools with false as the
				// fallback.
				return GetField<bool>( C_Inactive, false );
			}
		}

		public int OrganizationPK 
		{
			get
			{
				return GetField<int>( C_OrganizationPK, Int32.MinValue );
			}
		}

		public string OrganizationName 
		{
			get
			{
				return GetField<string>( C_OrganizationName, String.Empty );
			}
		}

		public bool AllowUpdate 
		{
			get
			{
				// UserViewList2 fills this from a MAX over an INT cast, so it is read as an int;
				// only a value of exactly 1 reads as true.
				return GetField<int>( C_AllowUpdate, 0 ) == 1;
			}
		}

		public bool AllowDelete 
		{
			get
			{
				// Same rule as AllowUpdate, applied to the aggregated delete flag.
				return GetField<int>( C_AllowDelete, 0 ) == 1;
			}
		}

		public int ResponderPK 
		{
			get
			{
				// The responder columns come from left joins in UserViewList2, so a user with no
				// linked responder has database nulls here; the fallback passed is Int32.MinValue
				// or String.Empty.
				return GetField<int>( C_ResponderPK, Int32.MinValue );
			}
		}

		public string ResponderFirstName 
		{
			get
			{
				return GetField<string>( C_ResponderFirstName, String.Empty );
			}
		}

		public string ResponderLastName 
		{
			get
			{
				return GetField<string>( C_ResponderLastName, String.Empty );
			}
		}

		public string ResponderIdentity 
		{
			get
			{
				return GetField<string>( C_ResponderIdentity, String.Empty );
			}
		}

		public int ResponderOrganizationPK 
		{
			get
			{
				return GetField<int>( C_ResponderOrganizationPK, Int32.MinValue );
			}
		}

		public string ResponderOrganizationName 
		{
			get
			{
				return GetField<string>( C_ResponderOrganizationName, String.Empty );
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
				// This comes from a left join on Reference, so it is null when the relationship
				// code has no matching reference row.
				return GetField<string>( C_AccountRelationship, String.Empty );
			}
		}

		public bool TagApp 
		{
			get
			{
				return GetField<bool>( C_TAGAPP, false );
			}
		}

		public bool TrackApp 
		{
			get
			{
				return GetField<bool>( C_TRACKAPP, false );
			}
		}
		#endregion
		#region Convert to string
		/// <summary>
		/// Produces text such as "UserViewList2Row Row | PK=12 | UserName=... | Inactive=False",
		/// using the C_ constants as labels. RowID, RowCreated, RowVersion, RowStatus, TagApp and
		/// TrackApp are not included.
		/// </summary>
		public override string ToString()
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append( "UserViewList2Row Row" );
			buffer.Append( " | " + C_PK + "=" );
			buffer.Append( PK );
			buffer.Append( " | " + C_UserName + "=" );
			buffer.Append( UserName );
			buffer.Append( " | " + C_FullName + "=" );
			buffer.Append( FullName );
			buffer.Append( " | " + C_Inactive + "=" );
			buffer.Append( Inactive );
			buffer.Append( " | " + C_OrganizationPK + "=" );
			buffer.Append( OrganizationPK );
			buffer.Append( " | " + C_OrganizationName + "=" );
			buffer.Append( OrganizationName );
			buffer.Append( " | " + C_AllowUpdate + "=" );
			buffer.Append( AllowUpdate );
			buffer.Append( " | " + C_AllowDelete + "=" );
			buffer.Append( AllowDelete );
			buffer.Append( " | " + C_ResponderPK + "=" );
			buffer.Append( ResponderPK );
			buffer.Append( " | " + C_ResponderFirstName + "=" );
			buffer.Append( ResponderFirstName );
			buffer.Append( " | " + C_ResponderLastName + "=" );
			buffer.Append( ResponderLastName );
			buffer.Append( " | " + C_ResponderIdentity + "=" );
			buffer.Append( ResponderIdentity );
			buffer.Append( " | " + C_ResponderOrganizationPK + "=" );
			buffer.Append( ResponderOrganizationPK );
			buffer.Append( " | " + C_ResponderOrganizationName + "=" );
			buffer.Append( ResponderOrganizationName );
			buffer.Append( " | " + C_AccountName + "=" );
			buffer.Append( AccountName );
			buffer.Append( " | " + C_AccountRelationship + "=" );
			buffer.Append( AccountRelationship );
			return buffer.ToString();
		}
		#endregion
	}
}
