using MvvmCross.Droid.Views;

namespace QuasaDex.Core.Droid
{
    /// <summary>
    /// A view presenter that shows a view model's fragment in a registered host which accepts the
    /// request.
    /// </summary>
    public interface INMSupportFragmentHostsSupportingPresenter : IMvxAndroidViewPresenter
    {
        void RegisterHost(INMSupportFragmentHost host);

        void UnregisterHost(INMSupportFragmentHost host);
    }
}
