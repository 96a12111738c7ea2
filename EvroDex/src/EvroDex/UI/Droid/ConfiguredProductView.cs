/*
 * Menu screen for a configured product. It reuses the base menu activity, shows the view model's
 * title and, on the root menu only, offers an apply action that saves.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using EvroDex.Core;
using Android.Support.V7.Widget;

namespace EvroDex.UI.Droid
{
    [Activity(Theme = "@style/Theme.EvroDex", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ConfiguredProductView : AbstractCsddMenuView<ConfiguredProductViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The title is set after base.OnCreate, when ViewModel is available and the toolbar is
            // already the action bar.
            Title = ViewModel.Title;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (ViewModel.IsRootMenu)
            {
                // Nested menus inflate no menu items, so action_apply only appears at the root.
                MenuInflater.Inflate(Resource.Menu.MenuNavigation, menu);
            }         
                      
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // Returning true marks the item as handled, so the base handling is skipped.
                    ViewModel.CloseCommand.Execute();
                    return true;

                case Resource.Id.action_apply:
                    ViewModel.SaveCommand.Execute();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
