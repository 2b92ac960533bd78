/*
 * Registers three flags that default to true and are stored per organization. Save writes them
 * against the current OrgID, and Load reads them back for that OrgID.
 */
namespace Elledor.Common.Configuration
{
    public class GenericSettings : ProgramSettings
    {
        public GenericSettings(string appName) : base(appName) 
        {
            this.AddSetting("ExternalGender", typeof(bool), true, true, true);
            this.AddSetting("ExternalTriagePriority", typeof(bool), true, true, true);
            this.AddSetting("ExternalSpecialNeeds", typeof(bool), true, true, true);
        }

        public bool ExternalGender
        {
            get
            {
                return (bool)this["ExternalGender"];
            }
            set
            {
                this["ExternalGender"] = value;
            }
        }

        public bool ExternalTriagePriority
        {
            get
            {
                return (bool)this["ExternalTriagePriority"];
            }
            set
            {
                this["ExternalTriagePriority"] = value;
            }
        }

        public bool ExternalSpecialNeeds
        {
            get 
            {
                // Unlike the other getters, a null or non-bool stored value yields false here
                // instead of throwing from an unboxing cast.
                return (this["ExternalSpecialNeeds"] as bool? == true);
            }
            set 
            {
                this["ExternalSpecialNeeds"] = value;
            }
        }
    }
}
