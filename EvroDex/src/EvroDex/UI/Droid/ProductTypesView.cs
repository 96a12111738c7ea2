/*
 * Activity listing product types under a toolbar with a back icon. It inflates its layout, sets
 * the view model's title and gives the list a sectioned ProductTypesViewModelRecyclerViewAdapter.
 * The adapter is built while the activity's binding context is current on the binding stack, and
 * the back icon runs CloseCommand.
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
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using Mvx = MvvmCross.Platform.Mvx;
using MvvmCross.Core;
using MvvmCross.Binding.BindingContext;
using EvroDex.Core;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace EvroDex.UI.Droid
{
    /// <summary>
    /// The activity handles rotation, keyboard and screen-size changes itself, so it is not
    /// recreated and the list is not rebuilt when the device turns.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize,
             Theme = "@style/Theme.EvroDex")]
    public class ProductTypesView : EvroDexActivity<ProductTypesViewModel>
    {
        private Android.Support.V7.Widget.Toolbar _toolbar;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            SetContentView(Resource.Layout.ProductTypesView);
            SetSupportActionbar();
            
            Title = ViewModel.Title;

            // BindingContext is registered as the current context only while the adapter is
            // constructed; disposing the registration at the end of the block removes it again.
            using (new MvxBindingContextStackRegistration<IMvxAndroidBindingContext>(BindingContext as IMvxAndroidBindingContext))
            {
                var recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.productsView);
                recyclerView.Adapter = new ProductTypesViewModelRecyclerViewAdapter();
            }
        }

        private void SetSupportActionbar()
        {
            _toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // The Back drawable serves as the up icon; a tap on it comes back as
            // Android.Resource.Id.Home.
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.Back);
            SupportActionBar.SetHomeButtonEnabled(false);
            SupportActionBar.SetDisplayShowHomeEnabled(false);
            SupportActionBar.SetDisplayShowTitleEnabled(true);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var itemId = item.ItemId;

            // Home closes the screen through the view model; other items use the base handling.
            if (itemId == Android.Resource.Id.Home)
            {
                ViewModel.CloseCommand.Execute();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
