/*
 * Empty subclass whose MvvmCross base type loads the WebBrowser plugin through its PluginLoader.
 */
using MvvmCross.Plugins.WebBrowser;
using MvvmCross.Platform.Plugins;

namespace EvroDex.UI.Droid.Bootstrap
{
    public class WebBrowserPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
