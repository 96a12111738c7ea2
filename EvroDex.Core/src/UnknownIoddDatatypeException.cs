/*
 * A plain Exception subclass with the three usual constructors, each passing its arguments to the
 * matching base constructor, so callers can catch it by its own type.
 */
namespace EvroDex.Core
{
    using System;

    public class UnknownIoddDatatypeException : Exception
    {
        public UnknownIoddDatatypeException()
        {
        }

        public UnknownIoddDatatypeException(string message) : base(message)
        {
        }

        public UnknownIoddDatatypeException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
