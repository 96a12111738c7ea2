using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;

namespace QuasaDex.Core.Droid.Fragging.Fragments
{
    /// <summary>
    /// A support fragment that shows a view model: its layouts are inflated with BindingInflate
    /// within its binding context, whose data context is the view model.
    /// </summary>
    public class MvxFragment : Fragment, IMvxView, IMvxAndroidBindingContextOwner
    {
        /// <summary>
        /// The key of the serialized MvxViewModelRequest in the fragment's arguments.
        /// </summary>
        public const string ViewModelRequestBundleKey = "__mvxViewModelRequest";

        public MvxFragment()
        {
            // The fragment gives the context its inflater in OnCreateView.
            BindingContext = new MvxAndroidBindingContext(null);
        }

        public IMvxBindingContext BindingContext { get; private set; }

        public IMvxViewModel ViewModel
        {
            get { return BindingContext.DataContext as IMvxViewModel; }
            set { BindingContext.DataContext = value; }
        }

        /// <summary>
        /// A fragment that owns its view model and has none yet loads it here, so the view
        /// model's Start runs while the fragment is created.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (ViewModel == null && GetType().IsDefined(typeof(MvxOwnedViewModelFragmentAttribute), true))
            {
                var requestText = Arguments.GetString(ViewModelRequestBundleKey);
                var request = Mvx.Resolve<IMvxNavigationSerializer>().Serializer.DeserializeObject<MvxViewModelRequest>(requestText);
                ViewModel = MvxViewModelLoader.LoadViewModel(request, null);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            ((IMvxAndroidBindingContext)BindingContext).LayoutInflater = inflater;

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        /// <summary>
        /// The view's bindings go with it; a view created again binds anew.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            BindingContext.ClearAllBindings();
        }
    }
}
