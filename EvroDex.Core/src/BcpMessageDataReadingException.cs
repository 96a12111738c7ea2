/*
 * Exception carrying only a message, with no extra fields or behavior.
 */
using System;

namespace EvroDex.Core
{
    public class BcpMessageDataReadingException : Exception
    {
        public BcpMessageDataReadingException(string message) : base(message)
        {
        }
    }
}
