/*
 * Raised by the BcpRecord indexer when no value has the requested sub-index; it carries a message
 * and an optional inner exception.
 */
using System;


namespace EvroDex.Core
{
    public class BcpSubIndexNotFoundException : Exception
    {
        public BcpSubIndexNotFoundException()
        {
        }

        public BcpSubIndexNotFoundException(string message)
            : base(message)
        {
        }

        public BcpSubIndexNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
