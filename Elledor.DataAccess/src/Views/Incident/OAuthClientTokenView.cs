using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
	/// <summary>
	/// Provides functionality to fill and access a collection of rows from the 
	/// OAuthClientToken view using early bound access.
	/// </summary>
	public class OAuthClientTokenView : View
	{
		#region Constructors...

		/// <summary>
		/// Constructs a OAuthClientTokenView.
		/// </summary>
		public OAuthClientTokenView()
			: base("Incident", "OAuthClientToken")
		{
		}

		#endregion

		#region Properties...

		/// <summary>
		/// Returns a collection of all of the rows in the OAuthClientToken view.
		/// </summary>
		public IList<OAuthClientTokenViewRow> Rows
		{
			get
			{
				// Each call makes a new wrapper over the current DataTable, so the list reflects
				// only the latest Fill.
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		/// <summary>
		/// Returns a single row of the result set.
		/// This property allows the 
		/// use of the typed rows when using a typed collection.
		/// All view columns are accessible using properties.
		/// </summary>
		/// <param name="index">The zero based index of the item.</param>
		/// <returns>An OAuthClientTokenViewRow.</returns>
		public OAuthClientTokenViewRow this[int index]
		{
			get
			{
				// Out-of-range indexes raise ArgumentOutOfRangeException here before the
				// DataRowCollection is touched.
				if (0 <= index && index < DataTable.Rows.Count)
					return new OAuthClientTokenViewRow(this, DataTable.Rows[index]);
				else
					throw new ArgumentOutOfRangeException();
			}
		}

		#endregion

		#region Methods...

		/// <summary>
		/// Fills the collection.
		/// </summary>
		public void Fill()
		{
			Recycle();
			SelectCommandText = BuildSelection().ToString();
			base.Fill();
		}

		/// <summary>
		/// Fills the collection with the owning issuer's login clients.
		/// </summary>
		public void FillByOwnerLogin()
		{
			Recycle();
			SelectCommandText = BuildSelection().ToString();

			// Define the where clause.
			System.Text.StringBuilder whereText = new System.Text.StringBuilder();
			whereText.Append(" WHERE");
			// OwningIssuer is a bit column, so "= 1" selects only issuers flagged as owning.
			whereText.Append(" Issuer." + Issuer.C_OWNINGISSUER + " = 1");
			whereText.Append(" AND");
			// The client type is matched against a literal string; a row spelled any other way is
			// not found, and the method returns zero rows.
			whereText.Append(" OAuthClientType." + OAuthClientType.C_CLIENTTYPE + " = " + "'com.dalsator.login'");

			SelectWhereText = whereText.ToString();

			// Fill the collection.
			base.Fill();
		}

		/// <summary>
		/// Fills the collection with the owning issuer's print service clients.
		/// </summary>
		public void FillByOwnerPrint()
		{
			Recycle();
			SelectCommandText = BuildSelection().ToString();

			// Define the where clause.
			System.Text.StringBuilder whereText = new System.Text.StringBuilder();
			whereText.Append(" WHERE");
			whereText.Append(" Issuer." + Issuer.C_OWNINGISSUER + " = 1");
			whereText.Append(" AND");
			whereText.Append(" OAuthClientType." + OAuthClientType.C_CLIENTTYPE + " = " + "'com.dalsator.service.print'");

			SelectWhereText = whereText.ToString();

			// Fill the collection.
			base.Fill();
		}

		/// <summary>
		/// Fills the collection by client identifier.
		/// </summary>
		/// <param name="client_id">Client ID.</param>
		/// <param name="client_secret">Client secret.</param>
		public void FillByClientID(
			string client_id,
			string client_secret)
		{
			Recycle();
			SelectCommandText = BuildSelection().ToString();

			// Define the where clause.
			System.Text.StringBuilder whereText = new System.Text.StringBuilder();
			whereText.Append(" WHERE");
			// Client ID and secret are passed through DataUtility.SqlString before they are
			// concatenated. Both must match exactly, so a wrong secret yields an empty view rather
			// than an error.
			whereText.Append(" OAuthClientToken." + OAuthClientToken.C_CLIENTTOKEN + " = " + DataUtility.SqlString(client_id));
			whereText.Append(" AND");
			whereText.Append(" OAuthClientToken." + OAuthClientToken.C_CLIENTSECRETTOKEN + " = " + DataUtility.SqlString(client_secret));

			SelectWhereText = whereText.ToString();

			// Fill the collection.
			base.Fill();
		}

		/// <summary>
		/// Fills the collection using the primary key.
		/// </summary>
		public void FillByPK(int oAuthClientTokenID)
		{
			Recycle();
			SelectCommandText = BuildSelection().ToString();

			// Define the where clause.
			System.Text.StringBuilder whereText = new System.Text.StringBuilder();
			whereText.Append(" WHERE");
			// The key is an int, so it is concatenated directly. A key with no row, or one whose
			// type or issuer row is missing, leaves the view empty.
			whereText.Append(" OAuthClientToken." + OAuthClientToken.C_OAUTHCLIENTTOKENID + " = " + oAuthClientTokenID);

			SelectWhereText = whereText.ToString();

			// Fill the collection.
			base.Fill();
		}

		// Required by the Fill methods.
        private StringBuilder BuildSelection()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT OAuthClientToken." + OAuthClientToken.C_OAUTHCLIENTTOKENID);
            sql.Append(", OAuthClientToken." + OAuthClientToken.C_OAUTHCLIENTTYPEID);
            sql.Append(", OAuthClientToken." + OAuthClientToken.C_CLIENTTOKEN);
            sql.Append(", OAuthClientToken." + OAuthClientToken.C_CLIENTSECRETTOKEN);
            sql.Append(", OAuthClientToken." + OAuthClientToken.C_ISSUERID);
            sql.Append(", OAuthClientToken." + OAuthClientToken.C_USERID);
            sql.Append(", OAuthClientType." + OAuthClientType.C_CLIENTTYPE);
            sql.Append(", OAuthClientType." + OAuthClientType.C_REFRESHTOKENEXPIRESSECONDS);
            sql.Append(", OAuthClientType." + OAuthClientType.C_REFRESHTOKENMAXUSE);
            sql.Append(", OAuthClientType." + OAuthClientType.C_ACCESSTOKENEXPIRESSECONDS);
            sql.Append(", OAuthClientType." + OAuthClientType.C_ACCESSTOKENMAXUSE);
            sql.Append(", OAuthClientType." + OAuthClientType.C_ACCESSKEEPALIVESECONDS);
            // RequiresLogin is selected twice, under the aliases IssuerRequiresLogin and
            // UserRequiresLogin, so both names carry the same client-type value. The row class
            // must read these alias names, not the bare column names.
            sql.Append(", OAuthClientType." + OAuthClientType.C_REQUIRESLOGIN + " as Issuer" + global::Elledor.DataAccess.Model.Incident.OAuthClientType.C_REQUIRESLOGIN);
            // Scope is returned under the alias IssuerScope, not under its own column name.
            sql.Append(", OAuthClientType." + OAuthClientType.C_SCOPE + " as Issuer" + global::Elledor.DataAccess.Model.Incident.OAuthClientType.C_SCOPE);
            sql.Append(", Issuer." + Issuer.C_OWNINGISSUER);
            sql.Append(", Issuer." + Issuer.C_NAME);
            sql.Append(", [User]." + Elledor.DataAccess.Model.Incident.User.C_PRIMARYORG);
            sql.Append(", [User]." + Elledor.DataAccess.Model.Incident.User.C_USERNAME);
            sql.Append(", [User]." + Elledor.DataAccess.Model.Incident.User.C_PASSWORD);
            sql.Append(", [User]." + Elledor.DataAccess.Model.Incident.User.C_INACTIVE);
            sql.Append(", [User]." + Elledor.DataAccess.Model.Incident.User.C_FULLNAME);
            sql.Append(", OAuthClientType." + OAuthClientType.C_REQUIRESLOGIN + " as User" + global::Elledor.DataAccess.Model.Incident.OAuthClientType.C_REQUIRESLOGIN);
            sql.Append(" FROM");
            sql.Append(" [" + TableName + "]");
            sql.Append(" INNER JOIN OAuthClientType ON");
            sql.Append(" OAuthClientToken." + OAuthClientToken.C_OAUTHCLIENTTYPEID);
            sql.Append(" =");
            sql.Append(" OAuthClientType." + OAuthClientType.C_OAUTHCLIENTTYPEID);
            sql.Append(" INNER JOIN Issuer ON");
            sql.Append(" OAuthClientToken." + OAuthClientToken.C_ISSUERID);
            sql.Append(" =");
            sql.Append(" Issuer." + Issuer.C_ISSUERID);
            // This is a LEFT join, so clients with no UserID are still returned. For those rows
            // every [User] column is null.
            sql.Append(" LEFT JOIN [User] ON");
            sql.Append(" OAuthClientToken." + OAuthClientToken.C_USERID);
            sql.Append(" =");
            sql.Append(" [User]." + Elledor.DataAccess.Model.Incident.User.C_USERID);
			return sql;
        }

		#endregion

		#region Strongly Typed Inner Classes...

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<OAuthClientTokenViewRow>
		{
			public TypedReadOnlyTableWrapper(Table table)
				: base(table)
			{
			}

			public override OAuthClientTokenViewRow this[int index]
			{
				get
				{
					return new OAuthClientTokenViewRow(this.Table, this.Table.DataTable.Rows[index]);
				}
				set
				{
					// The wrapper is read-only, and assigning a row goes to NotSupported.
					NotSupported();
				}
			}
		}

		#endregion
	}
}
