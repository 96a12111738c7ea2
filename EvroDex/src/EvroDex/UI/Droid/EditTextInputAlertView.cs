/*
 * Dialog editor for free text. Its body is the EditTextInputAlertView layout inflated with
 * MvvmCross binding, and the buttons, bindings and window settings come from
 * AbstractDeviceEditByView.
 */
using Android.App;
using Android.Content.PM;
using MvvmCross.Binding.Droid.BindingContext;
using EvroDex.Core;

namespace EvroDex.UI.Droid
{
	[Activity(Theme = "@style/Theme.EvroDex.Dialog", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
	public class EditTextInputAlertView : AbstractDeviceEditByView<EditTextInputViewModel>
	{
		protected override Android.Views.View OnCreateAlertDialogContentView()
		{
			return this.BindingInflate (Resource.Layout.EditTextInputAlertView, null);
		}
	}
}
