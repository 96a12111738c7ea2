using System;

namespace EvroDex.Core
{
    /// <summary>
    /// An exception which is thrown when a BCP-Response is requested for a BCP-Request, which expects a different type of BCP-Response.
    /// </summary>
    public class BcpRequestResponseTypeMismatchException : Exception
    {
        /// <summary>
        /// A default constructor.
        /// </summary>
        public BcpRequestResponseTypeMismatchException()
            : base()
        {
        }

        /// <summary>
        /// A constructor with a custom <paramref name="message" />.
        /// </summary>
        /// <param name="message">A custom exception message.</param>
        public BcpRequestResponseTypeMismatchException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// A constructor with a custom <paramref name="message" /> and an reference to its <paramref name="innerException" />.
        /// </summary>
        /// <param name="message">A custom exception message.</param>
        /// <param name="innerException">A reference to the inner exception.</param>
        public BcpRequestResponseTypeMismatchException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
