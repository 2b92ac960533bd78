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
	/// OAuthAccessToken view using early bound access.
	/// </summary>
	public class OAuthAccessTokenView : View
	{
		#region Constructors...

		/// <summary>
		/// Constructs a OAuthAccessTokenView.
		/// </summary>
		public OAuthAccessTokenView()
			: base("Incident", "OAuthAccessToken")
		{
		}

		#endregion

		#region Properties...

		/// <summary>
		/// Returns a collection of all of the rows in the OAuthAccessToken view.
		/// </summary>
		public IList<OAuthAccessTokenViewRow> Rows
		{
			get
			{
				// Each call wraps the current DataTable anew, so the list reflects whatever the
				// most recent Fill loaded; writes through it are refused by the wrapper's setter.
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
		/// <returns>An OAuthAccessTokenViewRow.</returns>
		public OAuthAccessTokenViewRow this[int index]
		{
			get
			{
				// Bounds are checked here so a bad index raises ArgumentOutOfRangeException
				// instead of whatever DataRowCollection would throw.
				if (0 <= index && index < DataTable.Rows.Count)
					return new OAuthAccessTokenViewRow(this, DataTable.Rows[index]);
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
			// Recycle runs before the select text is set, so a fill never mixes rows or a where
			// clause left over from an earlier Fill or FillBy call.
			Recycle();
			SelectCommandText = BuildSelection().ToString();
			// No where clause is set after Recycle, so this loads every token joined to its
			// client, client type, issuer and user.
			base.Fill();
		}

		/// <summary>
		/// Kill all Access Tokens for the Client Token based on the User.
		/// </summary>
		/// <param name="oAuthClientTokenID">OAuth Client Token ID</param>
		/// <param name="userID">User ID.</param>
		/// <param name="scope">Scope; when empty all scopes are killed.</param>
		public void KillByClientUser(
			int oAuthClientTokenID,
			int userID,
			string scope)
		{
			// Recycle the collection.
			Recycle();

			// Set the select command.
			SelectCommandText = BuildSelection().ToString();

			// Define the where clause.
			System.Text.StringBuilder whereText = new System.Text.StringBuilder();
			// The client token ID and the user ID are ints concatenated into the SQL text; only
			// the scope string goes through DataUtility.SqlString.
			whereText.Append(" WHERE");
			whereText.Append(" OAuthClientToken." + OAuthClientToken.C_OAUTHCLIENTTOKENID + " = " + oAuthClientTokenID);
			whereText.Append(" AND");
			whereText.Append(" [User]." + Elledor.DataAccess.Model.Incident.User.C_USERID + " = " + userID);

			// A null or empty scope adds no scope condition, so every scope for that client and
			// user is matched and deleted.
			if (!string.IsNullOrEmpty(scope))
			{
				whereText.Append(" AND");
				whereText.Append(" OAuthAccessToken." + OAuthAccessToken.C_SCOPE + " = " + DataUtility.SqlString(scope));
			}

			// The select runs before any delete, so the matching tokens are read from the joined
			// view. A token whose client, client type, issuer or user row is missing is dropped by
			// the inner joins and is never deleted here.
			SelectWhereText = whereText.ToString();

			// Fill the collection.
			base.Fill();

			// Delete.
			if (this.DataTable.Rows.Count > 0)
			{
				// Deletion is keyed on the AccessToken string rather than on the row ID, which is
				// the key DeleteByAccessToken takes.
				List<string> accessTokens = new List<string>();
				foreach (OAuthAccessTokenViewRow row in this.Rows)
				{
					accessTokens.Add(row.AccessToken);
				}

				OAuthAccessTokenTable oAuthAccessTokenTable = new OAuthAccessTokenTable();
				// The delete shares this view's transaction, so the read and the delete commit or
				// roll back together.
				oAuthAccessTokenTable.Transaction = this.Transaction;

				// The view's own rows are not refreshed after the delete, so Rows still lists the
				// tokens that were removed.
				oAuthAccessTokenTable.DeleteByAccessToken(accessTokens.ToArray());
			}
		}

		/// <summary>
		/// Fill the collection by the access token.
		/// </summary>
		/// <param name="access_token">Access token.</param>
		public void FillByAccessToken(
			string access_token)
		{
			// Recycle the collection.
			Recycle();

			// Get the access token.
			OAuthAccessTokenTable oAuthAccessTokenTable = new OAuthAccessTokenTable();
			// The lookup shares this view's transaction so it can see uncommitted rows written in
			// the same unit of work.
			oAuthAccessTokenTable.Transaction = this.Transaction;
			OAuthAccessToken oAuthAccessToken =
				oAuthAccessTokenTable.FillByAccessToken(access_token);

			// Get the data.
			if (oAuthAccessToken != null)
			{
				// Set the select command.
				SelectCommandText = BuildSelection().ToString();

				// Define the where clause.
				System.Text.StringBuilder whereText = new System.Text.StringBuilder();
				// Reached only when the token exists; otherwise the view stays empty after
				// Recycle, and callers can test Rows.Count for zero.
				whereText.Append(" WHERE");
				// The view is re-queried by the row's primary key rather than by the token string,
				// so the string is only matched once, in the table lookup.
				whereText.Append(" OAuthAccessToken." + OAuthAccessToken.C_OAUTHACCESSTOKENID + " = " + oAuthAccessToken.OAuthAccessTokenID);
				SelectWhereText = whereText.ToString();

				// Fill the collection.
				base.Fill();
			}
		}

		/// <summary>
		/// Fill the collection by the refresh token.
		/// </summary>
		/// <param name="refresh_token">Refresh token.</param>
		public void FillByRefreshToken(
			string refresh_token)
		{
			// Recycle the collection.
			Recycle();

			// Get the refresh token.
			OAuthAccessTokenTable oAuthAccessTokenTable = new OAuthAccessTokenTable();
			oAuthAccessTokenTable.Transaction = this.Transaction;
			OAuthAccessToken oAuthAccessToken =
				oAuthAccessTokenTable.FillByRefreshToken(refresh_token);

			// Get the data.
			if (oAuthAccessToken != null)
			{
				// Set the select command.
				SelectCommandText = BuildSelection().ToString();

				// Define the where clause.
				System.Text.StringBuilder whereText = new System.Text.StringBuilder();
				whereText.Append(" WHERE");
				// Same two-step lookup as FillByAccessToken: the refresh token resolves to a row
				// ID, and that ID selects the joined view row. An unknown refresh token leaves the
				// view empty.
				whereText.Append(" OAuthAccessToken." + OAuthAccessToken.C_OAUTHACCESSTOKENID + " = " + oAuthAccessToken.OAuthAccessTokenID);
				SelectWhereText = whereText.ToString();

				// Fill the collection.
				base.Fill();
			}
		}

		// Required by the Fill methods.
        private StringBuilder BuildSelection()
        {
            StringBuilder sql = new StringBuilder();
            // The column names selected here must match the C_ constants that
            // OAuthAccessTokenViewRow reads. Any column left out makes its property fall back to
            // that property's default.
            sql.Append("SELECT OAuthAccessToken." + OAuthAccessToken.C_OAUTHACCESSTOKENID);
            sql.Append(", OAuthAccessToken." + OAuthAccessToken.C_OAUTHCLIENTTOKENID);
            sql.Append(", OAuthAccessToken." + OAuthAccessToken.C_SCOPE);
            sql.Append(", OAuthAccessToken." + OAuthAccessToken.C_REFRESHTOKEN);
            sql.Append(", OAuthAccessToken." + OAuthAccessToken.C_REFRESHEXPIRES);
            sql.Append(", OAuthAccessToken." + OAuthAccessToken.C_REFRESHUSEREMAINING);
            sql.Append(", OAuthAccessToken." + OAuthAccessToken.C_REFRESHLASTUSED);
            sql.Append(", OAuthAccessToken." + OAuthAccessToken.C_ACCESSTOKEN);
            sql.Append(", OAuthAccessToken." + OAuthAccessToken.C_ACCESSEXPIRES);
            sql.Append(", OAuthAccessToken." + OAuthAccessToken.C_ACCESSUSEREMAINING);
            sql.Append(", OAuthAccessToken." + OAuthAccessToken.C_ACCESSKEEPALIVESECONDS);
            sql.Append(", OAuthAccessToken." + OAuthAccessToken.C_ACCESSLASTUSED);
            sql.Append(", OAuthAccessToken." + OAuthAccessToken.C_USERID);
            sql.Append(", OAuthClientToken." + OAuthClientToken.C_OAUTHCLIENTTYPEID);
            sql.Append(", OAuthClientToken." + OAuthClientToken.C_CLIENTTOKEN);
            sql.Append(", OAuthClientToken." + OAuthClientToken.C_CLIENTSECRETTOKEN);
            sql.Append(", OAuthClientToken." + OAuthClientToken.C_ISSUERID);
            sql.Append(", OAuthClientType." + OAuthClientType.C_CLIENTTYPE);
            sql.Append(", Issuer." + Issuer.C_OWNINGISSUER);
            sql.Append(", Issuer." + Issuer.C_NAME);
            sql.Append(", [User]." + Elledor.DataAccess.Model.Incident.User.C_PRIMARYORG);
            sql.Append(", [User]." + Elledor.DataAccess.Model.Incident.User.C_USERNAME);
            sql.Append(", [User]." + Elledor.DataAccess.Model.Incident.User.C_PASSWORD);
            sql.Append(", [User]." + Elledor.DataAccess.Model.Incident.User.C_INACTIVE);
            sql.Append(", [User]." + Elledor.DataAccess.Model.Incident.User.C_FULLNAME);
            sql.Append(" FROM");
            // TableName is bracketed because it is set by the base constructor and may clash with
            // a reserved word, as [User] does below.
            sql.Append(" [" + TableName + "]");
            sql.Append(" INNER JOIN OAuthClientToken ON");
            sql.Append(" OAuthAccessToken." + OAuthAccessToken.C_OAUTHCLIENTTOKENID);
            sql.Append(" =");
            sql.Append(" OAuthClientToken." + OAuthClientToken.C_OAUTHCLIENTTOKENID);
            sql.Append(" INNER JOIN OAuthClientType ON");
            sql.Append(" OAuthClientToken." + OAuthClientToken.C_OAUTHCLIENTTYPEID);
            sql.Append(" =");
            sql.Append(" OAuthClientType." + OAuthClientType.C_OAUTHCLIENTTYPEID);
            sql.Append(" INNER JOIN Issuer ON");
            sql.Append(" OAuthClientToken." + OAuthClientToken.C_ISSUERID);
            sql.Append(" =");
            sql.Append(" Issuer." + Issuer.C_ISSUERID);
            // This is an inner join on UserID, so a token with no matching user never appears in
            // this view.
            sql.Append(" INNER JOIN [User] ON");
            sql.Append(" OAuthAccessToken." + OAuthAccessToken.C_USERID);
            sql.Append(" =");
            sql.Append(" [User]." + Elledor.DataAccess.Model.Incident.User.C_USERID);
            return sql;
        }

		#endregion

		#region Strongly Typed Inner Classes...

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<OAuthAccessTokenViewRow>
		{
			public TypedReadOnlyTableWrapper(Table table)
				: base(table)
			{
			}

			public override OAuthAccessTokenViewRow this[int index]
			{
				get
				{
					// Unlike the view's own indexer, this does no bounds check; an out-of-range
					// index fails inside DataRowCollection.
					return new OAuthAccessTokenViewRow(this.Table, this.Table.DataTable.Rows[index]);
				}
				set
				{
					// The wrapper is read-only, and any attempt to assign a row goes to
					// NotSupported.
					NotSupported();
				}
			}
		}

		#endregion
	}
}
