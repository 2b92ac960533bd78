/*
 * Maps the Incident model's OAuthAccessToken table onto the shared Table base class. The static
 * constructor builds the column descriptors, the SQL texts and a name-to-column lookup once, and
 * each instance copies them and adds matching typed columns to its in-memory DataTable. The token
 * lookups call Recycle, set one parameterised filter and fill, then check the first row's expiry,
 * use count and keep-alive. A valid token has its use recorded; an invalid one is stripped or
 * deleted and null is returned. Cleanup runs bulk SQL over IssuerInvite and this table inside the
 * instance's Transaction, opening its own connection only when none is set.
 */
#pragma warning disable 1591

namespace Elledor.DataAccess.Model.Incident
{
	using System;

	public class OAuthAccessTokenTable : Elledor.DataAccess.Common.Table
	{
		/// <summary>
		/// Passed to the base constructor; the identity column and the single primary-key column
		/// are both OAuthAccessTokenID.
		/// </summary>
		private static readonly string _model;
		private static readonly string _tableName;
		private static readonly string _identityColumn;
		private static readonly string[] _primaryKeyColumns;

		/// <summary>
		/// Column descriptors are built once in the static constructor and shared by every
		/// instance; the parameter builders and the token filters use them.
		/// </summary>
		internal static readonly Elledor.DataAccess.Common.Column OAuthAccessTokenIDCol;
		internal static readonly Elledor.DataAccess.Common.Column OAuthClientTokenIDCol;
		internal static readonly Elledor.DataAccess.Common.Column ScopeCol;
		internal static readonly Elledor.DataAccess.Common.Column RefreshTokenCol;
		internal static readonly Elledor.DataAccess.Common.Column RefreshExpiresCol;
		internal static readonly Elledor.DataAccess.Common.Column RefreshUseRemainingCol;
		internal static readonly Elledor.DataAccess.Common.Column RefreshLastUsedCol;
		internal static readonly Elledor.DataAccess.Common.Column AccessTokenCol;
		internal static readonly Elledor.DataAccess.Common.Column AccessExpiresCol;
		internal static readonly Elledor.DataAccess.Common.Column AccessUseRemainingCol;
		internal static readonly Elledor.DataAccess.Common.Column AccessKeepAliveSecondsCol;
		internal static readonly Elledor.DataAccess.Common.Column AccessLastUsedCol;
		internal static readonly Elledor.DataAccess.Common.Column UserIDCol;
		internal static readonly Elledor.DataAccess.Common.Column RowIDCol;
		internal static readonly Elledor.DataAccess.Common.Column RowCreatedCol;
		internal static readonly Elledor.DataAccess.Common.Column RowVersionCol;
		internal static readonly Elledor.DataAccess.Common.Column RowStatusCol;

		/// <summary>
		/// Keyed by the column-name constants and handed to each instance as its Columns; GetColumn
		/// reads it for lookups by name.
		/// </summary>
		internal static readonly System.Collections.Generic.IDictionary<string, Elledor.DataAccess.Common.Column> ColumnsDict;

		/// <summary>
		/// The INSERT, UPDATE and DELETE texts name their values with the same "@"-prefixed
		/// parameter names that the column descriptors carry.
		/// </summary>
		private static readonly string _selectCommandText;
		private static readonly string _insertCommandText;
		private static readonly string _updateCommandText;
		private static readonly string _deleteCommandText;

    /// <summary>
    /// A null cf marks that the caller owns the Transaction. In that case nothing here commits,
    /// rolls back or returns the connection, so the statements take effect only when the caller
    /// commits.
    /// </summary>
    public void Cleanup()
    {
			Elledor.DataAccess.Common.ConnectionFactory cf = null;
			System.Data.Common.DbConnection conn = null;
			// With no open transaction, this method opens a connection, starts a transaction and
			// stores it in Transaction; the finally block then commits it and returns the
			// connection.
			if (Transaction == null)
			{
				cf = new Elledor.DataAccess.Common.ConnectionFactory(this.Model);
				conn = cf.Open();
				Transaction = conn.BeginTransaction();
			}
			else
				conn = Transaction.Connection;

			try
			{
				// One timestamp is taken so every statement compares against the same instant. Its
				// "s" format has no offset and is compared with the stored UTC values.
				var dt = DateTime.UtcNow;

				// The statements run in list order. IssuerInvite rows with expires before now go
				// first, then the access-token rules, then the refresh-token rules.
				var delsqls = new System.Collections.Generic.List<string>();

				// Cleanup expired IssuerInvites

				var delsql = string.Format("DELETE FROM {0} WHERE {1} < '{2}'", "IssuerInvite", IssuerInvite.C_EXPIRES, dt.ToString("s"));
				delsqls.Add(delsql);

				// Cleanup expired Access Tokens (not Refresh Tokens)
				// (due to AccessExpires, which is the first condition when checking for validity, checking AccessExpires and RefreshExpires)
				delsql = string.Format("DELETE FROM {0} WHERE {1} IS NULL AND {2} IS NOT NULL AND {3} < '{4}'", this.TableName, OAuthAccessToken.C_REFRESHTOKEN, OAuthAccessToken.C_ACCESSTOKEN, OAuthAccessToken.C_ACCESSEXPIRES, dt.ToString("s")); // timestamps stored as UTC in database and here DateTime.UtcNow
				// These three DELETEs touch only rows that have an access token but no refresh
				// token, so the whole row is removed once the access token is dead.
				delsqls.Add(delsql);
				// (due to AccessUseRemaining, which is the second condition when checking for validity, checking AccessExpires and RefreshExpires)
				delsql = string.Format("DELETE FROM {0} WHERE {1} IS NULL AND {2} IS NOT NULL AND {3} = 0", this.TableName, OAuthAccessToken.C_REFRESHTOKEN, OAuthAccessToken.C_ACCESSTOKEN, OAuthAccessToken.C_ACCESSUSEREMAINING);
				delsqls.Add(delsql);
				// (due to AccessKeepAliveSeconds, which is the third condition when checking for validity, checking AccessExpires and RefreshExpires)
				delsql = string.Format("DELETE FROM {0} WHERE {1} IS NULL AND {2} IS NOT NULL AND {3} > 0 AND DATEADD(second, {3}, {4}) < '{5}'", this.TableName, OAuthAccessToken.C_REFRESHTOKEN, OAuthAccessToken.C_ACCESSTOKEN, OAuthAccessToken.C_ACCESSKEEPALIVESECONDS, OAuthAccessToken.C_ACCESSLASTUSED, dt.ToString("s")); // timestamps stored as UTC in database and here DateTime.UtcNow
				// The T-SQL DATEADD adds the keep-alive to the last use. A row last used at
				// 10:00:00 with 600 seconds is removed once now passes 10:10:00. A keep-alive of 0
				// or less never matches.
				delsqls.Add(delsql);

				// Cleanup expired Access Tokens (not Refresh Tokens)
				// (due to AccessExpires, which is the first condition when checking for validity, checking AccessExpires and RefreshExpires)
				delsql = string.Format("UPDATE {0} SET {2} = NULL WHERE {1} IS NOT NULL AND {2} IS NOT NULL AND {3} < '{4}'", this.TableName, OAuthAccessToken.C_REFRESHTOKEN, OAuthAccessToken.C_ACCESSTOKEN, OAuthAccessToken.C_ACCESSEXPIRES, dt.ToString("s")); // timestamps stored as UTC in database and here DateTime.UtcNow
				// These UPDATEs handle rows that also hold a refresh token. They clear only
				// AccessToken, so the refresh token stays usable, just as GetAccessToken does for
				// an invalid access token.
				delsqls.Add(delsql);
				// (due to AccessUseRemaining, which is the second condition when checking for validity, checking AccessExpires and RefreshExpires)
				delsql = string.Format("UPDATE {0} SET {2} = NULL WHERE {1} IS NOT NULL AND {2} IS NOT NULL AND {3} = 0", this.TableName, OAuthAccessToken.C_REFRESHTOKEN, OAuthAccessToken.C_ACCESSTOKEN, OAuthAccessToken.C_ACCESSUSEREMAINING);
				delsqls.Add(delsql);
				// (due to AccessKeepAliveSeconds, which is the third condition when checking for validity, checking AccessExpires and RefreshExpires)
				delsql = string.Format("UPDATE {0} SET {2} = NULL WHERE {1} IS NOT NULL AND {2} IS NOT NULL AND {3} > 0 AND DATEADD(second, {3}, {4}) < '{5}'", this.TableName, OAuthAccessToken.C_REFRESHTOKEN, OAuthAccessToken.C_ACCESSTOKEN, OAuthAccessToken.C_ACCESSKEEPALIVESECONDS, OAuthAccessToken.C_ACCESSLASTUSED, dt.ToString("s")); // timestamps stored as UTC in database and here DateTime.UtcNow
				delsqls.Add(delsql);

				// Cleanup expired Refresh Tokens (not Access Tokens)
				// (due to RefreshExpires, which is the first condition when checking for validity, checking AccessExpires and RefreshExpires)
				delsql = string.Format("DELETE FROM {0} WHERE {1} IS NOT NULL AND {2} IS NULL AND {3} < '{4}'", this.TableName, OAuthAccessToken.C_REFRESHTOKEN, OAuthAccessToken.C_ACCESSTOKEN, OAuthAccessToken.C_REFRESHEXPIRES, dt.ToString("s")); // timestamps stored as UTC in database and here DateTime.UtcNow
				// These DELETEs need AccessToken to be NULL. Because the UPDATEs above run first,
				// a row whose access token expired in this same run already has a NULL access
				// token and is caught here too. A row that still holds a live access token keeps
				// its refresh token even when that has expired.
				delsqls.Add(delsql);
				// (due to RefreshUseRemaining which is the second condition when checking for validity, checking RefreshExpires - there is no condition three checking AccessLastUsed)
				delsql = string.Format("DELETE FROM {0} WHERE {1} IS NOT NULL AND {2} IS NULL AND {3} = 0", this.TableName, OAuthAccessToken.C_REFRESHTOKEN, OAuthAccessToken.C_ACCESSTOKEN, OAuthAccessToken.C_REFRESHUSEREMAINING);
				delsqls.Add(delsql);

				// One command object is reused for every statement, so each one runs on the same
				// connection and inside the same Transaction.
				var delCommand = conn.CreateCommand();
				delCommand.Transaction = Transaction;
				foreach (var delString in delsqls)
				{
					delCommand.CommandText = delString;
					delCommand.ExecuteNonQuery();
				}
			}
			catch (System.Exception ex)
			{
				// On failure, only a transaction opened here is rolled back and its connection
				// returned. Setting cf to null stops the finally block from committing afterwards.
				// A caller-owned transaction is left untouched for the caller to handle.
				if (cf != null)
				{
					try { Transaction.Rollback(); } catch { }
					Transaction = null;
					cf.ReturnConnection(conn);
					cf = null;
				}
				throw ex;
			}
			finally
			{
				// Reached only on success, or when the caller owns the transaction; in the second
				// case this block does nothing.
				if (cf != null)
				{
					Transaction.Commit();
					Transaction = null;
					cf.ReturnConnection(conn);
				}
			}
    }

    /// <summary>
    /// Reads a token without consuming it: the use count is not checked or decremented. An invalid
    /// token is still stripped or deleted, and null is returned.
    /// </summary>
    public OAuthAccessToken FillByAccessToken(string accesstoken)
		{
			return GetAccessToken(accesstoken, false);
    }

    /// <summary>
    /// Consumes one use of the token and stamps AccessLastUsed, saving both through Update.
    /// </summary>
    public OAuthAccessToken ValidateAccessToken(string accesstoken)
    {
			return GetAccessToken(accesstoken, true);
		}

    /// <summary>
    /// Filters on the AccessToken column and considers only the first row that comes back. It
    /// returns null when nothing matches or the token is invalid, and otherwise returns the row
    /// wrapper.
    /// </summary>
    private OAuthAccessToken GetAccessToken(string accesstoken, bool forTokenUse)
		{
			this.Recycle();

			var accessTokenParam = new Elledor.DataAccess.Common.Parameter(AccessTokenCol, accesstoken);
			AddSelectParameter(accessTokenParam);

			// The filter text is replaced rather than appended to, and the token value goes in
			// through the added select parameter.
			this.SelectWhereText = " WHERE " + accessTokenParam.Clause;

			this.Fill();

			OAuthAccessToken oauthaccesstoken = null;

			if (this.DataTable.Rows.Count > 0)
			{
				oauthaccesstoken = this[0];
				if (!IsValidAccessToken(oauthaccesstoken, forTokenUse))
				{
					// A row that still holds a refresh token keeps it, and only AccessToken is
					// cleared. A row with no refresh token is marked for deletion; Update then
					// writes either change.
					if (!String.IsNullOrEmpty(oauthaccesstoken.RefreshToken))
						oauthaccesstoken.AccessToken = null;
					else
						this.DataTable.Rows[0].Delete();

					this.Update();
					// Recycle is called after the write-back, and before returning null.
					this.Recycle();

					return null;
				}
			}

			if (oauthaccesstoken != null && forTokenUse)
			{
				// A count of 3 becomes 2 here, and a count of 1 becomes 0, so the next
				// ValidateAccessToken call rejects the token. A count of 0 never reaches this line
				// because validation already failed. A negative count is never decremented and
				// never equals 0, so it sets no use limit.
				oauthaccesstoken.AccessLastUsed = DateTime.UtcNow;
				if (oauthaccesstoken.AccessUseRemaining > 0)
					oauthaccesstoken.AccessUseRemaining--;
				// Writes AccessLastUsed and the decremented count back in one Update.
				this.Update();
			}

			return oauthaccesstoken;
		}

    /// <summary>
    /// Reads a refresh token without recording its use. IsValidRefreshToken still checks the use
    /// count here, so an exhausted refresh token is deleted even on a plain read.
    /// </summary>
    public OAuthAccessToken FillByRefreshToken(string refreshtoken)
		{
			return GetRefreshToken(refreshtoken, false);
    }

    public OAuthAccessToken ValidateRefreshToken(string refreshtoken)
    {
			return GetRefreshToken(refreshtoken, true);
		}

    /// <summary>
    /// Works like GetAccessToken, but an invalid refresh token always deletes the whole row,
    /// including any access token it still carries.
    /// </summary>
    private OAuthAccessToken GetRefreshToken(string refreshtoken, bool forTokenUse)
		{
			this.Recycle();

			var refreshTokenParam = new Elledor.DataAccess.Common.Parameter(RefreshTokenCol, refreshtoken);
			AddSelectParameter(refreshTokenParam);

			this.SelectWhereText = " WHERE " + refreshTokenParam.Clause;

			this.Fill();

			OAuthAccessToken oauthaccesstoken = null;

			if (this.DataTable.Rows.Count > 0)
			{
				oauthaccesstoken = this[0];
				if (!IsValidRefreshToken(oauthaccesstoken))
				{
					this.DataTable.Rows[0].Delete();
					this.Update();
					this.Recycle();

					return null;
				}
			}

			if (oauthaccesstoken != null && forTokenUse)
			{
				// Same counting as the access path. A count of 1 becomes 0, so the next validation
				// fails and deletes the row; negative counts stay unchanged and set no use limit.
				oauthaccesstoken.RefreshLastUsed = DateTime.UtcNow;
				if (oauthaccesstoken.RefreshUseRemaining > 0)
					oauthaccesstoken.RefreshUseRemaining--;
				this.Update();
			}

			return oauthaccesstoken;
		}

    /// <summary>
    /// The checks run in order: a token must be present, then have uses left, then be before its
    /// expiry, then be within its keep-alive. The first check that fails returns false.
    /// </summary>
    public bool IsValidAccessToken(OAuthAccessToken oAuthAccessToken, bool forTokenUse)
    {
			if (String.IsNullOrEmpty(oAuthAccessToken.AccessToken))
			{
				return false;
			}

			// A count of 0 fails only when forTokenUse is true. This lets FillByAccessToken still
			// read a token whose uses are exhausted.
			if (oAuthAccessToken.AccessUseRemaining == 0 && forTokenUse)
			{
				return false;
			}

			// DateTime.MinValue means no expiry was set. The comparison uses <=, so a token whose
			// expiry equals now is already invalid, while the Cleanup SQL with its strict < would
			// keep it one more run.
			if (oAuthAccessToken.AccessExpires != DateTime.MinValue)
			{
				if (oAuthAccessToken.AccessExpires <= DateTime.UtcNow)
				{
					return false;
				}
			}

			// A keep-alive of 0 or less disables this check. With a keep-alive of 300 and a last
			// use at 10:00:00, the token fails from 10:05:00 on.
			if (oAuthAccessToken.AccessKeepAliveSeconds > 0)
			{
				if (oAuthAccessToken.AccessLastUsed.AddSeconds(oAuthAccessToken.AccessKeepAliveSeconds) <= DateTime.UtcNow)
				{
					return false;
				}
			}

			return true;
		}

    /// <summary>
    /// Refresh tokens have no keep-alive check. The use count is always checked, whatever the
    /// caller is doing.
    /// </summary>
    public bool IsValidRefreshToken(OAuthAccessToken oAuthAccessToken)
    {
			if (String.IsNullOrEmpty(oAuthAccessToken.RefreshToken))
			{
				return false;
			}

			if (oAuthAccessToken.RefreshUseRemaining == 0)
			{
				return false;
			}

			if (oAuthAccessToken.RefreshExpires != DateTime.MinValue)
			{
				if (oAuthAccessToken.RefreshExpires <= DateTime.UtcNow)
				{
					return false;
				}
			}

			return true;
		}

    /// <summary>
    /// Loads all rows for the given user IDs, marks each one deleted, and sends the deletes in one
    /// Update. When the helper returns null or an empty string, nothing is filled or updated.
    /// </summary>
    public void DeleteByUserID(int[] userids)
    {
			this.Recycle();

			// The IN clause is built as text by DataUtility rather than through select parameters.
			var userIDinArray = Elledor.DataAccess.Common.DataUtility.ArrayToSQLInString(OAuthAccessTokenTable.UserIDCol.Name, userids);
			if (!String.IsNullOrEmpty(userIDinArray))
			{
				this.SelectWhereText = " WHERE " + userIDinArray;
				this.Fill();
				if (this.DataTable.Rows.Count > 0)
					for (int i = 0; i < this.DataTable.Rows.Count; i++)
						this.DataTable.Rows[i].Delete();
				this.Update();
			}
    }

    /// <summary>
    /// Same flow as DeleteByUserID, keyed on the AccessToken column instead of UserID.
    /// </summary>
    public void DeleteByAccessToken(string[] accessTokens)
    {
			this.Recycle();

			var accessTokenInArray = Elledor.DataAccess.Common.DataUtility.ArrayToSQLInString(OAuthAccessTokenTable.AccessTokenCol.Name, accessTokens);
			if (!String.IsNullOrEmpty(accessTokenInArray))
			{
				this.SelectWhereText = " WHERE " + accessTokenInArray;
				this.Fill();
				if (this.DataTable.Rows.Count > 0)
					for (int i = 0; i < this.DataTable.Rows.Count; i++)
						this.DataTable.Rows[i].Delete();
				this.Update();
			}
		}

		/// <summary>
		/// Runs once per process, before any instance exists; it sets every static field that the
		/// instance constructor copies.
		/// </summary>
		static OAuthAccessTokenTable()
		{
			_model = "Incident";
			_tableName = "OAuthAccessToken";
			_identityColumn = OAuthAccessToken.C_OAUTHACCESSTOKENID;
			_primaryKeyColumns = new string[]
			{
			OAuthAccessToken.C_OAUTHACCESSTOKENID,
			};

			// Each descriptor gets its column name, its .NET type name and an "@"-prefixed
			// parameter name that matches the placeholders in the SQL texts below.
			OAuthAccessTokenIDCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_OAUTHACCESSTOKENID, "Int32", "@" + OAuthAccessToken.C_OAUTHACCESSTOKENID, false, 0, false);
			OAuthClientTokenIDCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_OAUTHCLIENTTOKENID, "Int32", "@" + OAuthAccessToken.C_OAUTHCLIENTTOKENID, false, 0, false);
			ScopeCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_SCOPE, "String", "@" + OAuthAccessToken.C_SCOPE, true, 256, false);
			RefreshTokenCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_REFRESHTOKEN, "String", "@" + OAuthAccessToken.C_REFRESHTOKEN, true, 36, false);
			RefreshExpiresCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_REFRESHEXPIRES, "DateTime", "@" + OAuthAccessToken.C_REFRESHEXPIRES, true, 0, false);
			RefreshUseRemainingCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_REFRESHUSEREMAINING, "Int32", "@" + OAuthAccessToken.C_REFRESHUSEREMAINING, true, 0, false);
			RefreshLastUsedCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_REFRESHLASTUSED, "DateTime", "@" + OAuthAccessToken.C_REFRESHLASTUSED, true, 0, false);
			AccessTokenCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_ACCESSTOKEN, "String", "@" + OAuthAccessToken.C_ACCESSTOKEN, true, 36, false);
			AccessExpiresCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_ACCESSEXPIRES, "DateTime", "@" + OAuthAccessToken.C_ACCESSEXPIRES, true, 0, false);
			AccessUseRemainingCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_ACCESSUSEREMAINING, "Int32", "@" + OAuthAccessToken.C_ACCESSUSEREMAINING, true, 0, false);
			AccessKeepAliveSecondsCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_ACCESSKEEPALIVESECONDS, "Int32", "@" + OAuthAccessToken.C_ACCESSKEEPALIVESECONDS, true, 0, false);
			AccessLastUsedCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_ACCESSLASTUSED, "DateTime", "@" + OAuthAccessToken.C_ACCESSLASTUSED, true, 0, false);
			UserIDCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_USERID, "Int32", "@" + OAuthAccessToken.C_USERID, false, 0, false);
			RowIDCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_ROWID, "Guid", "@" + OAuthAccessToken.C_ROWID, false, 0, false);
			RowCreatedCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_ROWCREATED, "DateTime", "@" + OAuthAccessToken.C_ROWCREATED, false, 0, false);
			RowVersionCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_ROWVERSION, "DateTime", "@" + OAuthAccessToken.C_ROWVERSION, false, 0, false);
			RowStatusCol = new Elledor.DataAccess.Common.Column(OAuthAccessToken.C_ROWSTATUS, "String", "@" + OAuthAccessToken.C_ROWSTATUS, false, 1, false);

			ColumnsDict = new System.Collections.Generic.Dictionary<string, Elledor.DataAccess.Common.Column>();

			// The SELECT lists the 17 columns in the same order as ColumnOrdinal and the
			// constructor's DataTable columns. The INSERT leaves out OAuthAccessTokenID because it
			// is the identity column, and the UPDATE and DELETE key on it.
			_selectCommandText = "SELECT OAuthAccessTokenID, OAuthClientTokenID, Scope, RefreshToken, RefreshExpires, RefreshUseRemaining, RefreshLastUsed, AccessToken, AccessExpires, AccessUseRemaining, AccessKeepAliveSeconds, AccessLastUsed, UserID, RowID, RowCreated, RowVersion, RowStatus FROM OAuthAccessToken";
			_insertCommandText = "INSERT INTO OAuthAccessToken(OAuthClientTokenID, Scope, RefreshToken, RefreshExpires, RefreshUseRemaining, RefreshLastUsed, AccessToken, AccessExpires, AccessUseRemaining, AccessKeepAliveSeconds, AccessLastUsed, UserID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@OAuthClientTokenID, @Scope, @RefreshToken, @RefreshExpires, @RefreshUseRemaining, @RefreshLastUsed, @AccessToken, @AccessExpires, @AccessUseRemaining, @AccessKeepAliveSeconds, @AccessLastUsed, @UserID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
			_updateCommandText = "UPDATE OAuthAccessToken SET OAuthClientTokenID = @OAuthClientTokenID, Scope = @Scope, RefreshToken = @RefreshToken, RefreshExpires = @RefreshExpires, RefreshUseRemaining = @RefreshUseRemaining, RefreshLastUsed = @RefreshLastUsed, AccessToken = @AccessToken, AccessExpires = @AccessExpires, AccessUseRemaining = @AccessUseRemaining, AccessKeepAliveSeconds = @AccessKeepAliveSeconds, AccessLastUsed = @AccessLastUsed, UserID = @UserID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE OAuthAccessTokenID = @OAuthAccessTokenID";
			_deleteCommandText = "DELETE FROM OAuthAccessToken WHERE OAuthAccessTokenID = @OAuthAccessTokenID";

			// Each key is the same name constant used to build its column, so GetColumn finds
			// descriptors by their database column name.
			ColumnsDict[OAuthAccessToken.C_OAUTHACCESSTOKENID] = OAuthAccessTokenIDCol;
			ColumnsDict[OAuthAccessToken.C_OAUTHCLIENTTOKENID] = OAuthClientTokenIDCol;
			ColumnsDict[OAuthAccessToken.C_SCOPE] = ScopeCol;
			ColumnsDict[OAuthAccessToken.C_REFRESHTOKEN] = RefreshTokenCol;
			ColumnsDict[OAuthAccessToken.C_REFRESHEXPIRES] = RefreshExpiresCol;
			ColumnsDict[OAuthAccessToken.C_REFRESHUSEREMAINING] = RefreshUseRemainingCol;
			ColumnsDict[OAuthAccessToken.C_REFRESHLASTUSED] = RefreshLastUsedCol;
			ColumnsDict[OAuthAccessToken.C_ACCESSTOKEN] = AccessTokenCol;
			ColumnsDict[OAuthAccessToken.C_ACCESSEXPIRES] = AccessExpiresCol;
			ColumnsDict[OAuthAccessToken.C_ACCESSUSEREMAINING] = AccessUseRemainingCol;
			ColumnsDict[OAuthAccessToken.C_ACCESSKEEPALIVESECONDS] = AccessKeepAliveSecondsCol;
			ColumnsDict[OAuthAccessToken.C_ACCESSLASTUSED] = AccessLastUsedCol;
			ColumnsDict[OAuthAccessToken.C_USERID] = UserIDCol;
			ColumnsDict[OAuthAccessToken.C_ROWID] = RowIDCol;
			ColumnsDict[OAuthAccessToken.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[OAuthAccessToken.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[OAuthAccessToken.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// The ordinals follow the column order of the SELECT text and of the DataTable built in
		/// the constructor. Any column added or moved must change all three together.
		/// </summary>
		public enum ColumnOrdinal
		{
			OAuthAccessTokenID,
			OAuthClientTokenID,
			Scope,
			RefreshToken,
			RefreshExpires,
			RefreshUseRemaining,
			RefreshLastUsed,
			AccessToken,
			AccessExpires,
			AccessUseRemaining,
			AccessKeepAliveSeconds,
			AccessLastUsed,
			UserID,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus,
		}

    /// <summary>
    /// TryGetValue leaves column null for an unknown name, so callers get null rather than an
    /// exception.
    /// </summary>
    public static Elledor.DataAccess.Common.Column GetColumn(string name)
		{
			Elledor.DataAccess.Common.Column column;
			ColumnsDict.TryGetValue(name, out column);
			return column;
    }

		/// <summary>
		/// Copies the shared static setup into the base class's settings, then gives the DataTable
		/// one typed column per database column, in SELECT order.
		/// </summary>
		public OAuthAccessTokenTable() : base(OAuthAccessTokenTable._model, OAuthAccessTokenTable._tableName)
		{
			this.IdentityColumn = OAuthAccessTokenTable._identityColumn;
			this.PrimaryKeyColumns = OAuthAccessTokenTable._primaryKeyColumns;
			this.Columns = OAuthAccessTokenTable.ColumnsDict;
			this.SelectCommandText = OAuthAccessTokenTable._selectCommandText;
			this.InsertCommandText = OAuthAccessTokenTable._insertCommandText;
			this.UpdateCommandText = OAuthAccessTokenTable._updateCommandText;
			this.DeleteCommandText = OAuthAccessTokenTable._deleteCommandText;

			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_OAUTHACCESSTOKENID, typeof(System.Int32)));
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_OAUTHCLIENTTOKENID, typeof(System.Int32)));
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_SCOPE, typeof(System.String)));
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_REFRESHTOKEN, typeof(System.String)));
			// Every DateTime column is marked UTC, which fits the comparisons against
			// DateTime.UtcNow in the validity checks.
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_REFRESHEXPIRES, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_REFRESHUSEREMAINING, typeof(System.Int32)));
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_REFRESHLASTUSED, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_ACCESSTOKEN, typeof(System.String)));
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_ACCESSEXPIRES, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_ACCESSUSEREMAINING, typeof(System.Int32)));
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_ACCESSKEEPALIVESECONDS, typeof(System.Int32)));
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_ACCESSLASTUSED, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_USERID, typeof(System.Int32)));
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_ROWID, typeof(Guid)));
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_ROWCREATED, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_ROWVERSION, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
			this._table.Columns.Add(new System.Data.DataColumn(OAuthAccessToken.C_ROWSTATUS, typeof(System.String)));
		}

		/// <summary>
		/// The new DataRow is not yet in the table; AddNewRow adds it through the base class's Add.
		/// </summary>
		public OAuthAccessToken NewRow()
		{
			System.Data.DataRow row = this._table.NewRow();
			return new OAuthAccessToken(this, row);
		}

		public OAuthAccessToken AddNewRow()
		{
			OAuthAccessToken newRow = NewRow();
			this.Add(newRow);
			return newRow;
		}

		/// <summary>
		/// Each access builds a new wrapper over the live DataRow, so changes made through the
		/// wrapper land in that row.
		/// </summary>
		public OAuthAccessToken this[int idx]
		{
			get
			{
				System.Data.DataRow row = this.DataTable.Rows[idx];
				OAuthAccessToken oaccesstoken = new OAuthAccessToken(this, row);
				return oaccesstoken;
			}
		}

		/// <summary>
		/// Searches only the rows already loaded in the DataTable and does not query the database.
		/// It returns null when no row, or more than one row, matches.
		/// </summary>
		public OAuthAccessToken SelectByPk(Int32 OAuthAccessTokenID)
		{
			OAuthAccessToken row = null;
			System.Data.DataRow[] rows = this.DataTable.Select(string.Format("OAuthAccessTokenID = '{0}'", OAuthAccessTokenID));
			if (rows != null && rows.Length == 1) row = new OAuthAccessToken(this, rows[0]);
			return row;
		}

		/// <summary>
		/// Adds one parameter for each INSERT placeholder and leaves out the identity column, which
		/// the database generates.
		/// </summary>
		protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			this.AddParameter(command, OAuthClientTokenIDCol);
			this.AddParameter(command, ScopeCol);
			this.AddParameter(command, RefreshTokenCol);
			this.AddParameter(command, RefreshExpiresCol);
			this.AddParameter(command, RefreshUseRemainingCol);
			this.AddParameter(command, RefreshLastUsedCol);
			this.AddParameter(command, AccessTokenCol);
			this.AddParameter(command, AccessExpiresCol);
			this.AddParameter(command, AccessUseRemainingCol);
			this.AddParameter(command, AccessKeepAliveSecondsCol);
			this.AddParameter(command, AccessLastUsedCol);
			this.AddParameter(command, UserIDCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// The key parameter is added last because it feeds the WHERE clause of the UPDATE text,
		/// not the SET list.
		/// </summary>
		protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			this.AddParameter(command, OAuthClientTokenIDCol);
			this.AddParameter(command, ScopeCol);
			this.AddParameter(command, RefreshTokenCol);
			this.AddParameter(command, RefreshExpiresCol);
			this.AddParameter(command, RefreshUseRemainingCol);
			this.AddParameter(command, RefreshLastUsedCol);
			this.AddParameter(command, AccessTokenCol);
			this.AddParameter(command, AccessExpiresCol);
			this.AddParameter(command, AccessUseRemainingCol);
			this.AddParameter(command, AccessKeepAliveSecondsCol);
			this.AddParameter(command, AccessLastUsedCol);
			this.AddParameter(command, UserIDCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
			this.AddParameter(command, OAuthAccessTokenIDCol);
		}

		/// <summary>
		/// The DELETE text needs only the key.
		/// </summary>
		protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			this.AddParameter(command, OAuthAccessTokenIDCol);
		}

		/// <summary>
		/// Gives typed read-only access over whichever table it wraps. Reads make a fresh
		/// OAuthAccessToken per index, and the setter calls NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : Elledor.DataAccess.Common.ReadOnlyTableWrapper<OAuthAccessToken>
		{
			public TypedReadOnlyTableWrapper(Elledor.DataAccess.Common.Table table)
				: base(table)
			{
			}

			public override OAuthAccessToken this[int index]
			{
				get
				{
					return new OAuthAccessToken(this.Table, this.Table.DataTable.Rows[index]);
				}
				set
				{
					NotSupported();
				}
			}
		}

		/// <summary>
		/// A new wrapper is made on each access, so it always reflects the DataTable's current
		/// rows.
		/// </summary>
		public System.Collections.Generic.IList<OAuthAccessToken> Rows
		{
			get
			{
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		/// <summary>
		/// Unlike the token lookups and deletes, this does not call Recycle before adding its
		/// parameter and filter.
		/// </summary>
		public void FillByPk(Int32 OAuthAccessTokenID)
		{
			Elledor.DataAccess.Common.Parameter OAuthAccessTokenIDParam = new Elledor.DataAccess.Common.Parameter(OAuthAccessTokenIDCol, OAuthAccessTokenID);
			AddSelectParameter(OAuthAccessTokenIDParam);
			this.SelectWhereText = " WHERE " + OAuthAccessTokenIDParam.Clause;
			this.Fill();
		}
	}
}
#pragma warning restore 1591
