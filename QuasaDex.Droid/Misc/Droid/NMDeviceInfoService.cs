using Android.App;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;

namespace QuasaDex.Misc.Droid
{
    public class NMDeviceInfoService : INMDeviceInfoService
    {
        /// <summary>
        /// Android's own threshold: a screen at least 600dp wide on its shortest side is a tablet.
        /// </summary>
        private const int TabletSmallestScreenWidthDp = 600;

        public NMPlatform Platform => NMPlatform.Android;

        public NMFormFactor FormFactor
        {
            get
            {
                return Application.Context.Resources.Configuration.SmallestScreenWidthDp >= TabletSmallestScreenWidthDp
                    ? NMFormFactor.Tablet
                    : NMFormFactor.Phone;
            }
        }
    }
}
