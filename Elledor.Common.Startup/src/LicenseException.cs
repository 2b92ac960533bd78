using System;

using Elledor.Common.Startup.Properties;

namespace Elledor.Common.Startup
{
    /// 
    /// Exception that occurs when the license becomes invalid.
    /// 
    public sealed class LicenseException : Exception
    {
        /// 
        /// Initializes a new instance of the LicenseException class. 
        /// 
        public LicenseException()
            : base(Resources.LicenseExceptionMsg)
        {
        }

        /// 
        /// Initializes a new instance of the LicenseException class. 
        /// 
        /// The exception that caused this exception.
        public LicenseException(Exception innerException)
            : base(Resources.LicenseExceptionMsg, innerException)
        {
        }
    }
}
