namespace Elledor.App.Common.Validate
{
    /// <summary>
    /// The kind of content a text field holds; CValidate keys its allowed characters, its rule
    /// and its error text on it. None is the unset default (005's MetaData then looks the type up
    /// from the column); NoContent says explicitly that the content is not checked.
    /// </summary>
    public enum ContentValidationType
    {
        None = 0,
        NoContent,
        String,
        Text,
        BasicText,
        Ascii,
        Alphanumeric,
        AlphaNumericNoSpecialCharacter,
        PinPayNotifyCompanyName,
        Int16,
        Int32,
        Int64,
        Double,
        Guid,
        DateTime,
        Barcode,
        Image
    }
}
