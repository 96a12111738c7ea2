/*
 * Exception for failed BCP communication that always carries a BcpError code, set by every
 * constructor alongside the usual message and inner exception options.
 */
using System;

namespace EvroDex.Core
{
    public class BcpCommunicationException : Exception
    {
        public BcpCommunicationException(BcpError error) : base() {
            Error = error;
        }

        public BcpCommunicationException(BcpError error, string message) : base(message) {
            Error = error;
        }

        public BcpCommunicationException(BcpError error, string message, Exception innerException) : base(message, innerException) {
            Error = error;
        }

        public BcpError Error { get; private set; }
    }
}
