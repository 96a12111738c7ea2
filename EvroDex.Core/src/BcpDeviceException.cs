using System;

namespace EvroDex.Core
{
    /// <summary>
    /// An exception which is thrown when the underlying BCP-Device becomes unusable.
    /// </summary>
    public class BcpDeviceException : Exception
    {
        /// <summary>
        /// A default constructor.
        /// </summary>
        public BcpDeviceException()
            : base()
        {
        }

        /// <summary>
        /// A constructor with a custom <paramref name="message" />.
        /// </summary>
        /// <param name="message">A custom exception message.</param>
        public BcpDeviceException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// A constructor with a custom <paramref name="message" />  and a reference to its <paramref name="innerException" />.
        /// </summary>
        /// <param name="message">A custom exception message.</param>
        /// <param name="innerException">A reference to the inner exception.</param>
        public BcpDeviceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
