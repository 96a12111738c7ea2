/*
 * Plain screen that inflates the LoadFromView layout under a toolbar whose back icon runs the view
 * model's CloseCommand; it adds no menu and no bindings in code.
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
using EvroDex.Core;

namespace EvroDex.UI.Droid
{
    /// <summary>
    /// Because these configuration changes are handled here, rotation does not rerun OnCreate.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize,
          Theme = "@style/Theme.EvroDex")]
    public class LoadFromView : EvroDexActivity<LoadFromViewModel>
    {
        private Android.Support.V7.Widget.Toolbar _toolbar;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.LoadFromView);
            SetSupportActionbar();

            // The toolbar shows this title, since SetSupportActionbar enables title display.
            Title = ViewModel.Title;
        }

        private void SetSupportActionbar()
        {
            _toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // This screen shows the Back drawable rather than Close as its up icon, but a tap on
            // it still runs CloseCommand.
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.Back);
            SupportActionBar.SetHomeButtonEnabled(false);
            SupportActionBar.SetDisplayShowHomeEnabled(false);
            SupportActionBar.SetDisplayShowTitleEnabled(true);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var itemId = item.ItemId;

            // Only Home is handled here; every other item falls through to the base activity.
            if (itemId == Android.Resource.Id.Home)
            {
                ViewModel.CloseCommand.Execute();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
