/*
 * Event arguments that carry an integer result, which stays int.MinValue until one is set.
 */
using System;

namespace Elledor.Common.BadgePrinting
{
    public class UpdateResultEventArgs : EventArgs
    {
        private int _result;

        public UpdateResultEventArgs()
        {
            // int.MinValue marks that no result was given.
            Result = int.MinValue;
        }

        public UpdateResultEventArgs(int result) : this()
        {
            Result = result;
        }

        public int Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }
}
