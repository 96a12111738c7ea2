/*
 * Base activity that fixes screen orientation by device form factor. Phones are locked to portrait
 * and other form factors to sensor-driven landscape. The setting is applied on creation and again
 * after every configuration change. Windows whose style reports translucency are left alone.
 */
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using EvroDex.Core;
using MvvmCross.Platform;
using QuasaDex.Core.Droid;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;

namespace EvroDex.UI.Droid
{
    public abstract class EvroDexActivity<TViewModel> : NMAppCompatActivity<TViewModel>
        where TViewModel : FennobexViewModel
    {
        /// <summary>
        /// Attribute index read from the window style by IsTranslucent.
        /// </summary>
        const int Window_windowIsTranslucent = 5;

        /// <summary>
        /// Falls back to false when the style does not define the attribute.
        /// </summary>
        bool IsTranslucent => Window.WindowStyle.GetBoolean(Window_windowIsTranslucent, false);

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ForceOrientation();
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            ForceOrientation();
        }

        void ForceOrientation()
        {
            if (IsTranslucent)
            {
                return;
            }

            // Resolved on each call from the MvvmCross container, so a service must be registered
            // before the first OnCreate.
            var deviceInfoService = Mvx.Resolve<INMDeviceInfoService>();
            if(deviceInfoService.FormFactor == NMFormFactor.Phone) 
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                RequestedOrientation = ScreenOrientation.SensorLandscape;
            }
        }
    }
}
