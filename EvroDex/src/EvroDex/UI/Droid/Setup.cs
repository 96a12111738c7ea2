/*
 * MvvmCross setup for the Android app. It creates the core App and registers platform services.
 * The alert service is registered at the last initialization stage. It also adds three custom
 * binding targets, a singleton view presenter and the debug trace. RegisterType builds a new
 * instance on each resolve, while LazyConstructAndRegisterSingleton builds one instance on first
 * resolve and reuses it.
 */
using EvroDex.Core;
using QuasaDex.Core.Droid;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Bindings.Target;
using Android.Views;
using Android.Widget;
using QuasaDex.Core.Droid.Fragging;
using MvvmCross.Platform.Platform;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Bluetooth.Core;
using EvroDex.Shared;

namespace EvroDex.UI.Droid
{
	public class Setup : NMAndroidSetup
	{
		public Setup (Android.Content.Context applicationContext)
			: base (applicationContext)
		{
		}

		protected override IMvxApplication CreateApp ()
		{
			return new EvroDex.Core.App ();
		}

		protected override void InitializePlatformServices ()
		{
			base.InitializePlatformServices ();
			Mvx.RegisterType<IConfigurationService, ConfigurationService> ();
			Mvx.RegisterType<IEncodingService, EncodingService> ();
			Mvx.LazyConstructAndRegisterSingleton<ISharingService, SharingService> ();
			Mvx.LazyConstructAndRegisterSingleton<ITextInputAlertService, TextInputAlertService> ();
			Mvx.RegisterType<IDialogService, FragmentBasedDialogService> ();
			Mvx.LazyConstructAndRegisterSingleton<IAssetFileStreamService, AssetFileStreamService> ();
		}

		protected override void InitializeLastChance ()
		{
			base.InitializeLastChance ();
			// Registered at the last-chance stage, after platform services, so this registration
			// replaces any earlier one for the same interface.
			Mvx.RegisterType<INMAlertService, CXAlertService> ();
		}

		protected override void FillTargetFactories (IMvxTargetBindingFactoryRegistry registry)
		{
			base.FillTargetFactories (registry);
			// Binding names usable in layouts: BackgroundColor on any View, and TextColor and
			// TextInputFilter on TextView.
			registry.RegisterFactory (new MvxCustomBindingFactory<View> ("BackgroundColor", (view) => {
				return new BackgroundColorBinding (view);
			}));
			registry.RegisterFactory (new MvxCustomBindingFactory<TextView> ("TextColor", (view) => {
				return new TextColorBinding (view);
			}));
			registry.RegisterFactory (new MvxCustomBindingFactory<TextView> ("TextInputFilter", (view) => {
				return new TextInputFilterBinding (view);
			}));
		}

        protected override MvvmCross.Droid.Views.IMvxAndroidViewPresenter CreateViewPresenter()
        {
            // Registering the presenter as a singleton first means the instance returned here is
            // the same one other code resolves through the interface.
            Mvx.LazyConstructAndRegisterSingleton<INMSupportFragmentHostsSupportingPresenter, CXAndroidViewPresenter>();
            return Mvx.Resolve<INMSupportFragmentHostsSupportingPresenter>();
        }

		protected override IMvxTrace CreateDebugTrace ()
		{
			// Clears the trace implementation before returning the debug trace object.
			Trace.TraceImplementation = null;
			return new NoLogOutputTrace ();
		}
	}
}
