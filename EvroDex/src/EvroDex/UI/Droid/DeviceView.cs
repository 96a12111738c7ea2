/*
 * Device menu screen that sends both the hardware back button and the toolbar up button to the
 * view model's CloseCommand.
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
    public class DeviceView : AbstractCsddMenuView<DeviceViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = ViewModel.Title;
        }

        public override void OnBackPressed()
        {
            // base.OnBackPressed is not called, so the activity closes only if CloseCommand
            // navigates away.
            ViewModel.CloseCommand.Execute();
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
