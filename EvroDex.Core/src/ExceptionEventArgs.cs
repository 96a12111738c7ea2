/*
 * Event payload carrying a single exception, set once when the arguments are created.
 */
using System;

namespace EvroDex.Core
{
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception ex) {
            Exception = ex;
        }

        public Exception Exception { get; private set; }
    }
}
