/*
 * Builds a BCP message addressed to either the BCP device or the external device.
 */
namespace EvroDex.Core
{
    public interface IBcpMessageConvertible
    {
        BcpMessage ConvertToBcpMessageToBcpDevice();
        BcpMessage ConvertToBcpMessageToExternalDevice();
    }
}
