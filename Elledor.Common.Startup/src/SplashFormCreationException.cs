using System;
using Elledor.Common.Startup.Properties;

namespace Elledor.Common.Startup
{
    /// <summary>
    /// The exception that is thrown when CommonSplash can not create a valid splash form.
    /// </summary>
    public sealed class SplashFormCreationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SplashFormCreationException"/> class.
        /// </summary>
        public SplashFormCreationException()
            : base(Resources.SplashFormCreationExceptionMsg)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SplashFormCreationException"/> class
        /// with a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
        public SplashFormCreationException(Exception innerException)
            : base(Resources.SplashFormCreationExceptionMsg, innerException)
        {
        }
    }
}
