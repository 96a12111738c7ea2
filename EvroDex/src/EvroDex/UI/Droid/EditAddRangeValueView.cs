/*
 * Dialog editor with a single EditText for a range value. The content view is inflated with
 * MvvmCross binding, and the field's input type is chosen from the view model's decimal, signed
 * and hex flags. The text colour follows CanSaveValue. This colour binding is added after the base
 * class's button bindings, so one CanSaveValue change updates both the OK button and the field.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using MvvmCross.Binding.BindingContext;
using Android.Widget;
using Android.OS;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Support.V4.Content;
using EvroDex.Core;
using Android.Views;
using Android.Support.V7.App;
using Android.Text;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace EvroDex.UI.Droid
{
	[Activity(Theme = "@style/Theme.EvroDex.Dialog", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
	public class EditAddRangeValueView : AbstractDeviceEditByView<EditAddRangeValueViewModel>
	{
		protected override View OnCreateAlertDialogContentView()
		{
			var view = this.BindingInflate (Resource.Layout.EditAddRangeValueView, null);
			var rangeValueEditText = view.FindViewById<EditText>(Resource.Id.RangeValue_EditText);

			UpdateRangeValueEditTextInputTypes(rangeValueEditText);

			return view;
		}

		protected override void OnCreateBindings(AlertDialog alertDialog, View contentView)
		{
			base.OnCreateBindings(alertDialog, contentView);

			Action<object> isValueEnteredCorrect = (obj) =>
			{
				// True colours the field Blue_Normal. Null or false colours it Red_Normal, the
				// same state in which the base class disables OK.
				var isValueCorrect = obj != null && (bool)obj;

				if (isValueCorrect)
				{
					contentView.FindViewById<EditText>(Resource.Id.RangeValue_EditText).SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.Blue_Normal)));
				}
				else
				{
					contentView.FindViewById<EditText>(Resource.Id.RangeValue_EditText).SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.Red_Normal)));
				}
			};

			var bindingSet = this.CreateBindingSet<EditAddRangeValueView, EditAddRangeValueViewModel>();

			bindingSet.Bind(isValueEnteredCorrect).For("Object").To((vm) => vm.CanSaveValue);

			bindingSet.Apply();
		}

		/// <summary>
		/// Decimal takes precedence over hex. Decimal and signed on an SDK above N gives
		/// ClassNumber, NumberFlagDecimal and NumberFlagSigned. Decimal on N or lower gives the
		/// text fallback. Neither decimal nor hex gives ClassNumber, plus NumberFlagSigned when
		/// signed. Hex gives the text fallback.
		/// </summary>
		private void UpdateRangeValueEditTextInputTypes(EditText rangeValueEditText)
		{
			if(ViewModel.ShouldSupportDecimalNumberInput)
			{
				// The comparison is strictly greater than N, so API level N itself takes the text
				// fallback.
				if(Build.VERSION.SdkInt > BuildVersionCodes.N)
				{
					Android.Text.InputTypes inputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;

					if(ViewModel.ShouldSupportSignedNumberInput)
					{
						inputType |= Android.Text.InputTypes.NumberFlagSigned;
					}

					rangeValueEditText.InputType = inputType;
				}
				else
				{
					// A visible-password text variation without suggestions gives a full keyboard
					// with no autocorrect, and the characters stay readable.
					rangeValueEditText.InputType = InputTypes.ClassText | InputTypes.TextVariationVisiblePassword | InputTypes.TextFlagNoSuggestions;
				}
			}
			else if(!ViewModel.ShouldSupportHexNumberInput)
			{
				var inputType = InputTypes.ClassNumber;

				if(ViewModel.ShouldSupportSignedNumberInput)
				{
					inputType |= Android.Text.InputTypes.NumberFlagSigned;
				}

				rangeValueEditText.InputType = inputType;
			}
			else
			{
				// Hex digits include letters, so the numeric class cannot be used here; the signed
				// flag is not applied in this branch.
				rangeValueEditText.InputType = InputTypes.ClassText | InputTypes.TextVariationVisiblePassword | InputTypes.TextFlagNoSuggestions;
			}
		}
	}
}
