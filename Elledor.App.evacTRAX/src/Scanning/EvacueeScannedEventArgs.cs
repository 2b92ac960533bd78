/*
 * Carries the outcome of one scan to listeners: an evacuee, or an error caption, message and
 * optional exception. The setters are internal, so only this assembly fills the values in.
 */
using System;
using Elledor.App.evacTRAX.Data;

namespace Elledor.App.evacTRAX.Scanning
{
    public class EvacueeScannedEventArgs : EventArgs
    {

        private EvacueeInfo _evacuee;

        private Exception _error;

        private string _errMsg;

        private string _errCap;

        public EvacueeInfo Evacuee
        {
            get { return _evacuee; }
            internal set { _evacuee = value; }
        }

        public string ErrorMessage
        {
            get { return _errMsg; }
            internal set { _errMsg = value; }
        }

        public string ErrorCaption
        {
            get { return _errCap; }
            internal set { _errCap = value; }
        }

        public Exception Error
        {
            get { return _error; }
            internal set { _error = value; }
        }

        /// <summary>
        /// This is true when no evacuee was built or when an exception is attached. Args holding an
        /// evacuee and a null Error count as success.
        /// </summary>
        public bool IsError
        {
            get { return _evacuee == null || _error != null; }
        }

        internal EvacueeScannedEventArgs() : base()
        {
        }
        
        internal EvacueeScannedEventArgs(EvacueeInfo sourceEvacuee) : base()
        {
            _evacuee = sourceEvacuee;
        }

    }
}
