namespace EvroDex.Core
{
    /// <summary>
    /// Abstract actual Request class for sending a BcpMessage to specific external bluetooth communication device.
    /// </summary>
    public abstract class BcpRequest : IBcpMessageConvertible
    {
        #region IBcpMessageConvertible implementation

        /// <summary>
        /// Initializes a new instance of the <see cref="BcpMessage"/> class on the mobile-device.
        /// </summary>
        /// <remarks>
        /// This BcpMessage can not be used to send requests to the mobile-device.
        /// </remarks>
        /// <returns>The to binding device.</returns>
        public abstract BcpMessage ConvertToBcpMessageToBcpDevice();

        /// <summary>
        /// Builds the message variant that uses the external-device direction, with addresses set
        /// by BcpMessage.CreateMessageToExternalDevice.
        /// </summary>
        public abstract BcpMessage ConvertToBcpMessageToExternalDevice();

        #endregion
    }
}
