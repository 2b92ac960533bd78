using System;
using System.Text;
using System.Data;

namespace Elledor.DataAccess.Model.PIV
{
	/// <summary>
	/// Une ligne de la table 'PivSetting'.
	/// </summary>
	public class PivSetting : Elledor.DataAccess.Common.Row
	{
		/// <summary>
		/// Constructeur à partir d'une DataRow.
		/// </summary>
		public PivSetting(Elledor.DataAccess.Common.Table table, DataRow row)
			: base(table, row) 
		{
		}

		#region Membres décrivant le type des champs de la ligne
		/// <summary>
		/// Le nom de la colonne PivSettingID.
		/// </summary>
		public static readonly string C_PIVSETTINGID = "PivSettingID";
		/// <summary>
		/// Le nom de la colonne Setting.
		/// </summary>
		public static readonly string C_SETTING = "Setting";
		/// <summary>
		/// Le nom de la colonne Value.
		/// </summary>
		public static readonly string C_VALUE = "Value";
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
		/// La valeur de la colonne PivSettingID.
		/// </summary>
		public int PivSettingID
		{
			get
			{
				// int.MinValue stands for a DBNull identity, so it cannot be used as a real key.
				return GetField<int>(C_PIVSETTINGID, int.MinValue);
			}
			set
			{
				SetField<int>(C_PIVSETTINGID, value, int.MinValue);
			}
		}

		/// <summary>
		/// La valeur de la colonne Setting.
		/// </summary>
		public string Setting
		{
			get
			{
				return GetField<string>(C_SETTING, string.Empty);
			}
			set
			{
				// The maximum length comes from PivSettingTable.SettingCol, so the limit is kept
				// on the table class.
				SetField(C_SETTING, value, PivSettingTable.SettingCol.MaximumLength);
			}
		}

		/// <summary>
		/// La valeur de la colonne Value.
		/// </summary>
		public string Value
		{
			get
			{
				// A null Value reads as an empty string, so a caller cannot tell it apart from an
				// empty stored value.
				return GetField<string>(C_VALUE, string.Empty);
			}
			set
			{
				// The maximum length comes from PivSettingTable.ValueCol.
				SetField(C_VALUE, value, PivSettingTable.ValueCol.MaximumLength);
			}
		}

		/// <summary>
		/// La valeur de la colonne OrganizationID.
		/// </summary>
		public int OrganizationID
		{
			get
			{
				// A null OrganizationID reads as int.MinValue, and writing int.MinValue stores
				// DBNull.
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
				return GetField<Guid>(C_ROWID, Guid.Empty);
			}
			set
			{
				// Guid.Empty is stored as a real value because the setter has no null marker.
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
				// The length limit comes from PivSettingTable.RowStatusCol.
				SetField(C_ROWSTATUS, value, PivSettingTable.RowStatusCol.MaximumLength);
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
			// The output lists every column as "Name=value" separated by " | ", in declaration
			// order.
			result.Append("PivSetting Row");
			result.Append(" | " + C_PIVSETTINGID + "=");
			result.Append(this.PivSettingID);
			result.Append(" | " + C_SETTING + "=");
			result.Append(this.Setting);
			result.Append(" | " + C_VALUE + "=");
			result.Append(this.Value);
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
