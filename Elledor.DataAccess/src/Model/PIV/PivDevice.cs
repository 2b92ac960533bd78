using System;
using System.Text;
using System.Data;

namespace Elledor.DataAccess.Model.PIV
{
	/// <summary>
	/// Une ligne de la table 'PivDevice'.
	/// </summary>
	public class PivDevice : Elledor.DataAccess.Common.Row
	{
		/// <summary>
		/// Constructeur à partir d'une DataRow.
		/// </summary>
		public PivDevice(Elledor.DataAccess.Common.Table table, DataRow row)
			: base(table, row) 
		{
						   // A DataRow created by NewRow holds DBNull in every column, so the two
						   // non-nullable flags are forced to false here. Without this, an insert
						   // would send DBNull for IsDisabled and IsBiobetricsEnabled, whose
						   // columns are declared non-nullable. Because it runs in the
						   // constructor, it also fills a row that is only being wrapped, which
						   // marks a row that had DBNull as changed.
						   if (Convert.IsDBNull(row["IsDisabled"])) row["IsDisabled"] = false;
			   			// The column name keeps the spelling "Biobetrics" in the constant, the
			   			// SELECT, the INSERT and the UPDATE, so the spelling cannot change in only
			   			// one of these places.
			   			if (Convert.IsDBNull(row["IsBiobetricsEnabled"])) row["IsBiobetricsEnabled"] = false;
					}

		#region Membres décrivant le type des champs de la ligne
		/// <summary>
		/// Le nom de la colonne PivDeviceID.
		/// </summary>
		public static readonly string C_PIVDEVICEID = "PivDeviceID";
		/// <summary>
		/// Le nom de la colonne DeviceName.
		/// </summary>
		public static readonly string C_DEVICENAME = "DeviceName";
		/// <summary>
		/// Le nom de la colonne IsDisabled.
		/// </summary>
		public static readonly string C_ISDISABLED = "IsDisabled";
		/// <summary>
		/// Le nom de la colonne SoftwareVersion.
		/// </summary>
		public static readonly string C_SOFTWAREVERSION = "SoftwareVersion";
		/// <summary>
		/// Le nom de la colonne LastConnected.
		/// </summary>
		public static readonly string C_LASTCONNECTED = "LastConnected";
		/// <summary>
		/// Le nom de la colonne DeviceType.
		/// </summary>
		public static readonly string C_DEVICETYPE = "DeviceType";
		/// <summary>
		/// Le nom de la colonne IsBiobetricsEnabled.
		/// </summary>
		public static readonly string C_ISBIOBETRICSENABLED = "IsBiobetricsEnabled";
		/// <summary>
		/// Le nom de la colonne DeviceAssignment.
		/// </summary>
		public static readonly string C_DEVICEASSIGNMENT = "DeviceAssignment";
		/// <summary>
		/// Le nom de la colonne OrganizationID.
		/// </summary>
		public static readonly string C_ORGANIZATIONID = "OrganizationID";
		/// <summary>
		/// Le nom de la colonne RowID.
		/// </summary>
		public static readonly string C_ROWID = "RowID";
		/// <summary>
		/// Le nom de la colonne RowCreated.
		/// </summary>
		public static readonly string C_ROWCREATED = "RowCreated";
		/// <summary>
		/// Le nom de la colonne RowVersion.
		/// </summary>
		public static readonly string C_ROWVERSION = "RowVersion";
		/// <summary>
		/// Le nom de la colonne RowStatus.
		/// </summary>
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion

		#region Propriétés décrivant une ligne
		/// <summary>
		/// La valeur de la colonne PivDeviceID.
		/// </summary>
		public int PivDeviceID
		{
			get
			{
				// int.MinValue stands for a DBNull identity. A row from NewRow reads int.MinValue
				// until the insert assigns a value.
				return GetField<int>(C_PIVDEVICEID, int.MinValue);
			}
			set
			{
				// Passing int.MinValue as the third argument makes it the null marker for the
				// setter, matching the getter's default, so int.MinValue cannot be stored as a
				// real key.
				SetField<int>(C_PIVDEVICEID, value, int.MinValue);
			}
		}

		/// <summary>
		/// La valeur de la colonne DeviceName.
		/// </summary>
		public string DeviceName
		{
			get
			{
				return GetField<string>(C_DEVICENAME, string.Empty);
			}
			set
			{
				// The maximum length comes from DeviceNameCol (255), so the limit lives only in
				// PivDeviceTable and changing it there changes it here.
				SetField(C_DEVICENAME, value, PivDeviceTable.DeviceNameCol.MaximumLength);
			}
		}

		/// <summary>
		/// La valeur de la colonne IsDisabled.
		/// </summary>
		public bool IsDisabled
		{
			get
			{
				// A null value reads as false. In practice the constructor has already replaced
				// null with false.
				return GetField<bool>(C_ISDISABLED, false);
			}
			set
			{
				// No null marker is passed for bools, so the setter always stores the value as
				// given.
				SetField<bool>(C_ISDISABLED, value);
			}
		}

		/// <summary>
		/// La valeur de la colonne SoftwareVersion.
		/// </summary>
		public string SoftwareVersion
		{
			get
			{
				return GetField<string>(C_SOFTWAREVERSION, string.Empty);
			}
			set
			{
				SetField(C_SOFTWAREVERSION, value, PivDeviceTable.SoftwareVersionCol.MaximumLength);
			}
		}

		/// <summary>
		/// La valeur de la colonne LastConnected.
		/// </summary>
		public DateTime LastConnected
		{
			get
			{
				// DateTime.MinValue means "never connected" or DBNull. The column is declared UTC
				// in PivDeviceTable, so a stored value comes back with Kind Utc.
				return GetField<DateTime>(C_LASTCONNECTED, DateTime.MinValue);
			}
			set
			{
				// Setting DateTime.MinValue is treated as the null marker, the same as the
				// getter's default.
				SetField<DateTime>(C_LASTCONNECTED, value, DateTime.MinValue);
			}
		}

		/// <summary>
		/// La valeur de la colonne DeviceType.
		/// </summary>
		public string DeviceType
		{
			get
			{
				return GetField<string>(C_DEVICETYPE, string.Empty);
			}
			set
			{
				SetField(C_DEVICETYPE, value, PivDeviceTable.DeviceTypeCol.MaximumLength);
			}
		}

		/// <summary>
		/// La valeur de la colonne IsBiobetricsEnabled.
		/// </summary>
		public bool IsBiobetricsEnabled
		{
			get
			{
				return GetField<bool>(C_ISBIOBETRICSENABLED, false);
			}
			set
			{
				SetField<bool>(C_ISBIOBETRICSENABLED, value);
			}
		}

		/// <summary>
		/// La valeur de la colonne DeviceAssignment.
		/// </summary>
		public string DeviceAssignment
		{
			get
			{
				return GetField<string>(C_DEVICEASSIGNMENT, string.Empty);
			}
			set
			{
				SetField(C_DEVICEASSIGNMENT, value, PivDeviceTable.DeviceAssignmentCol.MaximumLength);
			}
		}

		/// <summary>
		/// La valeur de la colonne OrganizationID.
		/// </summary>
		public int OrganizationID
		{
			get
			{
				// OrganizationID is nullable (true in OrganizationIDCol). A null reads as
				// int.MinValue, so a caller cannot tell a null from a stored int.MinValue.
				return GetField<int>(C_ORGANIZATIONID, int.MinValue);
			}
			set
			{
				SetField<int>(C_ORGANIZATIONID, value, int.MinValue);
			}
		}
		#endregion
		#region Propriétés surchargées

		/// <summary>
		/// La valeur de la colonne RowID.
		/// </summary>
		public override Guid RowID
		{
			get
			{
				// RowID has no null marker in the setter, so Guid.Empty is written as a real
				// value. Only reading maps DBNull to Guid.Empty.
				return GetField<Guid>(C_ROWID, Guid.Empty);
			}
			set
			{
				SetField<Guid>(C_ROWID, value);
			}
		}

		/// <summary>
		/// La valeur de la colonne RowCreated.
		/// </summary>
		public override DateTime RowCreated
		{
			get
			{
				return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue);
			}
			set
			{
				SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue);
			}
		}

		/// <summary>
		/// La valeur de la colonne RowVersion.
		/// </summary>
		public override DateTime RowVersion
		{
			get
			{
				return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue);
			}
			set
			{
				SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue);
			}
		}

		/// <summary>
		/// La valeur de la colonne RowStatus.
		/// </summary>
		public override string RowStatus
		{
			get
			{
				return GetField<string>(C_ROWSTATUS, string.Empty);
			}
			set
			{
				// RowStatusCol has a maximum length of 1, so the status is a single character.
				SetField(C_ROWSTATUS, value, PivDeviceTable.RowStatusCol.MaximumLength);
			}
		}
		#endregion

		#region Méthodes objet recouvertes
		/// <summary>
		/// Retourne une chaîne de caractères représentant cette ligne.
		/// </summary>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder();
			// The output lists every column as "Name=value" separated by " | ", in the same order
			// as the SELECT. DateTime values use the current culture's format.
			result.Append("PivDevice Row");
			result.Append(" | " + C_PIVDEVICEID + "=");
			result.Append(this.PivDeviceID);
			result.Append(" | " + C_DEVICENAME + "=");
			result.Append(this.DeviceName);
			result.Append(" | " + C_ISDISABLED + "=");
			result.Append(this.IsDisabled);
			result.Append(" | " + C_SOFTWAREVERSION + "=");
			result.Append(this.SoftwareVersion);
			result.Append(" | " + C_LASTCONNECTED + "=");
			result.Append(this.LastConnected);
			result.Append(" | " + C_DEVICETYPE + "=");
			result.Append(this.DeviceType);
			result.Append(" | " + C_ISBIOBETRICSENABLED + "=");
			result.Append(this.IsBiobetricsEnabled);
			result.Append(" | " + C_DEVICEASSIGNMENT + "=");
			result.Append(this.DeviceAssignment);
			result.Append(" | " + C_ORGANIZATIONID + "=");
			result.Append(this.OrganizationID);
			result.Append(" | " + C_ROWID + "=");
			result.Append(this.RowID);
			result.Append(" | " + C_ROWCREATED + "=");
			result.Append(this.RowCreated);
			result.Append(" | " + C_ROWVERSION + "=");
			result.Append(this.RowVersion);
			result.Append(" | " + C_ROWSTATUS + "=");
			result.Append(this.RowStatus);
			return result.ToString();
		}
		#endregion
	}
}
