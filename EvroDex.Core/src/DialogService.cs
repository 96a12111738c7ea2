/*
 * Routes dialog requests onto the main thread through the MvvmCross dispatcher and leaves drawing
 * the dialog to a platform subclass.
 */
using System;

using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace EvroDex.Core
{
    public abstract class DialogService : IDialogService
    {
        public void ShowDialogOnMainThread(
            int selectedIndex,
            string message,
            string cancelButtonTitle,
            string destructiveButtonTitle,
            string[] otherButtonTitles,
            Action<int> onConfirm,
            Action onCancel)
        {
            // The dispatcher is resolved from the Mvx container on each call, and all arguments,
            // including both callbacks, are passed to ShowDialog unchanged.
            Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(() => {
                ShowDialog(selectedIndex, message, cancelButtonTitle, destructiveButtonTitle, otherButtonTitles, onConfirm, onCancel);
            });
        }

        protected abstract void ShowDialog(
            int selectedIndex,
            string message,
            string cancelButtonTitle,
            string destructiveButtonTitle,
            string[] otherButtonTitles,
            Action<int> onConfirm,
            Action onCancel);
    }
}
