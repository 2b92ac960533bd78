namespace Elledor.DataAccess.Views.Integration
{
    using Elledor.DataAccess.Common;
	
	/// <summary>
	/// Represents the strongly named OrganizationIdentityView class.
	/// </summary>
    public class OrganizationIdentityView : View
    {

		public System.Collections.Generic.IList<OrganizationIdentityViewRow> Rows
        {
			get
            {
                // A new wrapper is created on each access rather than cached. It reads
                // DataTable.Rows live, so it always reflects the current contents after another
                // Fill.
                return new TypedReadOnlyTableWrapper(this);
			}
		}

        public OrganizationIdentityViewRow this[int index]
        {
            get
            {
                // The range is checked against the live row count before a typed row is built. An
                // index equal to Count, or a negative one, raises ArgumentOutOfRangeException
                // instead of reaching the DataRowCollection.
                if ((0 <= index) && (index < DataTable.Rows.Count))
                    return new OrganizationIdentityViewRow(this, DataTable.Rows[index]);
                throw new System.ArgumentOutOfRangeException();
            }
        }

        public OrganizationIdentityView()
            : base("Integration", "Organization")
		{
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // The select is wrapped in a derived table named OrganizationIdentityView. SQL does
            // not let a WHERE clause at the same level refer to the computed alias [Identity]. Any
            // WHERE text appended later by FillByIdentities filters the outer query, where
            // [Identity] is an ordinary column.
            builder.Append("SELECT * from (");
            builder.Append("SELECT [OrganizationID]");
            builder.Append(" ,[Name]");
            builder.Append(" ,[Privilege]");
            builder.Append(" ,[IsObsolete]");
            builder.Append(" ,[Timezone]");
            // The three code columns are joined with SQL string '+' into one key, so 'AB' + 'C' +
            // '123' gives 'ABC123'. Under SQL Server's default null handling, a NULL in any one of
            // the three parts makes the whole Identity NULL. Such an organization can then never
            // match FillByIdentities.
            builder.Append(" ,[StateTerritoryCode]+[TypeCode]+[IdentityCode] as [Identity]");
            builder.Append(" FROM [Organization]");
            // The alias closes the derived table. SelectWhereText is placed after it, so any
            // filter must name the outer columns, such as [Identity] or [OrganizationID], not the
            // inner table names.
            builder.Append(") AS OrganizationIdentityView");

            SelectCommandText = builder.ToString();
		}

        public void FillByIdentities(System.Collections.Generic.IEnumerable<string> identities)
        {
            // The identities are turned into an IN-list predicate on the computed [Identity]
            // column. For example, { "ABC123", "XYZ9" } becomes a clause testing [Identity]
            // against those two strings.
            string inStr = DataUtility.ItemsToSQLInString("[Identity]",identities);
            // When the helper returns null or an empty string, a WHERE text that matches no row is
            // set. Fill then loads no organization, not every one.
            if (!string.IsNullOrEmpty(inStr))
            {
                // SelectWhereText is assigned on every call, so no filter from an earlier call on
                // this instance is reused.
                SelectWhereText = " WHERE " + inStr;
            }
            else
            {
                SelectWhereText = " WHERE 1 = 0";
            }
            
            // Fill runs after the WHERE text is in place, so the rows loaded reflect the filter
            // built just above.
            Fill();
        }
    
        /// <summary>
        /// This wrapper gives read-only list access over the view's DataTable. Every element is
        /// built on demand from the matching DataRow, and nothing is copied into the list.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<OrganizationIdentityViewRow>
        {

            public TypedReadOnlyTableWrapper(Table table) : base(table)
            {
            }

            public override OrganizationIdentityViewRow this[int index]
            {
                get
                {
                    // Unlike the outer indexer, this one does no range check of its own. An
                    // out-of-range index surfaces as the exception thrown by the DataRowCollection
                    // indexer.
                    return new OrganizationIdentityViewRow(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    // Assigning an element is rejected, because the list only mirrors table rows.
                    // Rows must be changed through the table, not through this wrapper.
                    ReadOnlyTableWrapper<OrganizationIdentityViewRow>.NotSupported();
                }
            }
        }
    }

	
	/// <summary>
	/// Represents the strongly named OrganizationIdentityViewRow class.
	/// </summary>
    public class OrganizationIdentityViewRow : Row
    {
        /// <summary>
        /// Column Name for OrganizationID
        /// </summary>
        public static readonly string C_ORGANIZATIONID = "OrganizationID";

        /// <summary>
        /// Column name for Name
        /// </summary>
        public static readonly string C_NAME = "Name";

        /// <summary>
        /// Column name for Privilege
        /// </summary>
        public static readonly string C_PRIVILEGE = "Privilege";

        /// <summary>
        /// Column name for IsObsolete
        /// </summary>
        public static readonly string C_ISOBSOLETE = "IsObsolete";

        /// <summary>
        /// Column name for TimeZone
        /// </summary>
        public static readonly string C_TIMEZONE = "Timezone";
        
        /// <summary>
        /// Column name for Identity
        /// </summary>
        public static readonly string C_Identity = "Identity";

        /// <summary>
        /// The constructor normalizes the row before any property is read. Every row wrapped by the
        /// two indexers passes through here.
        /// </summary>
        public OrganizationIdentityViewRow(Elledor.DataAccess.Common.Table table, System.Data.DataRow row)
            : base(table, row)
        {
            // A DBNull IsObsolete is written back into the DataRow as false. Writing a field
            // changes an unchanged row's RowState to Modified, so merely wrapping such a row can
            // mark it as changed.
            if (System.Convert.IsDBNull(row[C_ISOBSOLETE]))
            {
                // After this assignment IsObsolete always holds a bool in the row. That keeps the
                // GetField default from being the only thing standing between callers and a
                // DBNull.
                row[C_ISOBSOLETE] = false;
            }  
        }
        
		public int OrganizationID
        {
            get
            {
                // int.MinValue is the sentinel for a missing or null OrganizationID. Callers
                // should test for it rather than for zero, since zero can be a real key.
                return GetField<int>(C_ORGANIZATIONID, int.MinValue);
            }
		}
        
		public string Name
        {
            get
            {
                return GetField<string>(C_NAME, string.Empty);
            }
		}
        
		public int Privilege
        {
            get
            {
                // Privilege uses the same int.MinValue sentinel when the column is null.
                return GetField<int>(C_PRIVILEGE, int.MinValue);
            }
		}
        
		public bool IsObsolete
        {
            get
            {
                // The false default here matches the value the constructor writes into null rows.
                // Both paths therefore report a missing IsObsolete the same way.
                return GetField<bool>(C_ISOBSOLETE, false);
            }
		}
        
		public string Timezone
        {
            get
            {
                // Timezone comes back as the raw stored string, and string.Empty when null. No
                // conversion to a time zone object is done here.
                return GetField<string>(C_TIMEZONE, string.Empty);
            }
		}

		public string Identity
		{
			get
			{
				// Identity is null whenever any of its three source columns is null, as noted on
				// the select. Such rows read back as string.Empty.
				return GetField<string>(C_Identity, System.String.Empty);
			}
		}
        /// <summary>
        /// The output is one line of "name=value" pairs separated by " | ", in column order. For
        /// example: "Organization Row | OrganizationID=5 | Name=... | Privilege=..." and so on. A
        /// null int column prints as -2147483648.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

			builder.Append("Organization Row");
			builder.Append(" | " + C_ORGANIZATIONID + "=");
			builder.Append(this.OrganizationID);
			builder.Append(" | " + C_NAME + "=");
			builder.Append(this.Name);
			builder.Append(" | " + C_PRIVILEGE + "=");
			builder.Append(this.Privilege);
			builder.Append(" | " + C_ISOBSOLETE + "=");
			builder.Append(this.IsObsolete);
			builder.Append(" | " + C_TIMEZONE + "=");
			builder.Append(this.Timezone);
			builder.Append(" | " + C_Identity + "=");
			builder.Append(this.Identity);
		
            return builder.ToString();
        }
	}
}
namespace Elledor.DataAccess.Views.Integration
{
    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Model.Integration;

    /// <summary>
    /// Summary description for OrganizationView.
    /// </summary>
    public class OrganizationView : View
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OrganizationView"/> class.
        /// </summary>
        public OrganizationView()
            : base("Integration", "Organization")
        {
        }

        /// <summary>
        /// Retrieves all the orgs that have an interface 
        /// and that support a particular interface.
        /// </summary>
        /// <param name="partnerInterfaceID">ID of the partner interface.</param>
        public void FillByPartnerInterface(int partnerInterfaceID)
        {
            // The parameter is qualified with the alias "p" so that its clause refers to the
            // PartnerInterface alias in the join below. Renaming the alias in one place but not
            // the other breaks the query.
            Parameter parameter = new Parameter(PartnerInterfaceTable.PartnerInterfaceIDCol, partnerInterfaceID, Parameter.Operator.EQ, "p");
            // The parameter must be registered with AddSelectParameter as well as written into the
            // text. Fill binds it only from the registered list.
            AddSelectParameter(parameter);

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // Only organization columns are returned, so the rows fit the Organization table
            // schema named in the base constructor. An organization appears once for each
            // PartnerInterface row that matches the id.
            builder.Append("select o.* from Organization o ");
            builder.Append("   inner join PartnerInterface p ");
            builder.Append("   on p.OrganizationID = o.OrganizationID ");
            builder.Append("   where ");
            // The clause text comes from the parameter object, so the placeholder name in the SQL
            // and the bound parameter stay in step.
            builder.Append(parameter.Clause);
            // The command text replaces any earlier text on this instance. Parameters added by a
            // previous call are not cleared here.
            SelectCommandText = builder.ToString();
            Fill();
        }
    }
}// END OF CLASS
namespace Elledor.DataAccess.Views.Integration
{
	using System;
	using System.Collections;
	using Elledor.DataAccess.Common;
	using System.Text;

	/// <summary>
	/// Summary description for ClientPartnerInterfaceView.
	/// </summary>
    public class ClientPartnerInterfaceView : View
    {
        public ClientPartnerInterfaceView()
            : base("Integration", "ElledorPartner")
        {
        }

        /// <summary>
        /// Only services that are enabled and whose TransferMethod is 'GET' are loaded. The POST
        /// and QUEUE services are loaded by PartnerInterfaceServiceView instead.
        /// </summary>
        public void FillView()
        {
            StringBuilder builder = new StringBuilder();
            // p.Name is renamed OrganizationName. Consumers read that column name, not "Name".
            builder.Append("SELECT p.Name as OrganizationName, s.Region, s.URI, s.UserName, s.Password, ");
            builder.Append("       s.ServiceName ");
            builder.Append("FROM PartnerInterface p ");
            builder.Append("   INNER JOIN InterfaceService s ON p.PartnerInterfaceID = s.PartnerInterfaceID ");
            // The inner join to InterfaceMap drops any partner interface whose InterfaceMapID has
            // no matching map row. No InterfaceMap column is selected, so the join acts only as a
            // filter.
            builder.Append("   INNER JOIN InterfaceMap m ON p.InterfaceMapID = m.InterfaceMapID ");
            builder.Append("WHERE s.IsEnabled = 1 AND s.TransferMethod = 'GET' ");

            SelectCommandText = builder.ToString();
            Fill();
        }
    }
}
namespace Elledor.DataAccess.Views.Integration
{
	using System;
	using Elledor.DataAccess.Common;
	using System.Text;

	using Elledor.DataAccess.Model.Integration;



	/// <summary>
	/// Summary description for PartnerInterfaceServiceView.
	/// </summary>
    public class PartnerInterfaceServiceView : View
    {
        public PartnerInterfaceServiceView()
            : base("Integration", "ElledorPartner")
        {
        }

        /// <summary>
        /// Both arguments are bound as parameters and must match exactly, since the operator is EQ.
        /// A null name or service name will not match stored NULLs under SQL equality.
        /// </summary>
        public void FillByPartnerServiceName(string partnerName, string serviceName)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT p.Name, ");
            builder.Append("       s.Region, ");
            builder.Append("       s.URI, ");
            builder.Append("       s.UserName, ");
            builder.Append("       s.Password, ");
            builder.Append("       s.ServiceName ");
            builder.Append("FROM   PartnerInterface p ");
            builder.Append("INNER JOIN dbo.InterfaceService s ON p.partnerInterfaceID = s.partnerInterfaceID ");
            // The IN list restricts the results to 'POST' and 'QUEUE' services. Together with the
            // GET view, this splits services by transfer direction.
            builder.Append("WHERE s.IsEnabled = 1 AND s.TransferMethod in ( 'POST', 'QUEUE' ) ");

            // The alias arguments "p" and "s" must match the aliases in the FROM and JOIN text
            // above.
            Parameter partnerInterfaceParam = new Parameter(PartnerInterfaceTable.NameCol, partnerName, Parameter.Operator.EQ, "p");
            Parameter serviceParam = new Parameter(InterfaceServiceTable.ServiceNameCol, serviceName, Parameter.Operator.EQ, "s");

            // Each parameter is registered before Fill runs. A clause written into the text
            // without a registered parameter would have nothing bound to its placeholder.
            AddSelectParameter(partnerInterfaceParam);
            AddSelectParameter(serviceParam);

            // The text already ends with a WHERE condition, so each parameter clause is joined
            // with AND rather than opening a new WHERE.
            builder.Append(" AND ");
            builder.Append(partnerInterfaceParam.Clause);
            builder.Append(" AND ");
            builder.Append(serviceParam.Clause);
            
            SelectCommandText = builder.ToString();
            Fill();
        }
    }
}
namespace Elledor.DataAccess.Views.Integration
{
	using System;
	using System.Collections;
	using Elledor.DataAccess.Common;
	using Elledor.DataAccess.Model.Integration;
	using System.Text;


	/// <summary>
	/// Summary description for PartnerInterfaceView.
	/// </summary>
	public class PartnerInterfaceView : View
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PartnerInterfaceView()
            : base("Integration", "ElledorPartner")
		{
		}

		#region Public Methods

        /// <summary>
        /// Retrieves partner interfaces for an organization.
        /// </summary>
        /// <param name="stateTerritoryCode">State of the organization.</param>
        /// <param name="typeCode">Type of organziation for partner interface.</param>
        /// <param name="identityCode">ID of organization.</param>
		public void FillByOrganization(string stateTerritoryCode, string typeCode, string identityCode)
		{
			// Clear empties the view first. Repeated calls then replace the previous
			// organization's interfaces instead of adding to them.
			Clear();
			
			// The three code columns together identify one organization. All three are matched
			// with EQ on the organization alias "o".
			Parameter stateParam = new Parameter(OrganizationTable.StateTerritoryCodeCol, stateTerritoryCode, Parameter.Operator.EQ, "o");
			Parameter typeParam = new Parameter(OrganizationTable.TypeCodeCol, typeCode, Parameter.Operator.EQ, "o");
			Parameter idParam = new Parameter(OrganizationTable.IdentityCodeCol, identityCode, Parameter.Operator.EQ, "o");
			
			AddSelectParameter(stateParam);
			AddSelectParameter(typeParam);
			AddSelectParameter(idParam);
			
			StringBuilder builder = new StringBuilder();
			// Only partner interface columns are selected. One row comes back per interface of the
			// matched organization, and none when no organization matches.
			builder.Append("select pi.* from partnerinterface pi ");
			builder.Append("       inner join organization o on o.organizationid = pi.organizationid ");
			builder.Append(" WHERE ");
			builder.Append(stateParam.Clause);
			builder.Append(" AND ");
			builder.Append(typeParam.Clause);
			builder.Append(" AND ");
			builder.Append(idParam.Clause);
			
			SelectCommandText = builder.ToString();
			Fill();
		}

        public void FillPartnerMessageCounts()
        {
            // The earlier rows are cleared so the counts are a fresh snapshot and are not added
            // onto a previous fill.
            Clear();

            StringBuilder builder = new StringBuilder();

            // count(*) counts queued messages per partner and service. A service with nothing
            // queued produces no row at all, rather than a row with zero.
            builder.Append("  select p.Name, s.ServiceName, count(*) as QueuedMessages ");
            builder.Append("    from MessageQueue q ");
            builder.Append("         inner join InterfaceService s on q.InterfaceServiceID = s.interfaceserviceID ");
            builder.Append("         inner join PartnerInterface p on s.PartnerInterfaceID = p.PartnerInterfaceID ");
            // A message counts only when its partner interface and its service are both enabled.
            // Queued messages for a disabled partner are left out.
            builder.Append("   where q.Status = 'QUEUED' and p.IsEnabled = 1 and s.IsEnabled = 1 ");
            // Grouping on the ids as well as the names keeps two partners, or two services, that
            // share a name as separate rows. q.Status is constant under the filter, so it does not
            // split groups.
            builder.Append("group by p.PartnerInterfaceID, p.Name, s.InterfaceServiceId, s.ServiceName, q.Status ");

            SelectCommandText = builder.ToString();
            Fill();
        }
		#endregion
	}
}
namespace Elledor.DataAccess.Views.PIV
{
	using System;
	using Elledor.DataAccess.Common;
	using System.Text;

	/// <summary>
	/// Summary for PrivilegeOID
	/// </summary>
	
	public class PrivilegeOID : View
	{
        public PrivilegeOID()
            : base("PIV", "PrivilegeOID")
		{
		}

        public void Fill(string orgState, string orgTypeCode, string orgID, string privilegeCode)
        {
            // Each value is formatted by DataUtility.SqlString and placed straight into the text,
            // so no select parameters are registered. A privilege row is returned only when the
            // organization holds a qualification with the given code.
            SelectCommandText = string.Format("select p.OID, p.Name from IvPrivilege p inner join IvQualification q on q.IvPrivilegeID = p.IvPrivilegeID inner join Organization o on q.OrganizationID = o.OrganizationID where o.StateTerritoryCode = {0} and o.TypeCode = {1} and o.IdentityCode = {2} and q.Code = {3}", DataUtility.SqlString(orgState), DataUtility.SqlString(orgTypeCode), DataUtility.SqlString(orgID), DataUtility.SqlString(privilegeCode));
            // The call has no arguments, so it runs the base Fill, not this overload.
            Fill();
        }
	}
}
namespace Elledor.DataAccess.Views.PIV
{
	using System;
	using Elledor.DataAccess.Common;
	using System.Text;

	/// <summary>
	/// Summary for TrustedIssuer
	/// </summary>
	public class TrustedIssuer : View
	{
		public TrustedIssuer() : base("PIV", "TrustedIssuer")
		{
		}

		// Fill View
		public void Fill(int orgID)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(@"select i.ivissuerid, i.dname from ivtrustedissuer t
                 inner join ivissuer i on t.ivissuerid = i.ivissuerid
                 where t.OrganizationID = ");
			// The integer id is appended as its decimal text, for example 42 becomes "... where
			// t.OrganizationID = 42".
			builder.Append(orgID);
			SelectCommandText = builder.ToString();
			// Only issuers trusted by that organization are returned. An organization with no
			// trusted issuers gives an empty view.
			Fill();
		}

        public void FillAllIssuers( int orgID )
        {
			StringBuilder builder = new StringBuilder();
			// This is a left outer join with the organization test inside the ON clause. Every
			// issuer is returned, and t.ivtrustedissuerid is null where this organization does not
			// trust it. Moving the test into a WHERE clause would drop the untrusted issuers.
			builder.Append(@"select i.ivissuerid, i.dname, t.ivtrustedissuerid from ivissuer i
                          left outer join ivtrustedissuer t on i.ivissuerid = t.ivissuerid 
                          and t.OrganizationID = ");
			// The id is appended right after "OrganizationID = " to finish the ON condition.
			// Nothing may be appended after it unless it continues that join condition.
			builder.Append(orgID);
			SelectCommandText = builder.ToString();
			Fill();
        }
	}
}
namespace Elledor.Common.Pii
{
	/// <summary>
	/// Defines common Blood types.
	/// </summary>
	public enum BloodType
	{
		/// <summary>
		/// Unknown is zero, so a default or uninitialized BloodType reads as Unknown. The remaining
		/// members take consecutive values in the order listed, so reordering them changes stored
		/// numbers.
		/// </summary>
		Unknown = 0,
		APositive,
		ANegative,
		ABPositive,
		ABNegative,
		BPositive,
		BNegative,
		OPositive,
		ONegative
	}
}
namespace Elledor.Common.Pii
{
	/// <summary>
	/// Defines common genders.
	/// </summary>
	public enum GenderCode
	{
		/// <summary>
		/// No specified gender.
		/// </summary>
		Unknown,

		/// <summary>
		/// Female.
		/// </summary>
		Female,

		/// <summary>
		/// Male.
		/// </summary>
		Male
	}
}//end namespace
namespace Elledor.Common.Pii
{
    using System.Collections.Generic;
    
    /// <summary>
	/// A container of address lines.
	/// </summary>
	public interface IAddressLineList : IList<string>
	{
        #region[Public Methods]
		/// <summary>
		/// Guarantees that there are AT LEAST the specified number
		/// of address lines. DOES NOT trim the existing list.
		/// </summary>
		/// <param name="count">The desired number of lines.</param>
		/// <example>
		/// AddressLineList lines = new AddressLineList(
		///		new string[] { "Line1", "Line2", "Line3" });
		///		
		/// lines.Expand(5);
		/// 
		/// // lines now contains:
		/// //    Line1
		/// //    Line2
		/// //    Line3
		/// //    (empty)
		/// //    (empty)
		/// </example>
		void Expand(int count);

		/// <summary>
		/// Removes trailing whitespace characters. 
		/// </summary>
		void TrimTail();

		/// <summary>
		/// Removes empty lines.
		/// </summary>
		void TrimEmptyLines();
        #endregion
	}
}//end namespace
namespace Elledor.Common.Pii
{
    /// <summary>
	/// Defines a common set of Benefits.
	/// </summary>
	public interface IBenefits
	{
		#region Properties
		/// <summary>
		/// Gets or sets some kind of status/type value for DirectCare.
		/// </summary>
		string DirectCare
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets some kind of status/type value for Mwr.
		/// </summary>
		string Mwr
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets some kind of status/type value for Exchange.
		/// </summary>
		string Exchange
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets some kind of status/type value for Commissary.
		/// </summary>
		string Commissary
		{
			get;
			set;
		}

		/// <summary>
		/// Gets Champus information.
		/// </summary>
		IChampus Champus
		{
			// Champus is get-only. Callers change CHAMPUS data through the returned object rather
			// than by swapping it.
			get;
		}

		/// <summary>
		/// Gets whether there are any values set here.
		/// </summary>
		bool IsSet
		{
			// IsSet reports whether any value has been filled in. It lets callers skip an empty
			// benefits block.
			get;
		}
		#endregion
	}
}//end namespace
namespace Elledor.Common.Pii
{
    using System;
	
    /// <summary>
	/// Defines a common set of CHAMPUS info.
	/// </summary>
	public interface IChampus
	{
		#region Properties
		/// <summary>
		/// Gets or sets the CHAMPUS effective date.
		/// </summary>
		DateTime EffectiveDate
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the CHAMPUS expiration date.
		/// </summary>
		DateTime ExpirationDate
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets whether the CHAMPUS is valid.
		/// </summary>
		string Flag
		{
			get;
			set;
		}

		/// <summary>
		/// Gets whether there are any values set here.
		/// </summary>
		bool IsSet
		{
			// As on the other PII parts, IsSet distinguishes an untouched CHAMPUS block from one
			// holding data.
			get;
		}
		#endregion
	}
}//end namespace
namespace Elledor.Common.Pii
{
    using System.Collections.Generic;
	
    /// <summary>
	/// Types the custom collection of contacts.
	/// </summary>
    public interface IContactCollection : ICollection<PhoneContact>
	{
        /// <summary>
		/// Returns a string array containing all contact names.
		/// </summary>
		/// <returns>a string array containing all contact names</returns>
        string[] GetNames();

        /// <summary>
		/// indicates whether this list contains a contact with the specified name
		/// </summary>
		bool Contains(string name);
        /// <summary>
		/// Removes the first contact with the specified name.
		/// </summary>
		/// <param name="name">the contact's name to remove</param>
		/// <returns>the removed contact</returns>
        PhoneContact Remove(string name);
	}
}//end namespace
namespace Elledor.Common.Pii
{
    using System;
	/// <summary>
	/// Defines a common interface for credit cards.
	/// </summary>
	/// <remarks>
	/// Note that some member names match those in the drivers
	/// license for compatibility. This is intentional.
	/// </remarks>
	public interface ICreditCard : IIdentityCard
	{
		#region Properties

		/// <summary>
		/// Gets or sets the card issuer/network (or whatever name
		/// is on the card).
		/// </summary>
		string Issuer
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the account number (if any).
		/// </summary>
		/// <remarks>
		/// Note that this should be masked! This is the 16-digit
		/// account number on the card (typically the second line
		/// above the cardholder's name)
		/// </remarks>
		string Account
		{
			// The Account value is plain text as far as this interface goes. Its remarks ask that
			// it be masked.
			get;
			set;
		}
		#endregion
	}
}
namespace Elledor.Common.Pii
{
    using System;
	/// <summary>
	/// Describes a common set of properties to describe
	/// drivers licenses.
	/// </summary>
	public interface IDriverLicense : IIdentityCard
	{
		#region Properties
		/// <summary>
		/// The state where license was obtained.
		/// </summary>
		string StateCode
		{
			get;
			set;
		}

		/// <summary>
		/// The state where license was obtained.
		/// </summary>
		string StateName
		{
			get;
			set;
		}

		/// <summary>
		/// The drivers license number.
		/// </summary>
		string Number
		{
			get;
			set;
		}

		/// <summary>
		/// The date that this license was obtained.
		/// </summary>
		DateTime Issued
		{
			get;
			set;
		}
		#endregion
	}
}//end namespace
namespace Elledor.Common.Pii
{
    using System;
    
    /// <summary>
	/// Types an identity card.
	/// </summary>
	public interface IIdentityCard
	{
		#region Properties
		/// <summary>
		/// Gets or sets whether this accurately represents the owner
		/// as a reliable form of identification.
		/// </summary>
		bool Identity
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the source of this data.
		/// </summary>
		IdSource Source
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the last date of when this
		/// ID card is considred valid. Cards that have (for
		/// example) expired should not have their data
		/// imported.
		/// </summary>
		DateTime Expires
		{
			// Expires marks the last valid date. Per its summary, data from an expired card should
			// not be imported.
			get;
			set;
		}

		/// <summary>
		/// Gets whether there are any values set here.
		/// </summary>
		bool IsSet
		{
			// IsSet lets callers tell an empty card from a populated one without testing each
			// field.
			get;
		}
		#endregion
	}
}//end namespace
namespace Elledor.Common.Pii
{
    using System;
	/// <summary>
	/// Describes a common set of properties that define
	/// military IDs.
	/// </summary>
	public interface IMilitaryId : IIdentityCard
	{
		#region Properties

		/// <summary>
		/// The date that this ID was issued.
		/// </summary>
		DateTime Issued
		{
			get;
			set;
		}


		string Organization
		{
			get;
			set;
		}

		string Branch
		{
			get;
			set;
		}

		string Category
		{
			get;
			set;
		}

		string PayGrade
		{
			get;
			set;
		}

		string PayPlan
		{
			get;
			set;
		}

		/// <summary>
		/// Gets other relevant benefits.
		/// </summary>
		IBenefits Benefits
		{
			// Benefits is get-only, like Service and Pdi below. The nested objects are reached and
			// filled through the card.
			get;
		}

		string GenevaConvCode
		{
			get;
			set;
		}

		string DdsDdsc
		{
			get;
			set;
		}	

		string Version
		{
			get;
			set;
		}

		string StatusCode
		{
			get;
			set;
		}

		string Edipi
		{
			get;
			set;
		}

		string FamilySeqNum
		{
			get;
			set;
		}
	
		string FormNumber
		{
			get;
			set;
		}
	
		string SecurityCode
		{
			get;
			set;
		}
	
		string Entitlement
		{
			get;
			set;
		}

		IMilitaryService Service
		{
			get;
		}

		IPdi Pdi
		{
			get;
		}
		#endregion
	}
} //end namespace
namespace Elledor.Common.Pii
{
    /// <summary>
	/// Defines a common set of military service values.
	/// </summary>
	public interface IMilitaryService
	{
		#region Properties
		string Value
		{
			get;
			set;
		}

		string CompCode
		{
			get;
			set;
		}

		/// <summary>
		/// Gets whether there are any values set here.
		/// </summary>
		bool IsSet
		{
			get;
		}
		#endregion
	}
}//end namespace
namespace Elledor.Common.Pii
{
	/// <summary>
    /// Defines common attributes of an organization's
    /// personally identifiable information.
    /// </summary>
	public interface IOrganizationPii
	{
        #region[Properties]
        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <value>The address.</value>
		IAddress Address
        {
            get;
        }
		
        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        /// <value>The url.</value>
		string Url
        {
            get;
            set;
        }
		
        /// <summary>
        /// Gets the phone numbers.
        /// </summary>
        /// <value>The phone numbers.</value>
        IPhoneNumberCollection PhoneNumbers
        {
            get;
        }
        #endregion
	}
}//end namespace
namespace Elledor.Common.Pii
{
    /// <summary>
	/// Defines a common set of PDI attributes.
	/// </summary>
	public interface IPdi
	{
		#region Properties
		/// <summary>
		/// Gets or sets the PDI type.
		/// </summary>
		string PdiType
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the PDI value.
		/// </summary>
		string Value
		{
			get;
			set;
		}

		/// <summary>
		/// Gets whether there are any values set here.
		/// </summary>
		bool IsSet
		{
			get;
		}
		#endregion
	}
}//end namespace
namespace Elledor.Common.Pii
{
    using System;
    
    /// <summary>
    /// Defines items common to personnally identifiable information.
    /// </summary>
	public interface IPersonPii
	{
		#region Properties

		/// <summary>
		/// Gets the address.
		/// </summary>
		/// <value>The address.</value>
		IAddress Address
		{ 
			get; 
		}

		/// <summary>
		/// Gets or sets the date of birth.
		/// </summary>
		/// <value>The date of birth.</value>
		DateTime BirthDate
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the email address.
		/// </summary>
		/// <value>The email address.</value>
		string EmailAddress
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets eye color.
		/// </summary>
		/// <value>The eye color.</value>
		string EyeColor
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets fax phone number.
		/// </summary>
		/// <value>The fax phone number.</value>
        PhoneNumber FaxPhone
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        /// <value>The gender.</value>
        string Gender
        {
            get;
            // Gender holds free text next to the GenderCode enum below. Nothing in this interface
            // keeps the two in step.
            set; }

        /// <summary>
        /// Gets or sets a <see cref="GenderCode"/> value.
        /// </summary>
        /// <value>The gender code.</value>
        GenderCode GenderCode
        {
            get;
            set; }

        /// <summary>
        /// Gets or sets hair color.
        /// </summary>
        /// <value>The hair color.</value>
        string HairColor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        Measurement Height
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the home phone number.
        /// </summary>
        /// <value>The home phone number.</value>
        PhoneNumber HomePhone
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets mobile phone number.
        /// </summary>
        /// <value>The mobile phone number.</value>
        PhoneNumber MobilePhone
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets mother's maiden name.
        /// </summary>
        /// <value>Mother's maiden name.</value>
        string MothersMaidenName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets social security number.
        /// </summary>
        /// <value>Social security number.</value>
        string SocialSecurityNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets weight.
        /// </summary>
        /// <value>The weight.</value>
        Measurement Weight
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets work phone number.
        /// </summary>
        /// <value>The work phone number.</value>
        PhoneNumber WorkPhone
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the military id.
        /// </summary>
        /// <value>The military ID.</value>
        IMilitaryId MilitaryId
        {
            get;
        }

        /// <summary>
        /// Gets the drivers license.
        /// </summary>
        /// <value>The drivers license.</value>
        IDriverLicense DriverLicense
        {
            get;
        }

        /// <summary>
        /// Gets the credit card.
        /// </summary>
        /// <value>The credit card.</value>
        ICreditCard CreditCard
        {
			get;
        }

		/// <summary>
		/// Gets important medical information.
		/// </summary>
		/// <value>The medical information.</value>
		MedicalInformation MedicalInformation
		{
			// MedicalInformation is get-only, so callers update its contents rather than replacing
			// the object.
			get;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Gets a copy of the phone number collection.
		/// </summary>
		IPhoneNumberCollection GetPhoneNumbers();

        /// <summary>
		/// Sets the phone number collection using another <see cref="IPhoneNumberCollection"/>.
		/// </summary>
		/// <param name="resetCurrentValues">
		/// If true, then the current collection is cleared prior to the ultimate
		/// copy taking place. If false, stale phone data may be left in this
		/// instance (i.e. the currently referenced PhoneNumberCollection refers
		/// to a number hasn't been removed or changed).
		/// </param>
		void SetPhoneNumbers(IPhoneNumberCollection phoneNumbers, bool resetCurrentValues);
        #endregion
	}
}
namespace Elledor.Common.Pii
{
    using System.Collections.Generic;
    
    /// <summary>
	/// Types the custom collection of phone number lists
	/// </summary>
	public interface IPhoneNumberCollection : IEnumerable<IPhoneNumberLocator>
	{
        #region Properties

		/// <summary>
		/// An indexer using a <see cref="PhoneNumberCategory"/>.
		/// </summary>
		IList<PhoneNumber> this[PhoneNumberCategory category]
		{
			// The indexer returns the whole list of numbers for one category. A single number may
			// appear in several categories, as IPhoneNumberLocator's CategoryCount shows.
			get;
		}

        /// <summary>
		/// Gets the number of phone numbers.
		/// </summary>
		int Count
		{
			// Count is the number of phone numbers in the collection, not the number of
			// categories.
			get;
		}
		#endregion

		#region Methods
        /// <summary>
		/// Sets all phone numbers in a given category.
		/// </summary>
		void SetList(PhoneNumberCategory category, IEnumerable<PhoneNumber> numbers);
        
		/// <summary>
		/// Clears the collection.
		/// </summary>
		void Clear();

        /// <summary>
		/// Attempts to find a particular number.
		/// </summary>
		/// <param name="number">The number to find.</param>
		/// <returns>
		/// A <see cref="IPhoneNumberLocator"/> object that can be used to
		/// determine the category(ies) of the located number, or null if
		/// no matching number was found.
		/// </returns>
		IPhoneNumberLocator Find(PhoneNumber number);

        /// <summary>
        /// Searches for a set of phone numbers.
        /// </summary>
        /// <param name="numbers">Any lists of type <see cref="PhoneNumber"/></param>
        /// <returns>An array containing a <see cref="IPhoneNumberLocator"/> corresponding to
        /// each <see cref="PhoneNumber"/> in <paramref name="numbers"/>.
        /// </returns>
		IPhoneNumberLocator[] Find(params PhoneNumber[] numbers);
		#endregion
	}
}
namespace Elledor.Common.Pii
{
    using System.Collections.Generic;

	/// <summary>
	/// Defines a common interface for locating a specific
	/// <see cref="PhoneNumber"/> from within a <see cref="IPhoneNumberCollection"/>.
	/// </summary>
	public interface IPhoneNumberLocator
	{
		#region Properties
		/// <summary>
		/// Gets the <see cref="PhoneNumber"/> object.
		/// </summary>
		PhoneNumber Number
		{
			get;
		}

		/// <summary>
		/// Gets the number of different categories that the number exists
		/// in.
		/// </summary>
		int CategoryCount
		{
			get;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Gets all categories that the <see cref="PhoneNumber"/> was found in.
		/// </summary>
		/// <returns>A list of the categories.</returns>
		IEnumerable<PhoneNumberCategory> GetCategories();

		/// <summary>
		/// Returns the index of the number in the specified category.
		/// </summary>
		/// <param name="category">The category to check.</param>
		/// <returns>The index within the specified category.</returns>
		int GetLevel(PhoneNumberCategory category);
		#endregion
	}
}
namespace Elledor.Common.Pii
{
    /// <summary>
	/// Defines the common types of ID sources.
	/// </summary>
	public enum IdSource
	{
		/// <summary>
		/// The ID was entered by the user.
		/// </summary>
		User,
		/// <summary>
		/// The ID was obtained from an IDecode ID card.
		/// </summary>
		IDecode,
		/// <summary>
		/// The ID was obtained from a PIV ID card.
		/// </summary>
		Piv,
		/// <summary>
		/// The ID was obtained from a generic (i.e. OCR-based) ID
		/// card.
		/// </summary>
		Other,
		/// <summary>
		/// Unknown source.
		/// </summary>
		Unknown
	}
}
namespace Elledor.Common.Pii
{
    /// <summary>
	/// Defines common phone number categories that are used to help categorize
	/// phone numbers.
	/// </summary>
	public enum PhoneNumberCategory
	{
		/// <summary>
		/// A home phone number.
		/// </summary>
		Home = 0,

		/// <summary>
		/// A work phone number.
		/// </summary>
		Work,

		/// <summary>
		/// A "main" phone number.
		/// </summary>
		Main,

		/// <summary>
		/// A fax number.
		/// </summary>
		Fax,

		/// <summary>
		/// A pager number.
		/// </summary>
		Pager,

		/// <summary>
		/// A mobile/cell phone number.
		/// </summary>
		Mobile,

		/// <summary>
		/// Used for arbitrary attribute names.
		/// </summary>
		Other
	}
}//end namespace
namespace Elledor.Common.Pii
{
    /// <summary>
	/// Enumeration for PII per subject type.
	/// </summary>
	public enum PiiType
	{
		/// <summary>
		/// Organization.
		/// </summary>
		Organization = 0,

		/// <summary>
		/// Person.
		/// </summary>
		Person
	}
} //end namespace
namespace Elledor.Common.Pii
{
    /// <summary>
	/// Defines the units of measure for weights and height measurements.
	/// </summary>
	public enum UnitOfMeasure : byte
	{
		/// <summary>
		/// Unspecified.
		/// </summary>
		Unspecified,

		/// <summary>
		/// Millimeters.
		/// </summary>
		Millimeters,

		/// <summary>
		/// Centimeters.
		/// </summary>
		Centimeters,

		/// <summary>
		/// Meters.
		/// </summary>
		Meters,

		/// <summary>
		/// Kilometers.
		/// </summary>
		Kilometers,

		/// <summary>
		/// Inches.
		/// </summary>
		Inches,

		/// <summary>
		/// Feet.
		/// </summary>
		Feet,

		/// <summary>
		/// Yards.
		/// </summary>
		Yards,

		/// <summary>
		/// Miles.
		/// </summary>
		Miles,

		/// <summary>
		/// Milligrams.
		/// </summary>
		Milligrams,
			
		/// <summary>
		/// Grams.
		/// </summary>
		Grams,
			
		/// <summary>
		/// Kilograms.
		/// </summary>
		Kilograms,
			
		/// <summary>
		/// Ounces.
		/// </summary>
		Ounces,
			
		/// <summary>
		/// Pounds.
		/// </summary>
		Pounds,

        /// <summary>
        /// Years.
        /// </summary>
        Years
	}
}
namespace Elledor.Common.Pii
{
    using System;
    /// <summary>
	/// Defines a Address type
	/// </summary>
	public interface IAddress
	{
		#region Public Methods
		/// <summary>
		/// Copies the applicable members of the supplied <paramref name="address"/>
		/// into this instance.
		/// </summary>
		/// <param name="address">The <see cref="IAddress"/> instance to copy data
		/// from.</param>
		void CopyFrom(IAddress address);
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the type code of the address.
		/// </summary>
		string AddressType
		{
			get;
			set;
		}


		/// <summary>
		/// Gets or sets the city portion of the address.
		/// </summary>
		string City
		{
			get;
			set;
		}


		/// <summary>
		/// Gets or sets the country code portion 
		/// of the address (i.e. USA).
		/// </summary>
		string CountryCode
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the country name portion 
		/// of the address (i.e. United States).
		/// </summary>
		string CountryName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the postal code portion of the address.
		/// </summary>
		string PostalCode
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the state/territory code portion 
		/// of the address (i.e. MN).
		/// </summary>
		string StateTerritoryCode
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the state/territory name portion 
		/// of the address (i.e. Minnesota).
		/// </summary>
		string StateTerritoryName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets a reference to the collection of street lines
		/// that are a part of the address. This list is guaranteed
		/// to be non-null.
		/// </summary>
		/// <value>The lines.</value>
		IAddressLineList Lines
		{
			// Lines is documented as never null, so callers may add to it without a null check.
			get;
		}


		/// <summary>
		/// Gets whether there are any values set here.
		/// </summary>
		bool IsSet
		{
			// IsSet tells an empty address from one that holds any field.
			get;
		}
		#endregion
	}
}//end namespace
namespace Elledor.Common.Pii
{
    /// <summary>
	/// Defines valid address types.
	/// </summary>
	public enum addressType
	{
		/// <summary>
		/// A home address.
		/// </summary>
		Home = 0,

		/// <summary>
		/// A work address
		/// </summary>
		Work,

		/// <summary>
		/// A mailing address.
		/// </summary>
		Mailing,

		/// <summary>
		/// Another type of address.
		/// </summary>
		Other
	}
}
namespace Elledor.DataAccess.Common
{
    using System.Data.Common;

    /// <summary>
    /// Obsolete.
    /// </summary>
    [System.Obsolete]
    public enum AppCode
    {
        /// <summary>
        /// Unidentified.
        /// </summary>
        U,

        /// <summary>
        /// EvacTRAX.
        /// </summary>
        E,

        /// <summary>
        /// RapidTAG.
        /// </summary>
        R,

        /// <summary>
        /// FireTRAX.
        /// </summary>
        F,

        /// <summary>
        /// MedTRAX.
        /// </summary>
        M,

        /// <summary>
        /// Command.
        /// </summary>
        C
    }
}//end namespace
namespace Elledor.DataAccess.Common
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Application rules for setting data entry requirements.
    /// </summary>
    [Flags]
    public enum AppRules : uint
    {
        /// <summary>
        /// Current rules set: Disable identity code name fields
        /// </summary>
        Default = 1U,

        /// <summary>
        /// Disables the identity code (name) fields
        /// </summary>
        DisableIdentityCode = 1U,

        /// <summary>
        /// Disables the complaint filed.
        /// </summary>
        DisableComplaint = 2U,

        /// <summary>
        /// Disables the Last Name when entering a patient.
        /// </summary>
        DisableLastName = 4U,

        /// <summary>
        /// Disables the First Name when entering a patient.
        /// </summary>
        DisableFirstName = 8U,

        /// <summary>
        /// Disables the gender field when entering a patient.
        /// </summary>
        DisableGender = 16U,

        /// <summary>
        /// Disables the date of birth field when entering a patient.
        /// </summary>
        DisableDateOfBirth = 32U,

        /// <summary>
        /// Disables the age unit of measurement field when entering a patient.
        /// </summary>
        DisableAgeUnitOfMeasurement = 64U,

        /// <summary>
        /// Disables the age field when entering a patient.
        /// </summary>
        DisableAge = 128U,

        /// <summary>
        /// Disables the organization selection.
        /// </summary>
        DisableOrganization = 256U,

        /// <summary>
        /// Disables the equipment selection.
        /// </summary>
        DisableEquipment = 512U,

        /// <summary>
        /// Disables the Patient Assignment.
        /// </summary>
        DisableAssignment = 1024U, 

        /// <summary>
        /// Disables the location type selection for a patient.
        /// </summary>
        DisableLocation = 2048U, 

        /// <summary>
        /// Hides the location type selection for a patient.
        /// </summary>
        HideLocation = 4096U, 

        /// <summary>
        /// Disables the facility selection when entering a patient.
        /// </summary>
        DisableAssignedLocation = 8192U, 

        /// <summary>
        /// Disables the priority selection.
        /// </summary>
        DisablePriority = 16384U,

        /// <summary>
        /// Requires medical incidents selection.
        /// </summary>
        RequireMedicalIncident = 32768U,

        /// <summary>
        /// Changes the label of the Triage Level to a more generic term "Pri"
        /// </summary>
        TriageLevelLabel = 65536U
    }
}//end namespace
namespace Elledor.DataAccess.Common
{
    using System;
    
    /// <summary>
    /// Settings that control ELLEDOR.App application behavior.
    /// </summary>
    public enum AppSettings
    {
        /// <summary>
        /// AppSettings members take implicit values from 0 in declaration order. The deprecated
        /// members stay in place because removing or reordering any of them would change the number
        /// of every setting after it.
        /// </summary>
        DeviceUID,

        DefaultOrganization,

        PurgeTime,

        DefaultServerName,

        DefaultServerAddress,

        ServerID,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgePrinter,

        ReportPrinter,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgePrinterAssignment,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgeDesignAssignment,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgeCopiesAssignment,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgePrinterPatient,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgeDesignPatient,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgeCopiesPatient,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgePrinterResponder,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgeDesignResponder,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgeCopiesResponder,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgePrinterEquipment,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgeDesignEquipment,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgeCopiesEquipment,

        /// <summary>
        /// UseSerialScanner's value depends on every member above it, including the deprecated
        /// badge entries.
        /// </summary>
        UseSerialScanner,

        UseUSBScanner,

        UseSmartCard,

        SmartCardSettings,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        AutoSyncOnOff,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        AutoSyncTime,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        CaptureSource,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        CaptureDevice,

        /// <summary>
        /// Number of printers.
        /// </summary>
        WebPrinterCount,

        /// <summary>
        /// WebPrinter follows WebPrinterCount, and WebProject follows WebProjectCount. Each count
        /// setting comes just before the setting it counts.
        /// </summary>
        WebPrinter,

        WebProjectCount,

        WebProject,

        BadgeOutputType,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgePrinterTeam,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgeDesignTeam,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        BadgeCopiesTeam,

        /// <summary>
        /// New settings belong after OutputTeamMembers so that existing values keep their numbers.
        /// </summary>
        OutputTeamMembers
        
    }
}//end namespace
namespace Elledor.DataAccess.Common
{
    using System;
    using System.Text;

    /// <summary>
    /// Constant values for company role columns.
    /// </summary>
    public enum CompanyMember
    {
        /// <summary>
        /// Represents officer column value in the database.
        /// </summary>
        Officer,

        /// <summary>
        /// Represents equipment operator column value in the database.
        /// </summary>
        EquipmentOperator
    }
} // END OF FILE
namespace Elledor.DataAccess.Common
{
    using System;

    /// <summary>
    /// Bit flags that indicate which text boxes should not be
    /// editable.
    /// </summary>
    [Flags]
    public enum DisableForInput : uint
    {
        /// <summary>
        /// Assigned location is read only.
        /// </summary>
        AssignedLocation = 1U,

        /// <summary>
        /// Parent organization is read only.
        /// </summary>
        Organization = 2U,

        /// <summary>
        /// Equipment is read only.
        /// </summary>
        Equipment = 4U
    }
}
namespace Elledor.DataAccess.Common
{
    using System;

	/// <summary>
	/// Values correspond to ID column of the Application table.
	/// </summary>
	public enum Enum_ApplicationCode
	{
		/// <summary>
		/// UNDEFINED is 0 and the rest count up by one. Each value must equal the ID in the
		/// Application table, so inserting a member mid-list breaks that match.
		/// </summary>
		UNDEFINED = 0,
		EVACTRAX,
		RAPIDTAG,
		FIRETRAX,
		MEDTRAX,
		COMMAND,
		RESOURCEMGR,
		REPORTS,
		MOBILEEXPRESS,
        /// <summary>
        /// TRACK and DISPATCHED continue the sequence at 9 and 10. Their numbers also have to equal
        /// the Application table IDs.
        /// </summary>
        TRACK,
        DISPATCHED
	}
}
namespace Elledor.DataAccess.Common
{
    using System;

	/// <summary>
	/// Credential source codes as stored in CredentialSource table.
	/// </summary>
	public enum Enum_CredentialSource
	{
		/// <summary>
		/// Denotes drivers license credential.
		/// </summary>
		DL = 0,

		/// <summary>
		/// Denotes smart card credential.
		/// </summary>
		SC = 1,

		/// <summary>
		/// Denotes access badge credential.
		/// </summary>
		SR = 2,

		/// <summary>
		/// Denotes credit card credential.
		/// </summary>
		CC = 3,

		/// <summary>
		/// Denotes common access card credential.
		/// </summary>
		CAC = 4,

		/// <summary>
		/// Denotes user entered responder credential.
		/// </summary>
		UE = 5,

		/// <summary>
		/// Denotes user entered equipment credential.
		/// </summary>
		SE = 6,

		/// <summary>
		/// Denotes user entered team credential.
		/// </summary>
		ST = 7
	}
}// END OF CLASS
namespace Elledor.DataAccess.Common
{
    using System;

    /// <summary>
    /// Used with DatabaseManager.GetConnection method to specify which connection string to retrieve.
    /// </summary>
    public enum Enum_DataBaseModel
    {
        /// <summary>
        /// Denotes the asset model.
        /// </summary>
        Asset,
        /// <summary>
        /// Denotes the identity model.
        /// </summary>
        Identity,
        
        /// <summary>
        /// Denotes the incident model.
        /// </summary>
        Incident,


        /// <summary>
        /// Denotes the integration model.
        /// </summary>
        Integration,

        /// <summary>
        /// Denotes the ESI model.
        /// </summary>
        Esi
    }
} // END OF CLASS
namespace Elledor.DataAccess.Common
{
    using System;

    /// <summary>
    /// Summary description for Enum_Designation.
    /// </summary>
    public enum Enum_Designation
    {
        /// <summary>
        /// Denotes Strike Team designation.
        /// </summary>
        Strike_Team = 0,

        /// <summary>
        /// Denotes Task Force designation.
        /// </summary>
        Task_Force = 1
    }
}// END OF FILE
namespace Elledor.DataAccess.Common
{
	using System;

	/// <summary>
	/// Designation codes as stored in database.
	/// </summary>
	public enum Enum_Designation_Code
	{
		/// <summary>
		/// Denotes Strike Team code.
		/// </summary>
		ST = 0,

		/// <summary>
		/// Denotes Task Force code.
		/// </summary>
		TF = 1
	}// END OF ENUM
}// END OF CLASS
namespace Elledor.DataAccess.Common
{
    using System;

	/// <summary>
	/// Contains string key for a custom data behaivior setting.
	/// </summary>
	public enum Enum_EntityTypeCode
	{
		/// <summary>
		/// Label is 0 and Qualification is 1, taken by position. Swapping them swaps their meaning
		/// for any stored value.
		/// </summary>
		Label,
		Qualification
	}
}
namespace Elledor.DataAccess.Common
{

	/// <summary>
	/// Values correspond to UIType column of IncidentDictionary table.
	/// </summary>
	public enum Enum_IncidentDictionary
	{
        /// <summary>
        /// Default Access Role when linking to a responder
        /// </summary>
		DefaultResponderAccessRole = 0,

        /// <summary>
        /// Default Access Level when linking to a responder
        /// </summary>
		DefaultResponderAccessLevel = 1,

        /// <summary>
        /// Default Access Expire Date when linking to a responder
        /// </summary>
		DefaultResponderExpireDate = 2,

        /// <summary>
        /// Default Access Role when linking to an equipment
        /// </summary>
		DefaultEquipmentAccessRole = 3,

        /// <summary>
        /// Default Access Level when linking to an equipment
        /// </summary>
		DefaultEquipmentAccessLevel = 4,

        /// <summary>
        /// Default Access Expire Date when linking to an equipment
        /// </summary>
		DefaultEquipmentExpireDate = 5,

        /// <summary>
        /// Default Access Role when linking to a team
        /// </summary>
		DefaultTeamAccessRole = 6,

        /// <summary>
        /// Default Access Level when linking to a team
        /// </summary>
		DefaultTeamAccessLevel = 7,

        /// <summary>
        /// Default Access Expire Date when linking to a team
        /// </summary>
		DefaultTeamExpireDate = 8
	}
}
namespace Elledor.DataAccess.Common
{
    using System;

	/// <summary>
	/// Enumeration of Incident Type Codes
	/// </summary>
	public enum Enum_IncidentTypeCode
	{
		/// <summary>
		/// Denotes Unknown.
		/// </summary>
		Unknown  = 0,

		/// <summary>
		/// Denotes Fire.
		/// </summary>
		Fire     = 1,

		/// <summary>
		/// Denotes Explosion.
		/// </summary>
		Explosion     = 2,

		/// <summary>
		/// Denotes Rescue/EMS.
		/// </summary>
		Rescue_EMS       = 3,

		/// <summary>
		/// Denotes Hazardous Conditions.
		/// </summary>
		Hazardous_Conditions = 4,

		/// <summary>
		/// Denotes Service Call.
		/// </summary>
		Service_Call  = 5,

		/// <summary>
		/// Denotes Good Intent Call.
		/// </summary>
		Good_Intent_Call  = 6,

		/// <summary>
		/// Denotes False Alarm.
		/// </summary>
		False_Alarm  = 7,

		/// <summary>
		/// Denotes Natural Disaster.
		/// </summary>
		Natural_Disaster = 8,

		/// <summary>
		/// Denotes Other.
		/// </summary>
		Other  = 9,

        /// <summary>
        /// Denotes Daily Run.
        /// </summary>
        Daily_Run = 10

	}
}// END OF ENUM
namespace Elledor.DataAccess.Common
{
	using System;

    /// <summary>
    /// Codes of location types.
    /// </summary>
	public enum Enum_LocationTypeCode
	{
		/// <summary>
		/// Denotes hospital location type.
		/// </summary>
		HOSPITAL = 0,

		/// <summary>
		/// Denotes shelter location type.
		/// </summary>
		SHELTER = 1,

		/// <summary>
		/// Denotes map location type.
		/// </summary>
		MAP = 2,

		/// <summary>
		/// Denotes incident location type.
		/// </summary>
		INCIDENT = 3
	}
}
namespace Elledor.DataAccess.Common
{
	using System;

	/// <summary>
	/// Contains constants that correspond to values found LogEntry column.
	/// </summary>
	public enum Enum_LogEntryTypes
	{
		/// <summary>
		/// Log type add log entry.
		/// </summary>
		Add_Log_Entry = 0,

		/// <summary>
		/// Log type incident start.
		/// </summary>
		Incident_Start = 1,

		/// <summary>
		/// Log type incident open.
		/// </summary>
		Incident_Open = 2,

		/// <summary>
		/// Log type incident close.
		/// </summary>
		Incident_Close = 3,
		
		/// <summary>
		/// Log type incident ended.
		/// </summary>
		Incident_Ended = 4,

		/// <summary>
		/// Log type incident re-started.
		/// </summary>
		Incident_Restarted = 5,

		/// <summary>
		/// Log type checklist item added.
		/// </summary>
		Checklist_Item_Added = 6,

		/// <summary>
		/// Log type checklist item removed.
		/// </summary>
		Checklist_Item_Removed = 7,

		/// <summary>
		/// Log type checklist item checked.
		/// </summary>
		Checklist_Item_Checked = 8,

		/// <summary>
		/// Log type checklist item unchecked.
		/// </summary>
		Checklist_Item_Uncheck = 9,

		/// <summary>
		/// Log type PAR checked.
		/// </summary>
		PAR_Checked = 10,

		/// <summary>
		/// Log type medical incident viewed.
		/// </summary>
		Medical_Viewed = 11,

		/// <summary>
		/// Log type timer expired.
		/// </summary>
		Timer_Expired = 12,

		// These entries show Device, User, or process additions, moves or edits
		// of records belonging to incidents.

		/// <summary>
		/// Log type device added assignment.
		/// </summary>
		Device_Add_Assignment = 13,

		/// <summary>
		/// Log type device added card.
		/// </summary>
		Device_Add_Card = 14,

		/// <summary>
		/// Log type device added company.
		/// </summary>
		Device_Add_Company = 15,

		/// <summary>
		/// Log type device addedresponder.
		/// </summary>
		Device_Add_Responder = 16,

		/// <summary>
		/// Log type device added equipment.
		/// </summary>
		Device_Add_Equipment = 17,

		/// <summary>
		/// Log type device added patient.
		/// </summary>
		Device_Add_Patient = 18,

		/// <summary>
		/// Log type device added note.
		/// </summary>
		Device_Add_Note = 19,

		/// <summary>
		/// Log type device moved assignment.
		/// </summary>
		Device_Move_Assignment = 20,

		/// <summary>
		/// Log type device moved card.
		/// </summary>
		Device_Move_Card = 21,

		/// <summary>
		/// Log type device moved company.
		/// </summary>
		Device_Move_Company = 22,

		/// <summary>
		/// Log type device moved responder.
		/// </summary>
		Device_Move_Responder = 23,

		/// <summary>
		/// Log type device moved equipment.
		/// </summary>
		Device_Move_Equipment = 24,

		/// <summary>
		/// Log type device moved patient.
		/// </summary>
		Device_Move_Patient = 25,

		/// <summary>
		/// Log type device moved note.
		/// </summary>
		Device_Move_Note = 26,

		/// <summary>
		/// Log type device synced..
		/// </summary>
		Device_Sync = 27,

		/// <summary>
		/// Log type user added assignment.
		/// </summary>
		User_Add_Assignment = 28,

		/// <summary>
		/// Log type user added card.
		/// </summary>
		User_Add_Card = 29,

		/// <summary>
		/// Log type user added company.
		/// </summary>
		User_Add_Company = 30,

		/// <summary>
		/// Log type user added responder.
		/// </summary>
		User_Add_Responder = 31,

		/// <summary>
		/// Log type user added equipment.
		/// </summary>
		User_Add_Equipment = 32,

		/// <summary>
		/// Log type user added patient.
		/// </summary>
		User_Add_Patient = 33,

		/// <summary>
		/// Log type user added note.
		/// </summary>
		User_Add_Note = 34,

		/// <summary>
		/// Log type user moved assignment.
		/// </summary>
		User_Move_Assignment = 35,

		/// <summary>
		/// Log type user moved card.
		/// </summary>
		User_Move_Card = 36,

		/// <summary>
		/// Log type user moved company.
		/// </summary>
		User_Move_Company = 37,

		/// <summary>
		/// Log type user moved responder.
		/// </summary>
		User_Move_Responder = 38,

		/// <summary>
		/// Log type user moved equipment.
		/// </summary>
		User_Move_Equipment = 39,

		/// <summary>
		/// Log type user moved patient.
		/// </summary>
		User_Move_Patient = 40,

		/// <summary>
		/// Log type user moved note.
		/// </summary>
		User_Move_Note = 41,

		/// <summary>
		/// Log type user edited note.
		/// </summary>
		User_Edit_Note = 42,

		/// <summary>
		/// Log type user edited company.
		/// </summary>
		User_Edit_Company = 43,

		/// <summary>
		/// Log type user edited responder.
		/// </summary>
		User_Edit_Responder = 44,

		/// <summary>
		/// Log type user edited equipment.
		/// </summary>
		User_Edit_Equipment = 45,

		/// <summary>
		/// Log type user edited patient.
		/// </summary>
		User_Edit_Patient = 46,

		/// <summary>
		/// Log type device set leader.
		/// </summary>
		Device_Set_Leader = 47,

		/// <summary>
		/// Log type user set leader.
		/// </summary>
		User_Set_Leader = 48,

		/// <summary>
		/// Log type device remove leader.
		/// </summary>
		Device_Remove_Leader = 49,

		/// <summary>
		/// Log type user removed leader.
		/// </summary>
		User_Remove_Leader = 50,

		/// <summary>
		/// Log type user set triage.
		/// </summary>
		User_Set_Triage = 51,

		/// <summary>
		/// Log type user set medical.
		/// </summary>
		User_Set_Medical = 52
	}
}
namespace Elledor.DataAccess.Common
{
	using System;

    /// <summary>
    /// Types of notes.
    /// </summary>
	public enum Enum_NoteTypeCode
	{
		/// <summary>
		/// default note
		/// </summary>
		Default = 0
	}
}
namespace Elledor.DataAccess.Common
{
    using System;

	/// <summary>
	/// Contains enumeration values for reference categories.
	/// </summary>
	public enum Enum_ReferenceCategory
	{
		/// <summary>
		/// Denotes undefined reference category.
		/// </summary>
		Undefined = 0,

		/// <summary>
		/// Denotes country reference category.
		/// </summary>
		Country = 1,

		/// <summary>
		/// Denotes state reference category.
		/// </summary>
		State = 2,

		/// <summary>
		/// Denotes organization type reference category.
		/// </summary>
		Organization_Type = 3,

		/// <summary>
		/// Denotes eye color reference category.
		/// </summary>
		Eye_Color = 4,

		/// <summary>
		/// Denotes hair color reference category.
		/// </summary>
		Hair_Color = 5,

		/// <summary>
		/// Denotes gender reference category.
		/// </summary>
		Gender = 6,

		/// <summary>
		/// Denotes incident type reference category.
		/// </summary>
		Incident_Type = 7,

		/// <summary>
		/// Denotes blood type reference category.
		/// </summary>
		Blood_Type = 8,

		/// <summary>
		/// Denotes level reference category.
		/// </summary>
		Level = 9,

		/// <summary>
		/// Denotes primary position reference category.
		/// </summary>
		Primary_Position = 10,

		/// <summary>
		/// Denotes support position reference category.
		/// </summary>
		Support_Position = 11,

		/// <summary>
		/// Denotes telephone number type reference category.
		/// </summary>
		Telephone_Number_Type = 12,

		/// <summary>
		/// Denotes triage priority reference category.
		/// </summary>
		Triage_Priority = 13,

		/// <summary>
		/// Denotes trax relationship reference category.
		/// </summary>
		Trax_Relationship = 14,

		/// <summary>
		/// Denotes trax victims reference category.
		/// </summary>
		Trax_Victims = 15,

		/// <summary>
		/// Denotes complaint code reference category.
		/// </summary>
		ComplaintCode = 16,

		/// <summary>
		/// Denotes special needs reference category.
		/// </summary>
		SpecialNeedsCodes = 17,

		/// <summary>
		/// Denotes location type reference category.
		/// </summary>
		LocationTypeCodes = 18,

		/// <summary>
		/// Denotes application codes reference category.
		/// </summary>
		ApplicationCodes = 19,

		/// <summary>
		/// Denotes PIV authentication assurance level reference category.
		/// </summary>
		PIVAssuranceLevels = 20,

		/// <summary>
		/// Denotes credential source reference category.
		/// </summary>
		CredentialSource = 21,

		/// <summary>
		/// Denotes credential acces role reference category.
		/// </summary>
		CredentialAccessRole = 22,

		/// <summary>
		/// Denotes credential access level reference category.
		/// </summary>
		CredentialAccessLevel = 23,

		/// <summary>
		/// Denotes incident dictionary reference category.
		/// </summary>
		IncidentDictionary = 24,

		/// <summary>
		/// Enumeration for different log entry type reference category.
		/// </summary>
		CommandLogTypes = 25,

		/// <summary>
		/// Denotes incident rank reference category.
		/// </summary>
		IncidentRank = 26,

		/// <summary>
		/// Enumeration for different note types reference category.
		/// </summary>
		NoteTypeCode = 27,

		/// <summary>
		/// Denotes resource kind reference category.
		/// </summary>
		ResourceKind = 28,

		/// <summary>
		/// Denotes metric type reference category.
		/// </summary>
		MetricTypeCode = 29,

		/// <summary>
		/// Denotes label type reference category.
		/// </summary>
		LabelTypeCode = 30,

		/// <summary>
		/// Denotes security type reference category.
		/// </summary>
		SecurityTypeCode = 31,

		/// <summary>
		/// Enumeration for different status codes reference category.
		/// </summary>
		StatusCode = 32,

		/// <summary>
		/// Value type category
		/// </summary>
		ValueType = 33,

		/// <summary>
		/// Denotes entity type reference category.
		/// </summary>
		EntityTypeCode = 34,

		/// <summary>
		/// Category of EquipmentTypes for every incident.
		/// </summary>
		EquipmentTypes = 35,

		/// <summary>
		/// Type / level of a resource
		/// </summary>
		ResourceType = 36,

		/// <summary>
		/// Level and certification category
		/// </summary>
		QualificationDiscipline = 37,

        /// <summary>
        /// Defines responder ranks.
        /// </summary>
        PersonRank = 38,

        /// <summary>
        /// Defines person name prefix.
        /// </summary>
        PersonNameTitle = 39,

        /// <summary>
        /// Defines person name suffix.
        /// </summary>
        PersonNameSuffix = 40,

        /// <summary>
        /// Categories for resource states.
        /// </summary>
        ResourceState = 41,

        /// <summary>
        /// Defines roster statuses.
        /// </summary>
        RosterStatus = 42,

        /// <summary>
        /// Defines roster member statuses.
        /// </summary>
        RosterMemberStatus = 43,

        /// <summary>
        /// Defines team designations.
        /// </summary>
        TeamDesignation = 44,

        /// <summary>
        /// Defines Roster types
        /// </summary>
        SubKind = 45,

        /// <summary>
        /// Equipment status.
        /// </summary>
        EquipmentStatusCode = 46,

        /// <summary>
        /// Quantity categories.
        /// </summary>
        UnitOfMeasureCodes = 47,

        /// <summary>
        /// Represents relationship categories.
        /// </summary>
        AccountRelationshipCodes = 48,

        /// <summary>
        /// Represents incident assignment categories.
        /// </summary>
        IncidentAssignments = 49
	}
} // END OF CLASS
namespace Elledor.DataAccess.Common
{
    using System;

	/// <summary>
	/// Contains enumeration values for reference levels.
	/// </summary>
	public enum Enum_ReferenceLevel
    {
        /// <summary>
        /// Denotes undefined reference level.
        /// </summary>
		Undefined = 0,

        /// <summary>
        /// Denotes incident command reference level.
        /// </summary>
		Incident_Command = 1,

        /// <summary>
        /// Denotes command staff reference level.
        /// </summary>
		Command_Staff = 2,

        /// <summary>
        /// Denotes section reference level.
        /// </summary>
		Section = 3,

        /// <summary>
        /// Denotes branch reference level.
        /// </summary>
		Branch = 4,

        /// <summary>
        /// Denotes  division/group reference level.
        /// </summary>
		Division_Group = 5,

        /// <summary>
        /// Denotes Strike team / Taskforce reference level.
        /// </summary>
		Strike_Team_Task_Force = 6,

        /// <summary>
        /// Denotes Unit reference level.
        /// </summary>
        Unit = 7,

        /// <summary>
        /// Denotes Single Resource reference level.
        /// </summary>
		Single_Resource = 8
	}
}
namespace Elledor.DataAccess.Common
{
	using System;

	/// <summary>
	/// Enumerates and describes the columns that define the
	/// type of chart reference level.
	/// </summary>
	public enum Enum_ReferenceLevel_Property_ChartLevel
	{
		/// <summary>
		/// Types the assignment chart
		/// </summary>
		Assignment,

		/// <summary>
		/// Types the team chart
		/// </summary>
		Team
	}
}
namespace Elledor.DataAccess.Common
{
    using System;

	/// <summary>
	/// Contains enumeration values for all of the lookup types.
	/// </summary>
	public enum Enum_ReferenceTraxType
	{
		/// <summary>
		/// Denotes undefined.
		/// </summary>
		Undefined = 0,

		/// <summary>
		/// Denotes organization.
		/// </summary>
		Organization = 1,

		/// <summary>
		/// Denotes server.
		/// </summary>
		Server = 2,

		/// <summary>
		/// Denotes resource.
		/// </summary>
		Resource = 3,

		/// <summary>
		/// Denotes responder.
		/// </summary>
		Responder = 4,

		/// <summary>
		/// Denotes victim.
		/// </summary>
		Victim = 5,

		/// <summary>
		/// Denotes equipment.
		/// </summary>
		Equipment = 6,

		/// <summary>
		/// Denotes facility.
		/// </summary>
		Facility = 7,

		/// <summary>
		/// Denotes qualification.
		/// </summary>
		Qualification = 8,
		
		/// <summary>
		/// Denotes server.
		/// </summary>
		Server_2 = 9,

		/// <summary>
		/// Denotes team.
		/// </summary>
		Team = 10,

		/// <summary>
		/// Denotes vehicle.
		/// </summary>
		Vehicle = 11,

		/// <summary>
		/// Denotes assignment.
		/// </summary>
		Assignment = 12,

		/// <summary>
		/// Denotes evacuee.
		/// </summary>
		Evacuee = 13,

		/// <summary>
		/// Denotes card
		/// </summary>
		Card = 14
	}
} // END OF ENUM
namespace Elledor.DataAccess.Common
{
    using System;

	/// <summary>
	/// Enumeration for resource revenue categories (type)
	/// </summary>
	public enum Enum_ResourceType
	{
		/// <summary>
		/// Denotes Type I resource.
		/// </summary>
		Type_I = 0,

		/// <summary>
		/// Denotes Type II resource.
		/// </summary>
		Type_II = 1,

		/// <summary>
		/// Denotes Type III resource.
		/// </summary>
		Type_III = 2,

		/// <summary>
		/// Denotes Type IV resource.
		/// </summary>
		Type_IV = 3,

		/// <summary>
		/// Denotes Type V resource.
		/// </summary>
		Type_V = 4,

		/// <summary>
		/// Denotes Type VI resource.
		/// </summary>
		Type_VI = 5,

		/// <summary>
		/// Denotes Type VII resource.
		/// </summary>
		Type_VII = 6,

		/// <summary>
		/// Denotes None in the case of persons
		/// </summary>
		None = 7,

		/// <summary>
		/// Denotes another resource type.
		/// </summary>
		Other = 8,

		/// <summary>
		/// Denotes Type VIII resource.
		/// </summary>
		Type_VIII  =  9
	}
}
namespace Elledor.DataAccess.Common
{
    using System;

	/// <summary>
	/// Types the possible statuses that a roster member can be in.
	/// </summary>
	public enum Enum_RosterMemberStatus : int
	{
		/// <summary>
		/// Denotes disbanded roster member.
		/// </summary>
        Disbanded = 0,
			
		/// <summary>
		/// Denotes assigned roster member.
		/// </summary>
        Assigned = 1,
			
		/// <summary>
		/// Denotes un-used roster member.
		/// </summary>
		Un_used = 2,
		
		/// <summary>
		/// Denotes a roster member for an equipment that is not operating as a roster member.
		/// </summary>
		OffDuty = 3,

        /// <summary>
		/// Denotes a roster member for an equipment that is operating as part of the team.
		/// </summary>
		OnDuty = 4
	}
}
namespace Elledor.DataAccess.Common
{
    using System;

	/// <summary>
	/// Types the possible statuses that a roster can be in.
	/// </summary>
	public enum Enum_RosterStatus : int
	{
		/// <summary>
		/// The team has been disbanded.
		/// </summary>
        Disbanded = 0,

		/// <summary>
		/// The team has been assigned.
		/// </summary>
        Assigned = 1,

		/// <summary>
		/// The team is inactive.
		/// </summary>
        Inactive = 2,

		/// <summary>
		/// The team is off duty.
		/// </summary>
		OffDuty = 3,

		/// <summary>
		/// The team is on duty.
		/// </summary>
		OnDuty = 4
	}
}
namespace Elledor.DataAccess.Common
{
	using System;


	/// <summary>
	/// Types the different types of templates
	/// </summary>
	public enum Enum_TemplateTypeCode
	{
		/// <summary>
		/// A checklist template
		/// </summary>
		Checklist = 0,

		/// <summary>
		/// An assignment template
		/// </summary>
		Assignment,

		/// <summary>
		/// An incident template
		/// </summary>
		Incident,

		/// <summary>
		/// An access role template
		/// </summary>
		AccessRole,

		/// <summary>
		/// An access level template
		/// </summary>
		AccessLevel,

		/// <summary>
		/// A responder rank template
		/// </summary>
		Rank,

		/// <summary>
		/// A team designation template
		/// </summary>
		TeamDesignation,

		/// <summary>
		/// A team subkind (roster subkind) template
		/// </summary>
		SubKind
	}
}
namespace Elledor.DataAccess.Common
{
    using System;

    /// <summary>
    /// Enumeration values for common value types.
    /// </summary>
    public enum Enum_ValueTypes
    {
        /// <summary>
        /// Value type string.
        /// </summary>
        String = 0, 
        /// <summary>
        /// Value type short (16 bit integer).
        /// </summary>
        Short_16bit, 
        /// <summary>
        /// Value type integer (32 bit integer).
        /// </summary>
        Integer_32bit, 
        /// <summary>
        /// Value type long (64 bit integer).
        /// </summary>
        Long_64bit, 
        /// <summary>
        /// Value type date time (exact timestamp).
        /// </summary>
        DateTime, 
        /// <summary>
        /// Value type decimal.
        /// </summary>
        Decimal, 
        /// <summary>
        /// Value type boolean.
        /// </summary>
        Boolean, 
        /// <summary>
        /// Value type date (date only).
        /// </summary>
        Date
    }
}
namespace Elledor.DataAccess.Common
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Data.Common;

	/// <summary>
    /// A delegate method that returns a new connection
    /// </summary>
	public delegate DbConnection GetConnection();
}//end namespace
namespace Elledor.DataAccess.Common
{
	using System.Data;
	using System.Data.Common;

	/// <summary>
	/// Defines a common workflow scenario during a table's 
	/// storage update.
	/// </summary>
	public interface IPrePostUpdate
	{
        /// <summary>
		/// A method performed by the table object prior to committing changes 
		/// to the underlying storage subsystem.
		/// </summary>
		/// <param name="insertCommand">A command used for inserts.</param>
		/// <param name="deleteCommand">A command used for deletes.</param>
		/// <param name="updateCommand">A command used for updates.</param>
		/// <param name="connection">The connection to storage.</param>
		void OnPreUpdate(DbCommand insertCommand,
			DbCommand deleteCommand,
			DbCommand updateCommand,
			DbConnection connection);

        /// <summary>
		/// A method performed after database is updated. Useful for updating in-memory values to match
		/// that in the database for auto assigned values on the database, such as the ROWID assigned to
		/// Sqlite tables (which is attainable via select last_insert_rowid())
		/// </summary>
		void OnPostUpdate();
	}
}//end namespace
namespace Elledor.DataAccess.Common
{
    using System.Data;
    /// <summary>
    /// Types an interface that allows a dictionary of columns and
    /// values to be set.
    /// </summary>
	public interface IRowSetter
	{
        /// <summary>
        /// Data row to get data from.
        /// </summary>
        DataRow _DataRow {set;}
        
        /// <summary>
        /// Data table that corresponds to the view.
        /// </summary>
        Table _Table {set;}
    }
}
namespace Elledor.DataAccess.Common
{
	using System;

	/// <summary>
	/// Summary description for ProgramNames.
	/// </summary>
	public static class ProgramNames
	{
		/// <summary>
		/// Mobile Client
		/// </summary>
		public const string MobileCE = "Elledor.App.MobileCE";

		/// <summary>
		/// EvacTRAX Client
		/// </summary>
		public const string EvacTRAX = "evacTRAX";

		/// <summary>
		/// Command Client
		/// </summary>
		public const string Command = "Command";

		// MobileExpress has already reserved the following entry:
		public const string MobileExpress = "MobileExpress";
	}// END OF CLASS
}
namespace Elledor.DataAccess.Common
{
	using System;

	/// <summary>
	/// Json enumeration types - these must match the TypeData table
	/// of the Resource Project. Resource Framework utilizes these 
	/// values as indexes into the TypeData table.
	/// </summary>
	public enum TraxLinkType
	{
		/// <summary>
		/// Team starts at 1, not 0, because these values index rows of the TypeData table. A
		/// default TraxLinkType of 0 matches none of the members.
		/// </summary>
		Team = 1,
		Crew = 2,
		Family = 3
	}
}
namespace Elledor.DataAccess.Common
{
    using System;

	/// <summary>
	/// Summary description for Enum_TraxTypes.
	/// </summary>
	public enum TraxTypes
	{
		/// <summary>
		/// Denotes unidentified trax type.
		/// </summary>
		Unknown = -1,

		/// <summary>
		/// Denotes organization.
		/// </summary>
		Organization = 1,

		/// <summary>
		/// Denotes server.
		/// </summary>
		Server = 2,

		/// <summary>
		/// Denotes resource.
		/// </summary>
		Resource = 3,

		/// <summary>
		/// Denotes responder.
		/// </summary>
		Responder = 4,

		/// <summary>
		/// Denotes victim.
		/// </summary>
		Victim = 5,

		/// <summary>
		/// Denotes equipment.
		/// </summary>
		Equipment = 6,

		/// <summary>
		/// Denotes facility.
		/// </summary>
		Facility = 7,

		/// <summary>
		/// Denotes qualification.
		/// </summary>
		Qualification = 8,

		/// <summary>
		/// Denotes team.
		/// </summary>
		Team = 10,

		/// <summary>
		/// Denotes vehicle.
		/// </summary>
		Vehicle = 11,

		/// <summary>
		/// Denotes assignment.
		/// </summary>
		Assignment = 12,

		/// <summary>
		/// Denotes evacuee.
		/// </summary>
		Evacuee = 13,

		/// <summary>
		/// Denotes card.
		/// </summary>
		Card = 14
	}
}// END OF ENUM
namespace Elledor.DataAccess.Common
{
	using System;

	/// <summary>
	/// Error logging interface.
	/// </summary>
	public interface iErrorLogHandler
	{
		/// <summary>
		/// regular log information message.
		/// </summary>
		void LogInformation(string method, string message);

		/// <summary>
		/// Logs an error from an exception.
		/// </summary>
		void LogError(string method, Exception ex);

		/// <summary>
		/// Logs an error message.
		/// </summary>
		void LogError(string method, string message);

		/// <summary>
		/// Logs a warning message.
		/// </summary>
		void LogWarning(string method, string message);

		/// <summary>
		/// Logs a warning from an exception.
		/// </summary>
		void LogWarning(string method, Exception ex);

		/// <summary>
		/// Logs a failed audit.
		/// </summary>
		void LogFailAudit(string method, string message);

		/// <summary>
		/// Logs a successful audit.
		/// </summary>
		void LogSuccessAudit(string method, string message);
	}// END OF INTERFACE
}// END OF NAMESPACE
