namespace Elledor.App.Command.Conduit
{
    #region Imports
    using System;
    using System.Data.Common;
    #endregion Imports

    /// <summary>
    /// <para>The event arguments used for the <see cref="ConduitManager.RequestInfoUI"/> and
    /// <see cref="ConduitManagerDelegate.RequestInfoUI"/> events and the member function
    /// <see cref="ConduitManager.SendRequestInfoUI"/> and
    /// <see cref="ConduitManagerDelegate.SendRequestInfoUI"/> functions used to inject the UI into
    /// the processing thread.</para>
    /// <para>This is used to inject IncidentTrax Master Person retrieval into the
    /// <see cref="DataConduit"/> processing thread to execute.</para>
    /// </summary>
    public class RequestInfoUIEventArgs : EventArgs
    {
        #region Declarations
        /// <summary>
        /// Defaults to Int32.MinValue when no incident is given; see the shorter constructors.
        /// </summary>
        private int _traxId;
        private int _incidentId;
        private string _type;
        private DbTransaction _transaction;
        private Exception _error;
        private IItemInfo _item;
        #endregion Declarations

        #region Constructors
        /// <summary>
        /// Int32.MinValue marks "no incident" and a null transaction means none was supplied.
        /// </summary>
        public RequestInfoUIEventArgs(int traxId) :
        this(traxId, Int32.MinValue, (DbTransaction)null)
        { ; }

        public RequestInfoUIEventArgs(int traxId, int incidentId) :
        this(traxId, incidentId, (DbTransaction)null)
        { ; }

        public RequestInfoUIEventArgs(int traxId, DbTransaction t) :
        this(traxId, Int32.MinValue, t)
        { ; }

        /// <summary>
        /// Only the IDs and the transaction are set here. Result, TraxType and Error are filled in
        /// by the processing thread through their internal setters.
        /// </summary>
        public RequestInfoUIEventArgs(int traxId, int incidentId, DbTransaction t)
        {
            this._incidentId = incidentId;
            this._traxId = traxId;
            this._transaction = t;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets the item retrieved by the operation.
        /// </summary>
        public IItemInfo Result
        {
            get { return _item; }
            // The setter is internal, so only the conduit sets the result; UI handlers only read
            // it.
            internal set { _item = value; }
        }

        /// <summary>
        /// Gets the IncidentTrax database incident ID num.
        /// </summary>
        public int IncidentId
        {
            get { return _incidentId; }
        }

        /// <summary>
        /// Gets the IncidentTrax database assignment or person ID num.
        /// </summary>
        public int TraxId
        {
            get { return _traxId; }
        }

        /// <summary>
        /// The IncidentTrax asset type.
        /// </summary>
        public string TraxType
        {
            get { return _type; }
            internal set { _type = value; }
        }

        /// <summary>
        /// Gets the current database transaction used for the Person or Assignment retrieval.
        /// </summary>
        public DbTransaction Transaction
        {
            get { return _transaction; }
            // A null transaction means none was passed in by the caller.
            internal set { _transaction = value; }
        }

        /// <summary>
        /// Gets the error the operation completed with, if any.
        /// </summary>
        public Exception Error
        {
            get { return _error; }
            // Null means the request finished without an error.
            internal set { _error = value; }
        }
        #endregion Properties
    }
}
