/*
 * An exception type for process data that cannot be found, with the usual empty, message and
 * message-plus-inner-exception constructors.
 */
using System;

namespace QuasaDex.Iodd.Core
{
    public class ProcessDataNotFoundException : Exception
    {
        public ProcessDataNotFoundException() {}

        public ProcessDataNotFoundException(string message) : base(message) {}

        public ProcessDataNotFoundException(string message, Exception innerException) : base(message, innerException) {}
    }
}
