/*
 * Exposes one Qualification data row as typed properties, each reading and writing its column by
 * the name in the matching C_ constant through the Row base's GetField and SetField. Int columns
 * pass int.MinValue to both calls, and DateTime columns pass DateTime.MinValue. String setters
 * pass the maximum length declared on the matching QualificationTable column. ToString joins all
 * ten column values into a single pipe-separated line.
 */
using System;
using System.Text;
using Elledor.DataAccess.Common;


namespace Elledor.DataAccess.Model.Datacard
{
     
    /// <summary>
    /// Qualification - a strongly-typed version of System.Data.DataRow
    /// </summary>
    public class Qualification : Row
    {
        /// <summary>
        /// The owning Table and the DataRow go straight to Row, and this class has no instance
        /// fields, so every property works directly against that DataRow.
        /// </summary>
        public Qualification(Table table, System.Data.DataRow row) :
            base(table, row)
        {
        }

        #region fields
        /// <summary>
        /// This field maps to the column Qualification.QualificationID
        /// </summary>
        public static readonly string C_QUALIFICATIONID = "QualificationID";
        /// <summary>
        /// This field maps to the column Qualification.QualificationCertificationID
        /// </summary>
        public static readonly string C_QUALIFICATIONCERTIFICATIONID = "QualificationCertificationID";
        /// <summary>
        /// This field maps to the column Qualification.Code
        /// </summary>
        public static readonly string C_CODE = "Code";
        /// <summary>
        /// This field maps to the column Qualification.QualifiedLevel
        /// </summary>
        public static readonly string C_QUALIFIEDLEVEL = "QualifiedLevel";
        /// <summary>
        /// This field maps to the column Qualification.Description
        /// </summary>
        public static readonly string C_DESCRIPTION = "Description";
        /// <summary>
        /// This field maps to the column Qualification.AlternateCode
        /// </summary>
        public static readonly string C_ALTERNATECODE = "AlternateCode";
        /// <summary>
        /// This field maps to the column Qualification.RowID
        /// </summary>
        public static readonly string C_ROWID = "RowID";
        /// <summary>
        /// This field maps to the column Qualification.RowCreated
        /// </summary>
        public static readonly string C_ROWCREATED = "RowCreated";
        /// <summary>
        /// This field maps to the column Qualification.RowVersion
        /// </summary>
        public static readonly string C_ROWVERSION = "RowVersion";
        /// <summary>
        /// This field maps to the column Qualification.RowStatus
        /// </summary>
        public static readonly string C_ROWSTATUS = "RowStatus";
        #endregion


        public int QualificationID
        {
            // The getter and the setter on the next line both receive int.MinValue, so this column
            // uses one sentinel value for both reading and writing.
            get { return GetField(C_QUALIFICATIONID, int.MinValue); }
            set { SetField(C_QUALIFICATIONID, value, int.MinValue); }
        }

        public int QualificationCertificationID
        {
            // Same int pattern as QualificationID, keyed by the QualificationCertificationID
            // column name.
            get { return GetField(C_QUALIFICATIONCERTIFICATIONID, int.MinValue); }
            set { SetField(C_QUALIFICATIONCERTIFICATIONID, value, int.MinValue); }
        }

        public string Code
        {
            get { return GetField(C_CODE, string.Empty); }
            // The length limit is read from QualificationTable.CodeCol at each set, so changing
            // that column's declared size there takes effect here without editing this setter.
            set { SetField(C_CODE, value, QualificationTable.CodeCol.MaximumLength); }
        }

        public int QualifiedLevel
        {
            // QualifiedLevel is stored as an int and follows the same int.MinValue pattern as the
            // ID columns.
            get { return GetField(C_QUALIFIEDLEVEL, int.MinValue); }
            set { SetField(C_QUALIFIEDLEVEL, value, int.MinValue); }
        }

        public string Description
        {
            get { return GetField(C_DESCRIPTION, string.Empty); }
            // Description takes its length limit from QualificationTable.DescriptionCol.
            set { SetField(C_DESCRIPTION, value, QualificationTable.DescriptionCol.MaximumLength); }
        }

        public string AlternateCode
        {
            get { return GetField(C_ALTERNATECODE, string.Empty); }
            // AlternateCode takes its length limit from QualificationTable.AlternateCodeCol.
            set { SetField(C_ALTERNATECODE, value, QualificationTable.AlternateCodeCol.MaximumLength); }
        }

    #region system managed data

        public override Guid RowID
        {
            get { return GetField(C_ROWID, Guid.Empty); }
            // Unlike the other setters, this one calls SetField with only the column name and
            // value, with no sentinel or length argument.
            set { SetField(C_ROWID, value); }
        }

        public override DateTime RowCreated
        {
            get { return GetField(C_ROWCREATED, DateTime.MinValue); }
            // DateTime.MinValue goes to both the get and the set, matching how the int columns use
            // int.MinValue.
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }

        public override DateTime RowVersion
        {
            get { return GetField(C_ROWVERSION, DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }

        public override string RowStatus
        {
            get { return GetField(C_ROWSTATUS, string.Empty); }
            // The RowStatus length limit comes from QualificationTable.RowStatusCol.
            set { SetField(C_ROWSTATUS, value, QualificationTable.RowStatusCol.MaximumLength); }
        }
        #endregion


        /// <summary>
        /// Produces text such as "Qualification Row | QualificationID=7 |
        /// QualificationCertificationID=3 | Code=AB | ..." and continues through RowStatus, reading
        /// each value through its property getter.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("Qualification Row");
            // Each label comes from its C_ constant, so renaming a column constant also changes
            // this output.
            sb.Append(" | " + C_QUALIFICATIONID + "=");
            sb.Append(QualificationID);
            sb.Append(" | " + C_QUALIFICATIONCERTIFICATIONID + "=");
            sb.Append(QualificationCertificationID);
            sb.Append(" | " + C_CODE + "=");
            sb.Append(Code);
            sb.Append(" | " + C_QUALIFIEDLEVEL + "=");
            sb.Append(QualifiedLevel);
            sb.Append(" | " + C_DESCRIPTION + "=");
            sb.Append(Description);
            sb.Append(" | " + C_ALTERNATECODE + "=");
            sb.Append(AlternateCode);
            sb.Append(" | " + C_ROWID + "=");
            sb.Append(RowID);
            sb.Append(" | " + C_ROWCREATED + "=");
            sb.Append(RowCreated);
            sb.Append(" | " + C_ROWVERSION + "=");
            sb.Append(RowVersion);
            sb.Append(" | " + C_ROWSTATUS + "=");
            sb.Append(RowStatus);
            return sb.ToString();
        }
    }
}
