/*
 * Two connection contracts that share IContainerItems, which reports the CardContainer flags a
 * card holds. IConnection adds application-key handling, size queries, card type and UID.
 * ISerialConnection keeps read, write and type only. Results come back as SmartcardResult, and
 * data comes back through out parameters.
 */
namespace Elledor.Smartcard
{
	#region Interfaces //--

	public interface IContainerItems {
		CardContainer ContainerItems();
	}

	public interface IConnection : IContainerItems
	{
		void SetApplicationKey(ApplicationKey_enum key);
		ApplicationKey_enum GetApplicationKey ();
		SmartcardResult ReadData (CardContainer type, out byte[] data);
		SmartcardResult WriteData (byte[] data, CardContainer type);
		SmartcardResult GetMaxSize (CardContainer type, out int size);

		SmartcardResult SetApplicationKeys ();
		SmartcardResult ResetApplicationKeys ();

		void SetCardType (CardType type);
		CardType GetCardType ();
		byte[] GetCardUID ();
	}

	public interface ISerialConnection : IContainerItems
	{
		SmartcardResult ReadData (CardContainer type, out byte[] data);
		SmartcardResult WriteData (byte[] data, CardContainer type);
		CardType GetCardType ();
	}

	#endregion
}
