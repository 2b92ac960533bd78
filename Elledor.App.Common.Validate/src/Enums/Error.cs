namespace Elledor.App.Common.Validate.Enums
{
    /// <summary>
    /// Result codes of the print back ends (021 compares their short results with it). Zero is
    /// success, as 021's CErrorCodes.ITSuccess; failures are the negative CErrorCodes values.
    /// </summary>
    public enum Error
    {
        SUCCESS = 0
    }
}
