/*
 * Thrown by session start when no description loads for a BCP device; the message includes the
 * device's id.
 */
using QuasaDex.Core;

namespace EvroDex.Core
{
	public class UnsupportedBcpDeviceException : NMException
	{
		public UnsupportedBcpDeviceException(BcpDevice bcpDevice)
			: base($"Unsupported BCP Device with ID {bcpDevice.DeviceId}")
		{
		}
	}
}
