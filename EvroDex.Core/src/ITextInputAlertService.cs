/*
 * Shows a text input alert in two ways: one passes the entered string to callbacks, the other
 * returns an awaitable result.
 */
using System;
using System.Threading.Tasks;
using EvroDex.Core;

namespace EvroDex.Core
{
    public interface ITextInputAlertService
    {
        void ShowTextInputAlertOnMainThread(string title, string message, string buttonTextConfirm, string buttonTextDecline, Action<string> onConfirm, Action onDecline);

        Task<TextInputAlertResult> ShowTextInputAlertOnMainThread(string title, string message, string confirmButtonText, string declineButtonText, bool secureInput = false);
    }
}
