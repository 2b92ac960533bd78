/*
 * Gathers shared pieces of the OAuth2 store: transaction helpers, service endpoint constants,
 * scope strings, a scope check and an authentication-issue enum. Each TransWrap helper opens a
 * connection from an "Incident" ConnectionFactory and begins a transaction. It passes that
 * transaction to the caller's delegate, then commits or rolls back, returns the connection and
 * disposes the transaction. The delegate must do its data work through the transaction it receives
 * for that work to be committed or rolled back with it. The scope constants are concatenated from
 * the table and permission codes. IsInScope leaves parsing and comparison to the Scope class.
 */
using System;
using System.Data.Common;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.ModelExtension.Incident.OAuth2Store
{
  public class Common
  {
    #region Common Delagates

    /// <summary>
    /// The work run by TransWrapVoid. It receives the open transaction and returns nothing.
    /// </summary>
    public delegate void TransWrapVoidDelegate(DbTransaction trans);

    //NOTE: Use this delegate when you need Response information from the TransWrapDelegate
    // Ex: return Common.TransWrap(delegate(DbTransaction trans){...});
    public delegate TResponse TransWrapDelegate<TResponse>
      (DbTransaction trans)
      where TResponse : new ();

    /// <summary>
    /// The work run by TransWrapSimple. Unlike TransWrapDelegate, T needs no parameterless
    /// constructor.
    /// </summary>
    public delegate T TransWrapSimpleDelegate<T> (DbTransaction trans);

    #endregion CommonDelagates

    #region Endpoints
    public const string ENDPOINT_ResourceMgr = "https://rms.example/resourcemgrsvc";
    public const string ENDPOINT_Authenticate = "https://rms.example/resourcemgrsvc/Authenticate.ashx";

    #endregion

    #region OAUTH2 Strings
    #region Endpoints
    public const string ENDPOINT_OAuth2 = "https://rms.example/resourcemgrsvc/access-token.ashx";

    #endregion
    #region Scopes

    #region ms-dispatch application SCOPE
    /// <summary>
    /// ms-dispatch application name
    /// </summary>
    public const string SCOPE_Application_ResourceMgrSvc = "r";
    #endregion ms-dispatch application SCOPE

    #region resourcemgrsvc database tables
    /// <summary>
    /// resourcemgrsvc database tables ID scopes
    /// </summary>
    public const string SCOPE_ResourceMgrSvc_Organization = "0";
    public const string SCOPE_ResourceMgrSvc_Responder = "1";
    public const string SCOPE_ResourceMgrSvc_Equipment = "2";
    public const string SCOPE_ResourceMgrSvc_Assignment = "3";
    public const string SCOPE_ResourceMgrSvc_Company = "4";
    public const string SCOPE_ResourceMgrSvc_MedicalInfo = "5";
    public const string SCOPE_ResourceMgrSvc_PersonnelInfo = "6";
    public const string SCOPE_ResourceMgrSvc_Qualification = "7";
    public const string SCOPE_ResourceMgrSvc_Access = "8";
    public const string SCOPE_ResourceMgrSvc_ReferenceData = "9";
    public const string SCOPE_ResourceMgrSvc_DisciplineTree = "10";
    public const string SCOPE_ResourceMgrSvc_QueueManager = "11";
    public const string SCOPE_ResourceMgrSvc_Role = "12";

    /// <summary>
    /// Issuer is part of SCOPE_LoginClient, but Incident, IncidentReference and PIV appear in none
    /// of the client scope strings below.
    /// </summary>
    public const string SCOPE_ResourceMgrSvc_Issuer = "13";
    public const string SCOPE_ResourceMgrSvc_Incident = "14";
    public const string SCOPE_ResourceMgrSvc_IncidentReference = "15";
    public const string SCOPE_ResourceMgrSvc_PIV = "16";
    #endregion resourcemgrsvc database tables

    #region Privileges

    /// <summary>
    /// A permission letter ends each scope group. Read shares the letter "r" with
    /// SCOPE_Application_ResourceMgrSvc, but the two sit at opposite ends of a group.
    /// </summary>
    public const string SCOPE_Permission_Create = "c";
    public const string SCOPE_Permission_Read = "r";
    public const string SCOPE_Permission_Update = "u";
    public const string SCOPE_Permission_Delete = "d";
    public const string SCOPE_Permission_Print = "p";
    #endregion privileges
    
    /// <summary>
    /// Builds five space-separated groups, one per permission, each shaped
    /// "r-&lt;tables&gt;-&lt;permission&gt;" over Organization through Issuer. The first group
    /// expands to "r-0,1,2,3,4,5,6,7,8,9,10,11,12,13-c" and the last ends in "-p".
    /// </summary>
    public const string SCOPE_LoginClient = "r-" +
      SCOPE_ResourceMgrSvc_Organization + "," +
      SCOPE_ResourceMgrSvc_Responder + "," +
      SCOPE_ResourceMgrSvc_Equipment + "," +
      SCOPE_ResourceMgrSvc_Assignment + "," +
      SCOPE_ResourceMgrSvc_Company + "," +
      SCOPE_ResourceMgrSvc_MedicalInfo + "," +
      SCOPE_ResourceMgrSvc_PersonnelInfo + "," +
      SCOPE_ResourceMgrSvc_Qualification + "," +
      SCOPE_ResourceMgrSvc_Access + "," +
      SCOPE_ResourceMgrSvc_ReferenceData + "," +
      SCOPE_ResourceMgrSvc_DisciplineTree + "," +
      SCOPE_ResourceMgrSvc_QueueManager + "," +
      SCOPE_ResourceMgrSvc_Role + "," +
      SCOPE_ResourceMgrSvc_Issuer + "-" +
    SCOPE_Permission_Create + " " +
      "r-" +
      SCOPE_ResourceMgrSvc_Organization + "," +
      SCOPE_ResourceMgrSvc_Responder + "," +
      SCOPE_ResourceMgrSvc_Equipment + "," +
      SCOPE_ResourceMgrSvc_Assignment + "," +
      SCOPE_ResourceMgrSvc_Company + "," +
      SCOPE_ResourceMgrSvc_MedicalInfo + "," +
      SCOPE_ResourceMgrSvc_PersonnelInfo + "," +
      SCOPE_ResourceMgrSvc_Qualification + "," +
      SCOPE_ResourceMgrSvc_Access + "," +
      SCOPE_ResourceMgrSvc_ReferenceData + "," +
      SCOPE_ResourceMgrSvc_DisciplineTree + "," +
      SCOPE_ResourceMgrSvc_QueueManager + "," +
      SCOPE_ResourceMgrSvc_Role + "," +
      SCOPE_ResourceMgrSvc_Issuer + "-" +
    SCOPE_Permission_Read + " " +
      "r-" +
      SCOPE_ResourceMgrSvc_Organization + "," +
      SCOPE_ResourceMgrSvc_Responder + "," +
      SCOPE_ResourceMgrSvc_Equipment + "," +
      SCOPE_ResourceMgrSvc_Assignment + "," +
      SCOPE_ResourceMgrSvc_Company + "," +
      SCOPE_ResourceMgrSvc_MedicalInfo + "," +
      SCOPE_ResourceMgrSvc_PersonnelInfo + "," +
      SCOPE_ResourceMgrSvc_Qualification + "," +
      SCOPE_ResourceMgrSvc_Access + "," +
      SCOPE_ResourceMgrSvc_ReferenceData + "," +
      SCOPE_ResourceMgrSvc_DisciplineTree + "," +
      SCOPE_ResourceMgrSvc_QueueManager + "," +
      SCOPE_ResourceMgrSvc_Role + "," +
      SCOPE_ResourceMgrSvc_Issuer + "-" +
    SCOPE_Permission_Update + " " +
      "r-" +
      SCOPE_ResourceMgrSvc_Organization + "," +
      SCOPE_ResourceMgrSvc_Responder + "," +
      SCOPE_ResourceMgrSvc_Equipment + "," +
      SCOPE_ResourceMgrSvc_Assignment + "," +
      SCOPE_ResourceMgrSvc_Company + "," +
      SCOPE_ResourceMgrSvc_MedicalInfo + "," +
      SCOPE_ResourceMgrSvc_PersonnelInfo + "," +
      SCOPE_ResourceMgrSvc_Qualification + "," +
      SCOPE_ResourceMgrSvc_Access + "," +
      SCOPE_ResourceMgrSvc_ReferenceData + "," +
      SCOPE_ResourceMgrSvc_DisciplineTree + "," +
      SCOPE_ResourceMgrSvc_QueueManager + "," +
      SCOPE_ResourceMgrSvc_Role + "," +
      SCOPE_ResourceMgrSvc_Issuer + "-" +
    SCOPE_Permission_Delete + " " +
      "r-" +
      SCOPE_ResourceMgrSvc_Organization + "," +
      SCOPE_ResourceMgrSvc_Responder + "," +
      SCOPE_ResourceMgrSvc_Equipment + "," +
      SCOPE_ResourceMgrSvc_Assignment + "," +
      SCOPE_ResourceMgrSvc_Company + "," +
      SCOPE_ResourceMgrSvc_MedicalInfo + "," +
      SCOPE_ResourceMgrSvc_PersonnelInfo + "," +
      SCOPE_ResourceMgrSvc_Qualification + "," +
      SCOPE_ResourceMgrSvc_Access + "," +
      SCOPE_ResourceMgrSvc_ReferenceData + "," +
      SCOPE_ResourceMgrSvc_DisciplineTree + "," +
      SCOPE_ResourceMgrSvc_QueueManager + "," +
      SCOPE_ResourceMgrSvc_Role + "," +
      SCOPE_ResourceMgrSvc_Issuer + "-" +
    SCOPE_Permission_Print
      ;
    /// <summary>
    /// A single read group over eight tables, giving "r-0,1,2,4,5,6,7,9-r". It leaves out
    /// Assignment, Access, DisciplineTree, QueueManager, Role and Issuer.
    /// </summary>
    public const string SCOPE_AndroidClient = "r-" +
        SCOPE_ResourceMgrSvc_Organization + "," + //r
        SCOPE_ResourceMgrSvc_Responder + "," + //r
        SCOPE_ResourceMgrSvc_Equipment + "," + //r
        SCOPE_ResourceMgrSvc_Company + "," + //r
        SCOPE_ResourceMgrSvc_MedicalInfo + "," + //r
        SCOPE_ResourceMgrSvc_PersonnelInfo + "," + //r
        SCOPE_ResourceMgrSvc_Qualification + "," + //r
        SCOPE_ResourceMgrSvc_ReferenceData  //r
      + "-" +
      SCOPE_Permission_Read;

    /// <summary>
    /// Four groups granting create, read, update and delete on Issuer only, giving "r-13-c r-13-r
    /// r-13-u r-13-d", with no print group.
    /// </summary>
    public const string SCOPE_IssuerClient = "r-" +
        SCOPE_ResourceMgrSvc_Issuer + "-" + //r
        SCOPE_Permission_Create + " " +
        "r-" +
        SCOPE_ResourceMgrSvc_Issuer + "-" + //r
        SCOPE_Permission_Read + " " +
        "r-" +
        SCOPE_ResourceMgrSvc_Issuer + "-" + //r
        SCOPE_Permission_Update + " " +
        "r-" +
        SCOPE_ResourceMgrSvc_Issuer + "-" + //r
        SCOPE_Permission_Delete;

    #endregion  SCOPES
    #endregion OAUTH2 Strings

    /// <summary>
    /// Returns false when scopeAllowed is null or empty, and false when scopeRequest is null or
    /// empty. Otherwise it returns whatever Scope.IsInScope reports after both strings are parsed
    /// into Scope objects.
    /// </summary>
    public static bool IsInScope(string scopeAllowed, string scopeRequest)
    {
      bool isinscope = true;
      if (!String.IsNullOrEmpty(scopeAllowed))
      {
        if (String.IsNullOrEmpty(scopeRequest))
          isinscope = false;
        else
          isinscope = new Scope(scopeAllowed).IsInScope(new Scope(
            scopeRequest));
      }
      else
        isinscope = false;
      return isinscope;
    }

    #region TransWrap
    /// <summary>
    /// Commits only if func returns normally. Any exception rolls the transaction back and is
    /// rethrown. The finally block returns the connection to the factory and disposes the
    /// transaction on both paths.
    /// </summary>
    public static void TransWrapVoid (TransWrapVoidDelegate func)
    {
      ConnectionFactory connFactory = new ConnectionFactory (
        "Incident");
      DbConnection conn = connFactory.Open ();
      DbTransaction trans = conn.BeginTransaction ();
      try
      {
        func.Invoke (trans);
        trans.Commit ();
      }
      catch (Exception exc)
      {
        trans.Rollback ();
        throw exc;
      }
      finally
      {
        connFactory.ReturnConnection (conn);
        trans.Dispose ();
      }
    }

    /// <summary>
    /// For RESTful functions that return create or posted objects.
    /// Not for PUTs or DELETEs
    /// </summary>
    public static TResponse TransWrap<TResponse> (
      TransWrapDelegate<TResponse> func)
      where TResponse : new ()
    {
      TResponse resp;
      // For a reference type default is null, so Activator builds a new instance. For a value type
      // the boxed default is used instead.
      resp = (TResponse)((object)default (TResponse) ?? System.Activator.CreateInstance<TResponse> ());

      ConnectionFactory connFactory = new ConnectionFactory (
        "Incident");
      DbConnection conn = connFactory.Open ();
      DbTransaction trans = conn.BeginTransaction ();

      try
      {
        resp = func.Invoke (trans);
        // A ClientTokenResults with any status other than OK rolls the transaction back, yet the
        // object is still returned without an exception. A result carrying 401 Unauthorized, for
        // instance, discards the delegate's writes but reaches the caller. Other types and a null
        // result commit.
        ClientToken.ClientTokenResults TokenResp =
          resp as ClientToken.ClientTokenResults;
        if (TokenResp != null && TokenResp.httpstatuscode !=
          System.Net.HttpStatusCode.OK)
        {
          trans.Rollback ();
        }
        else
        {
          trans.Commit ();
        }
      }
      catch (Exception exc)
      {

        trans.Rollback ();
        throw exc;
      }
      finally
      {

        connFactory.ReturnConnection (conn);
        trans.Dispose ();
      }
      return resp;
    }

    /// <summary>
    /// Follows the same commit-or-rollback flow as TransWrapVoid and returns the delegate's value,
    /// with no status check on the result.
    /// </summary>
    public static T TransWrapSimple<T> (TransWrapSimpleDelegate<T> func)
    {
      T result = default (T);
      ConnectionFactory connFactory = new ConnectionFactory (
        "Incident");
      DbConnection conn = connFactory.Open ();
      DbTransaction trans = conn.BeginTransaction ();
      try
      {
        result = func.Invoke (trans);
        trans.Commit ();
      }
      catch (Exception exc)
      {
        trans.Rollback ();
        throw exc;
      }
      finally
      {
        connFactory.ReturnConnection (conn);
        trans.Dispose ();
      }
      return result;
    }
    #endregion TransWrap

    /// <summary>
    /// None is 0 and the later members number upward implicitly, so PasswordInvalid is 2 and
    /// ClientTokenUserContext is 5.
    /// </summary>
    public enum AuthenticationIssues : int
    {
      None = 0,
      UserNameNotFound,
      PasswordInvalid,
      UserInactive,
      ClientTokenNotFound,
      ClientTokenUserContext
    }

  }
}
