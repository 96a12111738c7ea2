/*
 * Carries the BcpDevice that was found or lost to handlers of the connection service's detection
 * events.
 */
using System;

namespace EvroDex.Core
{
    public class BcpDeviceDetectedEventArgs : EventArgs
    {
        public BcpDeviceDetectedEventArgs(BcpDevice detectedDevice)
        {
            DetectedDevice = detectedDevice;
        }

        public BcpDevice DetectedDevice { get; private set; }
    }
}
