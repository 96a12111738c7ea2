using MvvmCross.Plugins.Messenger;

namespace QuasaDex.Core.Droid
{
    /// <summary>
    /// Published by NMAppCompatActivity when an activity started for a result has answered.
    /// </summary>
    public class NMActivityResultMessage : MvxMessage
    {
        public NMActivityResultMessage(object sender, int requestCode)
            : base(sender)
        {
            RequestCode = requestCode;
        }

        public int RequestCode { get; private set; }
    }
}
