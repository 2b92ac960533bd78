/*
 * Carries the name of the timer that ticked, fixed at construction, plus a Handled flag that
 * subscribers can set.
 */
using System;

namespace Elledor.Common.BadgePrinting
{
    class MyTimerTickEventArgs : EventArgs
    {
        private bool _Handled = false;
        private string _Name = string.Empty;

        public MyTimerTickEventArgs(string name)
        {
            Name = name;
        }

        public bool Handled
        {
            get { return _Handled; }

            set { _Handled = value; }
        }

        public string Name
        {
            get { return _Name; }

            private set { _Name = value; }
        }
    }
}
