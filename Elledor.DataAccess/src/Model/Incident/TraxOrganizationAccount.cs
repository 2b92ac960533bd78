/*
 * Wraps one DataRow of the TraxOrganizationAccount table and exposes its two Int32 columns,
 * AccountID and TraxID, through the base Row's GetField and SetField by column name. It overrides
 * none of the RowID, RowCreated, RowVersion or RowStatus members and applies no defaults. ToString
 * prints both values, for example TraxOrganizationAccount Row | AccountID=3 | TraxID=7.
 */
using System; 
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    ///  Represents an individual record or row in the TraxOrganizationAccount table.
    /// </summary>
    public class TraxOrganizationAccount : Row
    {
        // Theses are used when referencing a field by name rather than by ordinal.
        public static readonly string C_ACCOUNTID = "AccountID";
        public static readonly string C_TRAXID = "TraxID";

        public TraxOrganizationAccount(Table table, DataRow row)
            : base(table, row)
        {
        }

        public Int32 AccountID
        {
            get
            {
                // Both properties pass Int32.MinValue to GetField and to SetField alike.
                return GetField<Int32>(C_ACCOUNTID, Int32.MinValue);
            }
            set
            {
                SetField<Int32>(C_ACCOUNTID, value, Int32.MinValue);
            }
        }

        public Int32 TraxID
        {
            get
            {
                return GetField<Int32>(C_TRAXID, Int32.MinValue);
            }
            set
            {
                SetField<Int32>(C_TRAXID, value, Int32.MinValue);
            }
        }

        // ToString Method for Debugging purposes...
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            
            builder.Append("TraxOrganizationAccount Row");

            builder.Append(" | " + TraxOrganizationAccount.C_ACCOUNTID + "=");
            builder.Append(AccountID);

            builder.Append(" | " + TraxOrganizationAccount.C_TRAXID + "=");
            builder.Append(TraxID);


            return builder.ToString();
        }
    }

}
