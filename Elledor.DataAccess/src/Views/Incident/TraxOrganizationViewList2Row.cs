/*
 * Wraps one DataRow of the organization view and exposes its columns as read-only typed
 * properties. The C_ constants are the column names that the view uses for labels, source mappings
 * and filters, so they must match the column names in the query result. Every property reads
 * through GetField with an explicit default: Int32.MinValue for ints, an empty string for strings,
 * and false for flags. The two permission properties read an integer with default 0 and compare it
 * to 1.
 */
#pragma warning disable 1591

namespace Elledor.DataAccess.Views.Incident
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Text;
    using Elledor.DataAccess.Common;

    public class TraxOrganizationViewList2Row : Row
    {
        /// <summary>
        /// Built by the view's indexers around a row of that view's DataTable.
        /// </summary>
        public TraxOrganizationViewList2Row(Table view, DataRow row ) : base(view, row){}

        public static readonly string C_PK = "PK";
        public static readonly string C_IdentityCode = "IdentityCode";
        /// <summary>
        /// The view maps IsExternal and IsObsolete to source columns but gives them no display
        /// label in TableFields.
        /// </summary>
        public static readonly string C_IsExternal = "IsExternal";
        public static readonly string C_IsObsolete = "IsObsolete";
        public static readonly string C_Name = "Name";
        public static readonly string C_ParentOrganizationPK = "ParentOrganizationPK";
        public static readonly string C_ParentOrganizationName = "ParentOrganizationName";
        public static readonly string C_StateTerritoryCode = "StateTerritoryCode";
        public static readonly string C_StateTerritoryName = "StateTerritoryName";
        public static readonly string C_OrganizationTypeCode = "OrganizationTypeCode";
        public static readonly string C_ReferenceTraxTypeID = "ReferenceTraxTypeID";
        public static readonly string C_TraxDecodeType = "TraxDecodeType";
        public static readonly string C_TraxIsMachineRead = "TraxIsMachineRead";
        public static readonly string C_TraxCategory = "TraxCategory";
        public static readonly string C_TraxKind = "TraxKind";
        public static readonly string C_TraxType = "TraxType";
        public static readonly string C_OrganizationType = "OrganizationType";
        public static readonly string C_ResourceStateCode = "ResourceStateCode";
        public static readonly string C_ResourceStateDescription = "ResourceStateDescription";
        public static readonly string C_AccountName = "AccountName";
        public static readonly string C_AccountRelationship = "AccountRelationship";
        public static readonly string C_AllowUpdate = "AllowUpdate";
        public static readonly string C_AllowDelete = "AllowDelete";

        /// <summary>
        /// Audit columns, mapped by the view to the matching TraxOrganization columns.
        /// </summary>
        public static readonly string C_RowID = "RowID";
        public static readonly string C_RowCreated = "RowCreated";
        public static readonly string C_RowVersion = "RowVersion";
        public static readonly string C_RowStatus = "RowStatus";
        
        /// <summary>
        /// Int32.MinValue is the default passed for int columns, a value that differs from 0.
        /// </summary>
        public int PK { get { return GetField<int>( C_PK, Int32.MinValue ); } }
        public string IdentityCode { get { return GetField<string>( C_IdentityCode, String.Empty ); } }
        public bool IsExternal { get { return GetField<bool>( C_IsExternal, false ); } }
        public bool IsObsolete { get { return GetField<bool>( C_IsObsolete, false ); } }
        public string Name { get { return GetField<string>( C_Name, String.Empty ); } }
        public int ParentOrganizationPK { get { return GetField<int>( C_ParentOrganizationPK, Int32.MinValue ); } }
        public string ParentOrganizationName { get { return GetField<string>( C_ParentOrganizationName, String.Empty ); } }
        public string StateTerritoryCode { get { return GetField<string>( C_StateTerritoryCode, String.Empty ); } }
        public string StateTerritoryName { get { return GetField<string>( C_StateTerritoryName, String.Empty ); } }
        public string OrganizationTypeCode { get { return GetField<string>( C_OrganizationTypeCode, String.Empty ); } }
        public int ReferenceTraxTypeID { get { return GetField<int>( C_ReferenceTraxTypeID, Int32.MinValue ); } }
        public string TraxDecodeType { get { return GetField<string>( C_TraxDecodeType, String.Empty ); } }
        public bool TraxIsMachineRead { get { return GetField<bool>( C_TraxIsMachineRead, false ); } }
        public string TraxCategory { get { return GetField<string>( C_TraxCategory, String.Empty ); } }
        public string TraxKind { get { return GetField<string>( C_TraxKind, String.Empty ); } }
        public string TraxType { get { return GetField<string>( C_TraxType, String.Empty ); } }
        public string OrganizationType { get { return GetField<string>( C_OrganizationType, String.Empty ); } }
        public int ResourceStateCode { get { return GetField<int>( C_ResourceStateCode, Int32.MinValue ); } }
        public string ResourceStateDescription { get { return GetField<string>( C_ResourceStateDescription, String.Empty ); } }
        public string AccountName { get { return GetField<string>( C_AccountName, String.Empty ); } }
        public string AccountRelationship { get { return GetField<string>( C_AccountRelationship, String.Empty ); } }
    	/// <summary>
    	/// The permissions subquery returns these flags as integers through MAX(CAST(... AS INT)),
    	/// so they are read as int and are true only when the value equals 1. The default 0 gives
    	/// false.
    	/// </summary>
    	public bool AllowUpdate { get { return GetField<int>(C_AllowUpdate, 0) == 1; } }
    	public bool AllowDelete { get { return GetField<int>(C_AllowDelete, 0) == 1; } }

        /// <summary>
        /// Identifies the row by view name and key only, for example "TraxOrganizationViewList2 Row
        /// | PK=42".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append( "TraxOrganizationViewList2 Row" );
            sb.Append( " | " + C_PK + "=" );
            sb.Append( PK );

            return sb.ToString();
        }
   }
}
#pragma warning restore 1591
