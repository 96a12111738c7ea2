/*
 * Session lifecycle states; Starting is zero, so an unset state reads as Starting.
 */
namespace EvroDex.Core
{
	public enum DeviceManagementSessionState
	{
		Starting,
		Started,
		Stopping,
		Stopped
	}
}
