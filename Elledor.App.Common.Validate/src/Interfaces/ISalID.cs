using Elledor.App.Common.Validate.Proxy;

namespace Elledor.App.Common.Validate.Interfaces
{
    /// <summary>An item (barcode, tag) that can state its logical identity.</summary>
    public interface ISalID
    {
        SalIdentity SalID { get; }
    }
}
