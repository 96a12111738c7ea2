using Android.Support.V4.App;
using MvvmCross.Core.ViewModels;

namespace QuasaDex.Core.Droid
{
    /// <summary>
    /// An activity or fragment that shows view-model fragments in itself. It registers with the
    /// INMSupportFragmentHostsSupportingPresenter, which hands it the requests it accepts.
    /// </summary>
    public interface INMSupportFragmentHost
    {
        /// <summary>
        /// True when the host shows the request's view model.
        /// </summary>
        bool CanShowRequest(MvxViewModelRequest request);

        /// <summary>
        /// Shows a fragment the host already has for the request; false when it has none.
        /// </summary>
        bool ShowCachedFragmentIfAvailable(MvxViewModelRequest request);

        /// <summary>
        /// Shows the fragment made for the request, at once or as soon as the host is ready.
        /// </summary>
        void ShowRequest(MvxViewModelRequest request, Fragment fragment);

        void ShowRequestImmediately(MvxViewModelRequest request, Fragment fragment);

        bool CanCloseViewModel(IMvxViewModel viewModel);

        void CloseViewModel(IMvxViewModel viewModel);
    }
}
