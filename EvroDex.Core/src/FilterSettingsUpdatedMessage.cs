/*
 * Messenger message with no payload beyond the sender given to its base.
 */
using MvvmCross.Plugins.Messenger;

namespace EvroDex.Core
{
	public class FilterSettingsUpdatedMessage : MvxMessage
    {
        public FilterSettingsUpdatedMessage (object sender) : base(sender)
        {
        }
    }
}
