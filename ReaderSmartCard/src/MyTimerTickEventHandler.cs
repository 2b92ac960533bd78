using System;

namespace Elledor.Scanner.Reader
{
    /// <summary> delegate method declaration for MyTimerTickEventArgs
    /// </summary>
    /// <param name="sender">          Object which fired the event</param>
    /// <param name="e">               derived from EventArgs</param>
    public delegate void MyTimerTickEventHandler(object sender, MyTimerTickEventArgs e);

    /// <summary> Custom timer tick event arguments derived from EventArgs.
    /// </summary>
    public class MyTimerTickEventArgs : EventArgs
    {
        /// <summary>
        /// No code shown here reads this flag after the handler returns.
        /// </summary>
        private bool _Handled = false;
        /// <summary> set by the tick event handler to represent if the tick was handled or not.
        /// </summary>
        public bool Handled
        {
            get { return _Handled; } 
            set { _Handled = value; }
        }
    }
}
