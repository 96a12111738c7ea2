/*
 * Registers the Android device-info, URL, version, permission and alert services as lazily
 * constructed singletons in the MvvmCross container. Each is built on its first resolve and shared
 * after that.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Url;
using QuasaDex.Misc.Core.Version;

namespace QuasaDex.Misc.Droid
{
    /// <summary>
    /// Android part of the Misc plugin.
    /// </summary>
    public class Plugin : IMvxPlugin
    {
        /// <summary>
        /// Has to run before any of these services is resolved.
        /// </summary>
        public void Load()
        {
            Mvx.LazyConstructAndRegisterSingleton<INMDeviceInfoService, NMDeviceInfoService>();
            Mvx.LazyConstructAndRegisterSingleton<INMUrlHelperService, NMUrlHelperService>();
            Mvx.LazyConstructAndRegisterSingleton<INMVersionService, NMVersionService>();
            Mvx.LazyConstructAndRegisterSingleton<INMPermissionService, NMPermissionService>();
            Mvx.LazyConstructAndRegisterSingleton<INMAlertService, NMAlertService>();
        }
    }
}
