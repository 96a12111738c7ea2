/*
 * Narrows the inherited ViewModel to TViewModel with a cast, so subclasses get typed access
 * without their own casts.
 */
using MvvmCross.Droid.Support.V4;
using QuasaDex.Core.Core;

namespace EvroDex.UI.Droid
{
    public abstract class NMSupportFragment<TViewModel> : CXSupportFragment where TViewModel : NMViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel) base.ViewModel;
            set => base.ViewModel = value;
        }   
    }
}
