// Stands in for the Android adaptions of MvvmCross 5's plugins (MvvmCross.Plugins.*.Droid), found by the plugin
// manager's convention: the File store in the app's files folder; Color, of which the app calls nothing.
using System.IO;
using Android.StandIn;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.File;

namespace MvvmCross.Plugins.File.Droid
{
    public class Plugin : IMvxPlugin
    {
        /// <summary>The app's files folder, Android's Context.FilesDir: "files" in the app's data folder.</summary>
        public void Load() => Mvx.RegisterSingleton<IMvxFileStore>(new MvxFileStore(Path.Combine(Os.DataDirectory, "files")));
    }
}

namespace MvvmCross.Plugins.Color.Droid
{
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
        }
    }
}
