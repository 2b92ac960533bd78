using System;
using System.Windows.Forms;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Windows.UserControls.Incident;
using Xunit;

namespace Forms.Tests
{
    /// <summary>
    /// 011's incident editor as 028's FrmIncident uses it: init (reference lists and column metadata from the
    /// database through 005's CControl), Values set from a stored incident, then Values read back.
    /// </summary>
    public class IncidentEditTests
    {
        public IncidentEditTests()
        {
            Database.Init();
        }

        [Fact]
        public void IncidentEditFilledFromDatabaseAndReadBack()
        {
            var refs = new ReferenceTable();
            Reference type = refs.AddNewRow();
            type.ReferenceID = 7012;
            type.ReferenceCategoryID = (int)Enum_ReferenceCategory.Incident_Type;
            type.Code = "12";
            type.Description = "Structure Fire";
            type.SortOrder = 1;
            refs.Update();

            var orgs = new TraxOrganizationTable();
            TraxOrganization org = orgs.AddTraxOrganizationRow("VA", "F", "ORG1", "County Fire", false);

            int deviceID;
            DateTime start = new DateTime(2020, 5, 1, 13, 45, 0, DateTimeKind.Local).ToUniversalTime();
            Incident stored = new IncidentTable().StartIncident("Warehouse", "R-17", "C", start, false, 12, org.TraxID,
                "dev-1", "Device 1", false, out deviceID, int.MinValue);

            using (var form = new Form())
            {
                var edit = new IncidentEdit();
                form.Controls.Add(edit);
                form.Show();
                edit.elledorInit_Control();

                // Column metadata from the Incident table (Name is nvarchar(50)).
                Assert.Equal(50, ((TextBox)edit.Controls.Find("txtName", true)[0]).MaxLength);

                edit.Values = new IncidentTable().FillByPk(stored.IncidentID, true);
                Assert.Equal("County Fire", edit.Controls.Find("cboOrganization", true)[0].Text);
                Assert.Equal("Structure Fire", edit.Controls.Find("cboType", true)[0].Text);

                edit.Controls.Find("txtName", true)[0].Text = "Warehouse 2";
                Incident read = edit.Values;
                Assert.Equal("Warehouse 2", read.Name);
                Assert.Equal("R-17", read.RunNumber);
                Assert.Equal(12, read.TypeID);
                Assert.Equal(org.TraxID, read.OrgTraxID);
                // Shown in local time in the date and time boxes, read back as the same instant.
                Assert.Equal(start, read.StartDate.ToUniversalTime());
                form.Close();
            }
        }
    }
}
