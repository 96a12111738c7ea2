/*
 * Declares a callback-based dialog whose outcome reaches callers only through onConfirm, which
 * receives an int, or onCancel.
 */
using System;

namespace EvroDex.Core
{
	public interface IDialogService
    {
		void ShowDialogOnMainThread(
			int selectedIndex,
		    string message,
		    string cancelButtonTitle,
		    string destructiveButtonTitle,
		    string[] otherButtonTitles,
		    Action<int> onConfirm,
		    Action onCancel);
    }
}
