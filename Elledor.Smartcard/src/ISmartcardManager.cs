/*
 * A contract for reader-based managers: list readers, test for a card, open and close connections,
 * and compare UIDs.
 */
namespace Elledor.Smartcard
{
	#region Interfaces //--

	public interface ISmartcardManager
	{
		bool IsCardPresent (string reader);
		IConnection OpenConnection (string reader);
		void CloseConnection ();
		string[] GetReaders ();
        bool CompareUID(byte[] prevUID, byte[] UID);
	}

	#endregion
}
