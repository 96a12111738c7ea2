using System;
using System.Threading.Tasks;

namespace QuasaDex.Misc.Core.Alerts
{
    /// <summary>
    /// Shows alert dialogs. onConfirm/onDecline run when the user presses a button,
    /// onDismissedWithConfirm after the dialog has closed that way.
    /// </summary>
    public interface INMAlertService
    {
        void ShowInfoAlert(string title, string message, string buttonText,
            Action onConfirm = null, Action onDismissedWithConfirm = null);

        /// <summary>
        /// Completes once the dialog has been closed.
        /// </summary>
        Task ShowInfoAlertAsync(string title, string message, string buttonText);

        void ShowConfirmationAlert(string title, string message, string confirmButtonText, string declineButtonText,
            Action onConfirm, Action onDecline = null);

        /// <summary>
        /// Completes with the user's answer once the dialog has been closed.
        /// </summary>
        Task<NMConfirmationAlertResult> ShowConfirmationAlertAsync(string title, string message,
            string confirmButtonText, string declineButtonText);
    }

    /// <summary>
    /// The button that closed a confirmation alert.
    /// </summary>
    public enum NMConfirmationAlertResult
    {
        ConfirmButtonPressed,
        DeclineButtonPressed
    }
}
