/*
 * Turns the object into the byte payload of a BCP message.
 */
namespace EvroDex.Core
{
	public interface IBcpMessageDataConvertible
	{
		byte[] ConvertToBcpMessageData();
	}
}
