/*
 * Loads GPS position rows for an incident from one of two stored procedures and exposes them as
 * typed rows. Each Fill method first calls Recycle, then passes the incident ID as @Int and the
 * non-negative TraxIDs joined with commas as @TraxIDs, or DBNull when none remain. SelectRows
 * filters the loaded DataTable in memory, sorted by RowNumber, and SelectByIdentity and
 * SelectByTraxID each pick a single row from its result. AddRow appends a row from positional
 * values, and IncidentStateGPSViewRow reads each column with a fallback that depends on its type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
    public class IncidentStateGPSView : View
    {
        /// <summary>
        /// Builds a new read-only wrapper over the current DataTable on each access.
        /// </summary>
        public IList<IncidentStateGPSViewRow> Rows
        {
            get
            {
                return new TypedReadOnlyTableWrapper(this);
            }
        }

        /// <summary>
        /// Any index outside 0 to Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public IncidentStateGPSViewRow this[int index]
        {
            get
            {
                if (0 <= index && index < DataTable.Rows.Count)
                    return new IncidentStateGPSViewRow(this, DataTable.Rows[index]);
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        ///Creates and initializes all needed objects for an instance of the IncidentStateGPSView
        /// </summary>
        public IncidentStateGPSView()
            : base("Incident", "IncidentStateGPSView")
        {
			#region default column names
			// RowNumber is also the sort key that SelectRows uses.
			IdentityColumn = IncidentStateGPSViewRow.C_RowNumber;
			#endregion

        }

        /// <summary>
        ///Fills the IncidentStateGPSView view by calling the "usp_query_IncidentState_gps" stored procedure. 
        /// </summary>
        public void Fill(int incidentID)
        {
            Recycle();
            // @TraxIDs is sent as DBNull, the same value the other methods send when no IDs
            // remain.
            SqlParameter[] param = new SqlParameter[]{new SqlParameter("@Int", incidentID),
                                                    new SqlParameter("@TraxIDs", DBNull.Value)};
            FillByStoredProcedure("usp_query_IncidentState_gps", param);
        }

        /// <summary>
        ///Fills the IncidentStateGPSView view by calling the "usp_query_IncidentState_gps" stored procedure. 
        /// </summary>
        public void Fill(int incidentID, IEnumerable<int> traxIDs, int levels)
        {
            Recycle();
            StringBuilder sb = new StringBuilder();
            // Negative IDs are skipped: {5, -1, 7} gives "5,7", while null, empty or all-negative
            // input leaves the builder empty.
            if (traxIDs != null)
            {
                foreach (int id in traxIDs)
                {
                    if (id >= 0)
                    {
                        if (sb.Length > 0)
                            sb.Append(",");
                        sb.Append(id);
                    }
                }
            }

            List<SqlParameter> param = new List<SqlParameter>();
            param.Add(new SqlParameter("@Int", incidentID));

            //pass traxids if necessary
            if (sb.Length > 0)
            {
                // A non-empty list goes as one comma-separated string; otherwise DBNull is sent.
                param.Add(new SqlParameter("@TraxIDs", sb.ToString()));
            }
            else
            {
                param.Add(new SqlParameter("@TraxIDs", DBNull.Value));
            }

            FillByStoredProcedure("usp_query_IncidentState_gps", param.ToArray());
        }

        /// <summary>
        ///Fills the IncidentStateGPSView view by calling the "usp_query_IncidentHistory_gps" stored procedure. 
        /// </summary>
        public void FillHistory(int incidentID, IEnumerable<int> traxIDs = null)
        {
            // Builds the parameters the same way as Fill but calls the history procedure; the
            // default null traxIDs sends DBNull.
            Recycle();
            StringBuilder sb = new StringBuilder();
            if (traxIDs != null)
            {
                foreach (int id in traxIDs)
                {
                    if (id >= 0)
                    {
                        if (sb.Length > 0)
                            sb.Append(",");
                        sb.Append(id);
                    }
                }
            }

            List<SqlParameter> param = new List<SqlParameter>();
            param.Add(new SqlParameter("@Int", incidentID));

            //pass traxids if necessary
            if (sb.Length > 0)
            {
                param.Add(new SqlParameter("@TraxIDs", sb.ToString()));
            }
            else
            {
                param.Add(new SqlParameter("@TraxIDs", DBNull.Value));
            }

            FillByStoredProcedure("usp_query_IncidentHistory_gps", param.ToArray());
        }

		/// <summary>
		///Gets a row from the IncidentStateGPSViewListRow list that match the given Identity. 
		/// </summary>
		public IncidentStateGPSViewRow SelectByIdentity(string identity)
		{
			// The identity is quoted with DataUtility.SqlString because SelectRows inserts the
			// value into the filter expression unchanged; the result is null when nothing matches.
			IncidentStateGPSViewRow[] rows = SelectRows(IncidentStateGPSViewRow.C_Identity, DataUtility.SqlString(identity));
			if (rows != null && rows.Length > 0)
			{
				return rows[0];
			}
			return null;
		}

        /// <summary>
        /// Takes the rows with this TraxID in RowNumber order and returns the first whose
        /// ActivityDate is earlier than activityDate, or the last row if none is. DateTime.MinValue
        /// takes the first row, and no match returns null. For rows dated 10:00, 9:00 and 8:00,
        /// activityDate 9:30 returns the 9:00 row, and 7:00 returns the 8:00 row.
        /// </summary>
        public IncidentStateGPSViewRow SelectByTraxID(int traxid, DateTime activityDate) 
        {
            IncidentStateGPSViewRow ret = null;
            // The numeric ID needs no quotes in the filter expression.
            IncidentStateGPSViewRow[] rows = SelectRows(IncidentStateGPSViewRow.C_TraxID, traxid.ToString());
            if (rows != null && rows.Length > 0)
            {
                if (activityDate != DateTime.MinValue)
                {
                    foreach (IncidentStateGPSViewRow row in rows)
                    {
                        ret = row;
                        if (activityDate.CompareTo(row.ActivityDate) > 0)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    ret = rows[0];
                }
            }
            return ret;
        }


		/// <summary>
		///Gets a set of rows from the IncidentStateGPSViewListRow list that match the given column and value. 
        ///You can use the column names constants from the IncidentStateGPSViewListRow row class.
        ///The value will be a SQL injection safe value. String values will already be quoted with quotes.
        ///Example: SelectRows(IncidentStateGPSViewListRow.C_XXX, DataUtility.SqlString(someVariable))
		/// </summary>
		public IncidentStateGPSViewRow[] SelectRows(string column, string value)
		{
			// Returns null, not an empty array, when the table is empty or nothing matches; the
			// filter is "column = value" as a DataTable expression, and rows are sorted by
			// RowNumber.
			IncidentStateGPSViewRow[] ret = null;
			if (DataTable.Rows.Count > 0)
			{
				DataRow[] rows = DataTable.Select(column + " = " + value, IncidentStateGPSViewRow.C_RowNumber);
				if (rows != null && rows.Length > 0)
				{
					ret = new IncidentStateGPSViewRow[rows.Length];
					for(int i = 0;i < rows.Length;i++)
					{
						ret[i] = new IncidentStateGPSViewRow(this, rows[i]);
					}
				}
			}
			return ret;
        }


        /// <summary>
        ///Creates a row in IncidentStateGPSViewListRow and adds it to the list. 
        /// </summary>
        public IncidentStateGPSViewRow AddRow(long _RowNumber, int _IncidentID, int _IncidentDeviceID, int _TraxID, string _Identity, string _Description, int _TraxTypeID, string _TraxType, DateTime _ActivityDate, decimal _GPSLat, decimal _GPSLong , string _OrganizationName)
		{
            // DataRowCollection.Add places values by position, so this order must match the
            // DataTable's column order; it follows the order of the row's column name constants.
            object[] row = new object[]{ _RowNumber, _IncidentID, _IncidentDeviceID, _TraxID, _Identity, _Description, _TraxTypeID, _TraxType, _ActivityDate, _GPSLat, _GPSLong, _OrganizationName };
            return new IncidentStateGPSViewRow(this, DataTable.Rows.Add(row));
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentStateGPSViewRow>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }

            /// <summary>
            /// Reads DataTable.Rows[index] without a range check of its own; assignment is rejected
            /// through NotSupported.
            /// </summary>
            public override IncidentStateGPSViewRow this[int index]
            {
                get
                {
                    return new IncidentStateGPSViewRow(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    NotSupported();
                }
            }
        }
    }

}

namespace Elledor.DataAccess.Views.Incident
{
	using System;
	using System.Data;
	using System.Text;
	using Elledor.DataAccess.Model.Incident;

	using Elledor.DataAccess.Common;

    /// <summary>
    /// On a missing value, numeric columns fall back to Int32.MinValue or -1, ActivityDate to
    /// DateTime.MinValue and strings to an empty string.
    /// </summary>
    public class IncidentStateGPSViewRow : Row
	{
		#region Column name constants
		public static readonly string C_RowNumber = "RowNumber";
		public static readonly string C_IncidentID = "IncidentID";
        public static readonly string C_IncidentDeviceID = "IncidentDeviceID";
        public static readonly string C_TraxID = "TraxID";
		public static readonly string C_Identity = "Identity";
        public static readonly string C_Description = "Description";
        public static readonly string C_TraxTypeID = "TraxTypeID";
        public static readonly string C_TraxType = "TraxType";
        public static readonly string C_ActivityDate = "ActivityDate";
		public static readonly string C_GPSLat = "GPSLat";
        public static readonly string C_GPSLong = "GPSLong";
        public static readonly string C_OrganizationName = "OrganizationName";
		#endregion

        #region constructors
		public IncidentStateGPSViewRow()
        {
		}

        public IncidentStateGPSViewRow(Table view, DataRow row) : base(view, row)
        {
		}
        #endregion

        #region columns
		public int RowNumber
		{
			get
			{
				// A null value gives Int32.MinValue; an Int64 column is clamped into Int32 range,
				// so 3000000000 becomes Int32.MaxValue.
				if (_row.IsNull(C_RowNumber)) return Int32.MinValue;
				if (_table.DataTable.Columns[C_RowNumber].DataType.Equals(typeof(Int64)))
				{
					Int64 val = GetField<Int64>(C_RowNumber, Int64.MinValue);
					if (val > Int32.MaxValue) return Int32.MaxValue;
					else if (val < Int32.MinValue) return Int32.MinValue;
					else return Convert.ToInt32(val);
				}
				return GetField<Int32>(C_RowNumber, Int32.MinValue);
			}
			set
			{
				// The setter writes an Int32 whatever the column's type.
				SetField<Int32>(C_RowNumber, value);
			}
		}

		public int IncidentID
		{
			get { return GetField<Int32>(C_IncidentID, Int32.MinValue); }
		}

        public int IncidentDeviceID
		{
			get { return GetField<Int32>(C_IncidentDeviceID, Int32.MinValue); }
		}

        public int TraxID
		{
			get { return GetField<Int32>(C_TraxID, Int32.MinValue); }
		}

		public string Identity
		{
			get { return GetField<string>(C_Identity, string.Empty); }
		}

        public string Description
        {
            get { return GetField<string>(C_Description, string.Empty); }
        }

        public int TraxTypeID
		{
            get { return GetField<Int32>(C_TraxTypeID, Int32.MinValue); }
		}

        public string TraxType
        {
            get { return GetField<string>(C_TraxType, string.Empty); }
        }

        public DateTime ActivityDate
        {
            get { return GetField<DateTime>(C_ActivityDate, DateTime.MinValue); }
        }

        public decimal GPSLat
        {
            // A missing latitude or longitude reads as -1.
            get { return GetField<decimal>(C_GPSLat, -1m); }
        }

        public decimal GPSLong
        {
            get { return GetField<decimal>(C_GPSLong, -1m); }
        }

        public string OrganizationName
        {
            get { return GetField<string>(C_OrganizationName, string.Empty); }
        }
		#endregion

		#region operator overrides

		/// <summary>
		/// Writes every column as name=value pairs separated by pipes.
		/// </summary>
		public override string ToString()
        {
            StringBuilder ret = new StringBuilder();
            ret.Append("IncidentStateGPSViewRow Row");
			ret.Append(" | " + C_RowNumber + "=");
			ret.Append(RowNumber);
			ret.Append(" | " + C_IncidentID + "=");
			ret.Append(IncidentID);
			ret.Append(" | " + C_IncidentDeviceID + "=");
			ret.Append(IncidentDeviceID);
            ret.Append(" | " + C_TraxID + "=");
            ret.Append(TraxID);
			ret.Append(" | " + C_Identity + "=");
			ret.Append(Identity);
            ret.Append(" | " + C_Description + "=");
            ret.Append(Description);
            ret.Append(" | " + C_TraxTypeID + "=");
			ret.Append(TraxTypeID);
            ret.Append(" | " + C_TraxType + "=");
			ret.Append(TraxType);
			ret.Append(" | " + C_ActivityDate + "=");
			ret.Append(ActivityDate);
			ret.Append(" | " + C_GPSLat + "=");
			ret.Append(GPSLat);
			ret.Append(" | " + C_GPSLong + "=");
			ret.Append(GPSLong);
            ret.Append(" | " + C_OrganizationName + "=");
            ret.Append(OrganizationName);
            return ret.ToString();
        }
        #endregion
    }

}
