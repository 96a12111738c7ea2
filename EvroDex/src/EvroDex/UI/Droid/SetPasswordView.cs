/*
 * Password entry screen. OnCreate sets the layout and toolbar, takes the title from the view
 * model, and binds PasswordValidationResultMessage to an action that shows it as the error of the
 * new-password field. The toolbar's apply item runs SetPasswordCommand, and the up button, shown
 * as a yellow back arrow, runs CloseCommand.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvroDex.Core;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Text;
using MvvmCross.Binding.BindingContext;
using Android.Support.Design.Widget;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace EvroDex.UI.Droid
{
    [Activity(Theme = "@style/Theme.EvroDex", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SetPasswordView : EvroDexActivity<SetPasswordViewModel>
    {
        private Toolbar _toolbar;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Set the view from the "main" layout resource 
            SetContentView(Resource.Layout.SetPasswordView);

            // The toolbar lookup needs the layout set just above.
            SetSupportActionbar();

            Title = ViewModel.Title;

            // BINDING

            var set = this.CreateBindingSet<SetPasswordView, SetPasswordViewModel>();

            // A string value becomes the field's error text; any other value, including null, sets
            // Error to null, which clears the error.
            Action<object> textInputLayoutErrorTextAction = (obj) =>
            {
                // The field is looked up on each call, so the action works whenever the binding
                // fires.
                FindViewById<TextInputLayout>(Resource.Id.newPasswordTextInputLayout).Error = obj as string;
            };

            set.Bind(textInputLayoutErrorTextAction).For("Object").To(vm => vm.PasswordValidationResultMessage);

            // The bindings in the set take effect only after Apply.
            set.Apply();
        }

        private void SetSupportActionbar()
        {
            // The custom Toolbar
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

            SetSupportActionBar(_toolbar);

            // Attaching the layout to the toolbar object
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_back_arrow_yellow);
            SupportActionBar.SetHomeButtonEnabled(false);
            SupportActionBar.SetDisplayShowHomeEnabled(false);
            SupportActionBar.SetDisplayShowTitleEnabled(true);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.MenuNavigation, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    ViewModel.CloseCommand.Execute();
                    return true;
                case Resource.Id.action_apply:
                    ViewModel.SetPasswordCommand.Execute();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
