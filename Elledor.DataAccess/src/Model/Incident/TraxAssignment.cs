/*
 * Exposes one DataRow of the TraxAssignment table as typed properties read and written through the
 * Row base's GetField and SetField, with Int32.MinValue, empty string, Guid.Empty or
 * DateTime.MinValue passed as defaults. The related organization, team and tracking rows load
 * lazily on first access through their own table classes, reuse this row's table transaction, and
 * are cached in private fields that Dispose resets to null. Equals and GetHashCode both use all
 * nine column values.
 */
namespace Elledor.DataAccess.Model.Incident
{
	using System;
	using System.Text;
	using System.Data;
	using System.Data.SqlClient;
	using Elledor.DataAccess.Common;

	public class TraxAssignment : Row
	{
		private TraxOrganization organization;
		/// <summary>
		/// Loaded on first read by OrgTraxID through TraxOrganizationTable.FillByPk; a value
		/// assigned through the setter is returned without any load.
		/// </summary>
		public TraxOrganization TraxOrganization { get { if(this.organization == null) { this.organization = new TraxOrganizationTable() { Transaction = Table.Transaction }.FillByPk(this.OrgTraxID, false); } return this.organization; } set { this.organization = value; } }

		/// <summary>
		/// Clearing the three cached rows makes the next property read load them again from the
		/// database.
		/// </summary>
		public void Dispose()
		{
			this.organization = null;
			this._TraxTeam = null;
			this._Trax = null;
		}


		private TraxTeam _TraxTeam = null;
		public TraxTeam TraxTeam
		{
			get
			{
				if(this._TraxTeam == null)
				{
					var traxteamTable = new TraxTeamTable() { Transaction = Table.Transaction };
					// Int32.MinValue is the default passed to GetField for TraxID, so only a value
					// above it is used as the team key.
					if(this.TraxID > Int32.MinValue)
					{
						_TraxTeam = traxteamTable.FillByPk(this.TraxID, false);
					}
					else
					{
						// Without a TraxID, the team is looked up by IdentityCode and OrgTraxID,
						// and the first matching row is taken; with no match the property stays
						// null and the lookup is repeated on the next read.
						traxteamTable.FillByLk(IdentityCode, OrgTraxID);
						if(traxteamTable.DataTable.Rows.Count > 0)
							_TraxTeam = traxteamTable[0];
					}
				}
				return _TraxTeam;
			}
		}
		private Trax _Trax = null;
		public Trax Trax
		{
			get
			{
				if(this._Trax == null)
				{
					TraxTable trax = new TraxTable();
					trax.Transaction = this.Table.Transaction;
					trax.FillByPk(TraxID);
					// Stays null if no tracking row has this TraxID.
					if(trax.DataTable.Rows.Count > 0)
						_Trax = trax[0];
				}
				return _Trax;
			}
		}

		public override bool Equals(Object obj)
		{
			// The types must match exactly, so an instance of a derived class never equals a
			// TraxAssignment.
			if(obj == null || GetType() != obj.GetType()) return false;
			TraxAssignment r = (TraxAssignment)obj;
			if(!object.Equals(TraxID, r.TraxID)) return false;
			if(!object.Equals(IdentityCode, r.IdentityCode)) return false;
			if(!object.Equals(Level, r.Level)) return false;
			if(!object.Equals(Description, r.Description)) return false;
			if(!object.Equals(OrgTraxID, r.OrgTraxID)) return false;
			if(!object.Equals(RowID, r.RowID)) return false;
			if(!object.Equals(RowCreated, r.RowCreated)) return false;
			if(!object.Equals(RowVersion, r.RowVersion)) return false;
			if(!object.Equals(RowStatus, r.RowStatus)) return false;
			
			return true;
		}

		public override int GetHashCode()
		{
			// XORs the nine property hashes. Every property used by Equals is included, so rows
			// that compare equal produce the same hash.
			return 
				TraxID.GetHashCode() ^ 
				IdentityCode.GetHashCode() ^ 
				Level.GetHashCode() ^ 
				Description.GetHashCode() ^ 
				OrgTraxID.GetHashCode() ^ 
				RowID.GetHashCode() ^ 
				RowCreated.GetHashCode() ^ 
				RowVersion.GetHashCode() ^ 
				RowStatus.GetHashCode();
		}



		public static readonly string C_TRAXID = "TraxID";
		public static readonly string C_IDENTITYCODE = "IdentityCode";
		public static readonly string C_LEVEL = "Level";
		public static readonly string C_DESCRIPTION = "Description";
		public static readonly string C_ORGTRAXID = "OrgTraxID";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";

		public TraxAssignment(Table table, DataRow row)
			: base(table, row) { }

		public Int32 TraxID
		{
			get { return GetField<Int32>(C_TRAXID, Int32.MinValue); }
			set { SetField<Int32>(C_TRAXID, value, Int32.MinValue); }
		}

		public string IdentityCode
		{
			get { return GetField<string>(C_IDENTITYCODE, string.Empty); }
			// The string is passed to SetField together with the length limit declared on
			// TraxAssignmentTable.IdentityCodeCol.
			set { SetField(C_IDENTITYCODE, value, TraxAssignmentTable.IdentityCodeCol.MaximumLength); }
		}

		public Int32 Level
		{
			get { return GetField<Int32>(C_LEVEL, Int32.MinValue); }
			set { SetField<Int32>(C_LEVEL, value, Int32.MinValue); }
		}

		public string Description
		{
			get { return GetField<string>(C_DESCRIPTION, string.Empty); }
			set { SetField(C_DESCRIPTION, value, TraxAssignmentTable.DescriptionCol.MaximumLength); }
		}

		public Int32 OrgTraxID
		{
			get { return GetField<Int32>(C_ORGTRAXID, Int32.MinValue); }
			set { SetField<Int32>(C_ORGTRAXID, value, Int32.MinValue); }
		}


		public override Guid RowID
		{
			get { return GetField<Guid>(C_ROWID, Guid.Empty); }
			set { SetField<Guid>(C_ROWID, value); }
		}

		public override DateTime RowCreated
		{
			get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
			set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue); }
		}

		public override DateTime RowVersion
		{
			get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
			set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue); }
		}

		public override string RowStatus
		{
			get { return GetField<string>(C_ROWSTATUS, string.Empty); }
			set { SetField(C_ROWSTATUS, value, TraxAssignmentTable.RowStatusCol.MaximumLength); }
		}

		/// <summary>
		/// Produces one line such as "TraxAssignment Row | TraxID=5 | IdentityCode=..." with every
		/// column in declaration order.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("TraxAssignment Row");
			sb.Append(" | " + C_TRAXID + "=");
			sb.Append(TraxID);
			sb.Append(" | " + C_IDENTITYCODE + "=");
			sb.Append(IdentityCode);
			sb.Append(" | " + C_LEVEL + "=");
			sb.Append(Level);
			sb.Append(" | " + C_DESCRIPTION + "=");
			sb.Append(Description);
			sb.Append(" | " + C_ORGTRAXID + "=");
			sb.Append(OrgTraxID);
			sb.Append(" | " + C_ROWID + "=");
			sb.Append(RowID);
			sb.Append(" | " + C_ROWCREATED + "=");
			sb.Append(RowCreated);
			sb.Append(" | " + C_ROWVERSION + "=");
			sb.Append(RowVersion);
			sb.Append(" | " + C_ROWSTATUS + "=");
			sb.Append(RowStatus);
			return sb.ToString();
		}
	}
}
