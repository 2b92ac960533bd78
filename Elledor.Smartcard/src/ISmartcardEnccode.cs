/*
 * Declares a contract with a readable and writable PreviousUID byte array.
 */
namespace Elledor.Smartcard
{
	#region Interfaces //--

	public interface ISmartcardEnccode{
		byte[] PreviousUID{ get; set;}
	}

	#endregion
}
