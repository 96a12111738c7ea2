/*
 * Exception type for an invalid Bluetooth state, adding nothing beyond the three standard
 * Exception constructors it forwards to.
 */
using System;

namespace EvroDex.Core
{
    public class BcpInvalidBluetoothStateException : Exception
    {
        public BcpInvalidBluetoothStateException() : base() {}

        public BcpInvalidBluetoothStateException(string message) : base(message) {}

        public BcpInvalidBluetoothStateException(string message, Exception innerException) : base(message, innerException) {}
    }
}
