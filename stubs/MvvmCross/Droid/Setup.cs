// Stands in for MvvmCross 5's Android setup (MvvmCross.Droid.Platform, MvvmCross.Platform.Droid): the start-up
// sequence an app's Setup class runs once, found and run by MvxAndroidSetupSingleton.
using System;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Droid.Target;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Droid;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Droid.Plugins;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.Json;

namespace MvvmCross.Platform.Droid
{
    public interface IMvxAndroidGlobals
    {
        Context ApplicationContext { get; }
    }
}

namespace MvvmCross.Droid.Platform
{
    public abstract class MvxAndroidSetup : IMvxAndroidGlobals
    {
        protected MvxAndroidSetup(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        public Context ApplicationContext { get; }

        /// <summary>
        /// IoC basics, trace, main-thread dispatcher, Android globals, top-activity tracking, platform services,
        /// plugins (the bootstrap actions of the app's assembly), the navigation serializer, the app and its
        /// Initialize, views and presenter, value converters (of the app's and the setup's assemblies), binding target
        /// factories (the Android ones, then the app's), last chance.
        /// </summary>
        public virtual void Initialize()
        {
            var appAssembly = GetType().Assembly;
            var typeFinder = new MvxViewModelViewTypeFinder();
            Mvx.RegisterSingleton<IMvxViewModelTypeFinder>(typeFinder);
            Mvx.RegisterSingleton<IMvxMultipleViewModelCache>(new MvxMultipleViewModelCache());

            Mvx.RegisterSingleton(CreateDebugTrace());
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(new MvxAndroidMainThreadDispatcher());
            Mvx.RegisterSingleton<IMvxAndroidGlobals>(this);
            var lifetimeMonitor = new MvxAndroidLifetimeMonitor();
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(lifetimeMonitor);
            Mvx.RegisterSingleton<IMvxAndroidActivityLifetimeListener>(lifetimeMonitor);

            InitializePlatformServices();

            var pluginManager = new MvxAndroidPluginManager(appAssembly);
            Mvx.RegisterSingleton<IMvxPluginManager>(pluginManager);
            var bootstrapActions = appAssembly.GetTypes()
                .Where(t => !t.IsAbstract && !t.ContainsGenericParameters && typeof(IMvxBootstrapAction).IsAssignableFrom(t))
                .OrderBy(t => t.FullName);
            foreach (var type in bootstrapActions)
                ((IMvxBootstrapAction)Activator.CreateInstance(type)).Run();

            pluginManager.EnsurePluginLoaded<MvvmCross.Plugins.Json.PluginLoader>();
            Mvx.RegisterSingleton<IMvxNavigationSerializer>(new MvxNavigationSerializer(Mvx.Resolve<IMvxJsonConverter>()));

            var app = CreateApp();
            app.Initialize();

            var views = new MvxViewsContainer();
            views.AddAll(appAssembly, typeFinder);
            Mvx.RegisterSingleton<IMvxViewsContainer>(views);
            var presenter = CreateViewPresenter();
            Mvx.RegisterSingleton(presenter);
            Mvx.RegisterSingleton<IMvxViewDispatcher>(new MvxViewDispatcher(presenter, Mvx.Resolve<IMvxMainThreadDispatcher>()));

            var converters = new MvxValueConverterRegistry();
            converters.Fill(new[] { app.GetType().Assembly, appAssembly });
            Mvx.RegisterSingleton<IMvxValueConverterLookup>(converters);

            var registry = new MvxTargetBindingFactoryRegistry();
            registry.RegisterFactory(new MvxCustomBindingFactory<View>("Click", view => new MvxViewClickBinding(view)));
            registry.RegisterFactory(new MvxCustomBindingFactory<EditText>("Text", view => new MvxPropertyInfoTargetBinding(view, "Text", changed => view.AfterTextChanged += changed)));
            registry.RegisterFactory(new MvxCustomBindingFactory<CompoundButton>("Checked", view => new MvxPropertyInfoTargetBinding(view, "Checked", changed => view.CheckedChange += changed)));
            registry.RegisterFactory(new MvxCustomBindingFactory<ImageView>("DrawableId", view => new MvxImageViewDrawableTargetBinding(view)));
            FillTargetFactories(registry);
            Mvx.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(registry);

            InitializeLastChance();
        }

        protected abstract IMvxApplication CreateApp();

        protected virtual IMvxTrace CreateDebugTrace() => new MvxDebugTrace();

        protected virtual void InitializePlatformServices()
        {
        }

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter();

        /// <summary>Registers the app's custom binding targets (the Android ones are registered before).</summary>
        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }

        protected virtual void InitializeLastChance()
        {
        }
    }

    /// <summary>Holds the app's one setup: creates it from the app's Setup class and initializes it once.</summary>
    public class MvxAndroidSetupSingleton
    {
        private static readonly object Lock = new object();
        private static MvxAndroidSetupSingleton _instance;
        private readonly MvxAndroidSetup _setup;
        private bool _initialized;

        private MvxAndroidSetupSingleton(MvxAndroidSetup setup)
        {
            _setup = setup;
        }

        /// <summary>The first call creates the setup: the one loaded class named Setup that derives MvxAndroidSetup.</summary>
        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            lock (Lock)
            {
                if (_instance != null)
                    return _instance;
                var mvvmCross = typeof(MvxAndroidSetup).Assembly.GetName().Name;
                var setupTypes = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == mvvmCross))
                    .SelectMany(a => a.GetTypes())
                    .Where(t => t.Name == "Setup" && typeof(MvxAndroidSetup).IsAssignableFrom(t))
                    .ToList();
                if (setupTypes.Count != 1)
                    throw new InvalidOperationException("One class named Setup deriving MvxAndroidSetup is needed; found " + setupTypes.Count);
                var setup = setupTypes[0].GetConstructor(new[] { typeof(Context) })
                    .Invoke(BindingFlags.DoNotWrapExceptions, null, new object[] { applicationContext }, null);
                return _instance = new MvxAndroidSetupSingleton((MvxAndroidSetup)setup);
            }
        }

        public virtual void EnsureInitialized()
        {
            lock (Lock)
            {
                if (_initialized)
                    return;
                _setup.Initialize();
                _initialized = true;
            }
        }
    }

    /// <summary>Android writes the trace to its log; here it goes to the .NET trace listeners.</summary>
    public class MvxDebugTrace : IMvxTrace
    {
        public void Trace(MvxTraceLevel level, string tag, Func<string> message) => Trace(level, tag, message());

        public void Trace(MvxTraceLevel level, string tag, string message) => System.Diagnostics.Trace.WriteLine(level + ": " + message, tag);

        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args) => Trace(level, tag, string.Format(message, args));
    }
}

namespace MvvmCross.Platform.Droid.Plugins
{
    public class MvxAndroidPluginManager : MvxPluginManager
    {
        private readonly Assembly _appAssembly;

        public MvxAndroidPluginManager(Assembly appAssembly)
        {
            _appAssembly = appAssembly;
        }

        /// <summary>
        /// MvvmCross's convention: the Android adaption of the loader N.PluginLoader is the class N.Droid.Plugin, in an
        /// assembly that is loaded or that the app references.
        /// </summary>
        protected override Type FindPlatformAdaption(Type loaderType)
        {
            var name = loaderType.Namespace + ".Droid.Plugin";
            return AppDomain.CurrentDomain.GetAssemblies()
                .Concat(_appAssembly.GetReferencedAssemblies().Select(Assembly.Load))
                .Select(a => a.GetType(name))
                .FirstOrDefault(t => t != null);
        }
    }
}
