using MvvmCross.Platform.Plugins;

namespace QuasaDex.Core.Droid
{
    /// <summary>
    /// Android part of the Core plugin. The app calls no Core service that needs the platform;
    /// the Android side of Core is the setup, activity, fragment and presenter classes beside it.
    /// </summary>
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
        }
    }
}
