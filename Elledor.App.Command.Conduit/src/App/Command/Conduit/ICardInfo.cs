using System;

namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// A card is a resource, so it carries the item identity, organization and qualifications of
    /// IResourceInfo and IItemInfo, besides the card's own holder, issuer, serial number, type and
    /// expiry.
    /// </summary>
    public interface ICardInfo : IResourceInfo
    {
        /// <returns>Card holder's name.</returns>
        ///<summary>Gets or sets the Card Holder's name.</summary>
        string CardholderName { get; set; }
        /// <returns>Issuer's name.</returns>
        ///<summary>Gets or sets the Issuer's name.</summary>
        string IssuerName { get; set; }
        /// <returns>Serial number of the card.</returns>
        ///<summary>Gets or sets the card serial number.</summary>
        string SerialNumber { get; set; }
        /// <returns>Card type. e.g. PIV, Twic, CHUID, SIPR Token.</returns>
        ///<summary>Gets or sets the card type.</summary>
        string CardType { get; set; }
        /// <returns>Card expiration date.</returns>
        ///<summary>Gets or sets the expiration date.</summary>
        DateTime ExpireDate { get; set; }
    }
}
