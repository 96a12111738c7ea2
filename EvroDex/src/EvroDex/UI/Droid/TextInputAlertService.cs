/*
 * Shows a text-entry AlertDialog on the current top activity and reports whether the user
 * confirmed and what they typed. The Task-returning overload wraps the dialog in a
 * TaskCompletionSource, completed by the confirm button, the decline button or a cancel. The
 * callback overload awaits that task, then calls onConfirm with the text or calls onDecline.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using EvroDex.Core;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace EvroDex.UI.Droid
{
	public class TextInputAlertService : ITextInputAlertService
	{
		public async void ShowTextInputAlertOnMainThread(string title, string message, string buttonTextConfirm, string buttonTextDecline, Action<string> onConfirm, Action onDecline)
		{
			// Input here is never masked. If there is no activity, the task still completes as
			// declined, so onDecline runs.
			TextInputAlertResult result = await ShowTextInputAlertOnMainThread(title, message, buttonTextConfirm, buttonTextDecline, false);

			if (result.IsConfirmed)
			{
				onConfirm?.Invoke(result.TextInput);
			}
			else
			{
				onDecline?.Invoke();
			}
		}

		public Task<TextInputAlertResult> ShowTextInputAlertOnMainThread(string title, string message, string confirmButtonText, string declineButtonText, bool secureInput = false)
		{
			var tcs = new TaskCompletionSource<TextInputAlertResult>();

			var task = tcs.Task;

			// The pattern match checks for null and gives the typed context in one step.
			if (GetContext() is Context context)
			{
				var inflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
				var view = inflater.Inflate(Resource.Layout.TextInputLayout, null);
				EditText editText = view.FindViewById<EditText>(Resource.Id.TextInput);

				if (secureInput)
				{
					// The password variation masks the typed characters.
					editText.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
				}


				AlertDialog.Builder alert = new AlertDialog.Builder(context);
				alert.SetTitle(title);
				alert.SetMessage(message);
				alert.SetView(view); //this line added programatically adds your "input" field to your alert dialog

				alert.SetPositiveButton(confirmButtonText, (object s, DialogClickEventArgs ev) =>
				{
					// The handlers capture tcs, and after completing it they set it to null, so a
					// later handler for the same dialog finds null and does nothing.
					if (tcs != null)
					{
						tcs.SetResult(new TextInputAlertResult(true, editText.Text));
						tcs = null;
					}
				});

				alert.SetNegativeButton(declineButtonText, (s, ev) =>
				{
					if (tcs != null)
					{
						tcs.SetResult(new TextInputAlertResult(false, string.Empty));
					}
				});

				
				Dialog dialog = alert.Create();

				// Back key or a touch outside the dialog counts as declined.
				dialog.CancelEvent += (s, ev) =>
				{
					if (tcs != null)
					{
						tcs.SetResult(new TextInputAlertResult(false, string.Empty));
						tcs = null;
					}
				};

			

				dialog.Show();
			}
			else
			{
				// With no activity, the task completes at once as declined with empty text, so
				// callers awaiting it are not left waiting.
				if (tcs != null)
				{
					tcs.SetResult(new TextInputAlertResult(false, string.Empty));
					tcs = null;
				}
			}
			// Returns the task captured before tcs can be set to null. It completes when a button
			// or a cancel sets the result.
			return task;
		}

		private Android.Content.Context GetContext()
		{
			// Returns the top activity, or logs an error and returns null.
			var context = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

			if (context != null)
			{
				return context;
			}
			else
			{
				Mvx.Error("Cannot get current top activity");
				return null;
			}
		}
	}
}
