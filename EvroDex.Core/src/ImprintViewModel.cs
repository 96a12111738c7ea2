/*
 * Web page view model whose constructor sets a fixed resource title and a fixed page address, so
 * both are set before Init or Start run.
 */
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using MvvmCross.Plugins.Messenger;

namespace EvroDex.Core
{
    public class ImprintViewModel : AbstractWebViewModel
    {


        public ImprintViewModel(IMvxMessenger messenger, INMDeviceInfoService deviceInfoService)
            : base(messenger, deviceInfoService)
        {

            Title = NMResources.GetString("ImprintViewModelTitle");
            Url = "https://www.sensor-vendor.example/contact-2/";


        }

   
    }
}
