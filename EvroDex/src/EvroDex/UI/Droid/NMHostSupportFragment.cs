/*
 * Base fragment that the fragments of other view models can be shown inside. It registers itself
 * with the INMSupportFragmentHostsSupportingPresenter while alive and accepts requests through
 * ShowRequest. Requests that arrive before OnActivityCreated are held in a dictionary and replayed
 * through ShowRequestImmediately at that point; later requests go straight through. Derived hosts
 * choose which requests they take by overriding CanShowRequest and display them by overriding
 * ShowRequestImmediately; the defaults here accept nothing and do nothing. The generic subclass
 * only adds a typed ViewModel.
 */
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform;
using Android.Support.V4.App;
using Android.OS;
using QuasaDex.Core.Droid;
using QuasaDex.Core.Core;

namespace EvroDex.UI.Droid
{
    public abstract class NMHostSupportFragment<TViewModel> : NMHostSupportFragment where TViewModel : NMViewModel
    {
        public new TViewModel ViewModel
        {
            // The cast throws if the base view model is of another type.
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }

    public abstract class NMHostSupportFragment : CXSupportFragment, INMSupportFragmentHost
    {
        /// <summary>
        /// Starts as true. In this class only ExecutePendingViewModelRequests turns it off, but
        /// subclasses can set it back.
        /// </summary>
        protected bool ShouldDelayIncomingViewModelRequests { get => shouldDelayIncomingViewModelRequests; set => shouldDelayIncomingViewModelRequests = value; }
        private bool shouldDelayIncomingViewModelRequests = true;

        /// <summary>
        /// Keyed by request, so if a request is queued again its fragment replaces the earlier one.
        /// </summary>
        private readonly IDictionary<MvxViewModelRequest, Fragment> _pendingRequests = new Dictionary<MvxViewModelRequest, Fragment>();
        
        public override void OnCreate(Bundle savedInstanceState)
        {
            // Registered here and again in OnStart, and unregistered in OnStop, so the fragment is
            // a host from creation on and again after each restart.
            RegisterAsHost();

            // Only a fresh creation clears the cache; a restore from saved state keeps any cached
            // view model.
            if (savedInstanceState == null)
            {
                RemoveViewModelFromCacheIfNecessary();
            }

            base.OnCreate(savedInstanceState);
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // OnCreateView has already run by this point, so views that subclasses build there
            // exist when queued requests are replayed.
            ExecutePendingViewModelRequests();
        }

        public override void OnStart()
        {
            RegisterAsHost();
            base.OnStart();
        }

        public override void OnStop()
        {
            base.OnStop();

            UnregisterAsHost();
        }

        private void RegisterAsHost()
        {
            var supportFragmentHostsSupportingPresenter = Mvx.Resolve<INMSupportFragmentHostsSupportingPresenter>();

            supportFragmentHostsSupportingPresenter.RegisterHost(this);
        }

        private void UnregisterAsHost()
        {
            var supportFragmentHostsSupportingPresenter = Mvx.Resolve<INMSupportFragmentHostsSupportingPresenter>();

            supportFragmentHostsSupportingPresenter.UnregisterHost(this);
        }

        protected void ExecutePendingViewModelRequests()
        {
            // The flag is cleared before the replay, so requests that arrive during it are shown
            // at once instead of being queued.
            shouldDelayIncomingViewModelRequests = false;

            foreach (var pair in _pendingRequests)
            {
                var request = pair.Key;
                var fragment = _pendingRequests[request];

                ShowRequestImmediately(request, fragment);
            }
            // The dictionary is emptied after the loop rather than during it, because a dictionary
            // cannot be changed while it is being enumerated.
            _pendingRequests.Clear();
        }

        private void RemoveViewModelFromCacheIfNecessary()
        {
            var viewModelTypeFinder = Mvx.Resolve<IMvxViewModelTypeFinder>();
            // The view model type found for this fragment's type is the key whose
            // "singleInstanceCache" entry is taken out of the cache and discarded.
            var viewType = viewModelTypeFinder.FindTypeOrNull(GetType());

            var viewModelCache = Mvx.Resolve<IMvxMultipleViewModelCache>();
            viewModelCache.GetAndClear(viewType, "singleInstanceCache");
        }

        /// <inheritdoc />
        public virtual bool CanShowRequest(MvxViewModelRequest request)
        {
            // By default this host takes no requests; subclasses override this.
            return false;
        }

        public virtual bool ShowCachedFragmentIfAvailable(MvxViewModelRequest request)
        {
            return false;
        }

        /// <inheritdoc />
        public virtual void ShowRequest(MvxViewModelRequest request, Fragment fragment)
        {
            // Held until OnActivityCreated flushes the queue.
            if (shouldDelayIncomingViewModelRequests)
            {
                _pendingRequests[request] = fragment;
                return;
            }

            ShowRequestImmediately(request, fragment);
        }

        public virtual void ShowRequestImmediately(MvxViewModelRequest request, Fragment fragment)
        { }

        public virtual bool CanCloseViewModel(IMvxViewModel viewModel)
        {
            return false;
        }

        public virtual void CloseViewModel(IMvxViewModel viewModel)
        { }
    }
}
