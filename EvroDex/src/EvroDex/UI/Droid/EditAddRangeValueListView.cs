/*
 * Dialog editor that shows the view model's RangeValuesStrings as a single-choice list with
 * SelectedItemIndex checked. Each tapped index goes to ItemIndexSelectedCommand, while the OK and
 * Cancel handling comes from AbstractDeviceEditByView.
 */
using Android.App;
using Android.Content.PM;
using EvroDex.Core;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Content;
using Android.Support.V7.App;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace EvroDex.UI.Droid
{
	[Activity(Theme = "@style/Theme.EvroDex.Dialog", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
	public class EditAddRangeValueListView : AbstractDeviceEditByView<EditAddRangeValueListViewModel>, IDialogInterfaceOnClickListener
	{
		protected override void OnConfigureAlertDialogBuilder(AlertDialog.Builder builder)
		{
			builder.SetSingleChoiceItems(ViewModel.RangeValuesStrings, ViewModel.SelectedItemIndex, this);
		}

		/// <summary>
		/// which is the zero-based row of the tapped item. It is boxed because the command takes an
		/// object.
		/// </summary>
		public void OnClick (IDialogInterface dialog, int which)
		{
			ViewModel.ItemIndexSelectedCommand.Execute ((object)which);
		}
	}
}
