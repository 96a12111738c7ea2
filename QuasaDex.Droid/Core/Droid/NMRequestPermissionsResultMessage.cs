using MvvmCross.Plugins.Messenger;

namespace QuasaDex.Core.Droid
{
    /// <summary>
    /// Published by NMAppCompatActivity when the user has answered a runtime permission request.
    /// </summary>
    public class NMRequestPermissionsResultMessage : MvxMessage
    {
        public NMRequestPermissionsResultMessage(object sender, int requestCode)
            : base(sender)
        {
            RequestCode = requestCode;
        }

        public int RequestCode { get; private set; }
    }
}
