/*
 * Exercises the data-access table classes against a database prepared by Database.Init before each
 * test. Covers inserts with identity and stamps, where-clause fills, updates and deletes, and work
 * inside a TransactionManager with a TableCache. Also covers failure and limit cases: a failed
 * multi-row update, the connection pool limit and bad configuration names. Some tests insert raw
 * rows through Database.Insert, which returns the new row's ID, to set up linked incidents, people
 * and rosters for the read-only views. Because rows from earlier tests may remain, some checks use
 * Contains or a unique code rather than exact counts.
 */
using System;
using System.Data.Common;
using System.Linq;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Xunit;

namespace DataAccess.Tests
{
    /// <summary>
    /// The table classes over the Ce handler and the SQL Server Compact stand-in, as the programs use them.
    /// </summary>
    public class TableTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so Database.Init runs before
        /// each one.
        /// </summary>
        public TableTests()
        {
            Database.Init();
        }

        /// <summary>
        /// Every incident started through this helper shares the code "R1" and device "dev-1"; only
        /// the name differs.
        /// </summary>
        private static Incident Start(string name, out int deviceID)
        {
            return new IncidentTable().StartIncident(name, "R1", "C", DateTime.UtcNow, false, 1, 1, "dev-1", "Device 1", false, out deviceID, int.MinValue);
        }

        [Fact]
        public void InsertReturnsIdentityAndStamps()
        {
            int deviceID;
            Incident incident = Start("Insert", out deviceID);

            Assert.True(incident.IncidentID > 0);
            Assert.True(deviceID > 0);
            Assert.NotEqual(Guid.Empty, incident.RowID);
            Assert.Equal("C", incident.RowStatus);
            // On insert RowVersion is stamped with the same value as RowCreated; it changes only
            // on a later update.
            Assert.Equal(incident.RowCreated, incident.RowVersion);

            // Read back from the database: the int identity and the stamps round-trip.
            Incident read = new IncidentTable().FillByPk(incident.IncidentID, true);
            Assert.Equal("Insert", read.Name);
            Assert.Equal(incident.RowID, read.RowID);
            // RowCreated must round-trip exactly, down to the precision the database keeps.
            Assert.Equal(incident.RowCreated, read.RowCreated);
        }

        [Fact]
        public void FillByWhereClauseUpdateAndDelete()
        {
            int deviceID;
            Incident incident = Start("Logs", out deviceID);
            var logs = new IncidentLogTable();
            IncidentLog first = logs.AddIncidentLog(incident.IncidentID, "first", "ALE");
            logs.Update();
            DateTime firstVersion = first.RowVersion;
            // The pause makes the second row's RowVersion strictly later than firstVersion; with
            // equal stamps the "RowVersion > @RowVersion" filter would drop it and the count would
            // be 0, not 1.
            System.Threading.Thread.Sleep(20);
            logs.AddIncidentLog(incident.IncidentID, "second", "ALE");
            logs.Update();

            // "where IncidentID = @IncidentID and RowVersion > @RowVersion": only the later entry.
            var later = new IncidentLogTable();
            // This overload takes a version as well as the incident and loads only rows stamped
            // after it.
            later.FillByIncident(firstVersion, incident.IncidentID);
            Assert.Equal(1, later.DataTable.Rows.Count);
            Assert.Equal("second", later[0].Entry);

            // Update restamps RowVersion and marks the row "U".
            later[0].Entry = "changed";
            later.Update();
            // Saving the edit moves the row from "C" to "U".
            Assert.Equal("U", later[0].RowStatus);
            var all = new IncidentLogTable();
            all.FillByIncident(incident.IncidentID);
            Assert.Equal(2, all.DataTable.Rows.Count);
            Assert.Contains(all.Rows, r => ((IncidentLog)r).Entry == "changed");

            // Delete.
            all.Remove(all[0]);
            all.Remove(all[1]);
            // Both loaded rows are removed first, and one Update then saves both deletions.
            all.Update();
            var none = new IncidentLogTable();
            none.FillByIncident(incident.IncidentID);
            Assert.Equal(0, none.DataTable.Rows.Count);
        }

        [Fact]
        public void TransactionRollbackDiscardsRows()
        {
            int deviceID;
            Incident incident = Start("Rollback", out deviceID);
            var tm = new TransactionManager();
            var cache = new TableCache(tm);
            tm.Open("Incident");
            // A table taken from the cache works through the transaction opened on "Incident", so
            // its Update runs inside that transaction.
            IncidentLogTable logs = cache.GetTable<IncidentLogTable>();
            logs.AddIncidentLog(incident.IncidentID, "not kept", "ALE");
            logs.Update();
            // The insert has already produced an identity value inside the transaction, yet the
            // Rollback below still discards the row.
            Assert.True(logs[0].IncidentLogID > 0);
            // The rollback comes first, then the cache is disposed and the manager closed; the
            // team test below closes in the same order after a commit.
            tm.Rollback();
            cache.Dispose();
            tm.Close();

            var check = new IncidentLogTable();
            check.FillByIncident(incident.IncidentID);
            // A fresh table outside the transaction finds no log for the incident.
            Assert.Equal(0, check.DataTable.Rows.Count);
        }

        [Fact]
        public void DeletedCredentialIsSaved()
        {
            var credentials = new IncidentCredentialTable();
            credentials.AddIncidentCredential(9001, 1, "ID-9001", DateTime.UtcNow, DateTime.UtcNow.AddDays(1), "L", "R", "S", false);
            // The row is removed before it was ever saved, so the Update must not write it; the
            // first argument, 9001, is the value FillByIncidentTraxID looks up below.
            credentials.Remove(credentials[0]);
            credentials.Update();

            var check = new IncidentCredentialTable();
            check.FillByIncidentTraxID(9001);
            Assert.Equal(0, check.DataTable.Rows.Count);
        }

        [Fact]
        public void IncidentReferenceFillByCategoryLoadsThatCategory()
        {
            int deviceID;
            Incident incident = Start("Ranks", out deviceID);
            new IncidentReferenceTable().AddUpdate(Enum_ReferenceCategory.IncidentRank, "CAPT", "Captain", 1, incident.IncidentID);

            var ranks = new IncidentReferenceTable();
            ranks.FillByCategory(Enum_ReferenceCategory.IncidentRank);
            // Contains is used rather than an exact count, because the category may hold other
            // rank rows.
            Assert.Contains(ranks.Rows, r => r.Code == "CAPT");
        }

        [Fact]
        public void QualificationFillByRowIDWithoutIdsLoadsNone()
        {
            var definitions = new QualificationDefinitionTable();
            QualificationDefinition definition = definitions.AddNewRow();
            definition.Code = "Q1";
            definition.Description = "Qualified";
            // A definition is saved first, so the empty results below come from the empty or null
            // ID list and not from an empty table.
            definitions.Update();

            var byRowID = new QualificationDefinitionTable();
            byRowID.FillByRowID(new Guid[0]);
            Assert.Equal(0, byRowID.DataTable.Rows.Count);
            // A null ID list behaves like an empty one: no rows and no exception.
            byRowID.FillByRowID(null);
            Assert.Equal(0, byRowID.DataTable.Rows.Count);
        }

        [Fact]
        public void GetOrCreateTeamFindsTheTeamAmongCachedRows()
        {
            // Eight hex characters of a new Guid give codes unique to this run, so teams left by
            // earlier runs cannot match.
            string code = Guid.NewGuid().ToString("N").Substring(0, 8);
            var tm = new TransactionManager();
            var cache = new TableCache(tm);
            tm.Open("Incident");
            try
            {
                TraxTeamTable.GetOrCreateTeam("A" + code, "Alpha", 1, null, null, 5, 1, false, true, cache);
                TraxTeam bravo = TraxTeamTable.GetOrCreateTeam("B" + code, "Bravo", 1, null, null, 5, 1, false, true, cache);

                // The cached team table already holds Alpha and Bravo; the lookup returns Bravo.
                TraxTeam again = TraxTeamTable.GetOrCreateTeam("B" + code, "Bravo", 1, null, null, 5, 1, false, true, cache);
                Assert.Equal(bravo.TraxID, again.TraxID);
                Assert.Equal("Bravo", again.Name);
                // The commit runs only if the asserts pass; the finally block still disposes the
                // cache and closes the manager.
                tm.Commit();
            }
            finally
            {
                cache.Dispose();
                tm.Close();
            }
        }

        [Fact]
        public void CopyWritesChangedOrganizationPii()
        {
            var table = new TraxPIITable();
            TraxPII to = table.AddNewRow();
            to.WritePiiObject(new Elledor.Common.Pii.OrganizationPii { Url = "old.example" });
            TraxPII from = table.AddNewRow();
            from.WritePiiObject(new Elledor.Common.Pii.OrganizationPii { Url = "new.example" });

            // Copy takes the source row first and the target second; afterwards the target's PII
            // reads "new.example".
            table.Copy(from.DataRow, to.DataRow);
            Assert.Equal("new.example", ((Elledor.Common.Pii.OrganizationPii)to.ReadPiiObject()).Url);
        }

        [Fact]
        public void FailedUpdateSavesNoRow()
        {
            // The second row repeats the first one's key, so its insert fails after the first one's succeeded.
            var people = new TraxPersonTable();
            people.AddNewRow().TraxID = 900001;
            people.AddNewRow().TraxID = 900001;
            // The two new rows share TraxID 900001, so saving the second one fails.
            Assert.ThrowsAny<Exception>(() => people.Update());
            // The first row's insert is not kept either, so a failed Update saves none of the rows
            // it was given.
            Assert.Null(new TraxPersonTable().FillByPk(900001, true));
        }

        [Fact]
        public void ConnectionPoolStopsAtItsLimit()
        {
            var factory = new ConnectionFactory("Pool");
            DbConnection first = factory.Open();
            // The "Pool" configuration allows one open connection: with the first still out, a
            // second Open throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => factory.Open());
            factory.ReturnConnection(first);
            DbConnection again = factory.Open();
            // ReturnConnection puts the connection back, and the next Open hands out that same
            // object rather than a new one.
            Assert.Same(first, again);
            factory.ReturnConnection(again);
        }

        [Fact]
        public void DbConfigErrors()
        {
            // An unknown model name fails with some exception; "BadType" fails with an
            // ArgumentException whose message names "NoSuchFactory".
            Assert.ThrowsAny<Exception>(() => new ConnectionFactory("NoSuchModel"));
            var e = Assert.Throws<ArgumentException>(() => new ConnectionFactory("BadType"));
            Assert.Contains("NoSuchFactory", e.Message);
        }

        // 006's DbScripter: statements over several lines or with a space before ';', and a second script on the same
        // scripter, each call opening and closing its own connection.
        [Fact]
        public void ScripterRunsMultiLineStatementsAndASecondScript()
        {
            string sdf = System.IO.Path.Combine(Database.Dir, "Script.sdf");
            using (var scripter = new Elledor.Data.Scripting.DbScripter { ConnectionString = "Data Source=" + sdf })
            {
                // The first script has a space before ';' and an INSERT split over two lines; each
                // call opens and closes its own connection.
                scripter.ExecuteScript("CREATE TABLE T (A int) ;\nINSERT INTO T\nVALUES (1);");
                scripter.ExecuteScript("UPDATE T\nSET A = A + 1;");
            }
            // A separate connection reads the file after the scripter is disposed.
            using (var conn = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + sdf))
            {
                conn.Open();
                var sum = conn.CreateCommand();
                sum.CommandText = "SELECT SUM(A) FROM T";
                // The INSERT stores 1 and the second script adds 1, so SUM(A) is 2; the sum is
                // widened to long before comparing.
                Assert.Equal(2L, Convert.ToInt64(sum.ExecuteScalar()));
            }
        }

        // A responder (type 4) of an organization of type F, put on an assignment of the incident. Returns its IncidentTraxID.
        private static int Responder(int incidentID, out int traxID)
        {
            // Each Trax row's new ID keys the typed row inserted just after it.
            int org = Database.Insert("Trax", "ReferenceTraxTypeID", 1);
            Database.Insert("TraxOrganization", "TraxID", org, "Name", "Org", "IdentityCode", "ORG", "TypeCode", "F");
            traxID = Database.Insert("Trax", "ReferenceTraxTypeID", 4);
            Database.Insert("TraxPerson", "TraxID", traxID, "LastName", "Doe", "FirstName", "Jane", "IdentityCode", "R1", "OrgTraxID", org);
            int assignment = Database.Insert("Trax", "ReferenceTraxTypeID", 12);
            Database.Insert("TraxAssignment", "TraxID", assignment, "Description", "Staging");
            // The assignment row ties the assignment to the incident, and its ID links both the
            // IncidentTrax row and its history row.
            int ia = Database.Insert("IncidentAssignment", "IncidentID", incidentID, "AssignmentTraxID", assignment);
            int it = Database.Insert("IncidentTrax", "IncidentID", incidentID, "TraxID", traxID, "IncidentAssignmentID", ia);
            Database.Insert("IncidentTraxHistory", "ActivityDate", new DateTime(2024, 5, 1, 10, 0, 0), "IncidentTraxID", it, "ToIncidentAssignmentID", ia);
            return it;
        }

        [Fact]
        public void IncidentViewsReadTheGivenIncident()
        {
            int traxID;
            int org = Database.Insert("Trax", "ReferenceTraxTypeID", 1);
            Database.Insert("TraxOrganization", "TraxID", org, "Name", "Department", "IdentityCode", "DEP", "TypeCode", "F");
            int incidentID = Database.Insert("Incident", "Name", "Detail", "OrgTraxID", org);
            // The incident is linked to itself as its own active parent.
            Database.Insert("IncidentLink", "IncidentID", incidentID, "ParentIncidentID", incidentID, "IsActive", true);
            Responder(incidentID, out traxID);

            // The responder's category is its organization's type code.
            var responders = new Elledor.DataAccess.Views.Incident.IncidentResponder();
            // Single requires exactly one responder, whose category is "F", its organization's
            // TypeCode.
            Assert.Equal("F", Assert.Single(responders.Fill(incidentID)).CategoryCode);

            var detail = new Elledor.DataAccess.Views.Incident.IncidentDetailView();
            detail.Fill(incidentID);
            // The checks run after both Fill calls, looking up rows by their Type column.
            detail.Fill();
            Assert.Equal(incidentID, Convert.ToInt32(Assert.Single(detail.DataTable.Select("Type = 'Department'"))["IncidentID"]));
            System.Data.DataRow row = Assert.Single(detail.DataTable.Select("Type = 'Responder'"));
            // The responder row carries both the person's TraxID and the incident's ID.
            Assert.Equal(traxID, Convert.ToInt32(row["TraxID"]));
            Assert.Equal(incidentID, Convert.ToInt32(row["IncidentID"]));
        }

        [Fact]
        public void VerifyHistoryHoldsEachCheckOfTheParentAndItsLinkedIncidents()
        {
            int traxID;
            int parent = Database.Insert("Incident", "Name", "Parent");
            int other = Database.Insert("Incident", "Name", "Other parent");
            int child = Database.Insert("Incident", "Name", "Child");
            // The parent has no link row to itself; the child is linked under two parents.
            Database.Insert("IncidentLink", "IncidentID", child, "ParentIncidentID", parent, "IsActive", true);
            Database.Insert("IncidentLink", "IncidentID", child, "ParentIncidentID", other, "IsActive", true);
            int onParent = Responder(parent, out traxID);
            // The same person is placed on the child as well, so there is a check on each side.
            int onChild = Database.Insert("IncidentTrax", "IncidentID", child, "TraxID", traxID);
            int first = Database.Insert("IncidentTraxVerifyHistory", "IncidentTraxID", onParent, "ActivityDate", new DateTime(2024, 5, 1, 10, 1, 0), "VerifyResult", 2);
            // The second check is dated a minute after the first and belongs to the child.
            int second = Database.Insert("IncidentTraxVerifyHistory", "IncidentTraxID", onChild, "ActivityDate", new DateTime(2024, 5, 1, 10, 2, 0), "VerifyResult", 0);

            var history = new Elledor.DataAccess.Views.Incident.VerifyHistory();
            history.Fill(parent, traxID);
            // Each check appears once even though the child is linked under two parents, and the
            // newer check (second) comes first.
            Assert.Equal(new[] { second, first }, history.DataTable.Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r["IncidentTraxVerifyHistoryID"])));
        }

        [Fact]
        public void RosterHistoryFillsOneRosterAndTheActiveOnes()
        {
            int org = Database.Insert("Trax", "ReferenceTraxTypeID", 1);
            Database.Insert("TraxOrganization", "TraxID", org, "Name", "Org", "IdentityCode", "ORG", "TypeCode", "F");
            int team = Database.Insert("Trax", "ReferenceTraxTypeID", 10);
            Database.Insert("TraxTeam", "TraxID", team, "Name", "Engine 9", "IdentityCode", "E9", "OrgTraxID", org);
            int person = Database.Insert("Trax", "ReferenceTraxTypeID", 4);
            Database.Insert("TraxPerson", "TraxID", person, "LastName", "Roe", "FirstName", "Rick", "OrgTraxID", org);
            // The roster belongs to the team, and its history row adds the person to it.
            int roster = Database.Insert("Roster", "TraxID", team, "Status", 1);
            Database.Insert("RosterHistory", "RosterID", roster, "TraxID", person, "Status", 1, "ActivityDate", new DateTime(2024, 5, 1, 10, 0, 0));

            var one = new Elledor.DataAccess.Views.Incident.RosterHistoryView();
            one.Fill(roster);
            Assert.Equal(1, one.Count);
            // The LastName comes from the person's TraxPerson row, not from the history row.
            Assert.Equal("Roe", one[0].LastName);

            var active = new Elledor.DataAccess.Views.Incident.RosterHistoryView();
            active.FillActive();
            // Contains is used because other rosters may count as active too.
            Assert.Contains(active.DataTable.Rows.Cast<System.Data.DataRow>(), r => Convert.ToInt32(r["RosterID"]) == roster);
        }
    }
}
