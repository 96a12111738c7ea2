using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using Fragment = Android.Support.V4.App.Fragment;

namespace QuasaDex.Core.Droid
{
    /// <summary>
    /// Base activity. It is a fragment host (a subclass says which requests it shows), tells its
    /// view model when it appears and disappears, and publishes the results it receives.
    /// </summary>
    public abstract class NMAppCompatActivity<TViewModel> : MvxAppCompatActivity<TViewModel>, INMSupportFragmentHost
        where TViewModel : NMViewModel
    {
        /// <summary>
        /// Requests that arrive before the subclass has built its views in OnCreate wait here for
        /// OnStart; the dictionary keeps one fragment per request.
        /// </summary>
        private readonly IDictionary<MvxViewModelRequest, Fragment> _pendingRequests = new Dictionary<MvxViewModelRequest, Fragment>();
        private bool _shouldDelayIncomingViewModelRequests = true;

        protected override void OnCreate(Bundle bundle)
        {
            // Registered before base.OnCreate, where the view model's Start may already ask for
            // the fragments this activity shows; an activity started first (from another app's
            // intent) runs the setup here.
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(Application).EnsureInitialized();
            Mvx.Resolve<INMSupportFragmentHostsSupportingPresenter>().RegisterHost(this);

            base.OnCreate(bundle);
        }

        protected override void OnStart()
        {
            base.OnStart();

            _shouldDelayIncomingViewModelRequests = false;
            foreach (var pair in _pendingRequests)
            {
                ShowRequestImmediately(pair.Key, pair.Value);
            }
            _pendingRequests.Clear();

            // Start and stop, not resume and pause: a dialog activity on top only pauses this one,
            // and counts as an overlay, not as leaving.
            ViewModel.OnViewModelWillAppear();
        }

        protected override void OnStop()
        {
            ViewModel.OnViewModelWillDisappear();

            base.OnStop();
        }

        protected override void OnDestroy()
        {
            Mvx.Resolve<INMSupportFragmentHostsSupportingPresenter>().UnregisterHost(this);

            base.OnDestroy();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            Mvx.Resolve<IMvxMessenger>().Publish(new NMActivityResultMessage(this, requestCode));
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            Mvx.Resolve<IMvxMessenger>().Publish(new NMRequestPermissionsResultMessage(this, requestCode));
        }

        public virtual bool CanShowRequest(MvxViewModelRequest request)
        {
            return false;
        }

        public virtual bool ShowCachedFragmentIfAvailable(MvxViewModelRequest request)
        {
            return false;
        }

        public virtual void ShowRequest(MvxViewModelRequest request, Fragment fragment)
        {
            if (_shouldDelayIncomingViewModelRequests)
            {
                _pendingRequests[request] = fragment;
                return;
            }

            ShowRequestImmediately(request, fragment);
        }

        public virtual void ShowRequestImmediately(MvxViewModelRequest request, Fragment fragment)
        {
        }

        public virtual bool CanCloseViewModel(IMvxViewModel viewModel)
        {
            return false;
        }

        public virtual void CloseViewModel(IMvxViewModel viewModel)
        {
        }
    }
}
