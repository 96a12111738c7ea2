/*
 * Shows alerts as Android AlertDialogs by overriding the base service's main-thread alert hooks.
 * Each dialog is built on the current top activity returned by GetContext. If there is no such
 * activity, nothing is shown and none of the callbacks run. Each button path first runs its
 * confirm or decline action and then the matching dismissed action. The message-plus-choices
 * variant chains two dialogs so that only one is on screen at a time.
 */
using System;
using Android.Content;
using Android.Support.V7.App;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Alerts.Contracts;

namespace EvroDex.UI.Droid
{
    /// <summary>
    /// Android implementation for the alert service.
    /// </summary>
    public class CXAlertService : NMMainThreadDispatchingAlertService
    {
        /// <summary>
        /// The positive button and a cancel (back press or touch outside) both run onConfirm and
        /// then onDismissedWithConfirm, so a dismissed info alert counts as confirmed.
        /// </summary>
        protected override void ShowInfoAlertOnMainThread(
            string title,
            string message,
            string buttonText,
            Action onConfirm,
            Action onDismissedWithConfirm)
        {
            var context = this.GetContext();
            if (context != null)
            {
                var builder = new AlertDialog.Builder(context);
                builder.SetTitle(title);
                builder.SetMessage(message);
                builder.SetPositiveButton(buttonText, (s, ev) =>
                {
                    onConfirm?.Invoke();
                    onDismissedWithConfirm?.Invoke();
                });

                var alert = builder.Create();
                // CancelEvent fires only when the dialog is cancelled, not when a button is
                // clicked, so each path runs the callbacks exactly once.
                alert.CancelEvent += (s, ev) =>
                {
                    onConfirm?.Invoke();
                    onDismissedWithConfirm?.Invoke();
                };

                alert.Show();
            }
        }

        protected override void ShowConfirmationAlertOnMainThread(
            string title,
            string message,
            string buttonTextConfirm,
            string buttonTextDecline,
            Action onConfirm,
            Action onDecline,
            Action onDismissedWithConfirm,
            Action onDismissedWithDecline)
        {
            var context = this.GetContext();
            if (context != null)
            {
                var builder = new AlertDialog.Builder(context);
                builder.SetTitle(title);
                builder.SetMessage(message);
                // Not cancellable, so back or an outside touch cannot close it and no cancel
                // handler is needed. The user must pick one of the two buttons.
                builder.SetCancelable(false);
                builder.SetNegativeButton(buttonTextDecline, (s, ev) =>
                {
                    onDecline?.Invoke();
                    onDismissedWithDecline?.Invoke();
                });
                builder.SetPositiveButton(buttonTextConfirm, (s, ev) =>
                {
                    onConfirm?.Invoke();
                    onDismissedWithConfirm?.Invoke();
                });

                var alert = builder.Create();
                alert.Show();
            }
        }
        
        /// <summary>
        /// Shows the choices as a list. The callbacks receive the zero-based index into
        /// buttonTexts, so tapping the third entry passes 2. A cancel is handled the same way as
        /// the decline button.
        /// </summary>
        protected override void ShowMultiOptionAlertOnMainThread(string title, string[] buttonTexts, string buttonTextDecline, Action<int> onConfirm, Action onDecline, Action<int> onDismissedWithConfirm = null, Action onDismissedWithDecline = null)
        {
            var context = this.GetContext();
            if (context != null)
            {
                var builder = new AlertDialog.Builder(context);
                builder.SetTitle(title);
                builder.SetItems(buttonTexts, (s, ev) =>
                {
                    onConfirm?.Invoke(ev.Which);
                    onDismissedWithConfirm?.Invoke(ev.Which);
                });

                builder.SetNegativeButton(buttonTextDecline, (s, ev) =>
                {
                    onDecline?.Invoke();
                    onDismissedWithDecline?.Invoke();
                });

                var alert = builder.Create();
                alert.CancelEvent += (s, ev) =>
                {
                    onDecline?.Invoke();
                    onDismissedWithDecline?.Invoke();
                };

                alert.Show();
            }
        }

        /// <summary>
        /// Shows the message in an info dialog first. Its onConfirm opens the choice list titled
        /// with choiceDialogTitle. Because the info alert also confirms on cancel, backing out of
        /// the message still leads to the list. The info alert's dismissed callback is null.
        /// </summary>
        protected override void ShowMultiOptionAlertOnMainThread(
            string title,
            string message,
            string[] buttonTexts,
            string buttonTextDecline,
            Action<int> onConfirm,
            Action onDecline,
            Action<int> onDismissedWithConfirm = null,
            Action onDismissedWithDecline = null,
            string continueButtonText = "OK",
            string choiceDialogTitle = null)
        {
            // We have to make sure we only show one dialog at a time
            this.ShowInfoAlertOnMainThread(
                title,
                message,
                continueButtonText,
                () =>
                {
                    this.ShowMultiOptionAlertOnMainThread(
                        choiceDialogTitle,
                        buttonTexts,
                        buttonTextDecline,
                        onConfirm,
                        onDecline,
                        onDismissedWithConfirm,
                        onDismissedWithDecline);
                },
                null);
        }

        /// <summary>
        /// Resolves the top activity on every call rather than caching it. When there is none, it
        /// logs an error and returns null, and callers then skip the dialog.
        /// </summary>
        private Context GetContext()
        {
            var context = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            if (context != null)
            {
                return context;
            }
            else
            {
                Mvx.Error("{0}: Cannot get current top activity", this);
                return null;
            }
        }
    }
}
