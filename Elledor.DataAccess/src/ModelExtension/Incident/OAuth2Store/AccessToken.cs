/*
 * Issues, validates and revokes OAuth2-style bearer tokens that are stored in database tables,
 * running each database step on a DbTransaction. Every public method without a transaction
 * parameter wraps its transaction overload in Common.TransWrap or TransWrapVoid. The password,
 * refresh-token and login flows each check their client and user rows and then converge on
 * IssueAccessToken. That method picks the scope, takes expiry and use limits from the client row
 * and the matching client-type scope rows, and writes or reuses an access token row. Results come
 * back in an AccessTokenResults object whose status defaults to BadRequest, so callers must test
 * httpstatuscode for OK before reading the token or user fields. Print support validates a
 * caller's token, issues a second token, and stores the print resource and paged primary keys as
 * setting rows, which GetPrintSettings reads back.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Net;
using IDataAccess;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Views.Incident;

namespace Elledor.DataAccess.ModelExtension.Incident.OAuth2Store
{
    /// <summary>
    /// Holds no state of its own: every method is static and builds its own table objects on the
    /// transaction it is given.
    /// </summary>
    public class AccessToken
    {
        /// <summary>
        /// Single result shape for every flow in this class: HTTP status, OAuth error pair, token
        /// fields, the authenticated user or token row, print paging counters and print settings.
        /// Fields are public and filled piecemeal, so most stay null or zero unless the producing
        /// method set them.
        /// </summary>
        public class AccessTokenResults
        {
            /// <summary>
            /// Starts as BadRequest; success paths set OK, and failure paths either set
            /// Unauthorized or leave BadRequest.
            /// </summary>
            public HttpStatusCode httpstatuscode;

            /// <summary>
            /// A finer reason than the HTTP status, such as PasswordInvalid versus UserInactive,
            /// for callers that must tell failures apart; None when no issue was recorded.
            /// </summary>
            public Common.AuthenticationIssues internal_issue;
            public string error;
            public string error_description;

            public string token_type;
            public string access_token;
            public string expires_in;
            public string refresh_token;
            public string scope;

            /// <summary>
            /// In this class it is set only by ValidateAccessToken, from the token row;
            /// GetPrintAccessToken relies on it to issue the print token for the same user.
            /// </summary>
            public int UserID;
            /// <summary>
            /// Set by UserAuthenticate and ValidateAccessToken; IssueAccessToken always returns it
            /// as null.
            /// </summary>
            public User user;
            public OAuthAccessToken oAuthAccessToken;

            /// <summary>
            /// Print paging: total is the number of page setting rows written, records is the
            /// number of primary keys, and RecordsPerPage is the page size after clamping.
            /// </summary>
            public int total;
            public int RecordsPerPage;
            public int records;

            /// <summary>
            /// Maps setting name to value; filled by GetPrintSettings and left null when the token
            /// has no setting rows.
            /// </summary>
            public Dictionary<string, string> Settings;

            /// <summary>
            /// These defaults make an untouched result a BadRequest bearer result with no issue, so
            /// early returns only need to set what differs.
            /// </summary>
            public AccessTokenResults()
            {
                httpstatuscode = HttpStatusCode.BadRequest;
                token_type = AccessToken.Constants.Response.TokenTypes.bearer;

                internal_issue = Common.AuthenticationIssues.None;
            }
        }

        //AccessToken methods
        public static AccessTokenResults Login(string username, string password, System.Data.Common.DbTransaction trans)
        {
            // Credentials are checked first, and a token is issued only on OK, using the fixed
            // scope string below. If issuing fails, its status, issue and error pair replace the
            // authentication result while atr.user stays set, so callers must check the status
            // rather than whether a user is present.
            AccessTokenResults atr = UserAuthenticate(username, password, trans);

            if (atr.httpstatuscode == System.Net.HttpStatusCode.OK)
            {
                // The requested scope is a fixed string; IssueAccessToken narrows it against the
                // issuer scope of the client loaded by FillByOwnerLogin.
                AccessTokenResults atr2 = GetAccessToken(atr.user.UserID
                                                        , "r-0,1,2,3,4,5,6,7,8,9,10,11,12,13-c r-0,1,2,3,4,5,6,7,8,9,10,11,12,13-r r-0,1,2,3,4,5,6,7,8,9,10,11,12,13-u r-0,1,2,3,4,5,6,7,8,9,10,11,12,13-d r-0,1,2,3,4,5,6,7,8,9,10,11,12,13-p"
                                                        , trans);

                // Only access_token is copied; the refresh token and scope from atr2 are not
                // returned to the caller.
                if (atr2.httpstatuscode == HttpStatusCode.OK)
                {
                    atr.access_token = atr2.access_token;
                }
                else
                {
                    atr.httpstatuscode = atr2.httpstatuscode;
                    atr.internal_issue = atr2.internal_issue;
                    atr.error = atr2.error;
                    atr.error_description = atr2.error_description;
                }
            }

            return atr;
        }

        /// <summary>
        /// Checks a username and password against the user table and returns OK with the user row,
        /// or Unauthorized with a reason. username must not be null because it is trimmed. The
        /// password is trimmed before EncryptPassword and compared with the stored value, so
        /// surrounding spaces are ignored. Because the password is checked first, an inactive user
        /// with a wrong password reports PasswordInvalid, not UserInactive.
        /// </summary>
        public static AccessTokenResults UserAuthenticate(string username, string password, System.Data.Common.DbTransaction trans)
        {
            AccessTokenResults atr = new AccessTokenResults();

            UserTable ut = new UserTable();
            ut.Transaction = trans;
            ut.FillByUsername(username.Trim());

            // When several rows match, only the first is used.
            if (ut.DataTable.Rows.Count > 0)
            {
                User user = ut.Rows[0];

                // A blank stored password or a blank input is rejected before hashing, so an
                // account without a password can never log in with an empty one.
                if (string.IsNullOrEmpty(user.Password) || string.IsNullOrEmpty(password))
                {
                    atr.httpstatuscode = HttpStatusCode.Unauthorized;
                    atr.internal_issue = Common.AuthenticationIssues.PasswordInvalid;
                }
                else
                {
                    if (user.Password != UserTable.EncryptPassword(password.Trim()))
                    {
                        atr.httpstatuscode = HttpStatusCode.Unauthorized;
                        atr.internal_issue = Common.AuthenticationIssues.PasswordInvalid;
                    }
                    else if (ut.Rows[0].Inactive)
                    {
                        atr.httpstatuscode = HttpStatusCode.Unauthorized;
                        atr.internal_issue = Common.AuthenticationIssues.UserInactive;
                    }
                    else
                    {
                        atr.user = ut.Rows[0];
                        atr.httpstatuscode = HttpStatusCode.OK;
                    }
                }
            }
            else
            {
                // The username matched no row.
                atr.httpstatuscode = HttpStatusCode.Unauthorized;
                atr.internal_issue = Common.AuthenticationIssues.UserNameNotFound;
            }

            return atr;
        }

        /// <summary>
        /// Revokes one access token inside its own transaction.
        /// </summary>
        public static void Logout(string accessToken)
        {
            Common.TransWrapVoid(delegate(System.Data.Common.DbTransaction trans)
            {
                Logout(accessToken, trans);
            });
        }

        public static void Logout(string accessToken, System.Data.Common.DbTransaction trans)
        {
            OAuthAccessTokenTable delettbl = new OAuthAccessTokenTable();
            delettbl.Transaction = trans;
            // FillByAccessToken returns the row or null and also loads it into this table, so
            // Rows[0] below is the row being deleted; an unknown token is silently ignored.
            OAuthAccessToken del_row = delettbl.FillByAccessToken(accessToken);

            if (del_row != null)
            {
                delettbl.DataTable.Rows[0].Delete();
                delettbl.Update();
            }
        }

        /// <summary>
        /// Issues a token for an already authenticated user through the client row loaded by
        /// FillByOwnerLogin. A client UserID below zero serves any user; otherwise it must equal
        /// userid, or the result is BadRequest with ClientTokenUserContext. No client row gives
        /// Unauthorized with ClientTokenNotFound.
        /// </summary>
        public static AccessTokenResults GetAccessToken(int userid, string scope, System.Data.Common.DbTransaction trans)
        {
            OAuthClientTokenView ctView = new OAuthClientTokenView();
            ctView.Transaction = trans;
            ctView.FillByOwnerLogin();

            if (ctView.DataTable.Rows.Count > 0)
            {
                if (ctView[0].UserID < 0 || ctView[0].UserID == userid)
                { return IssueAccessToken(ctView[0], userid, scope, null, trans); }
                else { return new AccessTokenResults() { httpstatuscode = HttpStatusCode.BadRequest, internal_issue = Common.AuthenticationIssues.ClientTokenUserContext, error = Constants.Response.Errors.invalid_request, error_description = Constants.Response.Errors.invalid_request_msg }; }
            }
            else { return new AccessTokenResults() { httpstatuscode = HttpStatusCode.Unauthorized, internal_issue = Common.AuthenticationIssues.ClientTokenNotFound, error = Constants.Response.Errors.invalid_client, error_description = Constants.Response.Errors.invalid_client_msg }; }
        }

        /// <summary>
        /// Validates the caller's token, then issues a second token for the same user through the
        /// FillByOwnerPrint client. No scope is requested, so IssueAccessToken falls back to that
        /// client's issuer scope. The new token's setting rows record the print resource and the
        /// primary keys split into pages.
        /// </summary>
        public static AccessTokenResults GetPrintAccessToken(string UserToken, string resource, List<int> PKs, System.Data.Common.DbTransaction trans, int recordsperpage)
        {
            AccessTokenResults retVal = ValidateAccessToken(UserToken, trans);

            // local stays the validation result when validation fails, so that failure is returned
            // unchanged.
            AccessTokenResults local = retVal;
            if (retVal.httpstatuscode == HttpStatusCode.OK)
            {
                OAuthClientTokenView ctView = new OAuthClientTokenView();
                ctView.Transaction = trans;
                ctView.FillByOwnerPrint();

                if (ctView.DataTable.Rows.Count > 0)
                {
                    local = IssueAccessToken(ctView[0], retVal.UserID, null, null, trans);
                    // If issuing fails, nothing is saved and the failed issue result is returned.
                    if (local.httpstatuscode == HttpStatusCode.OK)
                    {
                        #region save
                        OAuthAccessTokenSettingTable savetbl = new OAuthAccessTokenSettingTable();
                        savetbl.Transaction = trans;

                        OAuthAccessTokenSetting new_row = savetbl.AddNewRow();
                        new_row.OAuthAccessTokenID = local.oAuthAccessToken.OAuthAccessTokenID;
                        // The resource row is added once, before the page rows, and all rows are
                        // saved together by the single Update after the loop.
                        new_row.Setting = "Print Resource";
                        new_row.Value = resource;

                        local.RecordsPerPage = recordsperpage;

                        // A page size outside 1..100 falls back to 10: for example, 0 or 250
                        // become 10, while 50 stays 50.
                        if (local.RecordsPerPage <= 0 || local.RecordsPerPage > 100)
                            local.RecordsPerPage = 10;

                        local.total = 0;
                        local.records = PKs.Count;

                        // Walks PKs in steps of the page size, joining up to RecordsPerPage keys
                        // per page with commas. Example: 23 keys at 10 per page give pages of keys
                        // 1-10, 11-20 and 21-23, so total ends at 3 and records at 23. An empty
                        // list writes no page rows, and total stays 0.
                        for (int i = 0; i < PKs.Count; i = i + local.RecordsPerPage)
                        {
                            StringBuilder sb = new StringBuilder();

                            for (int j = 0; j < local.RecordsPerPage; j++)
                            {
                                // This bounds check stops the last, partial page from reading past
                                // the end of the list.
                                if (i + j < PKs.Count)
                                {
                                    if (sb.Length > 0)
                                        sb.Append(",");

                                    sb.Append(PKs[i + j].ToString());
                                }
                            }

                            local.total++;

                            new_row = savetbl.AddNewRow();
                            new_row.OAuthAccessTokenID = local.oAuthAccessToken.OAuthAccessTokenID;
                            // The page number is zero-padded to five digits, e.g. page 3 becomes
                            // "Print Page:00003", so the names sort in page order as text.
                            new_row.Setting = string.Format("Print Page:{0}", local.total.ToString("00000"));
                            new_row.Value = sb.ToString();
                        }

                        savetbl.Update();
                        #endregion
                    }
                }
                else { return new AccessTokenResults() { httpstatuscode = HttpStatusCode.Unauthorized, internal_issue = Common.AuthenticationIssues.ClientTokenNotFound, error = Constants.Response.Errors.invalid_client, error_description = Constants.Response.Errors.invalid_client_msg }; }
            }

            return local;
        }

        /// <summary>
        /// Returns the validation result for the token and, when the token has any setting rows,
        /// adds all of them to Settings. Dictionary.Add throws ArgumentException if two rows share
        /// a Setting name.
        /// </summary>
        public static AccessTokenResults GetPrintSettings(string UserToken, System.Data.Common.DbTransaction trans)
        {
            AccessTokenResults retVal = ValidateAccessToken(UserToken, trans);

            if (retVal.httpstatuscode == HttpStatusCode.OK)
            {
                OAuthAccessTokenSettingTable oSettingTable = new OAuthAccessTokenSettingTable();
                oSettingTable.Transaction = trans;
                oSettingTable.FillByAccessToken(UserToken);

                if (oSettingTable.DataTable.Rows.Count > 0)
                {
                    retVal.Settings = new Dictionary<string, string>();

                    foreach (OAuthAccessTokenSetting ats in oSettingTable.Rows)
                    {
                        retVal.Settings.Add(ats.Setting, ats.Value);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Password-grant entry point that runs the transactional overload inside Common.TransWrap.
        /// Any exception becomes invalid_request with the exception message as description, while
        /// the status stays at the BadRequest default.
        /// </summary>
        public static AccessTokenResults GetAccessToken(string client_id, string client_secret, string username, string password, string scope)
        {
            AccessTokenResults atr = new AccessTokenResults();

            try { atr = Common.TransWrap(delegate(System.Data.Common.DbTransaction trans) { return GetAccessToken(client_id, client_secret, username, password, scope, trans); }); }
            catch (Exception ex) { atr.error = Constants.Response.Errors.invalid_request; atr.error_description = ex.Message; }

            return atr;
        }

        /// <summary>
        /// Password grant: checks the client credentials, the user credentials and the client's
        /// user binding, then issues a token. Blank or whitespace-only inputs give BadRequest with
        /// invalid_request. Every later failure falls through to the Unauthorized invalid_client
        /// defaults set below, without saying which check failed.
        /// </summary>
        public static AccessTokenResults GetAccessToken(string client_id, string client_secret, string username, string password, string scope, System.Data.Common.DbTransaction trans)
        {
            AccessTokenResults atr = new AccessTokenResults();

            // Each value is tested for null before Trim, so the Trim calls never receive null.
            if (string.IsNullOrEmpty(client_id) || string.IsNullOrEmpty(client_id.Trim())
                || string.IsNullOrEmpty(client_secret) || string.IsNullOrEmpty(client_secret.Trim())
                || string.IsNullOrEmpty(username) || string.IsNullOrEmpty(username.Trim())
                || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(password.Trim()))
            {
                atr.error = Constants.Response.Errors.invalid_request;
                atr.error_description = Constants.Response.Errors.invalid_request_msg;
            }
            else
            {
                // Defaults for all later failures, set before any lookup.
                atr.httpstatuscode = HttpStatusCode.Unauthorized;
                atr.error = Constants.Response.Errors.invalid_client;
                atr.error_description = Constants.Response.Errors.invalid_client_msg;

                OAuthClientTokenViewRow ctv = null;

                OAuthClientTokenView ctvtbl = new OAuthClientTokenView();
                ctvtbl.Transaction = trans;
                // The client is found by trimmed id and secret together, so a wrong secret looks
                // the same as an unknown client.
                ctvtbl.FillByClientID(client_id.Trim(), client_secret.Trim());

                if (ctvtbl.DataTable.Rows.Count > 0)
                {
                    ctv = ctvtbl.Rows[0];
                    UserTable utbl = new UserTable();
                    utbl.Transaction = trans;
                    utbl.FillByUsername(username.Trim());

                    if (utbl.DataTable.Rows.Count > 0)
                    {
                        User u = utbl.Rows[0];
                        // Same password check as UserAuthenticate, but here an inactive user, a
                        // blank password and a mismatch are not told apart.
                        if (!utbl.Rows[0].Inactive && !string.IsNullOrEmpty(u.Password) && u.Password == UserTable.EncryptPassword(password.Trim()))
                        {
                            // A client UserID below zero accepts any user; a bound client accepts
                            // only its own user.
                            if (ctv.UserID < 0 || ctv.UserID == u.UserID)
                            {
                                // && binds tighter than ||, so this reads as (no TrackApp and one
                                // of the first three client types) or (no TagApp and one of the
                                // last two). When it holds, the requested scope is replaced by the
                                // fixed "r-1-r" scope. One client type string appears in both
                                // lists, so that client is restricted when either flag is off.
                                if (!u.TrackApp
                                     && (ctv.ClientType == "com.dalsator.android.track.consumer"
                                         || ctv.ClientType == "com.dalsator.apple.track.consumer"
                                         || ctv.ClientType == "com.dalsator.android.consumer")
                                    ||
                                    !u.TagApp
                                     && (ctv.ClientType == "com.dalsator.android.consumer"
                                         || ctv.ClientType == "com.dalsator.apple.consumer")
                                    )
                                {
                                    scope = "r-1-r";
                                }

                                return IssueAccessToken(ctv, u.UserID, scope, null, trans);
                            }
                        }
                    }
                }
            }

            return atr;
        }

        /// <summary>
        /// Refresh-grant entry point, with the same exception handling as the password-grant
        /// wrapper.
        /// </summary>
        public static AccessTokenResults GetAccessToken(string client_id, string client_secret, string refreshtoken, string scope)
        {
            AccessTokenResults atr = new AccessTokenResults();

            try { atr = Common.TransWrap(delegate(System.Data.Common.DbTransaction trans) { return GetAccessToken(client_id, client_secret, refreshtoken, scope, trans); }); }
            catch (Exception ex) { atr.error = Constants.Response.Errors.invalid_request; atr.error_description = ex.Message; }

            return atr;
        }

        /// <summary>
        /// Refresh grant: looks up the refresh token row, reloads its client by primary key and
        /// issues a new access token onto that same row. If the client is missing, inactive or
        /// bound to another user, the refresh row is deleted and the Unauthorized invalid_client
        /// defaults are returned.
        /// </summary>
        public static AccessTokenResults GetAccessToken(string client_id, string client_secret, string refreshtoken, string scope, System.Data.Common.DbTransaction trans)
        {
            AccessTokenResults atr = new AccessTokenResults();

            if (string.IsNullOrEmpty(client_id) || string.IsNullOrEmpty(client_id.Trim())
                || string.IsNullOrEmpty(client_secret) || string.IsNullOrEmpty(client_secret.Trim())
                || string.IsNullOrEmpty(refreshtoken) || string.IsNullOrEmpty(refreshtoken.Trim()))
            {
                atr.error = Constants.Response.Errors.invalid_request;
                atr.error_description = Constants.Response.Errors.invalid_request_msg;
            }
            else
            {
                atr.httpstatuscode = HttpStatusCode.Unauthorized;
                atr.error = Constants.Response.Errors.invalid_client;
                atr.error_description = Constants.Response.Errors.invalid_client_msg;

                OAuthAccessToken pretoken = null;

                OAuthAccessTokenTable prevalidate = new OAuthAccessTokenTable();
                prevalidate.Transaction = trans;
                prevalidate.ValidateRefreshToken(refreshtoken.Trim());

                // An empty table means ValidateRefreshToken matched no acceptable row, and the
                // defaults are returned without deleting anything.
                if (prevalidate.DataTable.Rows.Count > 0)
                {
                    pretoken = prevalidate.Rows[0];

                    OAuthClientTokenViewRow ctv = null;

                    OAuthClientTokenView ctvtbl = new OAuthClientTokenView();
                    ctvtbl.Transaction = trans;
                    ctvtbl.FillByPK(pretoken.OAuthClientTokenID);


                    if (ctvtbl.DataTable.Rows.Count > 0)
                    {
                        ctv = ctvtbl.Rows[0];

                        if (!ctv.Inactive)
                        {
                            if (ctv.UserID < 0 || pretoken.UserID == ctv.UserID)
                            {
                                // The refresh row is passed through, so IssueAccessToken uses the
                                // row's stored scope instead of the scope argument.
                                return IssueAccessToken(ctv, pretoken.UserID, scope, pretoken, trans);
                            }

                            // Reached only when an active client is bound to a user other than the
                            // token's user.
                            prevalidate.DataTable.Rows[0].Delete();
                            prevalidate.Update();
                        }
                        else
                        {
                            prevalidate.DataTable.Rows[0].Delete();
                            prevalidate.Update();
                        }
                    }
                    else
                    {
                        prevalidate.DataTable.Rows[0].Delete();
                        prevalidate.Update();
                    }
                }
            }

            return atr;
        }

        /// <summary>
        /// Issues a token for a known client row and user id without checking any password. It
        /// requires a non-null row with a positive client id, a positive userid, an active user and
        /// a matching user binding; otherwise the result is BadRequest with invalid_request. It
        /// applies the same client-type scope restriction as the password grant.
        /// </summary>
        private static AccessTokenResults GetAccessToken(OAuthClientTokenViewRow oAuthClientTokenViewRow, int userid, string scope, System.Data.Common.DbTransaction trans)
        {
            AccessTokenResults atr = new AccessTokenResults();

            if (oAuthClientTokenViewRow != null && oAuthClientTokenViewRow.OAuthClientTokenID > 0 && userid > 0)
            {
                if (oAuthClientTokenViewRow.UserID < 0 || oAuthClientTokenViewRow.UserID == userid)
                {
                    UserTable utbl = new UserTable();
                    utbl.Transaction = trans;
                    utbl.FillByPk(userid);

                    if (utbl.DataTable.Rows.Count > 0)
                    {
                        User u = utbl.Rows[0];

                        if (!u.Inactive)
                        {
                            if (!u.TrackApp
                                 && (oAuthClientTokenViewRow.ClientType == "com.dalsator.android.track.consumer"
                                        || oAuthClientTokenViewRow.ClientType == "com.dalsator.apple.track.consumer"
                                        || oAuthClientTokenViewRow.ClientType == "com.dalsator.android.consumer")
                                ||
                                !u.TagApp
                                 && (oAuthClientTokenViewRow.ClientType == "com.dalsator.android.consumer"
                                     || oAuthClientTokenViewRow.ClientType == "com.dalsator.apple.consumer")
                                )
                            {
                                scope = "r-1-r";
                            }

                            return IssueAccessToken(oAuthClientTokenViewRow, userid, scope, null, trans);
                        }
                    }
                }
            }

            atr.httpstatuscode = HttpStatusCode.BadRequest;
            atr.error = Constants.Response.Errors.invalid_request;
            atr.error_description = Constants.Response.Errors.invalid_request_msg;
            return atr;
        }

        /// <summary>
        /// Core issuer shared by every flow; it performs no credential check, so callers must have
        /// verified the client and user. It decides whether a refresh token may be issued, reuses
        /// the refresh row or creates a new row with a resolved scope, and tightens lifetime and
        /// use limits from the client-type scope rows. It then saves the row and returns OK with
        /// the token strings.
        /// </summary>
        internal static AccessTokenResults IssueAccessToken(OAuthClientTokenViewRow oAuthClientTokenViewRow, int userid, string scope, OAuthAccessToken refreshOAuthAccessToken, System.Data.Common.DbTransaction trans)
        {
            AccessTokenResults atr = new AccessTokenResults();
            bool IssueRefreshToken = false;
            // A refresh token is only considered when neither the issuer nor the user requires
            // login and the client sets a positive refresh lifetime or use count; later rules can
            // still cancel it.
            if (!oAuthClientTokenViewRow.IssuerRequiresLogin
                && !oAuthClientTokenViewRow.UserRequiresLogin)
            {
                //try refresh tokens
                if (oAuthClientTokenViewRow.RefreshTokenExpiresSeconds > 0)
                { IssueRefreshToken = true; }
                else if (oAuthClientTokenViewRow.RefreshTokenMaxUse > 0)
                { IssueRefreshToken = true; }
            }

            OAuthAccessTokenTable tbl = new OAuthAccessTokenTable();
            tbl.Transaction = trans;

            Guid tokenguid = Guid.NewGuid();
            // The inner loop replaces an empty GUID, and the outer condition checks the table for
            // an existing row with the same access token string.
            do
            {
                while (tokenguid == Guid.Empty)
                    tokenguid = Guid.NewGuid();
            } while (tbl.FillByAccessToken(tokenguid.ToString()) != null);

            // Generated even when no refresh token is issued; it is stored and returned only if
            // IssueRefreshToken is still true at the end.
            Guid refreshtokenguid = Guid.NewGuid();
            if (IssueRefreshToken)
            {
                do
                {
                    while (refreshtokenguid == Guid.Empty)
                        refreshtokenguid = Guid.NewGuid();
                } while (tbl.FillByRefreshToken(refreshtokenguid.ToString()) != null);
            }

            OAuthAccessToken new_row = null;


            if (refreshOAuthAccessToken != null)
            {
                // The refresh path reuses the existing row, so the old access token on it is
                // overwritten below.
                new_row = refreshOAuthAccessToken;
                scope = refreshOAuthAccessToken.Scope; // override scope with refresh scope

                // Do not issue the same RefreshToken.
                if (!IssueRefreshToken)
                {
                    // Clearing uses null, DateTime.MinValue and int.MinValue, the same unset
                    // markers the limit logic below treats as absent.
                    new_row.RefreshToken = null;
                    new_row.RefreshExpires = DateTime.MinValue;
                    new_row.RefreshLastUsed = DateTime.MinValue;
                    new_row.RefreshUseRemaining = int.MinValue;
                }
            }
            else // new row
            {
                string issuerscope = null;

                // Scope choice: with no requested scope, the client's issuer scope is used. A
                // requested scope that the issuer scope's IsInScope accepts is kept as given;
                // otherwise the string of ResolvedScope is stored.
                if (string.IsNullOrEmpty(scope))
                {
                    issuerscope = oAuthClientTokenViewRow.IssuerScope;
                }
                else
                {
                    Scope parentscope = new Scope(oAuthClientTokenViewRow.IssuerScope);
                    Scope testscope = new Scope(scope);

                    if (parentscope.IsInScope(testscope))
                    { issuerscope = scope; }
                    else
                    {
                        Scope resolvedscope = parentscope.ResolvedScope(testscope);

                        issuerscope = resolvedscope.ScopeString();
                    }
                }

                // Runs only when the client is bound to this same user; unbound clients, with
                // UserID below zero, skip this step.
                if (oAuthClientTokenViewRow.UserID == userid)
                {
                    //one session per user per client, kill all tokens
                    OAuthAccessTokenView killview = new OAuthAccessTokenView();
                    killview.Transaction = trans;
                    killview.KillByClientUser(oAuthClientTokenViewRow.OAuthClientTokenID, userid, issuerscope);
                }
                new_row = tbl.AddNewRow();
                new_row.OAuthClientTokenID = oAuthClientTokenViewRow.OAuthClientTokenID;
                new_row.Scope = issuerscope;
                new_row.UserID = userid;
            }

            // The starting limits come from the client row; int.MinValue means unset, both here
            // and in the scope rows.
            bool RequiresLogin = oAuthClientTokenViewRow.IssuerRequiresLogin || oAuthClientTokenViewRow.UserRequiresLogin;
            int refreshExpiresSeconds = oAuthClientTokenViewRow.RefreshTokenExpiresSeconds;
            int refreshMaxUse = oAuthClientTokenViewRow.RefreshTokenMaxUse;
            int accessExpiresSeconds = oAuthClientTokenViewRow.AccessTokenExpiresSeconds;
            int accessMaxUse = oAuthClientTokenViewRow.AccessTokenMaxUse;
            int keepalive = oAuthClientTokenViewRow.AccessKeepAliveSeconds;

            OAuthClientTypeScopeTable scopetable = new OAuthClientTypeScopeTable();
            scopetable.Transaction = trans;
            scopetable.FillByClientType(oAuthClientTokenViewRow.OAuthClientTypeID);
            if (scopetable.DataTable.Rows.Count > 0)
            {
                // Built from new_row.Scope, which on the refresh path is the stored scope rather
                // than the argument.
                Scope includedscope = new Scope(new_row.Scope);

                // Each client-type scope row that shares any permission with the token scope can
                // only tighten the limits: RequiresLogin is OR-ed in, and each numeric limit takes
                // the smaller set value. Example: a client access lifetime of 3600 with matching
                // rows of 1800 and unset gives 1800; an unset client value with a row of 7200
                // gives 7200.
                foreach (OAuthClientTypeScope r in scopetable.Rows)
                {
                    if (includedscope.HasAnyPermission(new Scope(r.Scope)))
                    {
                        if (r.RequiresLogin)
                        { RequiresLogin = true; }

                        if (r.RefreshTokenExpiresSeconds != int.MinValue)
                        {
                            if (r.RefreshTokenExpiresSeconds < refreshExpiresSeconds || refreshExpiresSeconds == int.MinValue)
                            { refreshExpiresSeconds = r.RefreshTokenExpiresSeconds; }
                        }

                        if (r.RefreshTokenMaxUse != int.MinValue)
                        {
                            if (r.RefreshTokenMaxUse < refreshMaxUse || refreshMaxUse == int.MinValue)
                            { refreshMaxUse = r.RefreshTokenMaxUse; }
                        }

                        if (r.AccessTokenExpiresSeconds != int.MinValue)
                        {
                            if (r.AccessTokenExpiresSeconds < accessExpiresSeconds || accessExpiresSeconds == int.MinValue)
                            { accessExpiresSeconds = r.AccessTokenExpiresSeconds; }
                        }

                        if (r.AccessTokenMaxUse != int.MinValue)
                        {
                            if (r.AccessTokenMaxUse < accessMaxUse || accessMaxUse == int.MinValue)
                            { accessMaxUse = r.AccessTokenMaxUse; }
                        }

                        if (r.AccessKeepAliveSeconds != int.MinValue)
                        {
                            if (r.AccessKeepAliveSeconds < keepalive || keepalive == int.MinValue)
                            { keepalive = r.AccessKeepAliveSeconds; }
                        }
                    }
                }
            }

            if (IssueRefreshToken) //now we could check RequiresLogin
            {
                // A single-use access token, a zero refresh use count or a login requirement from
                // a scope row cancels the refresh token.
                if (RequiresLogin || accessMaxUse == 1 || refreshMaxUse == 0) //1 use access tokens do not require a refresh token.
                { IssueRefreshToken = false; } // no refresh token
            }


            if (IssueRefreshToken)
            {
                new_row.RefreshToken = refreshtokenguid.ToString();

                // Non-positive limits leave their columns untouched, so on the refresh path the
                // old refresh expiry or use counter stays in place.
                if (refreshExpiresSeconds > 0)
                { new_row.RefreshExpires = DateTime.UtcNow.AddSeconds(refreshExpiresSeconds); }

                if (refreshMaxUse > 0)
                { new_row.RefreshUseRemaining = refreshMaxUse; }

                new_row.RefreshLastUsed = DateTime.UtcNow;
            }
            new_row.AccessToken = tokenguid.ToString();

            // All times are UTC: for example, accessExpiresSeconds of 900 sets expiry 15 minutes
            // after now, and a value of 0 or less leaves AccessExpires unset.
            if (accessExpiresSeconds > 0)
            { new_row.AccessExpires = DateTime.UtcNow.AddSeconds(accessExpiresSeconds); }

            if (accessMaxUse > 0)
            { new_row.AccessUseRemaining = accessMaxUse; }

            if (keepalive > 0)
            { new_row.AccessKeepAliveSeconds = keepalive; }

            new_row.AccessLastUsed = DateTime.UtcNow;

            // A reused row belongs to the caller's table, so that table is saved; a new row is
            // saved through tbl.
            if (refreshOAuthAccessToken != null) { refreshOAuthAccessToken.Table.Update(); }
            else { tbl.Update(); }


            #region security cache
            // Runs the user-permissions stored procedure for this user on the same transaction and
            // fills a local DataTable.
            DataTable cachedSecurity = new DataTable();
            tbl.ExecuteStoredProcedure("usp_qry_UserPermissions_table",
                                          new System.Data.SqlClient.SqlParameter[] {
                                          new System.Data.SqlClient.SqlParameter("@UserID", userid),
                                          new System.Data.SqlClient.SqlParameter("@TypeCode", 12),
                                          new System.Data.SqlClient.SqlParameter("@crudp", "r"),
                                          new System.Data.SqlClient.SqlParameter("@OrgTraxID", System.DBNull.Value),
                                          new System.Data.SqlClient.SqlParameter("@RowID", System.DBNull.Value),
                                          new System.Data.SqlClient.SqlParameter("@AccessToken", System.DBNull.Value) },
                                          cachedSecurity);
            #endregion


            // The returned strings match what was just saved on the row.
            atr.access_token = tokenguid.ToString();
            atr.oAuthAccessToken = new_row;
            atr.user = null;
            atr.httpstatuscode = HttpStatusCode.OK;

            if (IssueRefreshToken)
            { atr.refresh_token = refreshtokenguid.ToString(); }

            // Taken from the row, so on the refresh path the stored scope is returned rather than
            // the scope argument.
            atr.scope = new_row.Scope;

            atr.token_type = Constants.Response.TokenTypes.bearer;

            return atr;
        }

        /// <summary>
        /// Validation entry point: a null or empty token throws inside the wrapper and comes back
        /// as invalid_request with the message "accesstoken required." and status BadRequest.
        /// </summary>
        public static AccessTokenResults ValidateAccessToken(string accesstoken)
        {
            AccessTokenResults atr = new AccessTokenResults();

            try
            {
                atr = Common.TransWrap(delegate(System.Data.Common.DbTransaction trans)
                {
                    if (string.IsNullOrEmpty(accesstoken))
                        throw new ArgumentException("accesstoken required.");

                    return ValidateAccessToken(accesstoken, trans);
                });
            }
            catch (Exception ex) { atr.error = Constants.Response.Errors.invalid_request; atr.error_description = ex.Message; }

            return atr;
        }

        /// <summary>
        /// Finds a currently valid token row through the table's ValidateAccessToken, then loads
        /// its user by primary key. If either is missing the result is Unauthorized with no error
        /// text; on success, token, scope, UserID, user and the token row are filled.
        /// </summary>
        public static AccessTokenResults ValidateAccessToken(string accesstoken, System.Data.Common.DbTransaction trans)
        {
            AccessTokenResults atr = new AccessTokenResults();

            OAuthAccessTokenTable tbl = new OAuthAccessTokenTable();
            tbl.Transaction = trans;
            OAuthAccessToken new_row = tbl.ValidateAccessToken(accesstoken);

            if (new_row == null)
            {
                atr.httpstatuscode = HttpStatusCode.Unauthorized;
            }
            else
            {
                UserTable utbl = new UserTable();
                utbl.Transaction = trans;
                utbl.FillByPk(new_row.UserID);

                if (utbl.DataTable.Rows.Count > 0)
                {
                    atr.access_token = new_row.AccessToken;
                    atr.scope = new_row.Scope;
                    atr.UserID = new_row.UserID;
                    atr.user = utbl.Rows[0];
                    atr.httpstatuscode = HttpStatusCode.OK;
                    atr.oAuthAccessToken = new_row;
                }
                else
                {
                    atr.httpstatuscode = HttpStatusCode.Unauthorized;
                }
            }

            return atr;
        }

        /// <summary>
        /// Deletes all token rows of the given user ids in one transaction.
        /// </summary>
        public static void KillAccessTokens(int[] userids)
        {
            Common.TransWrapVoid(delegate(System.Data.Common.DbTransaction trans)
            {
                KillAccessTokens(userids, trans);
            });
        }

        /// <summary>
        /// Transactional overload; DeleteByUserID receives the whole array in one call.
        /// </summary>
        public static void KillAccessTokens(int[] userids, System.Data.Common.DbTransaction trans)
        {
            OAuthAccessTokenTable kill_tokens = new OAuthAccessTokenTable();
            kill_tokens.Transaction = trans;
            kill_tokens.DeleteByUserID(userids);
        }

        /// <summary>
        /// Deletes the given access tokens in one transaction.
        /// </summary>
        public static void KillAccessTokens(string[] accessTokens)
        {
            Common.TransWrapVoid(delegate(System.Data.Common.DbTransaction trans)
            {
                KillAccessTokens(accessTokens, trans);
            });
        }

        /// <summary>
        /// Transactional overload; DeleteByAccessToken receives the whole array in one call.
        /// </summary>
        public static void KillAccessTokens(string[] accessTokens, System.Data.Common.DbTransaction trans)
        {
            OAuthAccessTokenTable kill_tokens = new OAuthAccessTokenTable();
            kill_tokens.Transaction = trans;
            kill_tokens.DeleteByAccessToken(accessTokens);
        }

        /// <summary>
        /// String names shared by the token flows: OAuth2 request parameters and grant types,
        /// response field names, token types, and error codes paired with their descriptions.
        /// </summary>
        public class Constants
        {
            public Constants() { }
            public class Request
            {
                public Request() { }

                /// <summary>
                /// Request parameter names as they appear in a token request.
                /// </summary>
                public static string OAuth2PARAM_grant_type = "grant_type";
                public static string OAuth2PARAM_client_id = "client_id";
                public static string OAuth2PARAM_client_secret = "client_secret";
                public static string OAuth2PARAM_username = "username";
                public static string OAuth2PARAM_password = "password";
                public static string OAuth2PARAM_scope = "scope";
                public static string OAuth2PARAM_refresh_token = "refresh_token";
                /// <summary>
                /// Grant type values for the password and refresh token flows.
                /// </summary>
                public class Grant_Types
                {
                    public Grant_Types() { }
                    public static string refresh_token = "refresh_token";
                    public static string password = "password";
                }
            }
            public class Response
            {
                public Response() { }
                /// <summary>
                /// Field names for building a token response.
                /// </summary>
                public static string OAuth2PARAM_access_token = "access_token";
                public static string OAuth2PARAM_token_type = "token_type";
                public static string OAuth2PARAM_expires_in = "expires_in"; //A lifetime in seconds of the access token.
                public static string OAuth2PARAM_refresh_token = "refresh_token";      //refresh token, which can be used to obtain new access tokens using the same authorization grant
                public static string OAuth2PARAM_scope = "scope";
                public static string OAuth2PARAM_error = "error";
                public static string OAuth2PARAM_error_description = "error_description"; //arbitrary human-readable text providing additional information
                /// <summary>
                /// bearer is the default token_type set in every AccessTokenResults.
                /// </summary>
                public class TokenTypes
                {
                    public TokenTypes() { }
                    public static string bearer = "bearer";
                    public static string mac = "mac";
                }
                /// <summary>
                /// Error codes and their matching description texts, paired by name with the _msg
                /// suffix.
                /// </summary>
                public class Errors
                {
                    public Errors() { }
                    public static string invalid_request = "invalid_request";
                    public static string invalid_request_msg = "The request is missing a required parameter, includes an unsupported parameter value, repeats a parameter, includes multiple credentials, utilizes more than one mechanism for authenticating the client, or is otherwise malformed.";
                    public static string invalid_client = "invalid_client";
                    public static string invalid_client_msg = "Client authentication failed (e.g. unknown client, no client authentication included, or unsupported authentication method).  The authorization server MAY return an HTTP 401 (Unauthorized) status code to indicate which HTTP authentication schemes are supported.  If the client attempted to authenticate via the 'Authorization' request header field, the authorization server MUST respond with an HTTP 401 (Unauthorized) status code, and include the 'WWW-Authenticate' response header field matching the authentication scheme used by the client.";
                    public static string invalid_grant = "invalid_grant";
                    public static string invalid_grant_msg = "The provided authorization grant (e.g. authorization code, resource owner credentials, client credentials) is invalid, expired, revoked, does not match the redirection URI used in the authorization request, or was issued to another client.";
                    public static string unauthorized_client = "unauthorized_client";
                    public static string unauthorized_client_msg = "The authenticated client is not authorized to use this authorization grant type.";
                    public static string unsupported_grant_type = "unsupported_grant_type";
                    public static string unsupported_grant_type_msg = "The authorization grant type is not supported by the authorization server.";
                    public static string invalid_scope = "invalid_scope";
                    public static string invalid_scope_msg = "The requested scope is invalid, unknown, malformed, or exceeds the scope granted by the resource owner.";
                }
            }
        }
    }
}
