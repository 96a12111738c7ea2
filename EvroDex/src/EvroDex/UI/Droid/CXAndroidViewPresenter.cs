/*
 * Presenter that handles NMCloseToRootPresentationHint by launching RootView with ClearTop. Every
 * other presentation hint goes to the base presenter unchanged.
 */
using Android.Content;
using EvroDex.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;
using QuasaDex.Core.Droid;

namespace EvroDex.UI.Droid
{
    public class CXAndroidViewPresenter : NMSupportFragmentHostsSupportingPresenter
    {
        public override void ChangePresentation(MvxPresentationHint hint)
        {
            if (hint is NMCloseToRootPresentationHint)
            {
                Context applicationContext = Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext;
                Intent intent = new Intent(applicationContext, typeof(RootView));
                // ClearTop closes every activity above an existing RootView in the task, so the
                // back stack returns to the root rather than growing.
                intent.AddFlags(ActivityFlags.ClearTop);
                Show(intent);
            }
            else
            {
                base.ChangePresentation(hint);
            }
        }
    }
}
