using System;

namespace Elledor.Smartcard
{
    /// <summary>
    /// This is the SmartcardContextException thrown when a context with the reader cannot be established
    /// </summary>
    public class SmartcardContextException : Exception
    {
        /// <summary>
        /// constructor, SmartcardContextException
        /// </summary>
        /// <param name="message">Message describing the exception</param>
        public SmartcardContextException(String message) : base(message)
        {
        }
    }

    /// <summary>
    /// This is the SmartcardConnectException thrown when a connection to the card cannot be established
    /// </summary>
    public class SmartcardConnectException : Exception
    {
        /// <summary>
        /// constructor, SmartcardConnectException
        /// </summary>
        /// <param name="message">Message describing the exception</param>
        public SmartcardConnectException(String message) : base(message)
        {
        }
    }

    /// <summary>
    /// This is the SmartcardUnsupportedCardType thrown when the card type is not supported
    /// </summary>
    public class SmartcardUnsupportedCardType : Exception
    {
        /// <summary>
        /// constructor,SmartcardUnsupportedCardType
        /// </summary>
        /// <param name="message">Message describing the exception</param>
        public SmartcardUnsupportedCardType(String message) : base(message)
        {
        }
    }
}
