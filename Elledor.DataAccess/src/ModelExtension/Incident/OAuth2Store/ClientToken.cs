/*
 * Issues and manages OAuth2 client credentials for consumer apps and issuer clients, storing
 * everything through table objects that all share one DbTransaction. Most public operations come
 * in pairs: an outer overload opens the transaction through Common.TransWrap or
 * ClientTokenResultsWrap and turns any exception into an invalid_request result, and an inner
 * overload takes the transaction and does the work. UserNew and ClientNew check the client type
 * and owning issuer, and resolve service endpoints either directly or through an invite token.
 * They then find or create the User, and UserNew may also create a TraxPerson with PII, credential
 * and resource-state rows. Both finish in ClientNewToken, which writes a fresh client id and
 * secret, enforces a per-type device count and issues an access token. Issuer operations check a
 * client id and secret, then update endpoints or reserve or remove invite tokens, and every step
 * fills in one shared ClientTokenResults object in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using Elledor.Common.Pii;
using Elledor.DataAccess;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Views.Incident;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.ModelExtension.Incident.OAuth2Store;

namespace Elledor.DataAccess.ModelExtension.Incident.OAuth2Store
{
    /// <summary>
    /// Static entry points for client registration and authentication, plus the result type and
    /// parameter-name constants they share.
    /// </summary>
    public class ClientToken
    {
        /// <summary>
        /// Response bag whose public fields are named after the wire parameters listed in
        /// Constants.Response. Each flow creates one instance, presets it to a failure and
        /// overwrites parts of it as checks pass.
        /// </summary>
        public class ClientTokenResults
        {
            /// <summary>
            /// Status the caller should report. The parameterless constructor starts it at
            /// BadRequest, so a flow that fails its first lookup returns BadRequest with no error
            /// text.
            /// </summary>
            public HttpStatusCode httpstatuscode;
            public String error;
            public String error_description;

            public String token_type;
            public String client_id;
            public String client_secret;
            public String clientscope;
            public String access_token;
            /// <summary>
            /// Kept as the string copied from AccessTokenResults in ClientNewToken, not as a
            /// number.
            /// </summary>
            public String expires_in;
            public String refresh_token;
            public String scope;
            public String usertype;

            public String username;
            public String firstname;
            public String lastname;

            public String resourceendpoint;
            public String authendpoint;
            public String oauth2endpoint;
            public String xmppendpoint;
            public String intertraxendpoint;

            /// <summary>
            /// Space-separated list of reserved invite tokens, built only by
            /// ClientIssuerInvatations.
            /// </summary>
            public String issuerinvitations;

            /// <summary>
            /// Defaults used by every flow in this class: BadRequest plus a bearer token type.
            /// Error fields stay null until a flow sets them.
            /// </summary>
            public ClientTokenResults()
            {
                this.httpstatuscode = HttpStatusCode.BadRequest;
                this.token_type = AccessToken.Constants.Response.TokenTypes.bearer;
            }

            /// <summary>
            /// Copies each recognised key of a name/value body into the field of the same name and
            /// ignores every other key. httpstatuscode is not set here, so it keeps the enum
            /// default of 0, and token_type stays null unless the body carries it. The switch
            /// matches the key exactly as stored, so a key such as "Error" is skipped. For a key
            /// with several values, the collection indexer returns them joined with commas. A null
            /// collection throws when AllKeys is read.
            /// </summary>
            public ClientTokenResults(NameValueCollection bodyParams)
            {
                foreach (String key in bodyParams.AllKeys)
                {
                    switch (key)
                    {
                        case "error":
                            this.error = bodyParams[key];
                            break;
                        case "error_description":
                            this.error_description = bodyParams[key];
                            break;
                        case "token_type":
                            this.token_type = bodyParams[key];
                            break;
                        case "client_id":
                            this.client_id = bodyParams[key];
                            break;
                        case "client_secret":
                            this.client_secret = bodyParams[key];
                            break;
                        case "clientscope":
                            this.clientscope = bodyParams[key];
                            break;
                        case "access_token":
                            this.access_token = bodyParams[key];
                            break;
                        case "usertype":
                            this.usertype = bodyParams[key];
                            break;
                        case "expires_in":
                            this.expires_in = bodyParams[key];
                            break;
                        case "refresh_token":
                            this.refresh_token = bodyParams[key];
                            break;
                        case "scope":
                            this.scope = bodyParams[key];
                            break;

                        case "resourceendpoint":
                            this.resourceendpoint = bodyParams[key];
                            break;
                        case "authendpoint":
                            this.authendpoint = bodyParams[key];
                            break;
                        case "oauth2endpoint":
                            this.oauth2endpoint = bodyParams[key];
                            break;
                        case "xmppendpoint":
                            this.xmppendpoint = bodyParams[key];
                            break;
                        case "intertraxendpoint":
                            this.intertraxendpoint = bodyParams[key];
                            break;
                        case "issuerinvitations":
                            this.issuerinvitations = bodyParams[key];
                            break;

                        case "username":
                            this.username = bodyParams[key];
                            break;
                        case "firstname":
                            this.firstname = bodyParams[key];
                            break;
                        case "lastname":
                            this.lastname = bodyParams[key];
                            break;

                    }
                }
            }
        }

        /// <summary>
        /// Runs the transactional overload inside TransWrap. If it throws, result is still the
        /// default instance from the line above, so the caller gets BadRequest with invalid_request
        /// and the exception message.
        /// </summary>
        public static ClientTokenResults UserAuthenticate(String username, String password)
        {
            ClientTokenResults result = new ClientTokenResults();
            try
            {
                result = Common.TransWrap<ClientTokenResults>(delegate(DbTransaction trans)
                {
                    return UserAuthenticate(username, password, trans);
                });
            }
            catch (Exception ex)
            {
                result.error = AccessToken.Constants.Response.Errors.invalid_request;
                result.error_description = ex.Message;
            }
            return result;
        }
        /// <summary>
        /// Checks a username and password against the User table. It starts as
        /// Unauthorized/invalid_client and switches only the status to OK, so a successful result
        /// still carries the invalid_client error text. A null username or password throws on Trim,
        /// and the outer overload reports that as invalid_request.
        /// </summary>
        public static ClientTokenResults UserAuthenticate(String username, String password, DbTransaction trans)
        {
            ClientTokenResults results = new ClientTokenResults();
            results.httpstatuscode = HttpStatusCode.Unauthorized;
            results.error = AccessToken.Constants.Response.Errors.invalid_client;
            results.error_description = AccessToken.Constants.Response.Errors.invalid_client_msg;

            UserTable userTable = new UserTable();
            userTable.Transaction = trans;
            // Both the username here and the password below are trimmed before use, so leading or
            // trailing spaces in either are ignored.
            userTable.FillByUsername( username.Trim());
            // Only the first matching row is looked at. If no row matches, the result stays
            // Unauthorized.
            if (userTable.DataTable.Rows.Count > 0)
            {
                User user = userTable.Rows[0];
                // An inactive user, or one with an empty stored password, is rejected even if the
                // password would match.
                if (!userTable.Rows[0].Inactive && !String.IsNullOrEmpty(user.Password))
                {
                    // Compares the stored value with EncryptPassword of the input. This works only
                    // because the same input always encrypts to the same string, and UserNew and
                    // ClientNew store passwords the same way.
                    if (user.Password == UserTable.EncryptPassword( password.Trim()))
                    {
                        results.httpstatuscode = HttpStatusCode.OK;
                    }
                }
            }

            return results;
        }
        /// <summary>
        /// Transaction wrapper for the registration overload below; an exception yields BadRequest
        /// with invalid_request and the exception message.
        /// </summary>
        public static ClientTokenResults UserNew(String invitetoken, String clienttype, String username, String password,
            String firstName, String lastName, String phone, String email, 
            iErrorLogHandler logging)
        {
            ClientTokenResults result = new ClientTokenResults();
            try
            {
                result = Common.TransWrap<ClientTokenResults>(delegate(DbTransaction trans)
                {
                    return UserNew(invitetoken, clienttype, username, password, firstName, lastName, phone, email, trans, logging);
                });
            }
            catch (Exception ex)
            {
                result.error = AccessToken.Constants.Response.Errors.invalid_request;
                result.error_description = ex.Message;
            }
            return result;
        }
        /// <summary>
        /// Registers a new consumer user. The client type must exist and end in ".consumer", and an
        /// owning issuer must exist; otherwise the default BadRequest comes back with no error.
        /// Without an invite token all four contact fields are needed and a demo-org TraxPerson is
        /// created keyed by phone. With an invite token, the invite's TraxPerson is used and the
        /// contact fields are not checked. A User and client credentials are created only when a
        /// TraxPerson is available and the username is unused.
        /// </summary>
        public static ClientTokenResults UserNew(String invitetoken, String clienttype, String username, String password,
            String firstName, String lastName, String phone, String email,
            DbTransaction trans, 
            iErrorLogHandler logging)
        {
            ClientTokenResults result = new ClientTokenResults();
          
            OAuthClientTypeTable clientTypeTable = new OAuthClientTypeTable();
            clientTypeTable.Transaction = trans;
            OAuthClientType oAuthClientType = clientTypeTable.FillByClientType(clienttype);
            if (oAuthClientType != null && oAuthClientType.ClientType.EndsWith(".consumer"))
            {
                IssuerTable issuerTable = new IssuerTable();
                issuerTable.Transaction = trans;
                // From here on the issuer's id selects which endpoints and invites apply.
                Issuer issuer = issuerTable.FillByOwner();
                if (issuer != null)
                {
                    // Presets the failure reported when any later step declines without setting
                    // its own error.
                    result.httpstatuscode = HttpStatusCode.Unauthorized;
                    result.error = AccessToken.Constants.Response.Errors.invalid_client;
                    result.error_description = AccessToken.Constants.Response.Errors.invalid_client_msg;

                    // int.MinValue marks "no TraxPerson known". Later tests only ask for <= 0 or >
                    // 0, so 0 and negative ids behave the same.
                    int traxID = int.MinValue;

                    if (String.IsNullOrEmpty(invitetoken))
                    {
                        // Public signup needs first name, last name, phone and email. Any empty
                        // one gives BadRequest/invalid_request, and because resourceendpoint stays
                        // null, the else-if below skips all further work.
                        if (!(String.IsNullOrEmpty(firstName) || String.IsNullOrEmpty(lastName) || String.IsNullOrEmpty(phone) || String.IsNullOrEmpty(email)))
                        {
                            GetEndpoints(result, issuer.IssuerID, trans);
                        }
                        else
                        {
                            result.httpstatuscode = HttpStatusCode.BadRequest;
                            result.error = AccessToken.Constants.Response.Errors.invalid_request;
                            result.error_description = AccessToken.Constants.Response.Errors.invalid_request_msg;
                        }
                    }
                    else
                    {
                        // Returns the invite's TraxID and fills endpoints only when the invite
                        // exists and belongs to this issuer; otherwise int.MinValue.
                        traxID = GetEndpointsTraxID(result, issuer.IssuerID, invitetoken, trans); 
                    }

                    // An invite that produced no positive TraxID ends the flow with the preset
                    // Unauthorized/invalid_client.
                    if (!String.IsNullOrEmpty(invitetoken) && traxID <= 0)
                    {
                        // GetEndpoints failed due to invalid invitetoken
                    }
                    else if (!String.IsNullOrEmpty(result.resourceendpoint))
                    {
                        TraxPersonTable traxPersonTable = new TraxPersonTable();
                        traxPersonTable.Transaction = trans;
                        TraxPerson traxPerson = null;

                        // For public signups traxID is int.MinValue, so this fill is expected to
                        // find nothing and the else-if handles them. If an invite's positive
                        // TraxID has no row, neither branch runs, traxPerson stays null and no
                        // user is created.
                        traxPersonTable.FillByPk(traxID);
                        // An invited TraxPerson is used as it is; no PII, credential or state rows
                        // are added for it.
                        if (traxPersonTable.DataTable.Rows.Count > 0)
                        {
                            traxPerson = traxPersonTable.Rows[0];
                        }
                        else if (traxID <= 0)
                        {
                            // If there is no TraxPerson then it is a public user.   
                            // So we will search by phone number as a reference key to check for existing traxperson.
                            if (issuer.DemoOrgTraxID > 0)
                            {
                                // The phone number serves as the reference key that identifies a
                                // public user within the demo org.
                                String referenceKey = null;
                                referenceKey = phone;

                                // Searches only within the issuer's demo org. If DemoOrgTraxID is
                                // not positive this whole block is skipped, traxPerson stays null,
                                // and a public signup cannot get past this point.
                                traxPersonTable.FillByLk(referenceKey, issuer.DemoOrgTraxID);
                                // A new person is created only when no person in the demo org
                                // already has this phone. A repeat phone goes to the
                                // invalid_client branch below and no user is made.
                                if (traxPersonTable.DataTable.Rows.Count == 0)
                                {
                                    // Creates a responder in the demo org with the given last and
                                    // first names; all other fields are passed as null or false.
                                    traxPerson = traxPersonTable.AddUpdateTraxPerson(TraxType.Responder, 
                                        null, 
                                        issuer.DemoOrgTraxID, 
                                        referenceKey, 
                                        lastName, 
                                        firstName, 
                                        null, 
                                        null, 
                                        null, 
                                        null, 
                                        null, 
                                        null, 
                                        false);
                                    // The new person's id now drives the PII, credential,
                                    // resource-state and User rows that follow.
                                    traxID = traxPerson.TraxID;

                                    // Email and mobile phone are not stored on TraxPerson; they go
                                    // into a Person PII object serialised onto a TraxPII row for
                                    // the same TraxID.
                                    TraxPIITable traxPIITable = new TraxPIITable();
                                    traxPIITable.Transaction = trans;
                                    TraxPII traxPII = traxPIITable.AddNewRow();
                                    traxPII.TraxID = traxID;
                                    PiiObject piiObject = PiiHelper.CreatePiiObject(PiiType.Person);
                                    IPersonPii personPii = piiObject as IPersonPii;
                                    personPii.EmailAddress = email;
                                    personPii.MobilePhone = new PhoneNumber(phone);
                                    traxPII.WritePiiObject(piiObject);
                                    traxPIITable.Update();

                                    // Every public signup gets one credential row with these fixed
                                    // values, tied to the new person and the demo org.
                                    TraxCredentialTable traxCredentialTable = new TraxCredentialTable();             
                                    traxCredentialTable.Transaction = trans;
                                    TraxCredential traxCredential = traxCredentialTable.AddNewRow();
                                    traxCredential.PrintCount = 1;
                                    traxCredential.StatusCode = "AC"; 
                                    traxCredential.Version = "2";
                                    traxCredential.TraxID = traxID;
                                    traxCredential.OrgTraxID = issuer.DemoOrgTraxID;
                                    traxCredentialTable.Update();

                                    // Records a state row for the new person stamped with the
                                    // current UTC time. The numeric codes are the fixed values
                                    // annotated below.
                                    ResourceStateTable resourceStateTable = new ResourceStateTable();
                                    resourceStateTable.Transaction = trans;
                                    ResourceState resourceState = resourceStateTable.AddNewRow();
                                    resourceState.ActivityDate = DateTime.UtcNow;
                                    resourceState.ReferenceTraxTypeID = 4; //4 == next code table values to be overwritten
                                    resourceState.ResourcePK = traxID;
                                    resourceState.ResourceStateCode = 5; //5 == next code table values to be overwritten
                                    resourceStateTable.Update();
                                }
                                else
                                {
                                    // Duplicate phone in the demo org: the status is already
                                    // Unauthorized from the preset, so only the error text is
                                    // restated.
                                    result.error = AccessToken.Constants.Response.Errors.invalid_client;
                                    result.error_description = AccessToken.Constants.Response.Errors.invalid_client_msg;
                                }
                            }
                        }

                        // A User is made only when a TraxPerson was found through the invite or
                        // created above.
                        if (traxPerson != null)
                        {
                            UserTable userTable = new UserTable();
                            userTable.Transaction = trans;
                            // The trimmed username must not exist yet; a taken name gives
                            // Unauthorized/invalid_request further down.
                            userTable.FillByUsername(username.Trim());
                            if (userTable.DataTable.Rows.Count <= 0)
                            {
                                User user = userTable.AddNewRow();
                                user.Username = username;
                                user.Password = UserTable.EncryptPassword(password.Trim());
                                user.Inactive = false;
                                user.RequiresLogin = false;
                                user.SystemAdministrator = false;
                                user.TraxID = traxID;
                                // The display name comes from the TraxPerson record, so for
                                // invites it uses the stored names rather than the firstName and
                                // lastName arguments.
                                user.FullName = traxPerson.FirstName + " " + traxPerson.LastName;
                                user.PrimaryOrg = traxPerson.OrgTraxID;

                                // Demo-org users get both app flags. For example, with
                                // DemoOrgTraxID 12 and a person in org 12, TagApp and TrackApp are
                                // both set. Public signups always land here, because their person
                                // was created in the demo org.
                                if (issuer.DemoOrgTraxID > 0 && issuer.DemoOrgTraxID == user.PrimaryOrg)
                                {
                                    user.TagApp = true;
                                    user.TrackApp = true;
                                }
                                else if (!String.IsNullOrEmpty(invitetoken))
                                {
                                    // An invited user outside the demo org gets TagApp only while
                                    // the org account has spare tag capacity. For example, TagApp
                                    // 10 and TagAllocated 9 grants it, but 10 and 10 does not.
                                    AccountTable accountTable = new AccountTable();
                                    accountTable.Transaction = trans;
                                    Account account = accountTable.FindAccountByOrg(traxPerson.OrgTraxID);
                                    if (account.TagApp > account.TagAllocated)
                                    {
                                        user.TagApp = true;
                                    }
                                }

                                // Saved before ClientNewToken, which reads user.UserID for the
                                // token row and the per-user device count.
                                userTable.Update();

                                // No old client id to replace and no custom scope. The known
                                // TraxPerson is passed so ClientNewToken need not reload it when
                                // choosing the user type.
                                ClientNewToken(result, oAuthClientType, issuer, user, null, trans, logging, null, traxPerson);
                                // The invite is deleted only after credentials were issued with
                                // OK, so a device-limit failure leaves the invite row in place.
                                if (result.httpstatuscode == HttpStatusCode.OK)
                                {
                                    if (!String.IsNullOrEmpty(invitetoken))
                                    {
                                        IssuerInviteTable issuerInviteTable = new IssuerInviteTable();
                                        issuerInviteTable.Transaction = trans;
                                        issuerInviteTable.DeleteByInviteToken(new String[] { invitetoken });
                                    }
                                }

                            }
                            else
                            {
                                result.httpstatuscode = HttpStatusCode.Unauthorized;
                                result.error = AccessToken.Constants.Response.Errors.invalid_request;
                                result.error_description = AccessToken.Constants.Response.Errors.invalid_request_msg;
                            }
                        }
                    }
                }
            }
            
            return result;
        }
        
        /// <summary>
        /// Transaction wrapper for the sign-in overload below. The inner method rethrows any
        /// exception, which lands here as BadRequest with invalid_request and the exception
        /// message.
        /// </summary>
        public static ClientTokenResults ClientNew(
            String invitetoken,
            String clienttype, 
            String username, 
            String password,
            String old_client_id,
            iErrorLogHandler logging)
        {
            ClientTokenResults result = new ClientTokenResults();
            try
            {
                result = Common.TransWrap<ClientTokenResults>(delegate(DbTransaction trans)
                {
                    return ClientNew(invitetoken, clienttype, username, password, old_client_id, trans, logging);
                });
            }
            catch (Exception ex)
            {
                result.error = AccessToken.Constants.Response.Errors.invalid_request;
                result.error_description = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Signs a user in on a new device and returns fresh client credentials. The client type
        /// must exist and end in ".consumer", and an owning issuer must exist. The user must match
        /// the username and password, pass the app-allocation and TraxPerson binding rules below,
        /// or be created from a valid invite. Each rejection is logged as a warning when logging is
        /// supplied. Exceptions are logged and rethrown so the surrounding TransWrap sees them.
        /// </summary>
        public static ClientTokenResults ClientNew(
            String invitetoken,
            String clienttype, 
            String username, 
            String password,
            String old_client_id,
            DbTransaction trans, 
            iErrorLogHandler logging)
        {
            ClientTokenResults result = new ClientTokenResults();

            try
            {
                OAuthClientTypeTable clientTypeTable = new OAuthClientTypeTable();
                clientTypeTable.Transaction = trans;
                OAuthClientType oAuthClientType = clientTypeTable.FillByClientType(clienttype);
                // Same client-type and issuer gate as UserNew. A failure here keeps the default
                // BadRequest and only logs.
                if (oAuthClientType != null && oAuthClientType.ClientType.EndsWith(".consumer"))
                {
                    IssuerTable issuerTable = new IssuerTable();
                    issuerTable.Transaction = trans;
                    Issuer issuer = issuerTable.FillByOwner();
                    if (issuer != null)
                    {
                        result.httpstatuscode = HttpStatusCode.Unauthorized;
                        result.error = AccessToken.Constants.Response.Errors.invalid_client;
                        result.error_description = AccessToken.Constants.Response.Errors.invalid_client_msg;

                        int traxID = int.MinValue;

                        // Unlike UserNew, a sign-in without an invite needs no contact fields;
                        // traxID stays int.MinValue.
                        if (String.IsNullOrEmpty(invitetoken))
                        {
                            GetEndpoints(result, issuer.IssuerID, trans);
                        }
                        else
                        {
                            // traxID is the invite's TraxPerson id when the invite exists for this
                            // issuer, else int.MinValue.
                            traxID = GetEndpointsTraxID(result, issuer.IssuerID, invitetoken, trans);
                        }

                        if (!String.IsNullOrEmpty(invitetoken) && traxID <= 0)
                        {
                            // An unusable invite token ends the flow with the preset
                            // Unauthorized/invalid_client.
                            if (logging != null)
                            {
                                logging.LogWarning("ClientNew.GetEndpoints().traxID", 
                                    "username:" + username + 
                                    " invitetoken:" + invitetoken + 
                                    " Failed to identify a TraxPerson record for a invite token.");
                            }
                        }
                        else if (String.IsNullOrEmpty(result.resourceendpoint))
                        {
                            // No ResourceMgr endpoint for the issuer also ends the flow as
                            // Unauthorized.
                            if (logging != null)
                            {
                                logging.LogWarning("ClientNew.GetEndpoints()", 
                                    "username:" + username +
                                    " invitetoken:" + invitetoken +
                                    " Failed to load the endpoints.");
                            }
                        }
                        else
                        {
                            TraxPersonTable traxPersonTable = new TraxPersonTable();
                            traxPersonTable.Transaction = trans;
                            TraxPerson traxPerson = null;
                            // An invited TraxPerson id that no longer exists is reset to 0. The
                            // rest of the method then treats the call like a non-invite sign-in,
                            // because every later check needs traxID > 0.
                            if (traxID > 0)
                            {
                                traxPersonTable.FillByPk(traxID);
                                if (traxPersonTable.DataTable.Rows.Count > 0)
                                {
                                    traxPerson = traxPersonTable.Rows[0];
                                }
                                else
                                {
                                    traxID = 0;    //it was an invited user but not found it is now normal
                                }

                            }
                            // UserID of any account already bound to the invited TraxPerson, or
                            // int.MinValue when none is. The binding rules below compare this with
                            // the signing-in user.
                            int traxUserID = int.MinValue;
                            User user = null;
                            
                            UserTable userTable = new UserTable();
                            userTable.Transaction = trans;
                            if (traxID > 0)
                            {
                                userTable.FillByTraxID(new int[] { traxID });
                                if (userTable.DataTable.Rows.Count > 0)
                                {
                                    traxUserID = userTable.Rows[0].UserID;
                                    // Recycle is called before the same table object is refilled
                                    // by username below.
                                    userTable.Recycle();
                                }
                            }


                            // Stays null unless the account has no free app slot. It is then
                            // passed to ClientNewToken as a custom scope that replaces the client
                            // type's scope.
                            String accountType = null;

                            // If the username exists, the password is checked and bindings are
                            // validated; if not, only a valid invite can create a new user.
                            userTable.FillByUsername(username.Trim());
                            if (userTable.DataTable.Rows.Count > 0)
                            {
                                user = userTable.Rows[0];
                                if (!user.Inactive && !string.IsNullOrEmpty(user.Password))
                                {
                                    if (user.Password == UserTable.EncryptPassword(password.Trim()))
                                    {
                                        #region STORYBOARD ACCOUNT ALLOCATION
                                        // A user whose flag already covers this client type needs
                                        // no allocation. The android type appears in both lists,
                                        // so either TrackApp or TagApp satisfies it.
                                        if ((user.TrackApp && (oAuthClientType.ClientType == ClientToken.Constants.Request.ClientTypes.androidtrack || oAuthClientType.ClientType == ClientToken.Constants.Request.ClientTypes.appletrack || oAuthClientType.ClientType == ClientToken.Constants.Request.ClientTypes.android)) ||
                                            (user.TagApp && (oAuthClientType.ClientType == ClientToken.Constants.Request.ClientTypes.android || oAuthClientType.ClientType == ClientToken.Constants.Request.ClientTypes.apple)))
                                        {
                                            // Account was allocated
                                        }
                                        else
                                        {
                                            // Otherwise an app slot is sought from the account of
                                            // the user's primary org.
                                            AccountTable accountTable = new AccountTable();
                                            accountTable.Transaction = trans;
                                            Account account = accountTable.FindAccountByOrg(user.PrimaryOrg);

                                            // The android type is matched by this first test, so
                                            // the TagApp branch below is only ever reached for the
                                            // apple type.
                                            if (oAuthClientType.ClientType == ClientToken.Constants.Request.ClientTypes.androidtrack || oAuthClientType.ClientType == ClientToken.Constants.Request.ClientTypes.appletrack || oAuthClientType.ClientType == ClientToken.Constants.Request.ClientTypes.android)
                                            {
                                                // A slot is free while the limit exceeds the
                                                // allocated count. For example, TrackApp 5 and
                                                // TrackAllocated 4 sets the flag, while 4 and 4
                                                // falls to the custom scope.
                                                if (account.TrackApp > account.TrackAllocated)
                                                {
                                                    user.TrackApp = true;
                                                    userTable.Update();    //update so the clienttoken is created with the scope
                                                }
                                                else
                                                {
                                                    // No slot available: the user still signs in, but
                                                    // with this fixed scope string in place of the
                                                    // client type's scope.
                                                    accountType = "r-1-r";
                                                }
                                            }
                                            else if (oAuthClientType.ClientType == ClientToken.Constants.Request.ClientTypes.android || oAuthClientType.ClientType == ClientToken.Constants.Request.ClientTypes.apple)
                                            {
                                                if (account.TagApp > account.TagAllocated)
                                                {
                                                    user.TagApp = true;
                                                    userTable.Update();    //update so the clienttoken is created with the scope 
                                                }
                                                else
                                                {
                                                    accountType = "r-1-r";
                                                }
                                            }
                                        }
                                        #endregion

                                        if (user != null)
                                        {
                                            // Binding rules. A negative TraxID means the user is
                                            // unbound and may take the invited person unless
                                            // another account already holds it. A bound user is
                                            // accepted when it is the holder of the invited
                                            // person. Otherwise it is accepted only in the
                                            // no-invite case checked below. Setting user to null
                                            // makes the final credential check fail, so no token
                                            // is issued.
                                            if (user.TraxID < 0)
                                            {
                                                if (traxUserID > 0)
                                                {
                                                    if (logging != null)
                                                        logging.LogWarning("ClientNew.user.TraxID", "username:" + username + " a different User record is already assigned to the traxperson");
                                                    user = null;
                                                }
                                                else
                                                {
                                                    // With no invite, an unbound user stays unbound and
                                                    // can still sign in.
                                                    if (traxID > 0)
                                                    {
                                                        user.TraxID = traxID;
                                                        userTable.Update();
                                                    }
                                                    //if this is not an invite token we could check to bind the
                                                    //account that is currently signed in.
                                                }
                                            }
                                            else if (traxUserID > 0)
                                            {
                                                // The invited person belongs to another account, so
                                                // this user is refused.
                                                if (traxUserID != user.UserID)
                                                {
                                                    if (logging != null)
                                                        logging.LogWarning("ClientNew.user.TraxID", "username:" + username + " Different User record assigned to the traxperson");
                                                    user = null;
                                                }
                                            }
                                            else
                                            {
                                                //User's TraxPerson is orphan.  
                                                //Check if the invite token is null and
                                                //Check if there is no TraxPerson found based on the username/password
                                                //Then rebind the user to the traxperson and refresh the traxperson record.
                                                if (String.IsNullOrEmpty(invitetoken) && traxID <= 0 &&
                                                    result.resourceendpoint.ToLower() == "https://server.example/resourcemgrsvc".ToLower())
                                                {
                                                    // Reached only without an invite and when the
                                                    // resource endpoint equals a fixed URL, compared
                                                    // case-insensitively. The user's own TraxPerson is
                                                    // loaded so ClientNewToken gets it, and a missing
                                                    // row resets traxID to 0.
                                                    traxPersonTable.FillByPk(user.TraxID);
                                                    if (traxPersonTable.DataTable.Rows.Count > 0)
                                                    {
                                                        traxPerson = traxPersonTable.Rows[0];
                                                        traxID = traxPerson.TraxID;
                                                    }
                                                    else
                                                    {
                                                        traxID = 0;    //it was an invited user but not found it is now normal
                                                    }
                                                }
                                                else
                                                { 
                                                    if (logging != null) 
                                                        logging.LogWarning("ClientNew.user.TraxID", "username:" + username + " User assigned to a different traxperson");
                                                    // Any other bound user with no usable invite
                                                    // binding, including an invited sign-in where the
                                                    // user is tied to a different person, is refused.
                                                    user = null;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Wrong password: the user is discarded and later logged
                                        // as not validated.
                                        if (logging != null)
                                            logging.LogWarning("ClientNew.userTable.FillByUsername.Password", "username:" + username + " User not validated");
                                        user = null;
                                    }
                                }
                                else
                                {
                                    // Inactive user or one without a stored password: discarded in
                                    // the same way.
                                    if (logging != null)
                                        logging.LogWarning("ClientNew.userTable.FillByUsername.Password", "username:" + username + " User not validated");
                                    user = null;
                                }
                            }
                            else if (!String.IsNullOrEmpty(invitetoken) && traxPerson != null && traxUserID <= 0)
                            {
                                // An unknown username with a valid invite whose person has no
                                // account yet creates the user, as UserNew does. An unknown
                                // username without an invite leaves user null and ends as
                                // Unauthorized.
                                user = userTable.AddNewRow();
                                user.Username = username;
                                user.Password = UserTable.EncryptPassword(password.Trim());
                                user.FullName = traxPerson.FirstName + " " + traxPerson.LastName;
                                user.Inactive = false;
                                user.PrimaryOrg = traxPerson.OrgTraxID;
                                user.RequiresLogin = false;
                                user.TraxID = traxID;
                                user.SystemAdministrator = false;
                                // Same app-flag rule as UserNew: demo-org members get both flags,
                                // and others get TagApp only when the account has spare tag
                                // capacity.
                                if (issuer.DemoOrgTraxID > 0 && issuer.DemoOrgTraxID == user.PrimaryOrg)
                                {
                                    user.TagApp = true;
                                    user.TrackApp = true;
                                }
                                else if (!String.IsNullOrEmpty(invitetoken))
                                {
                                    AccountTable accountTable = new AccountTable();
                                    accountTable.Transaction = trans;
                                    Account account = accountTable.FindAccountByOrg(user.PrimaryOrg);
                                    if (account.TagApp > account.TagAllocated)
                                    {
                                        user.TagApp = true;
                                    }
                                }

                                userTable.Update();
                            }

                            // Final gate for both paths. A user created just above passes, because
                            // its stored password was encrypted from the same trimmed input.
                            if (user != null && !user.Inactive &&
                                !string.IsNullOrEmpty(user.Password) &&
                                user.Password == UserTable.EncryptPassword(password.Trim()))
                            {
                                // old_client_id lets ClientNewToken delete and replace the
                                // device's previous credentials; accountType, when set, overrides
                                // the scope.
                                ClientNewToken(result, oAuthClientType, issuer, user, old_client_id, trans, logging, accountType, traxPerson);
                                if (result.httpstatuscode == HttpStatusCode.OK)
                                {
                                    if (!String.IsNullOrEmpty(invitetoken))
                                    {
                                        IssuerInviteTable issuerInviteTable = new IssuerInviteTable();
                                        issuerInviteTable.Transaction = trans;
                                        // The invite is consumed only after credentials were
                                        // issued with OK.
                                        issuerInviteTable.DeleteByInviteToken(new String[] { invitetoken });
                                    }
                                }
                            }
                            else
                            {
                                if (logging != null) 
                                    logging.LogWarning("ClientNew", "username:" + username + " User not validated");
                            }
                        }
                    }
                    else
                    {
                        if (logging != null) 
                            logging.LogWarning("ClientNew", "username:" + username + " Issuer not validated");
                    }

                }
                else
                {
                    if (logging != null) 
                        logging.LogWarning("ClientNew", "username:" + username + " oAuthClientType not validated");
                }
            }
            catch (Exception ex)
            {
                if (logging != null) 
                    logging.LogError("ClientNew:username:" + username, ex);

                throw ex;   //purposely break so rolling back the transaction
            }
            return result;
        }

        /// <summary>
        /// Transaction wrapper for issuer registration, using the shared ClientTokenResultsWrap.
        /// </summary>
        public static ClientTokenResults ClientIssuerNew(
            String clienttype,
            String issuername,
            iErrorLogHandler logging)
        {
            return ClientTokenResultsWrap(delegate(DbTransaction trans)
            {
                return ClientIssuerNew(clienttype, issuername, trans, logging);
            });
        }
        /// <summary>
        /// Registers one client for a named issuer. It runs only for the exact issuer client type
        /// string, for an issuer found by name that is not the owning issuer, and only when that
        /// issuer has no token of this type yet. A second registration returns
        /// Unauthorized/invalid_client. With a null user, ClientNewToken skips the device limit and
        /// the user type.
        /// </summary>
        public static ClientTokenResults ClientIssuerNew(
            String clienttype,
            String issuername,
            DbTransaction trans,
            iErrorLogHandler logging)
        {
            ClientTokenResults result = new ClientTokenResults();

            // Any other client type returns the default BadRequest without touching the database.
            if (clienttype == "com.dalsator.issuer")
            {
                OAuthClientTypeTable clientTypeTable = new OAuthClientTypeTable();
                clientTypeTable.Transaction = trans;
                OAuthClientType oAuthClientType = clientTypeTable.FillByClientType(clienttype);
                if (oAuthClientType != null)
                {
                    IssuerTable issuerTable = new IssuerTable();
                    issuerTable.Transaction = trans;
                    Issuer issuer = issuerTable.FillByName(issuername);
                    if (issuer != null && !issuer.OwningIssuer)
                    {
                        result.httpstatuscode = HttpStatusCode.Unauthorized;
                        result.error = AccessToken.Constants.Response.Errors.invalid_client;
                        result.error_description = AccessToken.Constants.Response.Errors.invalid_client_msg;

                        OAuthClientTokenTable oAuthClientTokenTable = new OAuthClientTokenTable();
                        oAuthClientTokenTable.Transaction = trans;
                        //Has the device already been registered?
                        OAuthClientToken oAuthClientToken = oAuthClientTokenTable.FillByIssuerClientType(issuer.IssuerID, oAuthClientType.OAuthClientTypeID);
                        // Credentials are created only on first registration; an existing row
                        // leaves the preset Unauthorized in place.
                        if (oAuthClientToken == null)
                        {   
                            ClientNewToken(result, oAuthClientType, issuer, null, null, trans, logging);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Transaction wrapper for the endpoint update below.
        /// </summary>
        public static ClientTokenResults ClientIssuerUpdate(
            String clienttype,
            String client_id,
            String client_secret,

            String resourceendpoint,
            String authendpoint,
            String oauth2endpoint,
            String xmppendpoint,
            String intertraxendpoint)
        {
            return ClientTokenResultsWrap(delegate(DbTransaction trans)
            {
                return ClientIssuerUpdate(clienttype, client_id, client_secret, resourceendpoint, authendpoint, oauth2endpoint, xmppendpoint, intertraxendpoint, trans);
            });
        }
        /// <summary>
        /// Lets a registered issuer client set its own service endpoints. The client id must exist,
        /// the secret must match exactly, and the token must be of the issuer client type. On
        /// success only the status changes to OK, so the invalid_client error text stays in the
        /// result.
        /// </summary>
        public static ClientTokenResults ClientIssuerUpdate(
            String clienttype,
            String client_id,
            String client_secret,

            String resourceendpoint,
            String authendpoint,
            String oauth2endpoint,
            String xmppendpoint,
            String intertraxendpoint,

            DbTransaction trans)
        {
            ClientTokenResults result = new ClientTokenResults();
            result.httpstatuscode = HttpStatusCode.Unauthorized;
            result.error = AccessToken.Constants.Response.Errors.invalid_client;
            result.error_description = AccessToken.Constants.Response.Errors.invalid_client_msg;

            OAuthClientTokenTable trackTable = new OAuthClientTokenTable();
            trackTable.Transaction = trans;
            OAuthClientToken track = trackTable.FillByClientID(client_id);
            if (track != null)
            {
                OAuthClientTypeTable clientTypeTable = new OAuthClientTypeTable();
                clientTypeTable.Transaction = trans;
                OAuthClientType issuerClientType = clientTypeTable.FillByClientType("com.dalsator.issuer");
                // Secret comparison is an exact, case-sensitive string match. A token of any other
                // client type is refused even with the right secret.
                if (track.ClientSecretToken == client_secret && issuerClientType != null && track.OAuthClientTypeID == issuerClientType.OAuthClientTypeID)
                {
                    ServiceEndPointTable endPointTable = new ServiceEndPointTable();
                    endPointTable.Transaction = trans;
                    endPointTable.FillByIssuer(track.IssuerID);

                    // The five URLs are stored for the issuer that owns the token, not one named
                    // by the caller.
                    ServiceEndPointTable.ResolveEndPoints(trans, track.IssuerID, resourceendpoint, authendpoint, oauth2endpoint, xmppendpoint, intertraxendpoint);
                    result.httpstatuscode = HttpStatusCode.OK;
                }
            }
            return result;
        }


        /// <summary>
        /// Transaction wrapper for reserving invite tokens; parse failures in the inner method come
        /// back as invalid_request.
        /// </summary>
        public static ClientTokenResults ClientIssuerInvitations(
            String clienttype,
            String client_id,
            String client_secret,
            String numberofinvitations,
            String utcexpires)
        {
            return ClientTokenResultsWrap(delegate(DbTransaction trans)
            {
                return ClientIssuerInvatations(clienttype, client_id, client_secret, numberofinvitations, utcexpires, trans);
            });
        }
        /// <summary>
        /// Reserves invite tokens for the issuer that owns an authenticated client. Only the client
        /// id and secret are checked here, with no client-type test. The tokens come back in
        /// issuerinvitations as one space-separated string.
        /// </summary>
        public static ClientTokenResults ClientIssuerInvatations(
            String clienttype,
            String client_id,
            String client_secret,
            String numberofinvitations,
            String utcexpires,
            DbTransaction trans)
        {
            ClientTokenResults result = new ClientTokenResults();
            result.httpstatuscode = HttpStatusCode.Unauthorized;
            result.error = AccessToken.Constants.Response.Errors.invalid_client;
            result.error_description = AccessToken.Constants.Response.Errors.invalid_client_msg;

            OAuthClientTokenTable trackTable = new OAuthClientTokenTable();
            trackTable.Transaction = trans;
            OAuthClientToken track = trackTable.FillByClientID(client_id);
            if (track != null)
            {
                if (track.ClientSecretToken == client_secret)
                {
                    IssuerInviteTable invitationTable = new IssuerInviteTable();
                    invitationTable.Transaction = trans;

                    // A non-numeric or null count throws here and surfaces as invalid_request from
                    // the wrapper. Counts above 50 are cut to 50, so a request for 100 yields at
                    // most 50 tokens.
                    Int32 _numberofinvitations = Int32.Parse(numberofinvitations);
                    if (_numberofinvitations > 50)
                        _numberofinvitations = 50;

                    // utcexpires is read as a tick count, in 100-nanosecond units since the start
                    // of year 1, and marked as UTC. A non-numeric value throws.
                    List<String> invitations = invitationTable.IssuerInvitations(track.IssuerID, _numberofinvitations, new DateTime(Int64.Parse(utcexpires), DateTimeKind.Utc), "Reserved by Issuer");
                    // Joins the tokens with single spaces; for example, tokens a, b and c become
                    // "a b c". An empty list leaves issuerinvitations null while the status is
                    // still OK.
                    foreach (String s in invitations)
                    {
                        if (!String.IsNullOrEmpty(result.issuerinvitations))
                        {
                            result.issuerinvitations += " ";
                        }
                        result.issuerinvitations += s;
                    }
                    result.httpstatuscode = HttpStatusCode.OK;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true only when a token row with this client id exists and its secret matches
        /// exactly. The check runs outside any transaction, and any exception returns false.
        /// </summary>
        public static Boolean ClientAuthenticate(String clienttype, String client_id, String client_secret)
        {
            try
            {
                OAuthClientTokenTable oAuthClientTokenTable = new OAuthClientTokenTable();
                OAuthClientToken oAuthClientToken = oAuthClientTokenTable.FillByClientID(client_id);
                if (oAuthClientToken != null)
                {
                    if (oAuthClientToken.ClientSecretToken == client_secret)
                    {
                        return true;
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Looks up the token row by client id and secret without a transaction; a miss returns
        /// what FillByClient returns, and any exception returns null.
        /// </summary>
        public static OAuthClientToken ClientGet(String client_id, String client_secret)
        {
            try
            {
                OAuthClientTokenTable oAuthClientTokenTable = new OAuthClientTokenTable();
                return oAuthClientTokenTable.FillByClient(client_id, client_secret);
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Transaction wrapper. Despite its name, the last argument is the space-separated list of
        /// invite tokens to remove.
        /// </summary>
        public static ClientTokenResults ClientIssuerInvatationsRemove(
            String clienttype,
            String client_id,
            String client_secret,
            String numberofinvitations)
        {
            return ClientTokenResultsWrap(delegate(DbTransaction trans)
            {
                return ClientIssuerInvatationsRemove(clienttype, client_id, client_secret, numberofinvitations, trans);
            });
        }
        /// <summary>
        /// Deletes the listed invite tokens for the issuer that owns the authenticated client. The
        /// list is split on spaces with empty entries dropped, so "a  b" becomes a and b. A null
        /// list throws and becomes invalid_request in the wrapper. The result is OK whether or not
        /// any token matched.
        /// </summary>
        public static ClientTokenResults ClientIssuerInvatationsRemove(
            String clienttype,
            String client_id,
            String client_secret,
            String invitations,
            DbTransaction trans)
        {
            ClientTokenResults result = new ClientTokenResults();
            result.httpstatuscode = HttpStatusCode.Unauthorized;
            result.error = AccessToken.Constants.Response.Errors.invalid_client;
            result.error_description = AccessToken.Constants.Response.Errors.invalid_client_msg;

            OAuthClientTokenTable trackTable = new OAuthClientTokenTable();
            trackTable.Transaction = trans;
            OAuthClientToken track = trackTable.FillByClientID(client_id);
            if (track != null)
            {
                if (track.ClientSecretToken == client_secret)
                {
                    IssuerInviteTable invitationTable = new IssuerInviteTable();
                    invitationTable.Transaction = trans;
                    invitationTable.DeleteByInviteToken(track.IssuerID, invitations.Split(new String[] { " " }, StringSplitOptions.RemoveEmptyEntries));
                    result.httpstatuscode = HttpStatusCode.OK;
                }
            }

            return result;
        }

        #region ClientNew (private)
        /// <summary>
        /// Core credential writer shared by UserNew, ClientNew and ClientIssuerNew. It inserts a
        /// token row with a new unique client id and a random secret, optionally retires an old
        /// client id, and enforces the per-type device limit. It then fills the result with
        /// credentials, scope and user type, and tries to issue an access token. It writes into the
        /// caller's result and rethrows any exception after logging, so the surrounding transaction
        /// sees the failure.
        /// </summary>
        private static void ClientNewToken(ClientTokenResults result,
            OAuthClientType oAuthClientType,
            Issuer issuer,
            User user,
            String old_client_id,
            DbTransaction trans,
            iErrorLogHandler logging,
            String customscope = null,
            TraxPerson tp = null)
        {
            OAuthClientTokenTable oAuthClientTokenTable = new OAuthClientTokenTable();
            oAuthClientTokenTable.Transaction = trans;

            try
            {
                // The client id is a non-empty GUID, regenerated until FillByClientID finds no
                // existing row with it.
                Guid g_clientid = Guid.NewGuid();
                while (g_clientid == Guid.Empty)
                    g_clientid = Guid.NewGuid();
                while (oAuthClientTokenTable.FillByClientID(g_clientid.ToString()) != null)
                {
                    g_clientid = Guid.NewGuid();
                    while (g_clientid == Guid.Empty)
                        g_clientid = Guid.NewGuid();
                }
                // The secret is a separate non-empty GUID; it is not checked for uniqueness, since
                // lookups always pair it with the client id.
                Guid g_clientsecret = Guid.NewGuid();
                while (g_clientsecret == Guid.Empty)
                    g_clientsecret = Guid.NewGuid();

                OAuthClientTypeScopeTable clientTypeScopeTable = new OAuthClientTypeScopeTable();
                clientTypeScopeTable.Transaction = trans;
                clientTypeScopeTable.FillByClientType(oAuthClientType.OAuthClientTypeID);
                if (logging != null) logging.LogInformation("ClientNewToken.oAuthClientTypeScopeTable",
                    "username:" + (user != null ? user.Username : null) +
                    " " + clientTypeScopeTable.DataTable.Rows.Count.ToString());
                // Scope starts from the client type's base scope, and each OAuthClientTypeScope
                // row for that type is added as a limitation. ScopeString renders the combined
                // scope further down.
                ClientScope clientscope = new ClientScope(oAuthClientType.Scope);
                foreach (OAuthClientTypeScope oAuthClientTypeScope in clientTypeScopeTable.Rows)
                {
                    clientscope.AddLimitation(new ClientScopeLimit(oAuthClientTypeScope));
                }

                OAuthClientToken oAuthClientToken = oAuthClientTokenTable.AddNewRow();
                if (user != null)
                {
                    // Issuer registrations pass a null user, so UserID is left at whatever the new
                    // row defaults to.
                    oAuthClientToken.UserID = user.UserID;
                }
                oAuthClientToken.ClientSecretToken = g_clientsecret.ToString();
                oAuthClientToken.ClientToken = g_clientid.ToString();              
                oAuthClientToken.IssuerID = issuer.IssuerID;
                oAuthClientToken.OAuthClientTypeID = oAuthClientType.OAuthClientTypeID;
                DateTime current = DateTime.UtcNow;
                // The row name is the UTC creation time as
                // year-month-dayThour:minute:second.millisecondsZ. Month, day and time parts are
                // zero-padded to two digits, milliseconds to three, and the year is unpadded.
                oAuthClientToken.Name = String.Format("{0}-{1}-{2}T{3}:{4}:{5}.{6}Z",
                    current.Year.ToString(),
                    current.Month.ToString("00"),
                    current.Day.ToString("00"),
                    current.Hour.ToString("00"),
                    current.Minute.ToString("00"),
                    current.Second.ToString("00"),
                    current.Millisecond.ToString("000")
                    );
                if (logging != null)
                {
                    // The secret is masked with asterisks in this log entry; the client id is
                    // logged in full.
                    logging.LogInformation("ClientNewToken.OAuthClientToken",
                        String.Format("username:{5} ClientSecretToken:{0} ClientToken:{1} IssuerID:{2} OAuthClientTypeID:{3} Name:{4}",
                        "********",
                        oAuthClientToken.ClientToken, 
                        oAuthClientToken.IssuerID,
                        oAuthClientToken.OAuthClientTypeID, 
                        oAuthClientToken.Name,
                        user != null ? user.Username : null));
                }
                // The row is saved before the device count below, so the new token is included in
                // that count.
                oAuthClientTokenTable.Update();

                // Only ClientNew supplies an old client id. UserNew and ClientIssuerNew pass null
                // and skip the cleanup and the stored-procedure replacement.
                if (!String.IsNullOrEmpty(old_client_id))
                {
                    #region DELETE OLD PASSWORDS
                    //2.0 Clients might have a passcode issued (which is a new unused passcode)
                    //If replace coming from a 1.1 client then there is no old_client id.  The replacement 
                    //cleans up these passcodes now.
                    oAuthClientTokenTable.DeleteByClientIDToken(new String[] { old_client_id });
                    #endregion

                    //Replace the paytime clienttoken with the new one in case it is signed.
                    oAuthClientTokenTable.ExecuteStoredProcedure("[usp_replace_client_token]",
                         new SqlParameter[] {
                                new SqlParameter("@oldclienttoken", old_client_id),
                                new SqlParameter("@newclienttoken", g_clientid.ToString())
                         }, null);
                }

                // OK is set here and may be reverted by the device limit below. The inserted row
                // stays in the transaction either way.
                result.httpstatuscode = HttpStatusCode.OK;

                // The device limit applies only to user-owned tokens.
                if (user != null)
                {
                    //Validate the number of paytimes matches the max by clienttype.
                    int maxdevicestype = 2;
                    // Limit by client type id: ids 1, 2 and 7 are unlimited, id 3 allows 4, and
                    // ids 4, 5, 6 and any unlisted id allow 2.
                    switch(oAuthClientType.OAuthClientTypeID)
                    {
                        case 1:
                        case 2:
                            maxdevicestype = Int32.MaxValue;
                            break;
                        case 3:
                            maxdevicestype = 4;
                            break;
                        case 4:
                        case 5:
                        case 6:
                            maxdevicestype = 2;
                            break;
                        case 7:
                            maxdevicestype = Int32.MaxValue;
                            break;
                    }
                    // The total count of the user's tokens is checked first, and same-type tokens
                    // are counted only when that total exceeds the limit. This is sound because
                    // the same-type count can never exceed the total. For example, with a limit of
                    // 2, three tokens of this type give Unauthorized, but three tokens of mixed
                    // types with only one of this type stay OK.
                    oAuthClientTokenTable.FillByUserID(user.UserID);
                    if (oAuthClientTokenTable.DataTable.Rows.Count > maxdevicestype)
                    {
                        int count = 0;
                        foreach (OAuthClientToken pk in oAuthClientTokenTable.Rows)
                        {
                            if (pk.OAuthClientTypeID == oAuthClientType.OAuthClientTypeID)
                            {
                                ++count;
                            }
                        }

                        if (count > maxdevicestype)
                        {
                            if (logging != null) logging.LogWarning("ClientNewToken.OAuthClientToken.max",
                                String.Format("username:{2} c:{0} max:{1}", count, maxdevicestype, user.Username));
                            result.httpstatuscode = HttpStatusCode.Unauthorized;
                        }
                    }
                }

                // Credentials, scope and user type are returned only on OK; a device-limit failure
                // returns Unauthorized without a client id.
                if (result.httpstatuscode == HttpStatusCode.OK)
                {
                    result.token_type = ClientToken.Constants.Response.TokenTypes.bearer;
                    result.client_id = g_clientid.ToString();
                    result.client_secret = g_clientsecret.ToString();
                    // A non-empty custom scope from ClientNew replaces the rendered client-type
                    // scope.
                    result.clientscope = clientscope.ScopeString();

                    if (!String.IsNullOrEmpty(customscope))
                    {
                        result.clientscope = customscope;
                    }

                    if (user != null)
                    {
                        // The user type starts as regular. It becomes demo when a demo org exists,
                        // the user is bound to a person, and either the person belongs to the demo
                        // org or the user lacks the app flag for this client type. The android
                        // type is checked against both flags, so missing either one makes it demo.
                        result.usertype = ClientToken.Constants.Response.UserTypes.regular;
                        IssuerTable t = new IssuerTable();
                        t.Transaction = trans;
                        Int32 demoOrgTraxID = t.DemoOrg();                
                        if (demoOrgTraxID > 0)
                        {
                            if (user.TraxID > 0) //Service Catalog user probably not to match demo org then bail
                            {
                                if (tp == null)
                                {
                                    TraxPersonTable p = new TraxPersonTable();
                                    p.Transaction = trans;
                                    // Loaded only when the caller did not pass the TraxPerson.
                                    tp = p.FillByPk(user.TraxID, true);
                                }
                                if (tp != null)
                                {

                                    if (tp.OrgTraxID == demoOrgTraxID)
                                        result.usertype = ClientToken.Constants.Response.UserTypes.demo;
                                    else
                                    {   //consumer can only have one touchpass(matching demo org)
                                        if (!user.TrackApp && 
                                            (oAuthClientType.ClientType == ClientToken.Constants.Request.ClientTypes.androidtrack ||
                                            oAuthClientType.ClientType == ClientToken.Constants.Request.ClientTypes.appletrack ||
                                            oAuthClientType.ClientType == ClientToken.Constants.Request.ClientTypes.android))
                                            result.usertype = ClientToken.Constants.Response.UserTypes.demo;

                                        if (!user.TagApp &&
                                            (oAuthClientType.ClientType == ClientToken.Constants.Request.ClientTypes.android ||
                                            oAuthClientType.ClientType == ClientToken.Constants.Request.ClientTypes.apple))
                                            result.usertype = ClientToken.Constants.Response.UserTypes.demo;
                                    }
                                }
                            }
                        }
                    }

                    //Always acquire a new access token because it could be 'replaced' passcode!!! 
                    String[] clientScopes = result.clientscope.Split(new Char[] { '.' });
                    // Split always returns at least one element, so this test passes for any
                    // non-null scope. Only the first dot-separated segment is requested; for
                    // example, "x.y.z" requests "x".
                    if (clientScopes != null && clientScopes.Length > 0)
                    {
                        OAuthClientTokenViewRow row = null;
                        OAuthClientTokenView oAuthClientTokenView = new OAuthClientTokenView();
                        oAuthClientTokenView.Transaction = trans;
                        // Reads back the row just inserted, through the view, using the new id and
                        // secret.
                        oAuthClientTokenView.FillByClientID(result.client_id.Trim(), result.client_secret.Trim());
                        if (oAuthClientTokenView.DataTable.Rows.Count > 0)
                        {
                            row = oAuthClientTokenView.Rows[0];
                            // An access token is issued only for a row with no user (UserID below
                            // 0) or one owned by this user. If IssueAccessToken fails, the result
                            // stays OK but carries no access or refresh token.
                            if (row.UserID < 0 || (user != null && row.UserID == user.UserID))
                            {
                                AccessToken.AccessTokenResults rat = AccessToken.IssueAccessToken(row, user != null ? user.UserID : row.UserID, clientScopes[0], null, trans);
                                if (rat.httpstatuscode == HttpStatusCode.OK)
                                {
                                    result.access_token = rat.access_token;
                                    result.refresh_token = rat.refresh_token;
                                    result.scope = rat.scope;
                                    result.expires_in = rat.expires_in;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (logging != null) 
                    logging.LogError("ClientNewToken:username:" + (user != null ? user.Username : null), ex);

                throw ex;   //purposely break so rolling back the transaction
            }
        }
        #endregion

        #region Invite Token (private)
        /// <summary>
        /// Transaction wrapper that looks up endpoints and prefilled identity for an invite token;
        /// an exception yields BadRequest with invalid_request and the exception message.
        /// </summary>
        public static ClientTokenResults GetEndpointsUser(String invitetoken, String clienttype)
        {
            ClientTokenResults result = new ClientTokenResults();
            try
            {
                result = Common.TransWrap<ClientTokenResults>(delegate(DbTransaction trans)
                {
                    return GetEndpointsUser(invitetoken, clienttype, trans);
                });
            }
            catch (Exception ex)
            {
                result.error = AccessToken.Constants.Response.Errors.invalid_request;
                result.error_description = ex.Message;
            }

            return result;
        }
        /// <summary>
        /// Any known client type is accepted here, not only consumer types. The invite supplies its
        /// own issuer id, so the issuer match in the private helper always holds. OK is set only
        /// when a ResourceMgr endpoint was found; otherwise the result is
        /// Unauthorized/invalid_client, or BadRequest if the client type is unknown.
        /// </summary>
        public static ClientTokenResults GetEndpointsUser(String invitetoken, String clienttype, DbTransaction trans)
        {
            ClientTokenResults result = new ClientTokenResults();

            OAuthClientTypeTable clientTypeTable = new OAuthClientTypeTable();
            clientTypeTable.Transaction = trans;
            OAuthClientType oAuthClientType = clientTypeTable.FillByClientType(clienttype);
            if (oAuthClientType != null)
            {
                result.httpstatuscode = HttpStatusCode.Unauthorized;
                result.error = AccessToken.Constants.Response.Errors.invalid_client;
                result.error_description = AccessToken.Constants.Response.Errors.invalid_client_msg;

                IssuerInviteTable issuerInviteTable = new IssuerInviteTable();
                issuerInviteTable.Transaction = trans;
                IssuerInvite issuerInvite = issuerInviteTable.FillByInviteToken(invitetoken);
                if (issuerInvite != null)
                {
                    GetEndpointsUser(result, issuerInvite.IssuerID, issuerInvite, trans);
                    if (!String.IsNullOrEmpty(result.resourceendpoint))
                    {
                        result.httpstatuscode = HttpStatusCode.OK;
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Returns the invite's TraxID after filling endpoints, or int.MinValue when the token is
        /// unknown or belongs to another issuer.
        /// </summary>
        private static int GetEndpointsTraxID(
            ClientTokenResults result,
            Int32 issuerID,
            String invitetoken,
            DbTransaction trans)
        {
            int traxID = int.MinValue;

            IssuerInviteTable issuerInviteTable = new IssuerInviteTable();
            issuerInviteTable.Transaction = trans;
            IssuerInvite issuerInvite = issuerInviteTable.FillByInviteToken(invitetoken);
            if (issuerInvite != null)
            {
                traxID = GetEndpointsUser(result, issuerID, issuerInvite, trans);
            }
            return traxID;
        }
        /// <summary>
        /// Returns the invite's TraxID when the invite belongs to the given issuer, and fills
        /// endpoints even if none exist. Only when that issuer is also the owning issuer does it
        /// prefill the username of the account bound to the TraxPerson and the person's first and
        /// last names. Otherwise those fields stay null.
        /// </summary>
        private static int GetEndpointsUser(
           ClientTokenResults result,
           Int32 issuerID,
           IssuerInvite issuerInvite,
           DbTransaction trans)
        {
            int traxID=int.MinValue;

            if (issuerInvite != null)
            {
                // An invite from a different issuer returns int.MinValue and leaves the result
                // untouched.
                if (issuerInvite.IssuerID == issuerID)
                    {
                        traxID = issuerInvite.TraxID;


                        GetEndpoints(result, issuerID, trans);
                        IssuerTable issuerTable = new IssuerTable();
                        issuerTable.Transaction = trans;
                        // This owning-issuer check decides whether identity fields are prefilled;
                        // endpoints were already loaded above regardless.
                        Issuer issuer = issuerTable.FillByOwner();               
                        if (issuer != null && issuer.IssuerID == issuerInvite.IssuerID)
                        {         
                            UserTable userTable = new UserTable();
                            userTable.Transaction = trans;
                            userTable.FillByTraxID(new int[] { traxID});
                            if (userTable.DataTable.Rows.Count > 0)
                            {
                                result.username = userTable.Rows[0].Username;
                            }
                            TraxPersonTable traxPersonTable = new TraxPersonTable();
                            traxPersonTable.Transaction = trans;
                            traxPersonTable.FillByPk(traxID);
                            if (traxPersonTable.DataTable.Rows.Count > 0)
                            {
                                result.firstname = traxPersonTable.Rows[0].FirstName;
                                result.lastname = traxPersonTable.Rows[0].LastName;
                            }
                        }
                 }
            }

            return traxID;
        }
        /// <summary>
        /// Maps each endpoint row of the issuer onto the matching result field by exact,
        /// case-sensitive type name. Unknown types are ignored, and when two rows share a type the
        /// later row wins. With no rows, every endpoint field stays null, which callers read as
        /// "endpoints not loaded".
        /// </summary>
        private static void GetEndpoints(ClientTokenResults result,
            Int32 issuerID,
            DbTransaction trans)
        {
            ServiceEndPointTable endPointTable = new ServiceEndPointTable();
            endPointTable.Transaction = trans;
            endPointTable.FillByIssuer(issuerID);
            // If ServiceEndPoint records exist, copy their URLs into the result.
            if (endPointTable.DataTable.Rows.Count > 0)
            {
                foreach (ServiceEndPoint pk in endPointTable.Rows)
                {
                    switch (pk.ServiceEndPointType)
                    {
                        case "Authenticate":
                            result.authendpoint = pk.ServiceURL;
                            break;
                        case "OAuth2":
                            result.oauth2endpoint = pk.ServiceURL;
                            break;
                        case "ResourceMgr":
                            result.resourceendpoint = pk.ServiceURL;
                            break;
                        case "XMPP":
                            result.xmppendpoint = pk.ServiceURL;
                            break;
                        case "intertrax":
                            result.intertraxendpoint = pk.ServiceURL;
                            break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Request and response parameter names and fixed values that callers use to read requests
        /// and write responses.
        /// </summary>
        public class Constants
        {
            public class Request
            {
                public static String PARAM_requestcontext = "requestcontext";
                public static String PARAM_username = "username";
                public static String PARAM_password = "password";
                public static String PARAM_clienttype = "clienttype";
                public static String PARAM_client_id = "client_id";
                public static String PARAM_client_secret = "client_secret";
                public static String PARAM_newpassword = "newpassword";
                public static String PARAM_invitetoken = "invitetoken";
                public static String PARAM_firstname = "firstname";
                public static String PARAM_lastname = "lastname";
                public static String PARAM_phone = "phone";
                public static String PARAM_email = "email";

                #region ClientTypes
                /// <summary>
                /// The four consumer client types checked for app allocation and user type. All end
                /// in ".consumer", so they pass the gate in UserNew and ClientNew.
                /// </summary>
                public class ClientTypes
                {
                    public static String android = "com.dalsator.android.consumer";
                    public static String apple = "com.dalsator.apple.consumer";
                    public static String androidtrack = "com.dalsator.android.track.consumer";
                    public static String appletrack = "com.dalsator.apple.track.consumer";
                }
                #endregion
            }

            public class Response
            {
                public static String PARAM_error = "error";
                public static String PARAM_error_description = "error_description";
                public static String PARAM_token_type = "token_type";
                public static String PARAM_client_id = "client_id";
                public static String PARAM_client_secret = "client_secret";
                public static String PARAM_client_scope = "clientscope";
                public static String PARAM_access_token = "access_token";
                public static String PARAM_expires_in = "expires_in";
                public static String PARAM_refresh_token = "refresh_token";
                public static String PARAM_scope = "scope";
                public static String PARAM_usertype = "usertype";

                public static String PARAM_authendpoint = "authendpoint";
                public static String PARAM_oauth2endpoint = "oauth2endpoint";
                public static String PARAM_resourceendpoint = "resourceendpoint";
                public static String PARAM_xmppendpoint = "xmppendpoint";
                public static String PARAM_intertraxendpoint = "intertraxendpoint";

                public static String PARAM_issuerinvitations = "issuerinvitations";

                public static String PARAM_username = "username";
                public static String PARAM_firstname = "firstname";
                public static String PARAM_lastname = "lastname";

                /// <summary>
                /// Values written to usertype by ClientNewToken.
                /// </summary>
                public class UserTypes
                {
                    public static String regular = "regular";
                    public static String demo = "demo";
                }

                /// <summary>
                /// Token type names; ClientNewToken sets bearer on every successful result.
                /// </summary>
                public class TokenTypes
                {
                    public static String bearer = "bearer";
                    public static String mac = "mac";
                }
            }
        }


        /// <summary>
        /// Signature of the transactional inner overloads passed to ClientTokenResultsWrap.
        /// </summary>
        public delegate ClientTokenResults ClientTokenResultsDelegate(DbTransaction trans);
        /// <summary>
        /// Shared form of the outer-overload pattern: runs func inside TransWrap and returns its
        /// result. If anything throws, it returns a fresh default result with BadRequest,
        /// invalid_request and the exception message.
        /// </summary>
        public static ClientTokenResults ClientTokenResultsWrap(ClientTokenResultsDelegate func)
        {
            ClientTokenResults result = new ClientTokenResults();
            try
            {
                result = Common.TransWrap<ClientTokenResults>(delegate(DbTransaction trans)
                {
                    return func(trans);
                });
            }
            catch (Exception ex)
            {
                result.error = AccessToken.Constants.Response.Errors.invalid_request;
                result.error_description = ex.Message;
            }

            return result;
        }

    }
}
