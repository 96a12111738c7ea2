/*
 * The exception thrown by the text, menu and event lookups when an id or code has no match.
 */
using System;

namespace QuasaDex.Iodd.Core
{
    public class IdNotFoundException : Exception
    {
        public IdNotFoundException() {}

        public IdNotFoundException(string message) : base(message) {}

        public IdNotFoundException(string message, Exception innerException) : base(message, innerException) {}
    }
}
