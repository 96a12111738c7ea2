/*
 * Password entry screen: it shows a toolbar with a close icon and a save menu item, and turns the
 * view model's PasswordValidationState into an error message on the password field. Close runs
 * CloseCommand and save runs EnterPasswordCommand, while the binding set up in OnCreate reflects
 * each change of PasswordValidationState on the field. The binding has to come after
 * SetContentView, because its lambda looks the field layout up by id.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using MvvmCross.Binding.Droid;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using Mvx = MvvmCross.Platform.Mvx;
using MvvmCross.Core;
using MvvmCross.Binding.BindingContext;
using System;
using Android.Support.Design.Widget;
using EvroDex.Core;
using QuasaDex.Resources.Core;
using System.Security;
using Android.Hardware;
using Android.Icu.Util;
using Java.Lang;
using Exception = Java.Lang.Exception;
using MvvmCross.Plugins.Messenger;

namespace EvroDex.UI.Droid
{
    /// <summary>
    /// The activity handles orientation, keyboard and screen-size changes itself, so rotating does
    /// not recreate it or run OnCreate again.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize,
          Theme = "@style/Theme.EvroDex")]
    public class EnterPasswordView : EvroDexActivity<EnterPasswordViewModel>
    {
        private Android.Support.V7.Widget.Toolbar _toolbar;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.EnterPasswordView);
            SetSupportActionbar();

            Title = ViewModel.Title;

            // The lambda is the binding target and receives the view model's
            // PasswordValidationState; a null value is ignored and leaves the current error in
            // place.
            this.CreateBindingSet<EnterPasswordView, EnterPasswordViewModel>()
                .Bind((Action<object>)((obj) =>
                {
                    if (obj != null)
                    {
                        var passwordValidationState = (PasswordValidationState)obj;

                        // Unchecked and Checked both clear the error; every other state shows the
                        // not-correct message on the password field layout.
                        if (passwordValidationState == PasswordValidationState.Unchecked || passwordValidationState == PasswordValidationState.Checked)
                        {
                            // Setting Error to null removes the message shown under the field.
                            FindViewById<TextInputLayout>(Resource.Id.editTextLayoutEnterPasswordPassword).Error = null;
                        }
                        else
                        {
                            FindViewById<TextInputLayout>(Resource.Id.editTextLayoutEnterPasswordPassword).Error = NMResources.GetString("EnterPasswordViewModelPasswordNotCorrectAlertMessage");
                        }
                    }
                })).For("Object").To((EnterPasswordViewModel vm) => vm.PasswordValidationState)
                .Apply();
        }

        private void SetSupportActionbar()
        {
            _toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // The Close drawable replaces the default up arrow; a tap on it is delivered as
            // Android.Resource.Id.Home.
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.Close);
            SupportActionBar.SetHomeButtonEnabled(false);
            SupportActionBar.SetDisplayShowHomeEnabled(false);
            SupportActionBar.SetDisplayShowTitleEnabled(true);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // This adds the save action that is handled as enter_password_action_save below;
            // returning true lets the menu be shown.
            MenuInflater.Inflate(Resource.Menu.menu_enter_password, menu);

            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home closes the screen and save submits the password; anything else goes to the base
            // class.
            switch (item.ItemId)
            {
                case global::Android.Resource.Id.Home:
                    ViewModel.CloseCommand.Execute();
                    return true;

                case Resource.Id.enter_password_action_save:
                    ViewModel.EnterPasswordCommand.Execute();
                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }
    }
}
