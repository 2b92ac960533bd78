using System;
using System.Text;
using System.Data;

namespace Elledor.DataAccess.Model.PIV
{
	/// <summary>
	/// Une ligne de la table 'PivPublisher'.
	/// </summary>
	public class PivPublisher : Elledor.DataAccess.Common.Row
	{
		/// <summary>
		/// Constructeur à partir d'une DataRow.
		/// </summary>
		public PivPublisher(Elledor.DataAccess.Common.Table table, DataRow row)
			: base(table, row) 
		{
		}

		#region Membres décrivant le type des champs de la ligne
		/// <summary>
		/// Le nom de la colonne PivPublisherID.
		/// </summary>
		public static readonly string C_PIVPUBLISHERID = "PivPublisherID";
		/// <summary>
		/// Le nom de la colonne URI.
		/// </summary>
		public static readonly string C_URI = "URI";
		/// <summary>
		/// Le nom de la colonne Filename.
		/// </summary>
		public static readonly string C_FILENAME = "Filename";
		/// <summary>
		/// Le nom de la colonne Issuer.
		/// </summary>
		public static readonly string C_ISSUER = "Issuer";
		/// <summary>
		/// Le nom de la colonne ExpireDate.
		/// </summary>
		public static readonly string C_EXPIREDATE = "ExpireDate";
		/// <summary>
		/// Le nom de la colonne Automatic.
		/// </summary>
		public static readonly string C_AUTOMATIC = "Automatic";
		/// <summary>
		/// Le nom de la colonne PollSeconds.
		/// </summary>
		public static readonly string C_POLLSECONDS = "PollSeconds";
		/// <summary>
		/// Le nom de la colonne LastModified.
		/// </summary>
		public static readonly string C_LASTMODIFIED = "LastModified";
		/// <summary>
		/// Le nom de la colonne PivSubscriberID.
		/// </summary>
		public static readonly string C_PIVSUBSCRIBERID = "PivSubscriberID";
		/// <summary>
		/// Le nom de la colonne Type.
		/// </summary>
		public static readonly string C_TYPE = "Type";
		/// <summary>
		/// Le nom de la colonne OrganizationID.
		/// </summary>
		public static readonly string C_ORGANIZATIONID = "OrganizationID";
		/// <summary>
		/// Le nom de la colonne LastDownload.
		/// </summary>
		public static readonly string C_LASTDOWNLOAD = "LastDownload";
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
		/// La valeur de la colonne PivPublisherID.
		/// </summary>
		public int PivPublisherID
		{
			get
			{
				// int.MinValue is the null marker both ways for the identity key.
				return GetField<int>(C_PIVPUBLISHERID, int.MinValue);
			}
			set
			{
				SetField<int>(C_PIVPUBLISHERID, value, int.MinValue);
			}
		}

		/// <summary>
		/// La valeur de la colonne URI.
		/// </summary>
		public string URI
		{
			get
			{
				return GetField<string>(C_URI, string.Empty);
			}
			set
			{
				// The length limit comes from PivPublisherTable.URICol, so the limit is defined in
				// one place.
				SetField(C_URI, value, PivPublisherTable.URICol.MaximumLength);
			}
		}

		/// <summary>
		/// La valeur de la colonne Filename.
		/// </summary>
		public string Filename
		{
			get
			{
				return GetField<string>(C_FILENAME, string.Empty);
			}
			set
			{
				SetField(C_FILENAME, value, PivPublisherTable.FilenameCol.MaximumLength);
			}
		}

		/// <summary>
		/// La valeur de la colonne Issuer.
		/// </summary>
		public string Issuer
		{
			get
			{
				return GetField<string>(C_ISSUER, string.Empty);
			}
			set
			{
				SetField(C_ISSUER, value, PivPublisherTable.IssuerCol.MaximumLength);
			}
		}

		/// <summary>
		/// La valeur de la colonne ExpireDate.
		/// </summary>
		public DateTime ExpireDate
		{
			get
			{
				// DateTime.MinValue stands for DBNull, and setting it writes DBNull.
				return GetField<DateTime>(C_EXPIREDATE, DateTime.MinValue);
			}
			set
			{
				SetField<DateTime>(C_EXPIREDATE, value, DateTime.MinValue);
			}
		}

		/// <summary>
		/// La valeur de la colonne Automatic.
		/// </summary>
		public bool Automatic
		{
			get
			{
				// DBNull reads as false. The constructor sets no default for this table, so a new
				// row keeps DBNull until it is assigned.
				return GetField<bool>(C_AUTOMATIC, false);
			}
			set
			{
				SetField<bool>(C_AUTOMATIC, value);
			}
		}

		/// <summary>
		/// La valeur de la colonne PollSeconds.
		/// </summary>
		public int PollSeconds
		{
			get
			{
				// A null poll interval reads as int.MinValue, not 0. Callers must test for
				// int.MinValue before using it as a duration.
				return GetField<int>(C_POLLSECONDS, int.MinValue);
			}
			set
			{
				SetField<int>(C_POLLSECONDS, value, int.MinValue);
			}
		}

		/// <summary>
		/// La valeur de la colonne LastModified.
		/// </summary>
		public DateTime LastModified
		{
			get
			{
				return GetField<DateTime>(C_LASTMODIFIED, DateTime.MinValue);
			}
			set
			{
				SetField<DateTime>(C_LASTMODIFIED, value, DateTime.MinValue);
			}
		}

		/// <summary>
		/// La valeur de la colonne PivSubscriberID.
		/// </summary>
		public int PivSubscriberID
		{
			get
			{
				return GetField<int>(C_PIVSUBSCRIBERID, int.MinValue);
			}
			set
			{
				SetField<int>(C_PIVSUBSCRIBERID, value, int.MinValue);
			}
		}

		/// <summary>
		/// La valeur de la colonne Type.
		/// </summary>
		public int Type
		{
			get
			{
				// Type is a plain int, and an unset or null value reads as int.MinValue.
				return GetField<int>(C_TYPE, int.MinValue);
			}
			set
			{
				SetField<int>(C_TYPE, value, int.MinValue);
			}
		}

		/// <summary>
		/// La valeur de la colonne OrganizationID.
		/// </summary>
		public int OrganizationID
		{
			get
			{
				return GetField<int>(C_ORGANIZATIONID, int.MinValue);
			}
			set
			{
				SetField<int>(C_ORGANIZATIONID, value, int.MinValue);
			}
		}

		/// <summary>
		/// La valeur de la colonne LastDownload.
		/// </summary>
		public DateTime LastDownload
		{
			get
			{
				// DateTime.MinValue means the value has never been set or is null.
				return GetField<DateTime>(C_LASTDOWNLOAD, DateTime.MinValue);
			}
			set
			{
				SetField<DateTime>(C_LASTDOWNLOAD, value, DateTime.MinValue);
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
				// Guid.Empty is written as it is, with no null mapping.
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
				// The maximum length comes from PivPublisherTable.RowStatusCol.
				SetField(C_ROWSTATUS, value, PivPublisherTable.RowStatusCol.MaximumLength);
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
			// The output lists every column as "Name=value" separated by " | ". Dates use the
			// current culture's format.
			result.Append("PivPublisher Row");
			result.Append(" | " + C_PIVPUBLISHERID + "=");
			result.Append(this.PivPublisherID);
			result.Append(" | " + C_URI + "=");
			result.Append(this.URI);
			result.Append(" | " + C_FILENAME + "=");
			result.Append(this.Filename);
			result.Append(" | " + C_ISSUER + "=");
			result.Append(this.Issuer);
			result.Append(" | " + C_EXPIREDATE + "=");
			result.Append(this.ExpireDate);
			result.Append(" | " + C_AUTOMATIC + "=");
			result.Append(this.Automatic);
			result.Append(" | " + C_POLLSECONDS + "=");
			result.Append(this.PollSeconds);
			result.Append(" | " + C_LASTMODIFIED + "=");
			result.Append(this.LastModified);
			result.Append(" | " + C_PIVSUBSCRIBERID + "=");
			result.Append(this.PivSubscriberID);
			result.Append(" | " + C_TYPE + "=");
			result.Append(this.Type);
			result.Append(" | " + C_ORGANIZATIONID + "=");
			result.Append(this.OrganizationID);
			result.Append(" | " + C_LASTDOWNLOAD + "=");
			result.Append(this.LastDownload);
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
