/*
 * Signals, without data, that the saved device template list changed.
 */
using MvvmCross.Plugins.Messenger;

namespace EvroDex.Core
{
	public class DeviceTemplatesDataUpdatedMessage : MvxMessage
	{
		public DeviceTemplatesDataUpdatedMessage (object sender) : base(sender)
		{
		}
	}
}
