using System;

namespace EvroDex.Core
{
    /// <summary>
    /// An exception which is thrown when a BCP-Response was not received in time.
    /// </summary>
    public class BcpResponseTimeoutException : Exception
    {
        /// <summary>
        /// A default constructor.
        /// </summary>
        public BcpResponseTimeoutException()
            : base()
        {
        }

        /// <summary>
        /// A constructor with a custom <paramref name="message" />.
        /// </summary>
        /// <param name="message">A custom exception message.</param>
        public BcpResponseTimeoutException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// A constructor with a custom <paramref name="message" /> and a reference to its <paramref name="innerException" />.
        /// </summary>
        /// <param name="message">A custom exception message.</param>
        /// <param name="innerException">A reference to the inner exception.</param>
        public BcpResponseTimeoutException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
