/*
 * Two device roles, sender and receiver; Sender is the default value.
 */
namespace EvroDex.Core
{
	public enum DevicesType
	{
		Sender,
		Receiver
	}
}
