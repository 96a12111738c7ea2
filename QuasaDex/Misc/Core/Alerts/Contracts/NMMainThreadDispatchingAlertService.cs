using System;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace QuasaDex.Misc.Core.Alerts.Contracts
{
    /// <summary>
    /// Alert service that may be called from any thread: each call is passed on to the main
    /// thread, where the platform shows the dialog in the ...OnMainThread members.
    /// </summary>
    public abstract class NMMainThreadDispatchingAlertService : INMAlertService
    {
        public void ShowInfoAlert(string title, string message, string buttonText,
            Action onConfirm = null, Action onDismissedWithConfirm = null)
        {
            RunOnMainThread(() => ShowInfoAlertOnMainThread(title, message, buttonText, onConfirm, onDismissedWithConfirm));
        }

        public Task ShowInfoAlertAsync(string title, string message, string buttonText)
        {
            var completionSource = new TaskCompletionSource<bool>();
            ShowInfoAlert(title, message, buttonText, null, () => completionSource.TrySetResult(true));
            return completionSource.Task;
        }

        public void ShowConfirmationAlert(string title, string message, string confirmButtonText, string declineButtonText,
            Action onConfirm, Action onDecline = null)
        {
            RunOnMainThread(() => ShowConfirmationAlertOnMainThread(
                title, message, confirmButtonText, declineButtonText, onConfirm, onDecline, null, null));
        }

        public Task<NMConfirmationAlertResult> ShowConfirmationAlertAsync(string title, string message,
            string confirmButtonText, string declineButtonText)
        {
            var completionSource = new TaskCompletionSource<NMConfirmationAlertResult>();
            RunOnMainThread(() => ShowConfirmationAlertOnMainThread(
                title, message, confirmButtonText, declineButtonText, null, null,
                () => completionSource.TrySetResult(NMConfirmationAlertResult.ConfirmButtonPressed),
                () => completionSource.TrySetResult(NMConfirmationAlertResult.DeclineButtonPressed)));
            return completionSource.Task;
        }

        protected abstract void ShowInfoAlertOnMainThread(string title, string message, string buttonText,
            Action onConfirm, Action onDismissedWithConfirm);

        protected abstract void ShowConfirmationAlertOnMainThread(string title, string message,
            string buttonTextConfirm, string buttonTextDecline, Action onConfirm, Action onDecline,
            Action onDismissedWithConfirm, Action onDismissedWithDecline);

        /// <summary>
        /// Shows a list of choices; the callbacks get the zero-based index of the chosen one. No
        /// member of INMAlertService asks for it: a platform service may offer it to its own callers.
        /// </summary>
        protected virtual void ShowMultiOptionAlertOnMainThread(string title, string[] buttonTexts,
            string buttonTextDecline, Action<int> onConfirm, Action onDecline,
            Action<int> onDismissedWithConfirm = null, Action onDismissedWithDecline = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Shows the message first and the list of choices once it has been confirmed; as above.
        /// </summary>
        protected virtual void ShowMultiOptionAlertOnMainThread(string title, string message, string[] buttonTexts,
            string buttonTextDecline, Action<int> onConfirm, Action onDecline,
            Action<int> onDismissedWithConfirm = null, Action onDismissedWithDecline = null,
            string continueButtonText = "OK", string choiceDialogTitle = null)
        {
            throw new NotSupportedException();
        }

        private static void RunOnMainThread(Action action)
        {
            Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(action);
        }
    }
}
