// Stands in for MvvmCross 5's File plugin (MvvmCross.Plugins.File): UTF-8 text files under one folder
// (on the phone the app's files folder, which the platform adaption names).
using System.IO;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.File
{
    public interface IMvxFileStore
    {
        bool TryReadTextFile(string path, out string contents);
        void WriteFile(string path, string contents);
    }

    public class MvxFileStore : IMvxFileStore
    {
        private readonly string _rootFolder;

        public MvxFileStore(string rootFolder)
        {
            _rootFolder = rootFolder;
        }

        public bool TryReadTextFile(string path, out string contents)
        {
            var fullPath = Path.Combine(_rootFolder, path);
            contents = System.IO.File.Exists(fullPath) ? System.IO.File.ReadAllText(fullPath) : null;
            return contents != null;
        }

        public void WriteFile(string path, string contents)
        {
            var fullPath = Path.Combine(_rootFolder, path);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            System.IO.File.WriteAllText(fullPath, contents);
        }
    }

    /// <summary>Loading the plugin loads its platform adaption, which registers the store.</summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded() => Mvx.Resolve<IMvxPluginManager>().EnsurePlatformAdaptionLoaded<PluginLoader>();
    }
}
