// Stands in for MvvmCross 5's plugin system (MvvmCross.Platform.Plugins): loaders, platform adaptations,
// the plugin manager and the bootstrap actions a platform setup runs.
using System;
using System.Collections.Generic;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Platform.Plugins
{
    /// <summary>A plugin's portable entry point; by convention it has a static Instance.</summary>
    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }

    /// <summary>A plugin's platform adaptation: registers the platform's services.</summary>
    public interface IMvxPlugin
    {
        void Load();
    }

    public interface IMvxPluginManager
    {
        void AddPlatformAdaption<TLoader, TPlugin>() where TLoader : IMvxPluginLoader where TPlugin : IMvxPlugin, new();
        void EnsurePluginLoaded<TLoader>() where TLoader : IMvxPluginLoader;
        void EnsurePlatformAdaptionLoaded<TLoader>() where TLoader : IMvxPluginLoader;
    }

    public class MvxPluginManager : IMvxPluginManager
    {
        private readonly Dictionary<Type, Type> _adaptions = new Dictionary<Type, Type>();
        private readonly HashSet<Type> _loaded = new HashSet<Type>();

        public void AddPlatformAdaption<TLoader, TPlugin>() where TLoader : IMvxPluginLoader where TPlugin : IMvxPlugin, new()
        {
            lock (_adaptions)
                _adaptions[typeof(TLoader)] = typeof(TPlugin);
        }

        public void EnsurePluginLoaded<TLoader>() where TLoader : IMvxPluginLoader
        {
            if (!FirstTime(typeof(TLoader)))
                return;
            var loader = typeof(TLoader).GetField("Instance")?.GetValue(null) ?? Activator.CreateInstance(typeof(TLoader));
            ((IMvxPluginLoader)loader).EnsureLoaded();
        }

        public void EnsurePlatformAdaptionLoaded<TLoader>() where TLoader : IMvxPluginLoader
        {
            Type adaption;
            lock (_adaptions)
                if (!_adaptions.TryGetValue(typeof(TLoader), out adaption) && (adaption = FindPlatformAdaption(typeof(TLoader))) == null)
                    throw new InvalidOperationException("No platform adaption is registered for " + typeof(TLoader).FullName);
            if (FirstTime(adaption))
                ((IMvxPlugin)Activator.CreateInstance(adaption)).Load();
        }

        /// <summary>The adaption a platform finds by its convention for a loader none was registered for; null: none.</summary>
        protected virtual Type FindPlatformAdaption(Type loaderType) => null;

        private bool FirstTime(Type key)
        {
            lock (_loaded)
                return _loaded.Add(key);
        }
    }

    /// <summary>Loads a plugin through its loader when the platform setup runs it.</summary>
    public class MvxPluginBootstrapAction<TLoader> : IMvxBootstrapAction where TLoader : IMvxPluginLoader
    {
        public virtual void Run() => Mvx.Resolve<IMvxPluginManager>().EnsurePluginLoaded<TLoader>();
    }

    /// <summary>Registers TPlatform as the platform adaption of TLoader, then loads the plugin.</summary>
    public class MvxLoaderPluginBootstrapAction<TLoader, TPlatform> : MvxPluginBootstrapAction<TLoader>
        where TLoader : IMvxPluginLoader where TPlatform : IMvxPlugin, new()
    {
        public override void Run()
        {
            Mvx.Resolve<IMvxPluginManager>().AddPlatformAdaption<TLoader, TPlatform>();
            base.Run();
        }
    }
}
