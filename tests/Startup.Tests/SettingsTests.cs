using Elledor.Common.Configuration;
using Elledor.DataAccess.Common;
using Xunit;

namespace Startup.Tests
{
    public class SettingsTests
    {
        private static GenericSettings Fresh()
        {
            // Re-initialising discards the current settings object, so each Load reads only what
            // Save stored.
            ProgramSettings.Init(typeof(GenericSettings), "Startup.Tests", false);
            return (GenericSettings)ProgramSettings.Current;
        }

        /// <summary>
        /// Settings saved for an organisation (which Save creates) load back for it; per-organisation settings are
        /// kept per organisation, so another organisation starts from the defaults.
        /// </summary>
        [Fact]
        public void SettingsSavedAndLoadedBackPerOrganisation()
        {
            Database.Init();
            var s = Fresh();
            s.OrgCode = "ORG1"; s.OrgName = "Org One"; s.OrgState = "NY"; s.OrgType = "F";
            s.ExternalGender = false;
            s.AppRules = AppRules.DisableComplaint;
            s.Save();
            int org1 = s.OrgID;
            // Save must have created the organisation and given it an ID.
            Assert.True(org1 > 0);

            s = Fresh();
            s.Load();
            Assert.Equal(org1, s.OrgID);
            Assert.Equal("Org One", s.OrgName);
            Assert.Equal("ORG1", s.OrgCode);
            Assert.False(s.ExternalGender);
            Assert.Equal(AppRules.DisableComplaint, s.AppRules);

            // A new code and name make Save create a second organisation.
            s.OrgCode = "ORG2"; s.OrgName = "Org Two";
            s.Save();
            s = Fresh();
            s.Load();
            Assert.NotEqual(org1, s.OrgID);
            Assert.Equal("Org Two", s.OrgName);
            // ExternalGender was false on the object saved for ORG2, yet it loads as true.
            Assert.True(s.ExternalGender);
        }
    }
}
