/*
 * Exception carrying only a message, with no extra fields or behavior.
 */
using System;

namespace EvroDex.Core
{
    public class InvalidCsddException : Exception
    {
        public InvalidCsddException(string message) : base(message)
        {
        }
    }
}
