namespace Elledor.App.Common.Validate.Interfaces
{
    /// <summary>
    /// Which print/encode outputs are on: Support* are the switches, Supports* what is available.
    /// </summary>
    public interface ISupportedOutput
    {
        bool SupportIDDesigner { get; set; }
        bool SupportIDCentre { get; set; }
        bool SupportSmartCardEncoding { get; set; }
        bool SupportFargoEncoding { get; set; }
        bool SupportDatacardEncoding { get; set; }

        bool SupportsIDDesigner { get; }
        bool SupportsIDCentre { get; }
        bool SupportsSmartCardEncoding { get; }
        bool SupportsFargoEncoding { get; }
        bool SupportsDatacardEncoding { get; }
    }
}
