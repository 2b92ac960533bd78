/*
 * Wraps one DataRow of message history: the incident and device, the originator, context and
 * action strings, item, from and to identities, a time stamp, the raw message bytes and an int
 * HashCode. Most properties go through the base Row's GetField and SetField keyed by the C_
 * constants. Those calls pass string lengths from MsgHistoryTable column metadata and MinValue
 * markers for numbers and dates. Message is the exception: it reads and writes the DataRow indexer
 * directly for its byte array. ToString reads every property back into one line.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class MsgHistory : Row
    {
        #region Column names

        /// <summary>
        /// Column-name keys. C_MESSAGE is used only by ToString, since the Message property indexes
        /// the row with its own literal.
        /// </summary>
        public static readonly string C_MSGHISTORYID = "MsgHistoryID";
        public static readonly string C_INCIDENTID = "IncidentID";
        public static readonly string C_ORIGINATOR = "Originator";
        public static readonly string C_INCIDENTDEVICE = "IncidentDevice";
        public static readonly string C_CONTEXT = "Context";
        public static readonly string C_ACTION = "Action";
        public static readonly string C_ISMACHINEREAD = "IsMachineRead";
        public static readonly string C_ITEMIDENTITY = "ItemIdentity";
        public static readonly string C_FROMIDENTITY = "FromIdentity";
        public static readonly string C_TOIDENTITY = "ToIdentity";
        public static readonly string C_TIMESTAMP = "TimeStamp";
        public static readonly string C_MESSAGE = "Message";
        public static readonly string C_HASHCODE = "HashCode";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        #endregion

        public MsgHistory(Table table, DataRow row) : base(table, row) {}

		#region Properties

        public int MsgHistoryID
        {
            get { return GetField<int>(C_MSGHISTORYID, Int32.MinValue); }
            set { SetField<int>(C_MSGHISTORYID, value, Int32.MinValue); }
        }        

        /// <summary>
        /// IncidentID is a plain int column with the Int32.MinValue marker in both accessors; no
        /// lookup of the incident happens here.
        /// </summary>
        public int IncidentID
        {
            get { return GetField<int>(C_INCIDENTID, Int32.MinValue); }
            set { SetField<int>(C_INCIDENTID, value, Int32.MinValue); }
        }        

        public string Originator
        {
            get { return GetField<string>(C_ORIGINATOR, string.Empty); }
            set { SetField(C_ORIGINATOR, value, MsgHistoryTable.OriginatorCol.MaximumLength); }
        }        

        public string IncidentDevice
        {
            get { return GetField<string>(C_INCIDENTDEVICE, string.Empty); }
            set { SetField(C_INCIDENTDEVICE, value, MsgHistoryTable.IncidentDeviceCol.MaximumLength); }
        }        

        public string Context
        {
            get { return GetField<string>(C_CONTEXT, string.Empty); }
            set { SetField(C_CONTEXT, value, MsgHistoryTable.ContextCol.MaximumLength); }
        }        

        public string Action
        {
            get { return GetField<string>(C_ACTION, string.Empty); }
            set { SetField(C_ACTION, value, MsgHistoryTable.ActionCol.MaximumLength); }
        }        

        /// <summary>
        /// Bool column set through the two-argument SetField. Unlike Location, no constructor step
        /// fills a null IsMachineRead, so GetField alone decides what the getter returns for
        /// DBNull.
        /// </summary>
        public bool IsMachineRead
        {
            get { return GetField<bool>(C_ISMACHINEREAD, false); }
            set { SetField<bool>(C_ISMACHINEREAD, value); }
        }        

        public string ItemIdentity
        {
            get { return GetField<string>(C_ITEMIDENTITY, string.Empty); }
            set { SetField(C_ITEMIDENTITY, value, MsgHistoryTable.ItemIdentityCol.MaximumLength); }
        }        

        public string FromIdentity
        {
            get { return GetField<string>(C_FROMIDENTITY, string.Empty); }
            set { SetField(C_FROMIDENTITY, value, MsgHistoryTable.FromIdentityCol.MaximumLength); }
        }        

        public string ToIdentity
        {
            get { return GetField<string>(C_TOIDENTITY, string.Empty); }
            set { SetField(C_TOIDENTITY, value, MsgHistoryTable.ToIdentityCol.MaximumLength); }
        }        

        /// <summary>
        /// TimeStamp passes DateTime.MinValue to both accessors; nothing here converts its time
        /// zone or kind.
        /// </summary>
        public DateTime TimeStamp
        {
            get { return GetField<DateTime>(C_TIMESTAMP, DateTime.MinValue); }
            set { SetField<DateTime>(C_TIMESTAMP, value, DateTime.MinValue); }
        }        

        /// <summary>
        /// Bypasses GetField and SetField and indexes the DataRow with the literal "Message", which
        /// must stay equal to C_MESSAGE.
        /// </summary>
        public byte[] Message
        {
            // The as cast yields null for DBNull.Value or any non-byte[] value instead of
            // throwing, so callers must handle a null array.
            get { return _row["Message"] as byte[]; }
            // Assigns the given array into the row with no length limit, unlike the string setters
            // that pass a MaximumLength.
            set { _row["Message"] = value; }
        }        

        /// <summary>
        /// Stored int column; GetHashCode is not overridden, so this value and object.GetHashCode
        /// are unrelated.
        /// </summary>
        public int HashCode
        {
            get { return GetField<int>(C_HASHCODE, Int32.MinValue); }
            set { SetField<int>(C_HASHCODE, value, Int32.MinValue); }
        }        

        #region Inherited

        /// <summary>
        /// RowID uses the two-argument SetField; the DateTime metadata properties pass
        /// DateTime.MinValue.
        /// </summary>
        public override Guid RowID
        {
            get { return GetField<Guid>(C_ROWID, Guid.Empty); }
            set { SetField<Guid>(C_ROWID, value); }
        }        

        public override DateTime RowCreated
        {
            get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
            set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue); }
        }        

        public override DateTime RowVersion
        {
            get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
            set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue); }
        }        

        public override string RowStatus
        {
            get { return GetField<string>(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, MsgHistoryTable.RowStatusCol.MaximumLength); }
        }        

        #endregion
        #endregion
        
        #region Extension methods

        /// <summary>
        /// Appends one " | Name=value" segment per property, in declaration order, after
        /// "MsgHistory Row".
        /// </summary>
        public override string ToString()
		{
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("MsgHistory Row");
            stringBuilder.Append(" | " + MsgHistory.C_MSGHISTORYID + "=");
            stringBuilder.Append(this.MsgHistoryID);
            stringBuilder.Append(" | " + MsgHistory.C_INCIDENTID + "=");
            stringBuilder.Append(this.IncidentID);
            stringBuilder.Append(" | " + MsgHistory.C_ORIGINATOR + "=");
            stringBuilder.Append(this.Originator);
            stringBuilder.Append(" | " + MsgHistory.C_INCIDENTDEVICE + "=");
            stringBuilder.Append(this.IncidentDevice);
            stringBuilder.Append(" | " + MsgHistory.C_CONTEXT + "=");
            stringBuilder.Append(this.Context);
            stringBuilder.Append(" | " + MsgHistory.C_ACTION + "=");
            stringBuilder.Append(this.Action);
            stringBuilder.Append(" | " + MsgHistory.C_ISMACHINEREAD + "=");
            stringBuilder.Append(this.IsMachineRead);
            stringBuilder.Append(" | " + MsgHistory.C_ITEMIDENTITY + "=");
            stringBuilder.Append(this.ItemIdentity);
            stringBuilder.Append(" | " + MsgHistory.C_FROMIDENTITY + "=");
            stringBuilder.Append(this.FromIdentity);
            stringBuilder.Append(" | " + MsgHistory.C_TOIDENTITY + "=");
            stringBuilder.Append(this.ToIdentity);
            stringBuilder.Append(" | " + MsgHistory.C_TIMESTAMP + "=");
            // DateTime text follows the current culture.
            stringBuilder.Append(this.TimeStamp);
            stringBuilder.Append(" | " + MsgHistory.C_MESSAGE + "=");
            // Append(object) on a byte[] writes the type name System.Byte[], not the bytes, and
            // writes nothing when Message is null.
            stringBuilder.Append(this.Message);
            stringBuilder.Append(" | " + MsgHistory.C_HASHCODE + "=");
            stringBuilder.Append(this.HashCode);
            stringBuilder.Append(" | " + MsgHistory.C_ROWID + "=");
            stringBuilder.Append(this.RowID);
            stringBuilder.Append(" | " + MsgHistory.C_ROWCREATED + "=");
            stringBuilder.Append(this.RowCreated);
            stringBuilder.Append(" | " + MsgHistory.C_ROWVERSION + "=");
            stringBuilder.Append(this.RowVersion);
            stringBuilder.Append(" | " + MsgHistory.C_ROWSTATUS + "=");
            stringBuilder.Append(this.RowStatus);

			return stringBuilder.ToString();
		}

        #endregion
    }
}
