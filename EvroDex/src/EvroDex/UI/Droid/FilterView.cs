/*
 * Filter editor activity with a close icon and an apply action. OnCreate inflates the layout,
 * installs the toolbar as the action bar, and then sets the title from the view model. The options
 * menu is always inflated; its apply item runs SaveFilterCommand, while the up button runs
 * CloseCommand. Unlike the menu screens, this activity sets no adapter and sends the view model no
 * lifecycle notifications.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvroDex.Core;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Java.Lang;
using Android.Support.V7.App;
using MvvmCross.Droid.Support.V7.RecyclerView;
using Android.Support.V7.Widget;
using MvvmCross.Platform;
using Android.Support.V4.View;
using MvvmCross.Droid.Views;
using Android.Support.V4.Widget;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using MvvmCross.Platform.Droid.Platform;
using Android.Content.Res;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace EvroDex.UI.Droid
{
    [Activity(Theme = "@style/Theme.EvroDex", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class FilterView : EvroDexActivity<FilterViewModel>
    {
        private Toolbar _toolbar;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Set the view from the "main" layout resource 
            SetContentView(Resource.Layout.FilterView);

            // This call needs the layout set first, because the toolbar comes from that layout.
            SetSupportActionbar();

            // The title is set once the toolbar is the action bar, so it appears in the toolbar.
            Title = ViewModel.Title;
        }

        private void SetSupportActionbar()
        {
            // The custom Toolbar
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

            // Attaching the layout to the toolbar object
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // The up button shows the green close icon; below, the home icon is hidden and the
            // title is shown.
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_close_green);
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
                    // Returning true marks the item as handled, so the base handling is skipped.
                    return true;

                case Resource.Id.action_apply:
                    ViewModel.SaveFilterCommand.Execute();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
