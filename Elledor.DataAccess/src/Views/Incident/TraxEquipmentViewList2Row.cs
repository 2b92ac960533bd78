/*
 * Represents one row of the equipment list view, built from a table and a DataRow that are handed
 * to the base class. It holds column name constants and read-only properties, each reading one
 * column through GetField with a second argument of the property's type. ToString joins a subset
 * of those fields into a single pipe-separated line. Nothing in this class writes to the row.
 */
using System;
using System.Data;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
	/// <summary>
	/// Class <c>TraxEquipmentViewList2Row</c> represents a row of the
	/// TraxEquipmentViewList2 defined in the underlying database.
	/// </summary>
	public class TraxEquipmentViewList2Row : Elledor.DataAccess.Common.Row
	{
		/// <summary>
		/// Field name constants for TraxEquipmentViewList2
		/// </summary>
		public static readonly string C_PK = "PK";
		/// <summary>
		/// GetField looks up the string values, not the constant names, so each value must match
		/// the view's column name exactly. C_QUALIFICATIONS, C_COSTCODE, C_RATE and C_RATEUOM hold
		/// mixed-case column names despite their upper-case constant names.
		/// </summary>
		public static readonly string C_EquipmentType = "EquipmentType";
		public static readonly string C_Description = "Description";
		public static readonly string C_IdentityCode = "IdentityCode";
		public static readonly string C_InServiceDate = "InServiceDate";
		public static readonly string C_ManufactureYear = "ManufactureYear";
		public static readonly string C_ManufactureMake = "ManufactureMake";
		public static readonly string C_Model = "Model";
		public static readonly string C_OrganizationPK = "OrganizationPK";
		public static readonly string C_OrganizationIdentityCode = "OrganizationIdentityCode";
		public static readonly string C_OrganizationName = "OrganizationName";
		public static readonly string C_OrganizationStateTerritory = "OrganizationStateTerritory";
		/// <summary>
		/// OrganizationStateTerritoryCode has both a constant and a property, yet ToString leaves
		/// it out.
		/// </summary>
		public static readonly string C_OrganizationStateTerritoryCode = "OrganizationStateTerritoryCode";
		public static readonly string C_OrganizationTypeCode = "OrganizationTypeCode";
		public static readonly string C_OrganizationType = "OrganizationType";
		/// <summary>
		/// The credential date and copy count columns are read below as DateTime and int.
		/// </summary>
		public static readonly string C_CredentialExpirationDate = "CredentialExpirationDate";
		public static readonly string C_CredentialIssueDate = "CredentialIssueDate";
		public static readonly string C_CredentialCopies = "CredentialCopies";
		public static readonly string C_QUALIFICATIONS = "Qualifications";
		public static readonly string C_StatusCode = "StatusCode";
		public static readonly string C_StatusCodeDescription = "StatusCodeDescription";
		public static readonly string C_Deployable = "Deployable";
		public static readonly string C_NIMSType = "NIMSType";
		public static readonly string C_NIMSTypeDescription = "NIMSTypeDescription";
		public static readonly string C_AllowUpdate = "AllowUpdate";
		public static readonly string C_AllowDelete = "AllowDelete";
		public static readonly string C_AllowPrint = "AllowPrint";
		public static readonly string C_LastUpdate = "LastUpdate";
		/// <summary>
		/// The four row bookkeeping constants have no matching properties in this class; they only
		/// name the columns.
		/// </summary>
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		/// <summary>
		/// The location, address, contact and cost columns from here through RateUOM have
		/// properties but are not part of ToString.
		/// </summary>
		public static readonly string C_Latitude = "Latitude";
		public static readonly string C_Longitude = "Longitude";
		public static readonly string C_Address1 = "Address1";
		public static readonly string C_Address2 = "Address2";
		public static readonly string C_City = "City";
		public static readonly string C_PostalCode = "PostalCode";
		public static readonly string C_Contact1NameFirst = "Contact1NameFirst";
		public static readonly string C_Contact1NameLast = "Contact1NameLast";
		public static readonly string C_Contact1Phone = "Contact1Phone";
		public static readonly string C_Contact2NameFirst = "Contact2NameFirst";
		public static readonly string C_Contact2NameLast = "Contact2NameLast";
		public static readonly string C_Contact2Phone = "Contact2Phone";
		public static readonly string C_COSTCODE = "CostCode";
		public static readonly string C_RATE = "Rate";
		public static readonly string C_RATEUOM = "RateUOM";
        /// <summary>
        /// Account name and relationship come last among the constants and are also the last two
        /// fields in ToString.
        /// </summary>
        public static readonly string C_AccountName = "AccountName";
        public static readonly string C_AccountRelationship = "AccountRelationship";


        /// <summary>
		/// Constructor
		/// </summary>
        /// <param name="view"></param>
        /// <param name="row"></param>
        public TraxEquipmentViewList2Row(Elledor.DataAccess.Common.Table view, DataRow row) : 
				base(view, row)
		{
		}

		/// <summary>
		/// Properties
		/// </summary>
		// Primary Key

		
		public int PK { get { return this.GetField(C_PK, int.MinValue);}}
        /// <summary>
        /// Each string property passes string.Empty as the second argument of GetField. Every
        /// property in this class follows that pattern with a value of its own type.
        /// </summary>
        public string EquipmentType { get { return this.GetField(C_EquipmentType, string.Empty); } }
        public string Description { get { return this.GetField(C_Description, string.Empty); } }
        public string IdentityCode { get { return this.GetField(C_IdentityCode, string.Empty); } }
        /// <summary>
        /// Date properties pass DateTime.MinValue as the second argument of GetField.
        /// </summary>
        public DateTime InServiceDate { get { return this.GetField(C_InServiceDate, DateTime.MinValue); } }
        /// <summary>
        /// ManufactureYear, like the other int properties, passes int.MinValue as the second
        /// argument of GetField.
        /// </summary>
        public int ManufactureYear { get { return this.GetField(C_ManufactureYear, int.MinValue); } }
        public string ManufactureMake { get { return this.GetField(C_ManufactureMake, string.Empty); } }
        public string Model { get { return this.GetField(C_Model, string.Empty); } }
        public int OrganizationPK { get { return this.GetField(C_OrganizationPK, int.MinValue); } }
        public string OrganizationIdentityCode { get { return this.GetField(C_OrganizationIdentityCode, string.Empty); } }
        public string OrganizationName { get { return this.GetField(C_OrganizationName, string.Empty); } }
        public string OrganizationStateTerritory { get { return this.GetField(C_OrganizationStateTerritory, string.Empty); } }
        public string OrganizationStateTerritoryCode { get { return this.GetField(C_OrganizationStateTerritoryCode, string.Empty); } }
        public string OrganizationTypeCode { get { return this.GetField(C_OrganizationTypeCode, string.Empty); } }
        public string OrganizationType { get { return this.GetField(C_OrganizationType, string.Empty); } }
        public DateTime CredentialExpirationDate { get { return this.GetField(C_CredentialExpirationDate, DateTime.MinValue); } }
        public DateTime CredentialIssueDate { get { return this.GetField(C_CredentialIssueDate, DateTime.MinValue); } }
        public int CredentialCopies { get { return this.GetField(C_CredentialCopies, int.MinValue); } }
        public string Qualifications { get { return this.GetField(C_QUALIFICATIONS, string.Empty); } }
        public int StatusCode { get { return this.GetField(C_StatusCode, int.MinValue); } }
        public string StatusCodeDescription { get { return this.GetField(C_StatusCodeDescription, string.Empty); } }
        /// <summary>
        /// Deployable is read directly as a bool, with false as the second argument.
        /// </summary>
        public bool Deployable { get { return this.GetField(C_Deployable, false); } }
        public int NIMSType { get { return this.GetField(C_NIMSType, int.MinValue); } }
        public string NIMSTypeDescription { get { return this.GetField(C_NIMSTypeDescription, string.Empty); } }
        /// <summary>
        /// Unlike Deployable, the three permission flags are read as int and compared with 1. Only
        /// the value 1 gives true, so 0 or 2 both give false.
        /// </summary>
        public bool AllowUpdate { get { return this.GetField(C_AllowUpdate, 0) == 1; } }
        public bool AllowDelete { get { return this.GetField(C_AllowDelete, 0) == 1; } }
        public bool AllowPrint { get { return this.GetField(C_AllowPrint, 0) == 1; } }
        public DateTime LastUpdate { get { return this.GetField(C_LastUpdate, DateTime.MinValue); } }
		/// <summary>
		/// new Decimal(-1, -1, -1, true, 0) sets all 96 bits of the magnitude, marks the value
		/// negative and uses scale 0, which equals decimal.MinValue. Latitude, Longitude and Rate
		/// all pass it as their second argument.
		/// </summary>
		public decimal Latitude { get { return this.GetField(C_Latitude, new Decimal(-1,-1,-1,true,0));	}  }
		public decimal Longitude { get { return this.GetField(C_Longitude, new Decimal(-1,-1,-1,true,0));	}  }
		public string Address1 {get{return this.GetField(C_Address1, string.Empty);}}
		public string Address2 {get{return this.GetField(C_Address2, string.Empty);}}
		public string City {get{return this.GetField(C_City, string.Empty);}}
		public string PostalCode {get{return this.GetField(C_PostalCode, string.Empty);}}
		public string Contact1NameFirst {get{return this.GetField(C_Contact1NameFirst, string.Empty);}}
		public string Contact1NameLast {get{return this.GetField(C_Contact1NameLast, string.Empty);}}
		public string Contact1Phone {get{return this.GetField(C_Contact1Phone, string.Empty);}}
		public string Contact2NameFirst {get{return this.GetField(C_Contact2NameFirst, string.Empty);}}
		public string Contact2NameLast {get{return this.GetField(C_Contact2NameLast, string.Empty);}}
		public string Contact2Phone {get{return this.GetField(C_Contact2Phone, string.Empty);}}
		public string CostCode {get{return this.GetField(C_COSTCODE, string.Empty);}}
		/// <summary>
		/// Rate uses the same most-negative decimal as the coordinates.
		/// </summary>
		public decimal Rate { get { return this.GetField(C_RATE, new Decimal(-1,-1,-1,true,0)); } }
		public string RateUOM {get{return this.GetField(C_RATEUOM, string.Empty);}}
        public string AccountName {get{return this.GetField(C_AccountName, string.Empty);}}
        public string AccountRelationship {get{return this.GetField(C_AccountRelationship, string.Empty);}}
		
		/// <summary>
		/// Builds one line that starts with a fixed label and then adds a " | name=value" pair for
		/// each included field, for example " | PK=12". The names come from the constants, so each
		/// field appears under its column name.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append ("TraxEquipmentViewPaged Row");
			sb.Append (" | " + C_PK + "=");
			sb.Append (PK);
			sb.Append (" | " + C_EquipmentType + "=");
			sb.Append (EquipmentType);
			sb.Append (" | " + C_Description + "=");
			sb.Append (Description);
			sb.Append (" | " + C_IdentityCode + "=");
			sb.Append (IdentityCode);
			sb.Append (" | " + C_InServiceDate + "=");
			// DateTime, decimal and bool values use their default ToString, so dates follow the
			// current culture and bools print as True or False.
			sb.Append (InServiceDate);
			sb.Append (" | " + C_ManufactureYear + "=");
			sb.Append (ManufactureYear);
			sb.Append (" | " + C_ManufactureMake + "=");
			sb.Append (ManufactureMake);
			sb.Append (" | " + C_Model + "=");
			sb.Append (Model);
			sb.Append (" | " + C_OrganizationPK + "=");
			sb.Append (OrganizationPK);
			sb.Append (" | " + C_OrganizationIdentityCode + "=");
			sb.Append (OrganizationIdentityCode);
			sb.Append (" | " + C_OrganizationName + "=");
			sb.Append (OrganizationName);
			sb.Append (" | " + C_OrganizationStateTerritory + "=");
			sb.Append (OrganizationStateTerritory);
			sb.Append (" | " + C_OrganizationTypeCode + "=");
			sb.Append (OrganizationTypeCode);
			sb.Append (" | " + C_OrganizationType + "=");
			sb.Append (OrganizationType);
			sb.Append (" | " + C_CredentialExpirationDate + "=");
			sb.Append (CredentialExpirationDate);
			sb.Append (" | " + C_CredentialIssueDate + "=");
			sb.Append (CredentialIssueDate);
			sb.Append (" | " + C_CredentialCopies + "=");
			sb.Append (CredentialCopies);
			sb.Append (" | " + C_QUALIFICATIONS + "=");
			sb.Append (Qualifications);
			sb.Append (" | " + C_StatusCode + "=");
			sb.Append (StatusCode);
			sb.Append (" | " + C_StatusCodeDescription + "=");
			sb.Append (StatusCodeDescription);
			sb.Append (" | " + C_Deployable + "=");
			sb.Append (Deployable);
			sb.Append (" | " + C_NIMSType + "=");
			sb.Append (NIMSType);
			sb.Append (" | " + C_NIMSTypeDescription + "=");
			sb.Append (NIMSTypeDescription);
            sb.Append(" | " + C_AllowUpdate + "=");
            // AllowUpdate, AllowDelete and AllowPrint print the bool from the comparison with 1,
            // not the stored number.
            sb.Append(AllowUpdate);
            sb.Append(" | " + C_AllowDelete + "=");
            sb.Append(AllowDelete);
            sb.Append(" | " + C_AllowPrint + "=");
			sb.Append (AllowPrint);
			sb.Append (" | " + C_LastUpdate + "=");
			sb.Append (LastUpdate);
            // The account fields come right after LastUpdate, and no location, address, contact or
            // cost field is appended.
            sb.Append(" | " + C_AccountName + "=");
            sb.Append(AccountName);
            sb.Append(" | " + C_AccountRelationship + "=");
            sb.Append(AccountRelationship);

			// The result is a single line with no trailing separator.
			return sb.ToString();
		}
	}
}
