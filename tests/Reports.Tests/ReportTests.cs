using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Elledor.DataAccess.Model.Incident;
using Elledor.Report.ReportObjects;
using Microsoft.Reporting.WinForms;
using Xunit;

namespace Reports.Tests
{
    /// <summary>
    /// CommandReport's runs as 028's Report menu and node menus call them: each fills its data sources from the rows
    /// Data put in the database and hands them to the viewer.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so Data.Init runs before every
        /// test and the tests rely on the fixed IDs and rows it sets up.
        /// </summary>
        public ReportTests()
        {
            Data.Init();
        }

        /// <summary>
        /// The viewer must be the form's first control. If the form's controls are reordered, this
        /// cast throws InvalidCastException in every helper.
        /// </summary>
        private static LocalReport Report(CommandReport form)
        {
            return ((ReportViewer)form.Controls[0]).LocalReport;
        }

        /// <summary>
        /// A name the run did not add throws KeyNotFoundException instead of returning null, so a
        /// missing data source fails at the lookup and not at a later assertion.
        /// </summary>
        private static DataTable Source(CommandReport form, string name)
        {
            foreach (ReportDataSource source in Report(form).DataSources)
                if (source.Name == name)
                    return (DataTable)source.Value;
            throw new KeyNotFoundException(name);
        }

        /// <summary>
        /// Sorted so the assertions do not depend on the order the Fill methods return their rows.
        /// </summary>
        private static List<string> Codes(TraxQualificationTable table)
        {
            var codes = new List<string>();
            for (int i = 0; i < table.Rows.Count; i++)
                codes.Add(table[i].IdentityCode);
            codes.Sort();
            return codes;
        }

        [Fact]
        public void QualificationPickListsThenCompanyQualReport()
        {
            // The pick lists 028 offers before each qualification report.
            var equipment = new TraxQualificationTable();
            equipment.FillEquipmentQualsByIncident(Data.IncidentID);
            var responders = new TraxQualificationTable();
            responders.FillResponderQualsByIncident(Data.IncidentID);
            var companies = new TraxQualificationTable();
            companies.FillCompanyQualsByIncident(Data.IncidentID);
            Assert.Equal(new[] { "A", "B" }, Codes(equipment));
            Assert.Equal(new[] { "EMT" }, Codes(responders));
            Assert.Equal(new[] { "HAZ" }, Codes(companies));

            using (var form = new CommandReport())
            {
                // The picked codes are the company pick list itself, so the report filters on
                // exactly what the list offers.
                form.RunCompanyQuals(Data.IncidentID, Codes(companies));
                // Cast is the local extension in Rows. Assert.Single fails on zero rows as well as
                // on several.
                DataRow company = Assert.Single(Source(form, "CommandDataSet_TraxTeamQualView").Rows.Cast());
                Assert.Equal("Engine 1", company["Name"]);
                Assert.Equal("Staging", company["Assignment"]);
                Assert.Equal("HAZ", company["Qualifications"]);
            }
        }

        [Fact]
        public void EquipmentAndResponderQualReportsAndAssignmentDetails()
        {
            using (var form = new CommandReport())
            {
                form.RunAssignmentDetails(Data.IncidentID, Data.AssignmentID);
                Assert.Equal(5, Source(form, "CommandDataSet_AssignmentDetailView").Rows.Count);   // 2 equipment, responder, company, card
            }
            using (var form = new CommandReport())
            {
                // Only holders of every picked code: the Pump (A, B), not the Hose (A).
                form.RunEquipmentQuals(Data.IncidentID, new List<string> { "A", "B" });
                DataRow pump = Assert.Single(Source(form, "CommandDataSet_TraxEquipmentQualView").Rows.Cast());
                Assert.Equal("Pump", pump["Description"]);
                Assert.Equal("A, B", pump["Qualifications"]);
            }
            using (var form = new CommandReport())
            {
                form.RunResponderQuals(Data.IncidentID, new List<string> { "EMT" });
                DataRow jane = Assert.Single(Source(form, "CommandDataSet_TraxPersonQualView").Rows.Cast());
                Assert.Equal("Doe", jane["LastName"]);
            }
        }

        [Fact]
        public void IdentityVerificationAndPivSummariesCountEachItemsLatestResult()
        {
            using (var form = new CommandReport())
            {
                form.RunIdentityVerify(Data.IncidentID);
                // Counts come back as text, and a category with no items comes back as DBNull
                // rather than "0".
                DataRow summary = Source(form, "CommandDataSet_VerifyResultSummary").Rows[0];
                Assert.Equal("1", summary["Valid"]);
                Assert.Equal(DBNull.Value, summary["Invalid"]);
                Assert.Equal("1", summary["Total"]);
            }
            using (var form = new CommandReport())
            {
                form.RunPIV(Data.IncidentID);
                DataRow summary = Source(form, "CommandDataSet_CardResultSummary").Rows[0];
                Assert.Equal("1", summary["ValidWithWarnings"]);
                Assert.Equal("1", summary["Total"]);
            }
        }

        [Fact]
        public void GraceStatusReportsAndTheViewerShowsThem()
        {
            using (var form = new CommandReport())
            {
                form.RunGraceResponderStatus(Data.IncidentID, Data.ResponderID);
                Assert.Equal("Jane Doe", Assert.Single(Source(form, "CommandDataSet_GraceLog").Rows.Cast())["Name"]);
            }
            using (var form = new CommandReport())
            {
                form.RunGraceStatus(Data.IncidentID);
                Assert.Equal(2, Source(form, "CommandDataSet_GraceLog").Rows.Count);

                // The form opens (its icon from CommandReport.resx) with one tab per data source.
                form.Show();
                // Lets the pending show and layout messages run before the tab control is
                // inspected.
                Application.DoEvents();
                // Controls["tabs"] returns null when no child has that name, so a renamed control
                // fails on the next line.
                var tabs = (TabControl)form.Controls[0].Controls["tabs"];
                Assert.Equal("CommandDataSet_GraceLog", Assert.Single(tabs.TabPages.Cast()).Text);
                form.Close();
            }
        }

        [Fact]
        public void DetailReportsOfEquipmentResponderCardAndPatient()
        {
            using (var form = new CommandReport())
            {
                form.RunEquipmentDetail(Data.IncidentID, Data.PumpID);
                Assert.Equal("Pump", Source(form, "CommandDataSet_TraxEquipment").Rows[0]["Description"]);
                Assert.Equal("Org One", Source(form, "CommandDataSet_TraxOrganization").Rows[0]["Name"]);
                Assert.Equal("A, B", Source(form, "CommandDataSet_TraxQualificationSummary").Rows[0]["Qualifications"]);
                Assert.Equal("Staging", Assert.Single(Source(form, "CommandDataSet_ResourceHistory").Rows.Cast())["Assignment"]);
            }
            using (var form = new CommandReport())
            {
                // A responder: person, qualifications and the checks from the linked device incident; no card.
                form.RunResponderDetail(Data.IncidentID, Data.ResponderID);
                Assert.Equal("Jane", Source(form, "CommandDataSet_TraxPerson").Rows[0]["FirstName"]);
                Assert.Equal("EMT", Source(form, "CommandDataSet_TraxQualificationSummary").Rows[0]["Qualifications"]);
                Assert.Equal(2, Source(form, "CommandDataSet_IncidentTraxVerifyHistory").Rows.Count);
                Assert.Equal(0, Source(form, "CommandDataSet_TraxCard").Rows.Count);
            }
            using (var form = new CommandReport())
            {
                // A card goes through the same run: card and card history, no person.
                form.RunResponderDetail(Data.IncidentID, Data.CardID);
                Assert.Equal("Card Holder", Source(form, "CommandDataSet_TraxCard").Rows[0]["Name"]);
                Assert.Equal("warn", Assert.Single(Source(form, "CommandDataSet_IncidentTraxCardHistory").Rows.Cast())["CardReason"]);
                Assert.Equal(0, Source(form, "CommandDataSet_TraxPerson").Rows.Count);
            }
            using (var form = new CommandReport())
            {
                form.RunPatientDetail(Data.IncidentID, Data.PatientID);
                Assert.Equal("Smith", Source(form, "CommandDataSet_TraxPerson").Rows[0]["LastName"]);
                Assert.Equal("Red", Assert.Single(Source(form, "CommandDataSet_PatientMedicalView").Rows.Cast())["TriagePriority"]);
                Assert.Equal(0, Source(form, "CommandDataSet_TraxPII").Rows.Count);
            }
        }

        [Fact]
        public void PatientSummaryAndTransportReportsOfTheLinkedIncidentsPatients()
        {
            // Both read address and birth date from the personal-data XML and the age from the birth date.
            int age = DateTime.Now.Year - 1980 - (DateTime.Today < new DateTime(DateTime.Today.Year, 3, 15) ? 1 : 0);
            using (var form = new CommandReport())
            {
                form.RunPatientSummary(Data.IncidentID, "Triage");
                DataRow green = Assert.Single(Source(form, "CommandDataSet_PatientSummaryView").Rows.Cast());
                // Address1 is DBNull because the stored personal data sets no street line. Age
                // goes through Convert.ToInt32 so the column's numeric type does not matter.
                Assert.Equal(new object[] { "Green", "Staging", "Yellow", "General Hospital", "Org One", "E1", "Springfield", DBNull.Value, "03/15/1980", age },
                    new[] { green["LastName"], green["Assignment"], green["TriagePriority"], green["Destination"], green["TransportName"], green["TransportUnit"], green["City"], green["Address1"], green["BirthDate"], Convert.ToInt32(green["Age"]) });
            }
            using (var form = new CommandReport())
            {
                form.RunPatientTransport(Data.IncidentID, "General Hospital", "Org One", "E1");
                DataRow green = Assert.Single(Source(form, "CommandDataSet_MedicalTransportView").Rows.Cast());
                Assert.Equal(new object[] { "Green", "Springfield", "03/15/1980", age },
                    new[] { green["LastName"], green["City"], green["BirthDate"], Convert.ToInt32(green["Age"]) });
            }
            using (var form = new CommandReport())
            {
                // A unit with no matching transport gives an empty report, not an error.
                form.RunPatientTransport(Data.IncidentID, "General Hospital", "Org One", "E2");
                Assert.Equal(0, Source(form, "CommandDataSet_MedicalTransportView").Rows.Count);
            }
        }

        [Fact]
        public void PatientAgeCountsThisYearsBirthdayOnlyOnceItHasCome()
        {
            // A birthday still ahead this year (tomorrow, 40 years back): the patient is 39 on both reports.
            var pii = new Elledor.Common.Pii.PersonPii { BirthDate = DateTime.Today.AddDays(1).AddYears(-40) };
            pii.Address.City = "Springfield";
            // This overwrites the linked patient's personal data, which other tests read. The
            // finally block puts it back.
            new TraxPIITable().AddUpdateTraxPII(Data.LinkedPatientID, pii);
            try
            {
                using (var form = new CommandReport())
                {
                    form.RunPatientSummary(Data.IncidentID, "Triage");
                    Assert.Equal(39, Convert.ToInt32(Assert.Single(Source(form, "CommandDataSet_PatientSummaryView").Rows.Cast())["Age"]));
                }
                using (var form = new CommandReport())
                {
                    form.RunPatientTransport(Data.IncidentID, "General Hospital", "Org One", "E1");
                    Assert.Equal(39, Convert.ToInt32(Assert.Single(Source(form, "CommandDataSet_MedicalTransportView").Rows.Cast())["Age"]));
                }
            }
            finally
            {
                // Restores the 15 March 1980 birth date the other patient tests expect, even if an
                // assertion above fails. City stays Springfield because the same object is written
                // back.
                pii.BirthDate = new DateTime(1980, 3, 15);
                new TraxPIITable().AddUpdateTraxPII(Data.LinkedPatientID, pii);
            }
        }

        [Fact]
        public void ResourceActivityCollapsesRunsAndCountsNoOffSceneTime()
        {
            // Only the columns ProcessResourceActivity reads.
            var history = new DataTable();
            history.Columns.Add("ActivityDate", typeof(DateTime));
            history.Columns.Add("DeviceName", typeof(string));
            history.Columns.Add("IsMachineRead", typeof(bool));
            history.Columns.Add("Assignment", typeof(string));
            DateTime t = Data.Start;
            history.Rows.Add(t, "D1", true, "Staging");
            history.Rows.Add(t.AddMinutes(5), "D1", true, "Staging");
            history.Rows.Add(t.AddMinutes(20), "D1", true, "Off Scene");
            history.Rows.Add(t.AddMinutes(30), "D2", true, "Search");

            // The second argument is the incident's end, which closes the last run.
            DataTable result = CommandReport.ProcessResourceActivity(history, t.AddMinutes(40));

            // Four rows give three runs, because the repeated Staging read at 10:05 joins the run
            // begun at 10:00. Durations are in seconds, so 20 minutes is 1200 and 10 minutes is
            // 600.
            Assert.Equal(3, result.Rows.Count);
            Assert.Equal("1200", result.Rows[0]["Duration"].ToString());   // Staging 10:00 until Off Scene 10:20
            Assert.Equal("0", result.Rows[1]["Duration"].ToString());      // Off Scene is never counted
            Assert.Equal("600", result.Rows[2]["Duration"].ToString());    // the last run ends at the incident's end
        }

        [Fact]
        public void ResourceActivityRunAtTheEndOfTheHistoryEndsAtTheIncidentsEnd()
        {
            var history = new DataTable();
            history.Columns.Add("ActivityDate", typeof(DateTime));
            history.Columns.Add("DeviceName", typeof(string));
            history.Columns.Add("IsMachineRead", typeof(bool));
            history.Columns.Add("Assignment", typeof(string));
            DateTime t = Data.Start;
            history.Rows.Add(t, "D1", true, "Search");
            history.Rows.Add(t.AddMinutes(5), "D1", true, "Search");

            DataTable result = CommandReport.ProcessResourceActivity(history, t.AddMinutes(40));

            // Forty minutes is 2400 seconds.
            Assert.Equal("2400", Assert.Single(result.Rows.Cast())["Duration"].ToString());   // 10:00 until the end at 10:40, not the repeat at 10:05
        }
    }

    internal static class Rows
    {
        /// <summary>
        /// DataRowCollection and TabPageCollection are non-generic. These give the typed sequences
        /// Assert.Single needs without importing System.Linq.
        /// </summary>
        internal static IEnumerable<DataRow> Cast(this DataRowCollection rows)
        {
            foreach (DataRow row in rows)
                yield return row;
        }

        internal static IEnumerable<TabPage> Cast(this TabControl.TabPageCollection pages)
        {
            foreach (TabPage page in pages)
                yield return page;
        }
    }
}
