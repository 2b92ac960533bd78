using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Elledor.App.Command.Remoting;
using Elledor.Common.Interfaces.Data;
using Elledor.Common.Mapping;
using Elledor.License;
using Xunit;

namespace Foundation.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void AnAbsentOrUnreadableLicenceFileLeavesTheLicenceInactive()
        {
            var absent = new CLicense();
            // A new GUID file name means no such file exists.
            Assert.False(absent.LicenseFileLoad(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lic")));
            Assert.False(absent.IsActive());

            string garbage = Path.GetTempFileName();
            File.WriteAllText(garbage, "this is no licence");
            try
            {
                var unreadable = new CLicense();
                // Only the resulting state is checked, not the return value.
                unreadable.LicenseFileLoad(garbage);
                Assert.False(unreadable.IsActive());
                Assert.False(unreadable.IsTrial());
                Assert.False(unreadable.AllowICS);
            }
            finally
            {
                File.Delete(garbage);
            }
        }
    }

    public class OrganizationTests
    {
        [Fact]
        public void ValuesAreNormalisedAndInvalidRegionCodesKeepTheOldOne()
        {
            var org = new OrganizationInfo();
            org.OrgState = " ca ";
            // "CAN" is refused and the trimmed "ca" from the previous line stays. Case is not
            // changed.
            org.OrgState = "CAN";
            org.OrgStateName = "  New South Wales ";
            // A negative ID is stored as int.MinValue, and an empty country becomes NO_COUNTRY.
            org.OrgID = -5;
            org.OrgCountry = "";

            Assert.Equal("ca", org.OrgState);
            Assert.Equal("New South Wales", org.OrgStateName);
            Assert.Equal(int.MinValue, org.OrgID);
            Assert.Equal(OrganizationInfo.NO_COUNTRY, org.OrgCountry);
            Assert.False(org.IsValidOrg);
        }

        [Fact]
        public void AStrictOrganisationThrowsOnAnInvalidCode()
        {
            // With true, an invalid code throws instead of leaving the old value in place.
            var org = new OrganizationInfo(true);
            Assert.Throws<ArgumentException>(() => org.OrgCountry = "U1");
        }
    }

    public class MappingTests
    {
        class Fields : CMappedFields
        {
            public Fields(List<FieldDefinition> defs) { LoadFields(defs, "Person"); }
        }

        [Fact]
        public void LoadedFieldsMapToThemselvesAndBecomeTypedColumns()
        {
            var fields = new Fields(new List<FieldDefinition>
            {
                new FieldDefinition("FirstName", 50),
                new FieldDefinition("Age", typeof(int), 4, "years"),
            });

            Assert.Equal("Person", fields.Table.TableName);
            Assert.Equal(typeof(int), fields.Table.Columns["Age"].DataType);
            Assert.Equal("FirstName", fields.Mapping.Fields["FirstName"].ToFieldName);
        }

        [Fact]
        public void AddUpdateOverwritesThePairingInPlace()
        {
            var map = new Map();
            Assert.True(map.AddUpdate("A", "B"));
            MappedField held = map.Fields["A"];
            // The existing MappedField is updated in place, so the reference taken above sees the
            // new target and flags.
            Assert.True(map.AddUpdate("A", "C", "moved", true, 3));
            Assert.Equal("C", held.ToFieldName);
            Assert.True(held.DeleteFlag);
            // A null source name is refused.
            Assert.False(map.AddUpdate(null, "X"));
            // Delete matches on the source name alone, here with an empty target.
            Assert.True(map.Delete(new MappedField("A", "")));
            Assert.Empty(map.Fields);
        }
    }

    public class RemotingTests
    {
        [Fact]
        public void AnIncidentIsBuiltWithItsDeviceAndCrossesByValue()
        {
            var device = new CommandDeviceBuilder { Id = 7, Name = null, Uid = "dev-1" };
            var builder = new CommandIncidentBuilder { Id = 3, Name = "Fire", Number = "F-1", Device = device,
                TimeStart = new DateTime(2026, 1, 2), TimeEnd = DateTime.MinValue };

            CommandIncident incident = builder.Build();
            // This change comes after Build, and the copy still holds "dev-1", so Build does not
            // keep this builder's device.
            device.Uid = "changed";

            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, incident);
            stream.Position = 0;
            var copy = (CommandIncident)new BinaryFormatter().Deserialize(stream);

            Assert.Equal("Fire", copy.Name);
            // A DateTime.MinValue end time crosses as null, and a null device name as an empty
            // string.
            Assert.Null(copy.TimeEnd);
            Assert.Equal(new DateTime(2026, 1, 2), copy.TimeStart);
            Assert.Equal("dev-1", copy.Device.Uid);
            Assert.Equal(string.Empty, copy.Device.Name);
        }
    }
}
