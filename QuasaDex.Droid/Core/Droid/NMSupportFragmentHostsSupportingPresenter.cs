using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Support.V4.App;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using QuasaDex.Core.Droid.Fragging.Fragments;

namespace QuasaDex.Core.Droid
{
    /// <summary>
    /// Shows a request in the last registered host that accepts it, as a new fragment of the view
    /// model's view; a request no host accepts starts its activity.
    /// </summary>
    public class NMSupportFragmentHostsSupportingPresenter : MvxAndroidViewPresenter, INMSupportFragmentHostsSupportingPresenter
    {
        private readonly List<INMSupportFragmentHost> _hosts = new List<INMSupportFragmentHost>();

        public void RegisterHost(INMSupportFragmentHost host)
        {
            // Hosts register again on each start; the latest registration counts.
            _hosts.Remove(host);
            _hosts.Add(host);
        }

        public void UnregisterHost(INMSupportFragmentHost host)
        {
            _hosts.Remove(host);
        }

        public override void Show(MvxViewModelRequest request)
        {
            var host = _hosts.LastOrDefault(h => h.CanShowRequest(request));
            if (host == null)
            {
                base.Show(request);
                return;
            }

            if (!host.ShowCachedFragmentIfAvailable(request))
            {
                host.ShowRequest(request, CreateFragment(request));
            }
        }

        /// <summary>
        /// A view model shown in a host is closed by that host.
        /// </summary>
        public override void Close(IMvxViewModel viewModel)
        {
            var host = _hosts.LastOrDefault(h => h.CanCloseViewModel(viewModel));
            if (host == null)
            {
                base.Close(viewModel);
                return;
            }

            host.CloseViewModel(viewModel);
        }

        /// <summary>
        /// The fragment loads its view model from the request in its arguments.
        /// </summary>
        private Fragment CreateFragment(MvxViewModelRequest request)
        {
            var viewType = Mvx.Resolve<IMvxViewsContainer>().GetViewType(request.ViewModelType);
            var fragment = (Fragment)Activator.CreateInstance(viewType);

            var arguments = new Bundle();
            arguments.PutString(MvxFragment.ViewModelRequestBundleKey, Mvx.Resolve<IMvxNavigationSerializer>().Serializer.SerializeObject(request));
            fragment.Arguments = arguments;

            return fragment;
        }
    }
}
