/*
 * Lists card scan history for one incident. CardHistoryView supplies a fixed query that joins
 * incident records, their cards and each card's history rows, plus a newest-first ordering. The
 * generic base adds the incident filter when filled. Each loaded DataRow is wrapped in a
 * CardHistoryViewItem, whose properties return null for DBNull columns. The shared item base
 * converts dates of unspecified kind to UTC.
 */
using System;
using System.Data;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
    public class CardHistoryView : IdentityScanHistoryView<CardHistoryViewItem>
    {
        /// <summary>
        /// The SQL select list is lowercase while these names are mixed case. Lookups still succeed
        /// because DataColumnCollection matches names case-insensitively when there is no exact
        /// match.
        /// </summary>
        public const string C_CARDREASON = "CardReason";
        public const string C_CARDRESULT = "CardResult";
        public const string C_CARDTYPE = "CardType";
        public const string C_CERTIFICATERESULT = "CertificateResult";
        public const string C_FINGERPRINTRESULT = "FingerprintResult";
        public const string C_FINGERPRINTSCORE = "FingerprintScore";
        public const string C_ISSUER = "Issuer";
        public const string C_NAME = "Name";
        public const string C_PINRESULT = "PinResult";
        public const string C_SERIALNUMBER = "SerialNumber";
        public const string C_VALIDATIONMETHOD = "ValidationMethod";

        public CardHistoryView() : base("CardHistoryView")
        {
            // Sets only the SELECT and FROM. Fill(incidentID) in the base appends "where
            // it.incidentid = …" and the ORDER BY, so the it, tc and ch aliases must stay as
            // written.
            SelectCommandText =
                "select tc.traxid, tc.name, tc.issuer, tc.serialnumber, tc.expiredate, tc.cardtype, ch.activitydate, " +
                        "ch.certificateresult, ch.pinresult, ch.fingerprintresult, ch.fingerprintscore, ch.cardresult, ch.cardreason, ch.validationmethod " +
                "from (incidenttrax it inner join traxcard tc on it.traxid = tc.traxid) " +
                     "inner join incidenttraxcardhistory ch on ch.incidenttraxid = it.incidenttraxid";
        }

        /// <summary>
        /// Wraps each loaded DataRow as a typed item for the generic base.
        /// </summary>
        protected override CardHistoryViewItem CreateItem(DataRow sourceRow)
        {
            return new CardHistoryViewItem(this, sourceRow);
        }

        /// <summary>
        /// Appended after the where clause, so ch and tc must match the aliases in
        /// SelectCommandText. Newest activity comes first, and ties are ordered by card name.
        /// </summary>
        protected override string OrderByClause
        {
            get { return "order by ch.activitydate desc, tc.name asc"; }
        }
    }

    public class CardHistoryViewItem : IdentityScanHistoryViewItem
    {
        public CardHistoryViewItem(Common.Table table, System.Data.DataRow source) : base(table, source) { }

        /// <summary>
        /// The "as" casts give null when a column holds DBNull or a value of another type.
        /// </summary>
        public string CardHolderName { get { return DataRow[CardHistoryView.C_NAME] as string; } }

        public string CardType { get { return DataRow[CardHistoryView.C_CARDTYPE] as string; } }

        public int? CertificateResult { get { return DataRow[CardHistoryView.C_CERTIFICATERESULT] as int?; } }

        public int? FingerprintResult { get { return DataRow[CardHistoryView.C_FINGERPRINTRESULT] as int?; } }

        public int? FingerprintScore { get { return DataRow[CardHistoryView.C_FINGERPRINTSCORE] as int?; } }

        public string Issuer { get { return DataRow[CardHistoryView.C_ISSUER] as string; } }

        public int? PinResult { get { return DataRow[CardHistoryView.C_PINRESULT] as int?; } }

        public int? Result { get { return DataRow[CardHistoryView.C_CARDRESULT] as int?; } }

        public string ResultDetail { get { return DataRow[CardHistoryView.C_CARDREASON] as string; } }

        public string SerialNumber { get { return DataRow[CardHistoryView.C_SERIALNUMBER] as string; } }

        public int? ValidationMethod { get { return DataRow[CardHistoryView.C_VALIDATIONMETHOD] as int?; } }
    }

    public abstract class IdentityScanHistoryViewItem : Row
    {
        protected IdentityScanHistoryViewItem(Common.Table table, System.Data.DataRow source) : base(table, source) { }

        /// <summary>
        /// The constants are reached through IdentityScanHistoryView&lt;Row&gt; because const
        /// members do not depend on the type argument.
        /// </summary>
        public DateTime? ActivityDate { get { return GetDateTime(IdentityScanHistoryView<Row>.C_ACTIVITYDATE); } }
        public DateTime? ExpirationDate { get { return GetDateTime(IdentityScanHistoryView<Row>.C_EXPIREDATE); } }
        /// <summary>
        /// This is a plain cast, so the column must hold a non-null int.
        /// </summary>
        public int TraxID { get { return (int)DataRow[IdentityScanHistoryView<Row>.C_TRAXID]; } }

        /// <summary>
        /// A value of kind Unspecified keeps its ticks and is relabelled as UTC, so 10:00 stays
        /// 10:00 but is marked UTC. Local and Utc values pass through unchanged, and DBNull gives
        /// null.
        /// </summary>
        private DateTime? GetDateTime(string columnName)
        {
            DateTime? result = DataRow[columnName] as DateTime?;

            //NOTE dbAccess stored procs appear to be returning
            //database-native sql server datetimes instead of 
            //expected utc datetimes.
            if (result.HasValue && result.Value.Kind == DateTimeKind.Unspecified)
                result = new DateTime(result.Value.Ticks, DateTimeKind.Utc);

            return result;
        }
    }
}
