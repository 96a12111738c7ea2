using System;

namespace EvroDex.Core
{
    /// <summary>
    /// An exception which is thrown when a BCP-Response could not be identified.
    /// </summary>
    public class BcpUnknownResponseException : Exception
    {
        /// <summary>
        /// A default constructor.
        /// </summary>
        public BcpUnknownResponseException()
            : base()
        {
        }

        /// <summary>
        /// A constructor with a custom <paramref name="message" />.
        /// </summary>
        /// <param name="message">A custom exception message.</param>
        public BcpUnknownResponseException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// A constructor with a custom <paramref name="message" /> and a reference to its <paramref name="innerException" />.
        /// </summary>
        /// <param name="message">A custom exception message.</param>
        /// <param name="innerException">A reference to the inner exception.</param>
        public BcpUnknownResponseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
