/*
 * Runs one stored procedure per report query over a connection from a ConnectionFactory built with
 * "Incident", and loads the rows into the public DataTable field. Each public method takes the
 * same path: it joins the integer keys into a comma-separated string, opens a connection, adds the
 * @Personnel parameter plus any filter parameters, fills a new DataTable through a SqlDataAdapter,
 * and returns the connection in finally. Optional filters become DBNull when the caller passes a
 * marker value: DateTime.MinValue, a negative count, or a null or empty value. Callers read
 * DataTable after a Fill call, and each call replaces what the last one left there.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;

namespace Elledor.Report.ReportObjects
{
    public class PersonnelDataAccess
    {
        /// <summary>
        /// Holds the result of the latest Fill call on this instance. It is null until a call
        /// reaches its assignment. Each later call that gets past parameter setup puts a new table
        /// here, so a reference taken earlier keeps pointing at the old rows.
        /// </summary>
        public DataTable DataTable;

        // Personnel only
        public void FillPersonnel(int[] keys)
        {
            // Joins the keys with commas and no spaces: {12, 7, 30} gives "12,7,30", and an empty
            // array gives an empty string. This runs before the try, so a null keys array throws
            // NullReferenceException to the caller before any connection is opened.
            StringBuilder personnelString = new StringBuilder();

            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0)
                {
                    personnelString.Append(",");
                }
                personnelString.Append(keys[i]);
            }
            // Both locals start null so finally can tell whether a connection was obtained. If the
            // constructor, Open or the SqlConnection cast throws, pCon stays null and nothing is
            // handed back.
            ConnectionFactory pCf = null;
            SqlConnection pCon = null;
            try {
                pCf = new ConnectionFactory("Incident");
                pCon = (SqlConnection)pCf.Open();
                SqlCommand cmd = new SqlCommand("usp_rpt_Personnel", pCon);
                cmd.CommandType = CommandType.StoredProcedure;
                // The whole key list goes as one Text parameter, so its length is not capped by a
                // varchar size. Splitting it back into keys is left to the stored procedure.
                cmd.Parameters.Add(new SqlParameter("@Personnel", SqlDbType.Text) { Value = personnelString.ToString() });
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                // The new table is assigned before Fill. If Fill fails partway, the field holds
                // this new, possibly partly filled table rather than the previous result.
                this.DataTable = new DataTable();
                da.Fill(this.DataTable);
            } catch {
                throw;
            } finally {
                // Returns the connection to the same factory instance that opened it, after both
                // success and failure.
                if (pCf != null && pCon != null) {
                    pCf.ReturnConnection(pCon);
                }
            }
        }

        // Personnel only
        public void FillPersonnelQualification(int[] keys, string[] inNimsTypes)
        {
            // Same comma join as in FillPersonnel; a null array fails here, outside the try.
            StringBuilder personnelString = new StringBuilder();

            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0)
                {
                    personnelString.Append(",");
                }
                personnelString.Append(keys[i]);
            }

            StringBuilder nimsCsv = new StringBuilder();
            // The null test in the loop condition lets a null inNimsTypes give an empty string
            // instead of throwing. Values are appended unquoted, so one type that contains a comma
            // looks the same as two types in the joined string.
            for (int i = 0; inNimsTypes != null && i < inNimsTypes.Length; i++)
            {
                if (i > 0)
                {
                    nimsCsv.Append(",");
                }
                nimsCsv.Append(inNimsTypes[i]);
            }
            
            ConnectionFactory pCf = null;
            SqlConnection pCon = null;
            try {
                pCf = new ConnectionFactory("Incident");
                pCon = (SqlConnection)pCf.Open();
                SqlCommand cmd = new SqlCommand("usp_rpt_Personnel_NIMS", pCon);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@Personnel", SqlDbType.Text) { Value = personnelString.ToString() });
                // @NIMS is declared without a SqlDbType, so its type is inferred from the value
                // assigned below.
                SqlParameter pSqlPara = new SqlParameter();
                pSqlPara.ParameterName = "@NIMS";
                pSqlPara.IsNullable = true;
                cmd.Parameters.Add(pSqlPara);

                // An empty builder means no NIMS filter and sends DBNull. For example, null, {}
                // and {""} all end as DBNull, while {"", ""} joins to "," and is sent as that
                // string.
                if(nimsCsv.Length > 0) {
                    pSqlPara.Value = nimsCsv.ToString();
                } else {
                    pSqlPara.Value = DBNull.Value;
                }

                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                this.DataTable = new DataTable();
                da.Fill(this.DataTable);
            } catch {
                throw;
            } finally {
                if (pCf != null && pCon != null) {
                    pCf.ReturnConnection(pCon);
                }
            }
        }

        // Personnel only
        public void FillPersonnelHireDate(int[] keys, DateTime inHireDateFrom, DateTime inHireDateTo)
        {
            // Key join outside the try: a null array throws straight to the caller and never
            // reaches the message-box handler below.
            StringBuilder personnelString = new StringBuilder();

            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0)
                {
                    personnelString.Append(",");
                }
                personnelString.Append(keys[i]);
            }
            ConnectionFactory pCf = null;
            SqlConnection pCon = null;
            try {
                pCf = new ConnectionFactory("Incident");
                pCon = (SqlConnection)pCf.Open();
                SqlCommand cmd = new SqlCommand("usp_rpt_Personnel_HireDate", pCon);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@Personnel", SqlDbType.Text) { Value = personnelString.ToString() });
                // Both date parameters are added first and get their values from the marker test
                // just below.
                SqlParameter pSqlPara = new SqlParameter();
                pSqlPara.ParameterName = "@HireDateFrom";
                pSqlPara.IsNullable = true;
                cmd.Parameters.Add(pSqlPara);
                SqlParameter pSqlPara1 = new SqlParameter();
                pSqlPara1.ParameterName = "@HireDateTo";
                pSqlPara1.IsNullable = true;
                cmd.Parameters.Add(pSqlPara1);

                // DateTime.MinValue, which is also default(DateTime), is the "no bound" marker and
                // becomes DBNull; any other date is sent as given.
                if (inHireDateFrom != DateTime.MinValue)
                {
                    pSqlPara.Value = inHireDateFrom;
                }
                else
                {
                    pSqlPara.Value = DBNull.Value;
                }
                if (inHireDateTo != DateTime.MinValue)
                {
                    pSqlPara1.Value = inHireDateTo;
                }
                else
                {
                    pSqlPara1.Value = DBNull.Value;
                }

                // Only two shapes pass: both bounds absent, or both present with From not after
                // To; equal bounds pass. For example, From=MinValue with To set gives DBNull
                // against a date and throws. Both MinValue passes, because MinValue > MinValue is
                // false and both values are DBNull. The order test uses the raw arguments, so a
                // set From with To=MinValue fails both the first and the third test.
                if ((inHireDateFrom > inHireDateTo) ||
                    (pSqlPara.Value == DBNull.Value && pSqlPara1.Value != DBNull.Value) ||
                    (pSqlPara.Value != DBNull.Value && pSqlPara1.Value == DBNull.Value)
                    )
                {
                    // Thrown inside the try after the connection is open, so it goes to the catch
                    // below rather than to the caller, and finally still returns the connection.
                    throw new Exception("Unexpected Input");
                }


                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                this.DataTable = new DataTable();
                da.Fill(this.DataTable);
            } catch (Exception pTmpEx) {
                // Any exception from the try, including the range check, is shown in a modal
                // message box titled "Hire Date Error" and not rethrown, so the method returns
                // normally. When the throw comes before the table assignment, DataTable still
                // holds the previous call's result.
                System.Windows.Forms.MessageBox.Show(pTmpEx.ToString(), "Hire Date Error");
            } finally {
                if (pCf != null && pCon != null) {
                    pCf.ReturnConnection(pCon);
                }
            }
        }

        // Personnel only
        public void FillPersonnelIssueDate(int[] keys, DateTime inIssueDateFrom, DateTime inIssueDateTo)
        {
            // Key join outside the try, so a null array escapes to the caller even though later
            // errors are caught.
            StringBuilder personnelString = new StringBuilder();

            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0)
                {
                    personnelString.Append(",");
                }
                personnelString.Append(keys[i]);
            }
            ConnectionFactory pCf = null;
            SqlConnection pCon = null;
            try {
                pCf = new ConnectionFactory("Incident");
                pCon = (SqlConnection)pCf.Open();
                SqlCommand cmd = new SqlCommand("usp_rpt_Personnel_IssueDate", pCon);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@Personnel", SqlDbType.Text) { Value = personnelString.ToString() });
                SqlParameter pSqlPara = new SqlParameter();
                pSqlPara.ParameterName = "@IssueDateFrom";
                pSqlPara.IsNullable = true;
                cmd.Parameters.Add(pSqlPara);
                SqlParameter pSqlPara1 = new SqlParameter();
                pSqlPara1.ParameterName = "@IssueDateTo";
                pSqlPara1.IsNullable = true;
                cmd.Parameters.Add(pSqlPara1);

                // Maps each issue-date bound the same way as the hire-date method: MinValue
                // becomes DBNull and any other date is sent as given.
                if (inIssueDateFrom != DateTime.MinValue)
                {
                    pSqlPara.Value = inIssueDateFrom;
                }
                else
                {
                    pSqlPara.Value = DBNull.Value;
                }
                if (inIssueDateTo != DateTime.MinValue)
                {
                    pSqlPara1.Value = inIssueDateTo;
                }
                else
                {
                    pSqlPara1.Value = DBNull.Value;
                }

                // Same both-or-neither rule with From not after To as in FillPersonnelHireDate. A
                // one-sided issue-date range is rejected before the procedure runs.
                if ((inIssueDateFrom > inIssueDateTo) ||
                    (pSqlPara.Value == DBNull.Value && pSqlPara1.Value != DBNull.Value) ||
                    (pSqlPara.Value != DBNull.Value && pSqlPara1.Value == DBNull.Value)
                    )
                {
                    throw new Exception("Unexpected Input");
                }


                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                this.DataTable = new DataTable();
                da.Fill(this.DataTable);
            } catch (Exception pTmpEx) {
                // Errors appear only as a box titled "Issue Date Error"; the caller gets a normal
                // return and should not treat DataTable as fresh when one was shown.
                System.Windows.Forms.MessageBox.Show(pTmpEx.ToString(), "Issue Date Error");
            } finally {
                if (pCf != null && pCon != null) {
                    pCf.ReturnConnection(pCon);
                }
            }
        }

        // Personnel Only
        public void FillPersonnelExpirationDate(int[] keys, DateTime inExpirationDateFrom, DateTime inExpirationDateTo)
        {
            // Key join outside the try; a null keys array throws to the caller without a dialog.
            StringBuilder personnelString = new StringBuilder();

            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0)
                {
                    personnelString.Append(",");
                }
                personnelString.Append(keys[i]);
            }
            ConnectionFactory pCf = null;
            SqlConnection pCon = null;
            try {
                pCf = new ConnectionFactory("Incident");
                pCon = (SqlConnection)pCf.Open();
                SqlCommand cmd = new SqlCommand("usp_rpt_Personnel_ExpirationDate", pCon);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@Personnel", SqlDbType.Text) { Value = personnelString.ToString() });
                SqlParameter pSqlPara = new SqlParameter();
                pSqlPara.ParameterName = "@ExpirationDateFrom";
                pSqlPara.IsNullable = true;
                cmd.Parameters.Add(pSqlPara);
                SqlParameter pSqlPara1 = new SqlParameter();
                pSqlPara1.ParameterName = "@ExpirationDateTo";
                pSqlPara1.IsNullable = true;
                cmd.Parameters.Add(pSqlPara1);

                // Expiration bounds use DateTime.MinValue as the marker for an open side, mapped
                // to DBNull.
                if (inExpirationDateFrom != DateTime.MinValue)
                {
                    pSqlPara.Value = inExpirationDateFrom;
                }
                else
                {
                    pSqlPara.Value = DBNull.Value;
                }
                if (inExpirationDateTo != DateTime.MinValue)
                {
                    pSqlPara1.Value = inExpirationDateTo;
                }
                else
                {
                    pSqlPara1.Value = DBNull.Value;
                }

                // Rejects a range with only one side set, or with From after To, by throwing into
                // the local catch; two MinValue arguments pass and send two DBNulls.
                if ((inExpirationDateFrom > inExpirationDateTo) ||
                    (pSqlPara.Value == DBNull.Value && pSqlPara1.Value != DBNull.Value) ||
                    (pSqlPara.Value != DBNull.Value && pSqlPara1.Value == DBNull.Value)
                    )
                {
                    throw new Exception("Unexpected Input");
                }


                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                this.DataTable = new DataTable();
                da.Fill(this.DataTable);
            } catch (Exception pTmpEx) {
                // Shown as "Expire Date Error" and swallowed, so a rejected range leaves the prior
                // DataTable in place.
                System.Windows.Forms.MessageBox.Show(pTmpEx.ToString(), "Expire Date Error");
            } finally {
                if (pCf != null && pCon != null) {
                    pCf.ReturnConnection(pCon);
                }
            }
        }

        // Personnel only
        public void FillPersonnelPrintCount(int[] keys, int inCopiesPrintedFrom, int inCopiesPrintedTo)
        {
            // Key join outside the try, as in the other methods.
            StringBuilder personnelString = new StringBuilder();

            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0)
                {
                    personnelString.Append(",");
                }
                personnelString.Append(keys[i]);
            }
            ConnectionFactory pCf = null;
            SqlConnection pCon = null;
            try {
                pCf = new ConnectionFactory("Incident");
                pCon = (SqlConnection)pCf.Open();
                SqlCommand cmd = new SqlCommand("usp_rpt_Personnel_PrintCount", pCon);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@Personnel", SqlDbType.Text) { Value = personnelString.ToString() });
                SqlParameter pSqlPara = new SqlParameter();
                pSqlPara.ParameterName = "@PrintFrom";
                pSqlPara.IsNullable = true;
                cmd.Parameters.Add(pSqlPara);
                SqlParameter pSqlPara1 = new SqlParameter();
                pSqlPara1.ParameterName = "@PrintTo";
                pSqlPara1.IsNullable = true;
                cmd.Parameters.Add(pSqlPara1);


                // Here a negative count is the marker instead of MinValue, so 0 is a real bound
                // and is sent as 0; for example, -1 becomes DBNull.
                if (inCopiesPrintedFrom >= 0)
                {
                    pSqlPara.Value = inCopiesPrintedFrom;
                }
                else
                {
                    pSqlPara.Value = DBNull.Value;
                }
                if (inCopiesPrintedTo >= 0)
                {
                    pSqlPara1.Value = inCopiesPrintedTo;
                }
                else
                {
                    pSqlPara1.Value = DBNull.Value;
                }

                // Traced cases: From=-1, To=-1 passes with two DBNulls. From=-1, To=5 throws
                // because only To is set. From=3, To=2 throws on order. From=2, To=-1 throws on
                // order before the null tests are reached. From=4, To=4 passes.
                if ((inCopiesPrintedFrom > inCopiesPrintedTo) ||
                    (pSqlPara.Value == DBNull.Value && pSqlPara1.Value != DBNull.Value) ||
                    (pSqlPara.Value != DBNull.Value && pSqlPara1.Value == DBNull.Value)
                    )
                {
                    throw new Exception("Unexpected Input");
                }

                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                this.DataTable = new DataTable();
                da.Fill(this.DataTable);
            } catch (Exception pTmpEx) {
                // Exceptions go to a box titled "Print Count Error" and are not rethrown.
                System.Windows.Forms.MessageBox.Show(pTmpEx.ToString(), "Print Count Error");
            } finally {
                if (pCf != null && pCon != null) {
                    pCf.ReturnConnection(pCon);
                }
            }
        }
        
        // Personnel only
        public void FillPersonnelPostalCode(int[] keys, string postalCodeType)
        {
            // Key join outside the try; an empty array sends an empty @Personnel string.
            StringBuilder personnelString = new StringBuilder();

            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0)
                {
                    personnelString.Append(",");
                }
                personnelString.Append(keys[i]);
            }
            ConnectionFactory pCf = null;
            SqlConnection pCon = null;
            try {
                pCf = new ConnectionFactory("Incident");
                pCon = (SqlConnection)pCf.Open();
                SqlCommand cmd = new SqlCommand("usp_rpt_Personnel_PostalCode", pCon);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@Personnel", SqlDbType.Text) { Value = personnelString.ToString() });
                 // @PostalCode gets no SqlDbType, so its type follows the value assigned below.
                 SqlParameter pSqlPara = new SqlParameter();
                pSqlPara.ParameterName = "@PostalCode";
                pSqlPara.IsNullable = true;
                cmd.Parameters.Add(pSqlPara);

                // Only null maps to DBNull. An empty string is sent as an empty string, and any
                // other non-null value goes through with no check.
                if (postalCodeType == null)
                {
                    pSqlPara.Value = DBNull.Value;
                }
                else
                {
                    pSqlPara.Value = postalCodeType;
                }
                
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                this.DataTable = new DataTable();
                da.Fill(this.DataTable);
            } catch (Exception pTmpEx) {
                // Failures are shown under "Postal Code Error" and swallowed; the method still
                // returns normally.
                System.Windows.Forms.MessageBox.Show(pTmpEx.ToString(), "Postal Code Error");
            } finally {
                if (pCf != null && pCon != null) {
                    pCf.ReturnConnection(pCon);
                }
            }
        }

        // Personnel only
        public void FillPersonnelDriverLicenseExpire(int[] keys, DateTime inDLExpireFrom, DateTime inDLExpireTo)
        {
            // Key join outside the try.
            StringBuilder personnelString = new StringBuilder();

            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0)
                {
                    personnelString.Append(",");
                }
                personnelString.Append(keys[i]);
            }
            ConnectionFactory pCf = null;
            SqlConnection pCon = null;
            try {
                pCf = new ConnectionFactory("Incident");
                pCon = (SqlConnection)pCf.Open();
                SqlCommand cmd = new SqlCommand("usp_rpt_Personnel_DLExpires", pCon);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@Personnel", SqlDbType.Text) { Value = personnelString.ToString() });
                SqlParameter pSqlPara = new SqlParameter();
                pSqlPara.ParameterName = "@DLExpiresFrom";
                pSqlPara.IsNullable = true;
                cmd.Parameters.Add(pSqlPara);
                SqlParameter pSqlPara1 = new SqlParameter();
                pSqlPara1.ParameterName = "@DLExpiresTo";
                pSqlPara1.IsNullable = true;
                cmd.Parameters.Add(pSqlPara1);

                // Each bound is mapped on its own. Unlike the hire-date, issue-date and
                // expiration-date methods, this one has no both-or-neither or order check, so a
                // one-sided range or From after To reaches the procedure unchanged.
                if (inDLExpireFrom != DateTime.MinValue)
                {
                    pSqlPara.Value = inDLExpireFrom;
                }
                else
                {
                    pSqlPara.Value = DBNull.Value;
                }
                if (inDLExpireTo != DateTime.MinValue)
                {
                    pSqlPara1.Value = inDLExpireTo;
                }
                else
                {
                    pSqlPara1.Value = DBNull.Value;
                }

                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                this.DataTable = new DataTable();
                da.Fill(this.DataTable);
            } catch (Exception pTmpEx) {
                // Only failures from opening, the command or Fill can land here. They are shown as
                // "Drivers License Error" and not rethrown.
                System.Windows.Forms.MessageBox.Show(pTmpEx.ToString(), "Drivers License Error");
            } finally {
                if (pCf != null && pCon != null) {
                    pCf.ReturnConnection(pCon);
                }
            }
        }

        // Personnel only
        public void FillPersonnelQualExpire(int[] keys, DateTime inQualExpireFrom, DateTime inQualExpireTo)
        {
            // Key join outside the try.
            StringBuilder personnelString = new StringBuilder();

            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0)
                {
                    personnelString.Append(",");
                }
                personnelString.Append(keys[i]);
            }
            ConnectionFactory pCf = null;
            SqlConnection pCon = null;
            try {
                pCf = new ConnectionFactory("Incident");
                pCon = (SqlConnection)pCf.Open();
                SqlCommand cmd = new SqlCommand("usp_rpt_Personnel_Qual_Expire", pCon);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@Personnel", SqlDbType.Text) { Value = personnelString.ToString() });
                SqlParameter pSqlPara = new SqlParameter();
                pSqlPara.ParameterName = "@ExpireFrom";
                pSqlPara.IsNullable = true;
                cmd.Parameters.Add(pSqlPara);
                SqlParameter pSqlPara1 = new SqlParameter();
                pSqlPara1.ParameterName = "@ExpireTo";
                pSqlPara1.IsNullable = true;
                cmd.Parameters.Add(pSqlPara1);

                // Same independent MinValue-to-DBNull mapping as FillPersonnelDriverLicenseExpire,
                // sending @ExpireFrom and @ExpireTo with no cross check between them.
                if (inQualExpireFrom != DateTime.MinValue)
                {
                    pSqlPara.Value = inQualExpireFrom;
                }
                else
                {
                    pSqlPara.Value = DBNull.Value;
                }
                if (inQualExpireTo != DateTime.MinValue)
                {
                    pSqlPara1.Value = inQualExpireTo;
                }
                else
                {
                    pSqlPara1.Value = DBNull.Value;
                }


                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                this.DataTable = new DataTable();
                da.Fill(this.DataTable);
            } catch (Exception pTmpEx) {
                // Shown under "Qualification Expire Error" and swallowed; DataTable may be the new
                // table or, if opening failed, the previous result.
                System.Windows.Forms.MessageBox.Show(pTmpEx.ToString(), "Qualification Expire Error");
            } finally {
                if (pCf != null && pCon != null) {
                    pCf.ReturnConnection(pCon);
                }
            }
        }

        // Personnel only
        public void FillPersonnelContactDetail(int[] keys)
        {
            // Key join outside the try.
            StringBuilder personnelString = new StringBuilder();

            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0)
                {
                    personnelString.Append(",");
                }
                personnelString.Append(keys[i]);
            }
            ConnectionFactory pCf = null;
            SqlConnection pCon = null;
            try {
                pCf = new ConnectionFactory("Incident");
                pCon = (SqlConnection)pCf.Open();
                SqlCommand cmd = new SqlCommand("usp_rpt_Personnel_Contact", pCon);
                cmd.CommandType = CommandType.StoredProcedure;
                // The key list is the only parameter, so exceptions from Open or Fill reach the
                // caller through the rethrow below after finally has run.
                cmd.Parameters.Add(new SqlParameter("@Personnel", SqlDbType.Text) { Value = personnelString.ToString() });
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                this.DataTable = new DataTable();
                da.Fill(this.DataTable);
            } catch {
                throw;
            } finally {
                if (pCf != null && pCon != null) {
                    pCf.ReturnConnection(pCon);
                }
            }
        }

        // Personnel only
        public void FillCNIPExport(int[] keys)
        {
            // Key join outside the try; an empty array sends an empty @Personnel string.
            StringBuilder personnelString = new StringBuilder();

            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0)
                {
                    personnelString.Append(",");
                }
                personnelString.Append(keys[i]);
            }
            ConnectionFactory pCf = null;
            SqlConnection pCon = null;
            try {
                pCf = new ConnectionFactory("Incident");
                pCon = (SqlConnection)pCf.Open();
                SqlCommand cmd = new SqlCommand("usp_rpt_CNIP_Export", pCon);
                cmd.CommandType = CommandType.StoredProcedure;
                // Only the key list is sent. Errors propagate to the caller, as in FillPersonnel
                // and FillPersonnelContactDetail, rather than appearing in a dialog.
                cmd.Parameters.Add(new SqlParameter("@Personnel", SqlDbType.Text) { Value = personnelString.ToString() });
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                this.DataTable = new DataTable();
                da.Fill(this.DataTable);
            } catch {
                throw;
            } finally {
                if (pCf != null && pCon != null) {
                    pCf.ReturnConnection(pCon);
                }
            }
        }
    }
}
