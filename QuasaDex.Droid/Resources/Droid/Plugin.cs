/*
 * Registers the Android string-resource and locale services as lazily constructed MvvmCross
 * singletons, each built on first resolve and then shared.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using QuasaDex.Resources.Core;
using QuasaDex.Resources.Core.I18n;

namespace QuasaDex.Resources.Droid
{
    /// <summary>
    /// Android part of the Resources plugin.
    /// </summary>
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.LazyConstructAndRegisterSingleton<INMStringResourceService, NMStringResourceService>();
            Mvx.LazyConstructAndRegisterSingleton<INMLocaleService, NMLocaleService>();
        }
    }
}
