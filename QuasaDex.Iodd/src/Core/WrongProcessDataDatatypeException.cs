/*
 * Exception that carries only a message and adds no extra state.
 */
using System;

namespace QuasaDex.Iodd.Core
{
	public class WrongProcessDataDatatypeException : Exception
	{
        public WrongProcessDataDatatypeException(String message) : base(message)
        {

        }
    }
}
