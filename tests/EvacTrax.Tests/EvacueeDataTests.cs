using System;
using System.Windows.Forms;
using Elledor.App.evacTRAX;
using Elledor.App.evacTRAX.Data;
using Elledor.App.evacTRAX.Forms;
using Elledor.Common.Configuration;
using Elledor.DataAccess.Common;
using Xunit;

namespace EvacTrax.Tests
{
    /// <summary>Evacuee codes and ages, and the incident dialog under the external-incident rule.</summary>
    public partial class EvacTraxTests
    {
        [Fact]
        public void FamilyMembersMadeTogetherAreAllAdded()
        {
            var head = new EvacueeInfo();
            // Two members made back to back must not count as duplicates of each other, so both
            // adds report true and the count ends at 2.
            Assert.True(head.AddFamilyMember(new EvacueeInfo()));
            Assert.True(head.AddFamilyMember(new EvacueeInfo()));
            Assert.Equal(2, head.FamilyMembers.Count);
        }

        [Fact]
        public void AgeInMonthsCountsFinishedMonthsOnly()
        {
            var evacuee = new EvacueeInfo { AgeUnits = "Months" };
            // PersonPii has to exist before the birth date can be set on it.
            evacuee.InitializePii(null);
            // A day short of 10 years, then a day short of 10 years and a month.
            evacuee.PersonPii.BirthDate = DateTime.Today.AddYears(-10).AddDays(1);
            evacuee.SetAgeFromDOB();
            // Ten years is 120 months, and a day short leaves 119 finished months. Going back one
            // more month gives 120, so partial months never round up.
            Assert.Equal(119, evacuee.Age);
            evacuee.PersonPii.BirthDate = DateTime.Today.AddYears(-10).AddMonths(-1).AddDays(1);
            evacuee.SetAgeFromDOB();
            Assert.Equal(120, evacuee.Age);
        }

        [Fact]
        public void IncidentWithExternalIncidentCanBeConfirmedUnderTheExternalIncidentRule()
        {
            using (Start())
            {
                Scalar("INSERT INTO Incident (Name, InProgress, IsExternal, IsObsolete, StartDate, OrgTraxID, RowID, RowCreated, RowVersion, RowStatus) VALUES "
                    + "('County Storm', 1, 1, 0, '2020-01-01 00:00:00', " + Program.Config.OrgID + ", '" + Guid.NewGuid() + "', '2020-01-01 00:00:00', '2020-01-01 00:00:00', 'R')");
                var data = new IncidentData();
                // MAX picks the row just inserted, even if earlier runs left other incidents with
                // the same name.
                data.ExternalIncident.Set(new NamedID(Convert.ToInt32(Scalar("SELECT MAX(IncidentID) FROM Incident WHERE Name = 'County Storm'")), "County Storm"));
                var settings = (ProgramSettings)Program.Config;
                AppRules rules = settings.AppRules;
                // The rule is switched on in the shared configuration, so the finally block must
                // restore it or later tests run under it.
                settings.AppRules = rules | AppRules.RequireMedicalIncident;
                try
                {
                    using (var form = new EditIncidentForm(Program.Config.OrgID, data, false))
                        Assert.True(Find<Button>(form, "_btnOk").Enabled);
                }
                finally
                {
                    settings.AppRules = rules;
                }
            }
        }
    }
}
