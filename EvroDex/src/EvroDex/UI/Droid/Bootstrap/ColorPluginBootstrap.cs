/*
 * Empty subclass whose MvvmCross base type loads the Color plugin through its PluginLoader.
 */
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.Color;

namespace EvroDex.UI.Droid.Bootstrap
{
    public class ColorPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
