using System;
using Android.Support.V7.App;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using QuasaDex.Misc.Core.Alerts.Contracts;

namespace QuasaDex.Misc.Droid
{
    /// <summary>
    /// Default Android alert service: plain AlertDialogs on the top activity. The dialogs are not
    /// cancelable, so they close only through a button and one callback pair always runs.
    /// </summary>
    public class NMAlertService : NMMainThreadDispatchingAlertService
    {
        protected override void ShowInfoAlertOnMainThread(string title, string message, string buttonText,
            Action onConfirm, Action onDismissedWithConfirm)
        {
            CreateBuilder(title)?.SetMessage(message)
                .SetPositiveButton(buttonText, (s, e) => { onConfirm?.Invoke(); onDismissedWithConfirm?.Invoke(); })
                .Create().Show();
        }

        protected override void ShowConfirmationAlertOnMainThread(string title, string message,
            string buttonTextConfirm, string buttonTextDecline, Action onConfirm, Action onDecline,
            Action onDismissedWithConfirm, Action onDismissedWithDecline)
        {
            CreateBuilder(title)?.SetMessage(message)
                .SetPositiveButton(buttonTextConfirm, (s, e) => { onConfirm?.Invoke(); onDismissedWithConfirm?.Invoke(); })
                .SetNegativeButton(buttonTextDecline, (s, e) => { onDecline?.Invoke(); onDismissedWithDecline?.Invoke(); })
                .Create().Show();
        }

        /// <summary>
        /// Null, and nothing is shown, when no activity is on top.
        /// </summary>
        private AlertDialog.Builder CreateBuilder(string title)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            if (activity == null)
            {
                Mvx.Error("{0}: no top activity to show an alert on", this);
                return null;
            }
            return new AlertDialog.Builder(activity).SetTitle(title).SetCancelable(false);
        }
    }
}
