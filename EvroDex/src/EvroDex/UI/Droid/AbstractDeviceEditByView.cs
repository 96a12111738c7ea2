/*
 * Base activity for editing a value in a dialog. OnCreate builds an AppCompat AlertDialog from the
 * view model's title, button titles and read-only flag, sends OK, Cancel and dialog cancel to the
 * view model's commands, and shows the dialog. Subclasses customise it through four hooks, called
 * in a fixed order: OnConfigureAlertDialogBuilder and OnCreateAlertDialogContentView run before
 * Create, and OnConfigureAlertDialog and OnCreateBindings run after Show. The base bindings keep
 * the positive button's text and enabled state in step with the view model's OkButtonTitle and
 * CanSaveValue.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using EvroDex.Core;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace EvroDex.UI.Droid
{
	public abstract class AbstractDeviceEditByView<TViewModel> : EvroDexActivity<TViewModel>, IDialogInterfaceOnCancelListener where TViewModel : AbstractDeviceEditByViewModel
	{
		private AlertDialog _alertDialog;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			this.SetContentView (Resource.Layout.EditView);

			var builder = new AlertDialog.Builder (this);
			builder.SetTitle (ViewModel.Title);

			// A read-only editor gets no OK button, so only the negative button is added.
			if(!ViewModel.IsReadOnly)
			{
				builder.SetPositiveButton(ViewModel.OkButtonTitle, delegate (object sender, DialogClickEventArgs e) {
					ViewModel.OkCommand.Execute ();
				});
			}

			builder.SetNegativeButton(ViewModel.CancelButtonTitle, delegate (object sender, DialogClickEventArgs e) 
			{
				ViewModel.CancelCommand.Execute();
			});
			// The activity itself handles dialog cancel, such as the back key or a touch outside.
			// Its OnCancel runs the same CancelCommand as the negative button.
			builder.SetOnCancelListener(this);


			// This hook runs before Create, so subclasses can add things that must be set on the
			// builder, such as a single-choice list.
			OnConfigureAlertDialogBuilder(builder);

			var contentView = OnCreateAlertDialogContentView();

			if(contentView != null)
			{
				builder.SetView(contentView);
			}

			_alertDialog = builder.Create();

			// Keeps the soft keyboard visible while the dialog has focus, and resizes the dialog
			// window to make room for it.
			_alertDialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible | SoftInput.AdjustResize);

			// Show comes before OnConfigureAlertDialog and OnCreateBindings because an
			// AlertDialog's buttons are only available after it is shown, and both steps act on
			// the dialog's window or its positive button.
			_alertDialog.Show();

			OnConfigureAlertDialog(_alertDialog);

			OnCreateBindings(_alertDialog, contentView);
		}

		protected virtual void OnConfigureAlertDialogBuilder(AlertDialog.Builder builder)
		{
			
		}

		protected virtual View OnCreateAlertDialogContentView ()
		{
			return null;
		}

		protected virtual void OnCreateBindings(AlertDialog alertDialog, View contentView)
		{
			Action<object> title = (obj) =>
			{
				// Non-string values, including null, leave the current button text unchanged.
				var titleString = obj as string;

				if (titleString != null)
				{
					var button = alertDialog.GetButton((int)DialogButtonType.Positive);
					button.Text = titleString;
				}
			};

			Action<object> enabled = (obj) =>
			{
				// A null or false CanSaveValue disables the positive button and colours it
				// Blue_Light. True enables it and colours it Blue_Normal.
				var canSave = obj != null && (bool)obj;
				var button = alertDialog.GetButton((int)DialogButtonType.Positive);

				if (canSave)
				{
					button.Enabled = true;
					button.Clickable = true;
					button.SetTextColor (new Color (ContextCompat.GetColor (this, Resource.Color.Blue_Normal)));
				}
				else
				{
					button.Enabled = false;
					button.Clickable = false;
					button.SetTextColor (new Color (ContextCompat.GetColor (this, Resource.Color.Blue_Light)));
				}
			};

			var bindingSet = this.CreateBindingSet<AbstractDeviceEditByView<TViewModel>, AbstractDeviceEditByViewModel>();

			// Each action is bound with the target name "Object", so changes to OkButtonTitle and
			// CanSaveValue reach the actions as their argument.
			bindingSet.Bind(title).For("Object").To((vm) => vm.OkButtonTitle);
			bindingSet.Bind(enabled).For("Object").To((vm) => vm.CanSaveValue);

			bindingSet.Apply();
		}

		protected virtual void OnConfigureAlertDialog(AlertDialog alertDialog)
		{
			// A read-only dialog is made non-focusable, so no field takes input or raises the
			// keyboard. An editable one clears both flags so the keyboard can appear for its input
			// field.
			if (ViewModel.IsReadOnly)
			{
				alertDialog.Window.AddFlags(WindowManagerFlags.NotFocusable);
				alertDialog.Window.ClearFlags(WindowManagerFlags.AltFocusableIm);
			}
			else
			{
				alertDialog.Window.ClearFlags(WindowManagerFlags.NotFocusable | WindowManagerFlags.AltFocusableIm);
			}
		}

		/// <summary>
		/// Colours the EditText Blue_Normal when the value is true and Red_Normal when it is false.
		/// A null value leaves the colour unchanged; any other value must be a boxed bool.
		/// </summary>
		protected void SetEditTextTextColor(View contentView, int editTextResourceId, object isEnteredValueCorrect)
		{
			if(isEnteredValueCorrect != null)
			{
				var editText = contentView.FindViewById<EditText>(editTextResourceId);
				if ((bool)isEnteredValueCorrect)
				{
					editText.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.Blue_Normal)));

				}
				else
				{
					editText.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.Red_Normal)));
				}
			}
		}

		/// <summary>
		/// The dialog calls this through the listener registered with SetOnCancelListener.
		/// </summary>
		public void OnCancel(IDialogInterface dialog)
		{
			ViewModel.CancelCommand.Execute();
		}
	}
}
