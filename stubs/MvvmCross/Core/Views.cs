// Stands in for MvvmCross 5's view dispatching (MvvmCross.Core.Views): view models hand requests and hints to
// IMvxViewDispatcher, which runs the platform's IMvxViewPresenter on the main thread.
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Core;

namespace MvvmCross.Core.Views
{
    /// <summary>The platform part that shows a requested view model's view and applies hints (close, ...).</summary>
    public interface IMvxViewPresenter
    {
        void Show(MvxViewModelRequest request);
        void ChangePresentation(MvxPresentationHint hint);
    }

    public interface IMvxViewDispatcher
    {
        bool ShowViewModel(MvxViewModelRequest request);
        bool ChangePresentation(MvxPresentationHint hint);
    }

    public class MvxViewDispatcher : IMvxViewDispatcher
    {
        private readonly IMvxViewPresenter _presenter;
        private readonly IMvxMainThreadDispatcher _mainThreadDispatcher;

        public MvxViewDispatcher(IMvxViewPresenter presenter, IMvxMainThreadDispatcher mainThreadDispatcher)
        {
            _presenter = presenter;
            _mainThreadDispatcher = mainThreadDispatcher;
        }

        public bool ShowViewModel(MvxViewModelRequest request)
        {
            return _mainThreadDispatcher.RequestMainThreadAction(() => _presenter.Show(request));
        }

        public bool ChangePresentation(MvxPresentationHint hint)
        {
            return _mainThreadDispatcher.RequestMainThreadAction(() => _presenter.ChangePresentation(hint));
        }
    }
}
