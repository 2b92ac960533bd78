/*
 * Declares the callback signature for handlers of timer tick events.
 */
namespace Elledor.Scanner.Reader
{
    public delegate void MyTimerTickEventHandler(object sender, MyTimerTickEventArgs e);
}
