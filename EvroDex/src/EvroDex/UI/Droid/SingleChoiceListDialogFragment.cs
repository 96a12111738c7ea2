/*
 * Dialog fragment that shows a titled single-choice list with a cancel button. It raises
 * ItemSelected when a row is tapped and Canceled when the dialog closes any other way.
 * CreateFragment stores all inputs in the Arguments bundle, and OnCreateDialog reads them back
 * from there to build the AlertDialog.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace EvroDex.UI.Droid
{
	public class SingleChoiceListDialogFragment : DialogFragment, IDialogInterfaceOnClickListener
	{
		private const string SelectedIndexBundleKey = "SelectedIndexBundleKey";
		private const string ItemListBundleKey = "ItemListBundleKey";
		private const string DialogTitleBundleKey = "DialogTitleBundleKey";
		private const string CancelButtonBundleKey = "CancelButtonBundleKey";

		public event EventHandler<SingleChoiceItemSelectedEventArgs> ItemSelected;
		public event EventHandler Canceled;

		/// <summary>
		/// Set before dismissing after a tap, so OnDismiss can tell a pick from a cancel.
		/// </summary>
		bool _didSelectItem;

		public static SingleChoiceListDialogFragment CreateFragment(int selectedIndex, string title, string[] items, string cancelButton)
		{
			var fragment = new SingleChoiceListDialogFragment();

			fragment.Arguments = new Bundle();
			fragment.Arguments.PutInt(SelectedIndexBundleKey, selectedIndex);
			fragment.Arguments.PutString(DialogTitleBundleKey, title);
			fragment.Arguments.PutStringArray(ItemListBundleKey, items);
			fragment.Arguments.PutString(CancelButtonBundleKey, cancelButton);
			return fragment;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var currentActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
			// The builder uses the current top activity from MvvmCross as its context.
			var builder = new AlertDialog.Builder(currentActivity)
				.SetTitle(Arguments.GetString(DialogTitleBundleKey))
				.SetSingleChoiceItems(Arguments.GetStringArray(ItemListBundleKey), Arguments.GetInt(SelectedIndexBundleKey), this)
				.SetNegativeButton(Arguments.GetString(CancelButtonBundleKey), delegate
				{
					// Dismisses without setting _didSelectItem, so OnDismiss raises Canceled.
					Dismiss();
				});
			return builder.Create();
		}

		public void OnClick(IDialogInterface dialog, int which)
		{
			_didSelectItem = true;

			if (ItemSelected != null)
			{
				ItemSelected(this, new SingleChoiceItemSelectedEventArgs(which));
			}

			// Dismiss comes after ItemSelected, so handlers see the selection before OnDismiss
			// runs. The flag then suppresses Canceled.
			Dismiss();
		}

		public override void OnDismiss(IDialogInterface dialog)
		{
			base.OnDismiss(dialog);

			// This covers the cancel button, the back key and an outside touch alike, since each
			// ends in dismissal without a tap.
			if (!_didSelectItem)
			{
				if (Canceled != null)
				{
					Canceled(this, EventArgs.Empty);
				}
			}
		}
	}
}
