namespace Elledor.Web.Common
{
    /// <summary>
    /// The PartnerSetting.Type codes IntegrationHandler reads.
    /// System holds the CommandServer's own rules (AppRules); START_INTEGRATION is the default type of settings that
    /// arrive in partner reference data (a Setting's Code overrides it).
    /// </summary>
    public enum PartnerSettingType
    {
        System = 0,
        START_INTEGRATION = 1
    }
}
