/*
 * The handler signature for MyTimer tick events, which SmartcardManagerSerial subscribes to.
 */
namespace Elledor.Smartcard
{
	public delegate void MyTimerTickEventHandler(object sender, MyTimerTickEventArgs e);
}
