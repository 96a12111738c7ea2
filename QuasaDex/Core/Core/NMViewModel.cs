using MvvmCross.Core.ViewModels;

namespace QuasaDex.Core.Core
{
    /// <summary>
    /// Base view model; its view calls the hooks when it is about to be shown or hidden.
    /// </summary>
    public abstract class NMViewModel : MvxViewModel
    {
        /// <summary>
        /// Called by the view each time it is about to become visible.
        /// </summary>
        public virtual void OnViewModelWillAppear()
        {
        }

        /// <summary>
        /// Called by the view each time it is about to be hidden.
        /// </summary>
        public virtual void OnViewModelWillDisappear()
        {
        }
    }
}
