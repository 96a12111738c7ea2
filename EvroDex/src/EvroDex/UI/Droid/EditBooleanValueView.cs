/*
 * Dialog editor for a boolean value, shown as a single-choice list of the view model's
 * ValuesStrings with SelectedItemIndex checked. Tapping a row passes its index to
 * ItemIndexSelectedCommand, while the dialog frame and OK/Cancel handling come from
 * AbstractDeviceEditByView.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using Android.Widget;
using EvroDex.Core;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace EvroDex.UI.Droid
{
	[Activity(Theme = "@style/Theme.EvroDex.Dialog", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
	public class EditBooleanValueView : AbstractDeviceEditByView<EditBooleanValueViewModel>, IDialogInterfaceOnClickListener
	{
		protected override void OnConfigureAlertDialogBuilder(AlertDialog.Builder builder)
		{
			builder.SetSingleChoiceItems (ViewModel.ValuesStrings, ViewModel.SelectedItemIndex, this);
		}

		/// <summary>
		/// Only list-row taps reach here. The base class attaches its own delegates to the OK and
		/// Cancel buttons.
		/// </summary>
		public void OnClick (IDialogInterface dialog, int which)
		{
			ViewModel.ItemIndexSelectedCommand.Execute ((object)which);
		}
	}
}
