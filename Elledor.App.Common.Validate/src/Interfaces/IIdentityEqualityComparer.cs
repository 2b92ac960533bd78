namespace Elledor.App.Common.Validate.Interfaces
{
    /// <summary>
    /// Compares the identities two raw values (e.g. card barcodes) stand for; after a call the
    /// identity text of each side can be read for display.
    /// </summary>
    public interface IIdentityEqualityComparer<in T>
    {
        bool IdentitiesAreEqual(T x, T y);
        string Identity_of_x { get; }
        string Identity_of_y { get; }
    }
}
