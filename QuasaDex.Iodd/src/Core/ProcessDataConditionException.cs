/*
 * Carries only a message and an optional inner exception; it adds no data or behaviour beyond
 * Exception.
 */
using System;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class ProcessDataConditionException : Exception
    {
        public ProcessDataConditionException()
        {
        }

        public ProcessDataConditionException(string message)
            : base(message)
        {
        }

        public ProcessDataConditionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
