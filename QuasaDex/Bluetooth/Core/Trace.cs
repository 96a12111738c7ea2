using System;

namespace QuasaDex.Bluetooth.Core
{
    /// <summary>
    /// Log of the Bluetooth library; the platform's implementation writes through Message.
    /// </summary>
    public static class Trace
    {
        /// <summary>
        /// Receives each message (format, arguments); null silences the log.
        /// </summary>
        public static Action<string, object[]> TraceImplementation { get; set; }

        public static void Message(string format, params object[] args)
        {
            TraceImplementation?.Invoke(format, args);
        }
    }
}
