/*
 * Wraps one reference record as an immutable log entry type holding its ID, code, description and
 * the enumeration value parsed from the code. Both constructors reject a null or empty code and
 * any code that Enumerations.TryParseLogEntryTypeCode cannot map, so every instance carries a
 * recognised EntryType. A null description is stored as an empty string.
 */
using System;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class LogEntryType
    {
        private string _Code;
        private string _Description;
        private int _Id;
        private Enum_LogEntryTypes _EntryType;

        /// <summary>
        /// ReferenceTable.GetLogEntryTypes calls this for each category 25 row and treats any
        /// ArgumentException thrown here as an unsupported record, so the checks below decide which
        /// rows it skips or rejects.
        /// </summary>
        internal LogEntryType(Reference record)
        {
            if (record == null)
                throw new ArgumentNullException("record");
            // Category 25 is the only category accepted; a row from any other category is refused
            // before its code is looked at.
            if (record.ReferenceCategoryID != 25)
                throw new ArgumentException("Database record is not a Command Log Entry Type reference record.", "record");
            if (String.IsNullOrEmpty(record.Code))
                throw new ArgumentException("Record does not contain a valid code value.", "record");
            Enum_LogEntryTypes entryType;
            if (!Enumerations.TryParseLogEntryTypeCode(record.Code, out entryType))
                throw new ArgumentException("Record contains an unsupported code value.", "record");
            this.Id = record.ReferenceID;
            this.Code = record.Code;
            this.Description = (record.Description == null) ? String.Empty : record.Description;
            this.EntryType = entryType;
        }

        /// <summary>
        /// Applies the same code checks as the record constructor but has no category check, and
        /// the id is stored without any range check.
        /// </summary>
        internal LogEntryType(int id, string code, string description)
        {
            if (code == null)
                throw new ArgumentNullException("code");
            if (code.Length < 1)
                throw new ArgumentException("A code cannot be empty.", "code");
            Enum_LogEntryTypes entryType;
            if (!Enumerations.TryParseLogEntryTypeCode(code, out entryType))
                throw new ArgumentException("Unsupported code value.", "code");
            this.Id = id;
            this.Code = code;
            this.Description = (description == null) ? String.Empty : description;
            this.EntryType = entryType;
        }

        public string Code
        {
            get { return this._Code; }
            private set { this._Code = value; }
        }

        public string Description
        {
            get { return this._Description; }
            private set { this._Description = value; }
        }

        public int Id
        {
            get { return this._Id; }
            private set { this._Id = value; }
        }

        public Enum_LogEntryTypes EntryType
        {
            get { return this._EntryType; }
            private set { this._EntryType = value; }
        }
    }
}
