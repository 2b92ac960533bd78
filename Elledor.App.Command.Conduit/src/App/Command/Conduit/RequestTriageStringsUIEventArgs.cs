/*
 * Carries a request for triage priority strings, scoped to an incident or an organization and
 * using the caller's transaction. The handler inside this assembly fills TriageStrings or Error.
 */
namespace Elledor.App.Command.Conduit
{
  using System;
  using System.Data.Common;

  public class RequestTriageStringsUIEventArgs : EventArgs
  {
    public RequestTriageStringsUIEventArgs(DbTransaction transaction)
    {
      _incidentId = int.MinValue;
      _orgTraxId = int.MinValue;
      _transaction = transaction;
    }

    /// <summary>
    /// useIncidentOrg decides which ID receives id, and the other is set to int.MinValue. For
    /// example, (5, true, tx) gives IncidentId 5 and OrgTraxId int.MinValue, while (0, false, tx)
    /// leaves both at int.MinValue.
    /// </summary>
    public RequestTriageStringsUIEventArgs(int id, bool useIncidentOrg, DbTransaction transaction)
    {
      if (useIncidentOrg)
      {
        _incidentId = (id > 0) ? id : int.MinValue;
        _orgTraxId = int.MinValue;
      }
      else
      {
        _incidentId = int.MinValue;
        _orgTraxId = (id > 0) ? id : int.MinValue;
      }
      _transaction = transaction;
    }

    public DbTransaction Transaction { get { return _transaction; } }

    public int IncidentId { get { return _incidentId; } }

    public int OrgTraxId { get { return _orgTraxId; } }

    public TriagePriorityCollection TriageStrings
    {
      get { return _triageStrings; }
      internal set { _triageStrings = value; }
    }

    public Exception Error
    {
      get { return _error; }
      internal set { _error = value; }
    }

    private int _incidentId;
    private int _orgTraxId;
    private TriagePriorityCollection _triageStrings;
    private readonly DbTransaction _transaction;
    private Exception _error;
  }
}
