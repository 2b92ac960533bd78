/*
 * Gives typed, read-only access to one row of ReferenceViewList2. The column-name constants here
 * are the same keys the view uses for its labels, alias mappings and filters, so the two files
 * must stay in step. Each property reads its column through GetField and passes a default value:
 * MinValue for numbers, empty for strings, and 0 for permission flags.
 */
using System;
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;
using System.Text;

namespace Elledor.DataAccess.Views.Incident
{
	public class ReferenceViewList2Row : Row
	{
		public ReferenceViewList2Row(Table view, DataRow row):base(view, row) {}

		/// <summary>
		/// These values must match the column aliases the view's query produces; a mismatch makes
		/// the getter fall back to its default.
		/// </summary>
		public static readonly string C_REFERENCECATEGORYID = "ReferenceCategoryID";
		public static readonly string C_REFERENCECATEGORY = "ReferenceCategory";
		public static readonly string C_LENGTH = "Length";
		public static readonly string C_DATATYPECODE = "DataTypeCode";
		public static readonly string C_CODE = "Code";
		public static readonly string C_DESCRIPTION = "Description";
		public static readonly string C_ORGANIZATIONPK = "OrganizationPK";
		public static readonly string C_ORGANIZATIONNAME = "OrganizationName";
		public static readonly string C_AccountName = "AccountName";
		public static readonly string C_AccountRelationship = "AccountRelationship";
		public static readonly string C_AllowRead = "AllowRead";
		public static readonly string C_AllowUpdate = "AllowUpdate";
		public static readonly string C_AllowDelete = "AllowDelete";


  		/// <summary>
  		/// Passes int.MinValue as the default, so that value means no category id was read.
  		/// </summary>
  		public int ReferenceCategoryID
  		{
       		get
      		{
				return this.GetField<int>(C_REFERENCECATEGORYID, int.MinValue);
      		}
  		}

  		public string ReferenceCategory
  		{
       		get
      		{
				return this.GetField<string>(C_REFERENCECATEGORY, string.Empty);
      		}
  		}

  		/// <summary>
  		/// Read as a short, with Int16.MinValue as the default.
  		/// </summary>
  		public short Length
  		{
       		get
      		{
				return this.GetField<short>(C_LENGTH, Int16.MinValue);
      		}
  		}

  		public string DataTypeCode
  		{
       		get
      		{
				return this.GetField<string>(C_DATATYPECODE, string.Empty);
      		}
  		}

  		public string Code
  		{
       		get
      		{
				return this.GetField<string>(C_CODE, string.Empty);
      		}
  		}

  		public string Description
  		{
       		get
      		{
				return this.GetField<string>(C_DESCRIPTION, string.Empty);
      		}
  		}

  		public int OrganizationPK
  		{
       		get
      		{
				return this.GetField<int>(C_ORGANIZATIONPK, Int32.MinValue);
      		}
  		}

  		public string OrganizationName
  		{
       		get
      		{
				return this.GetField<string>(C_ORGANIZATIONNAME, string.Empty);
      		}
  		}

  		/// <summary>
  		/// True only when the value is exactly 1. The query produces 0 or 1 through MAX(CAST AS
  		/// INT), and a missing value reads as the default 0, so false.
  		/// </summary>
  		public bool AllowRead
  		{
       		get
      		{
				return this.GetField<int>(C_AllowRead, 0) == 1;
      		}
  		}

  		public bool AllowUpdate
  		{
       		get
      		{
				return this.GetField<int>(C_AllowUpdate, 0) == 1;
      		}
  		}

  		public bool AllowDelete
  		{
       		get
      		{
				return this.GetField<int>(C_AllowDelete, 0) == 1;
      		}
  		}

  		public string AccountName
  		{
       		get
      		{
				return this.GetField<string>(C_AccountName, string.Empty);
      		}
  		}

  		public string AccountRelationship
  		{
       		get
      		{
				return this.GetField<string>(C_AccountRelationship, string.Empty);
      		}
  		}

  		/// <summary>
  		/// Leaves out ReferenceCategoryID and the three permission flags, and prints Length and
  		/// OrganizationPK as their MinValue defaults when those columns are absent.
  		/// </summary>
  		public override string ToString()
  		{
			StringBuilder strRow = new StringBuilder();
  			strRow.Append("ReferenceViewList2Row" + " Row");

  			strRow.Append(" | " + C_REFERENCECATEGORY + "=");
  			strRow.Append(this.ReferenceCategory);

  			strRow.Append(" | " + C_LENGTH + "=");
  			strRow.Append(this.Length);

  			strRow.Append(" | " + C_DATATYPECODE + "=");
  			strRow.Append(this.DataTypeCode);

  			strRow.Append(" | " + C_CODE + "=");
  			strRow.Append(this.Code);

  			strRow.Append(" | " + C_DESCRIPTION + "=");
  			strRow.Append(this.Description);

  			strRow.Append(" | " + C_ORGANIZATIONPK + "=");
  			strRow.Append(this.OrganizationPK);

  			strRow.Append(" | " + C_ORGANIZATIONNAME + "=");
  			strRow.Append(this.OrganizationName);

  			strRow.Append(" | " + C_AccountName + "=");
  			strRow.Append(this.AccountName);

  			strRow.Append(" | " + C_AccountRelationship + "=");
  			strRow.Append(this.AccountRelationship);


  			return strRow.ToString();
  		}


	}
}
