/*
 * Password-management list screen. OnCreate sets the layout, sets up the toolbar with a green
 * close icon, sets the title, and attaches a ManagePasswordsViewRecyclerViewAdapter while the
 * activity's binding context is registered. The activity inflates no options menu, so the only
 * toolbar action it handles is up, which runs CloseCommand; any other item goes to the base
 * handling.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using EvroDex.Core;
using Java.Lang;
using Android.Support.V4.Widget;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform;
using Android.Graphics;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace EvroDex.UI.Droid
{
    [Activity(Theme = "@style/Theme.EvroDex", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ManagePasswordsView : EvroDexActivity<ManagePasswordsViewModel>
    {
        private Toolbar _toolbar;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Set the view from the "main" layout resource 
            SetContentView(Resource.Layout.ManagePasswordsView);

            // The toolbar lookup depends on the layout set just above.
            SetSupportActionbar();

            Title = ViewModel.Title;

            // The registration keeps this activity's binding context current for the block, so the
            // adapter created here binds its rows against this activity.
            using (new MvxBindingContextStackRegistration<IMvxAndroidBindingContext>(BindingContext as IMvxAndroidBindingContext))
            {
                MvxRecyclerView recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
                recyclerView.Adapter = new ManagePasswordsViewRecyclerViewAdapter();
            }
        }

        private void SetSupportActionbar()
        {
            // The custom Toolbar
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

            // Attaching the layout to the toolbar object
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_close_green);
            SupportActionBar.SetHomeButtonEnabled(false);
            SupportActionBar.SetDisplayShowHomeEnabled(false);
            SupportActionBar.SetDisplayShowTitleEnabled(true);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    ViewModel.CloseCommand.Execute();
                    return true;                
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
