using System;
using System.Diagnostics.Contracts;

namespace EvroDex.Core
{
    /// <summary>
    /// Bcp message extension methods.
    /// </summary>
    public static class BcpMessageExtensionMethods
    {
        /// <summary>
        /// Wire values for the two valid addresses; any other byte decodes to Unspecified.
        /// </summary>
        private const byte ExternalBluetoothCommunicationDeviceAddress = 0x01;
        private const byte BluetoothCommunicationPlatformAddress = 0x02;

        /// <summary>
        /// Converts a BcpMessageAddress to byte.
        /// </summary>
        /// <returns>The byte.</returns>
        /// <param name="address">Address.</param>
        public static byte ToByte(this BcpMessageAddress address)
        {
			switch(address)
			{
				case(BcpMessageAddress.ExternalBluetoothCommunicationDevice):
					return ExternalBluetoothCommunicationDeviceAddress;
				case(BcpMessageAddress.BluetoothCommunicationPlatform):
					return BluetoothCommunicationPlatformAddress;
				default:
					// Unspecified is written as 0, which ToAddress does not map back, so a message
					// sent with it fails to parse on receipt.
					return 0;
			}
        }

        /// <summary>
        /// Converts corresponding Byte to BcpMessageAddress.
        /// </summary>
        /// <returns>The address.</returns>
        /// <param name="addressByte">Address byte.</param>
        public static BcpMessageAddress ToAddress(this byte addressByte)
        {
			switch (addressByte)
			{
				case (ExternalBluetoothCommunicationDeviceAddress):
					return BcpMessageAddress.ExternalBluetoothCommunicationDevice;
				case (BluetoothCommunicationPlatformAddress):
					return BcpMessageAddress.BluetoothCommunicationPlatform;
				default:
					return BcpMessageAddress.Unspecified;
			}
		}
    }
}
