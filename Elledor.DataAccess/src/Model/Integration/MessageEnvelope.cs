using System;
using System.Text;
using System.Data;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Integration;

namespace Elledor.DataAccess.Model.Integration
{
    #region MessageEnvelopeRow

    /// <summary>
    /// Row wrapper for one MessageEnvelope record: the message's type, version, timestamp, routing,
    /// content description, queue and status.
    /// </summary>
    public class MessageEnvelope : Row
    {

        #region ctor(s)

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MessageEnvelope">MessageEnvelope</see>
        /// class.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="row">The row.</param>
        public MessageEnvelope(Table table, DataRow row) : base(table, row)
        {
        }

        #endregion ctor(s)

        #region Column Header(s)

        /// <summary>
        /// The MessageEnvelopeID data field ...
        /// </summary>
        public static readonly string C_MESSAGEENVELOPEID = @"MessageEnvelopeID";

        /// <summary>
        /// The MessageType data field ...
        /// </summary>
        public static readonly string C_MESSAGETYPE = @"MessageType";

        /// <summary>
        /// The MessageVersion data field ...
        /// </summary>
        public static readonly string C_MESSAGEVERSION = @"MessageVersion";

        /// <summary>
        /// The MessageDateTime data field ...
        /// </summary>
        public static readonly string C_MESSAGEDATETIME = @"MessageDateTime";

        /// <summary>
        /// The MessageOrigin data field ...
        /// </summary>
        public static readonly string C_MESSAGEORIGIN = @"MessageOrigin";

        /// <summary>
        /// The MessageDestination data field ...
        /// </summary>
        public static readonly string C_MESSAGEDESTINATION = @"MessageDestination";

        /// <summary>
        /// The MessageContentType data field ...
        /// </summary>
        public static readonly string C_MESSAGECONTENTTYPE = @"MessageContentType";

        /// <summary>
        /// The MessageObjectType data field ...
        /// </summary>
        public static readonly string C_MESSAGEOBJECTTYPE = @"MessageObjectType";

        /// <summary>
        /// The MessageXsd data field ...
        /// </summary>
        public static readonly string C_MESSAGEXSD = @"MessageXsd";

        /// <summary>
        /// The MessageQueue data field ...
        /// </summary>
        public static readonly string C_MESSAGEQUEUE = @"MessageQueue";

        /// <summary>
        /// The MessageStatus data field ...
        /// </summary>
        public static readonly string C_MESSAGESTATUS = @"MessageStatus";

        /// <summary>
        /// The RowID data field ...
        /// </summary>
        public static readonly string C_ROWID = @"RowID";

        /// <summary>
        /// The RowCreated data field ...
        /// </summary>
        public static readonly string C_ROWCREATED = @"RowCreated";

        /// <summary>
        /// The RowVersion data field ...
        /// </summary>
        public static readonly string C_ROWVERSION = @"RowVersion";

        /// <summary>
        /// The RowStatus data field ...
        /// </summary>
        public static readonly string C_ROWSTATUS = @"RowStatus";

        #endregion Column Header(s)

        #region Properties

        /// <summary>
        /// Gets or sets the messageenvelopeid.
        /// </summary>
        public int MessageEnvelopeID 
        { 
            get { return GetField<int>(C_MESSAGEENVELOPEID, int.MinValue); } 
            set { SetField(C_MESSAGEENVELOPEID, value, int.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the messagetype.
        /// </summary>
        public string MessageType 
        { 
            get { return GetField<string>(C_MESSAGETYPE, string.Empty); } 
            set { SetField(C_MESSAGETYPE, value, MessageEnvelopeTable.MessageTypeCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the messageversion.
        /// </summary>
        public int MessageVersion 
        { 
            // MessageVersion is an int column, and int.MinValue means no version has been set.
            get { return GetField<int>(C_MESSAGEVERSION, int.MinValue); } 
            set { SetField(C_MESSAGEVERSION, value, int.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the messagedatetime.
        /// </summary>
        public DateTime MessageDateTime 
        { 
            // DateTime.MinValue means no message time has been set, and the setter passes that
            // same value as its default.
            get { return GetField<DateTime>(C_MESSAGEDATETIME, DateTime.MinValue); } 
            set { SetField(C_MESSAGEDATETIME, value, DateTime.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the messageorigin.
        /// </summary>
        public string MessageOrigin 
        { 
            get { return GetField<string>(C_MESSAGEORIGIN, string.Empty); } 
            set { SetField(C_MESSAGEORIGIN, value, MessageEnvelopeTable.MessageOriginCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the messagedestination.
        /// </summary>
        public string MessageDestination 
        { 
            get { return GetField<string>(C_MESSAGEDESTINATION, string.Empty); } 
            set { SetField(C_MESSAGEDESTINATION, value, MessageEnvelopeTable.MessageDestinationCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the messagecontenttype.
        /// </summary>
        public string MessageContentType 
        { 
            get { return GetField<string>(C_MESSAGECONTENTTYPE, string.Empty); } 
            set { SetField(C_MESSAGECONTENTTYPE, value, MessageEnvelopeTable.MessageContentTypeCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the messageobjecttype.
        /// </summary>
        public string MessageObjectType 
        { 
            get { return GetField<string>(C_MESSAGEOBJECTTYPE, string.Empty); } 
            set { SetField(C_MESSAGEOBJECTTYPE, value, MessageEnvelopeTable.MessageObjectTypeCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the messagexsd.
        /// </summary>
        public string MessageXsd 
        { 
            get { return GetField<string>(C_MESSAGEXSD, string.Empty); } 
            // MessageXsd is limited by the length of its column in MessageEnvelopeTable, and it is
            // printed whole by ToString.
            set { SetField(C_MESSAGEXSD, value, MessageEnvelopeTable.MessageXsdCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the messagequeue.
        /// </summary>
        public string MessageQueue 
        { 
            get { return GetField<string>(C_MESSAGEQUEUE, string.Empty); } 
            set { SetField(C_MESSAGEQUEUE, value, MessageEnvelopeTable.MessageQueueCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the messagestatus.
        /// </summary>
        public string MessageStatus 
        { 
            // MessageStatus is a separate column from RowStatus, and each one has its own length
            // limit.
            get { return GetField<string>(C_MESSAGESTATUS, string.Empty); } 
            set { SetField(C_MESSAGESTATUS, value, MessageEnvelopeTable.MessageStatusCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the RowID.
        /// </summary>
        public override Guid RowID 
        { 
            get { return GetField<Guid>(C_ROWID, Guid.Empty); } 
            set { SetField(C_ROWID, value); } 
        }

        /// <summary>
        /// Gets or sets the RowCreated.
        /// </summary>
        public override DateTime RowCreated 
        { 
            get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); } 
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the RowVersion.
        /// </summary>
        public override DateTime RowVersion 
        { 
            get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); } 
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the RowStatus.
        /// </summary>
        public override string RowStatus 
        { 
            get { return GetField<string>(C_ROWSTATUS, string.Empty); } 
            set { SetField(C_ROWSTATUS, value, MessageEnvelopeTable.RowStatusCol.MaximumLength); } 
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Converts the value of this instance to
        /// its equivalent string representation.
        /// </summary>
        /// <returns>
        /// A string representation of value of this
        /// instance of MessageEnvelope.
        /// </returns>
        public override string ToString()
        {
            // The dates are appended with the current culture's format, so this output can differ
            // from one machine to another.
            StringBuilder b = new StringBuilder();

            b.Append(@"MessageEnvelope Row");

            b.Append(@" | " + C_MESSAGEENVELOPEID + @"=");
            b.Append(MessageEnvelopeID);

            b.Append(@" | " + C_MESSAGETYPE + @"=");
            b.Append(MessageType);

            b.Append(@" | " + C_MESSAGEVERSION + @"=");
            b.Append(MessageVersion);

            b.Append(@" | " + C_MESSAGEDATETIME + @"=");
            b.Append(MessageDateTime);

            b.Append(@" | " + C_MESSAGEORIGIN + @"=");
            b.Append(MessageOrigin);

            b.Append(@" | " + C_MESSAGEDESTINATION + @"=");
            b.Append(MessageDestination);

            b.Append(@" | " + C_MESSAGECONTENTTYPE + @"=");
            b.Append(MessageContentType);

            b.Append(@" | " + C_MESSAGEOBJECTTYPE + @"=");
            b.Append(MessageObjectType);

            b.Append(@" | " + C_MESSAGEXSD + @"=");
            b.Append(MessageXsd);

            b.Append(@" | " + C_MESSAGEQUEUE + @"=");
            b.Append(MessageQueue);

            b.Append(@" | " + C_MESSAGESTATUS + @"=");
            b.Append(MessageStatus);

            b.Append(@" | " + C_ROWID + @"=");
            b.Append(RowID);

            b.Append(@" | " + C_ROWCREATED + @"=");
            b.Append(RowCreated);

            b.Append(@" | " + C_ROWVERSION + @"=");
            b.Append(RowVersion);

            b.Append(@" | " + C_ROWSTATUS + @"=");
            b.Append(RowStatus);

            return b.ToString();
        }

        #endregion Methods
    }

    #endregion MessageEnvelopeRow

}
