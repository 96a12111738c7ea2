/*
 * Base activity for menu-style screens whose view model derives from AbstractCsddMenuViewModel.
 * OnCreate inflates the shared layout, tints the loading indicator yellow, sets up the toolbar
 * according to the view model's IsRootMenu flag, and attaches a sectioned adapter to the recycler
 * view. OnResume and OnPause tell the view model when it stops being covered by another screen and
 * when it is about to be covered. Subclasses call base.OnCreate first; after that call the layout
 * and ViewModel are both ready.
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
using Android.Runtime;
using Android.Graphics;
using MvvmCross.Platform;
using Android.Graphics.Drawables;
using Android.Support.V4.Graphics.Drawable;
using Android.Views.InputMethods;
using Android.Support.V4.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace EvroDex.UI.Droid
{
    public abstract class AbstractCsddMenuView<TViewModel> : EvroDexActivity<TViewModel> where TViewModel : AbstractCsddMenuViewModel
    {
        private Toolbar _toolbar;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Set the view from the "main" layout resource 
            SetContentView(Resource.Layout.AbstractCsddMenuView);

            var progressBar = FindViewById<ProgressBar>(Resource.Id.CsddMenuViewLoadingIndicator);
            // Mutate gives this progress bar its own drawable state, so the colour filter does not
            // spread to other views that share the same indeterminate drawable.
            Drawable progressBarDrawable = progressBar.IndeterminateDrawable.Mutate();
            // SrcIn keeps the drawable's alpha shape and replaces its colour with the yellow.
            progressBarDrawable.SetColorFilter(ColorUtils.GetColor(this, Resource.Color.fennobex_yellow), PorterDuff.Mode.SrcIn);
            progressBar.IndeterminateDrawable = progressBarDrawable;

            // This call must follow SetContentView, because the toolbar is looked up in that
            // layout.
            SetSupportActionbar();

            // While this block runs, the activity's binding context is current on the MvvmCross
            // context stack, so the adapter created inside it can bind rows against this activity.
            using (new MvxBindingContextStackRegistration<IMvxAndroidBindingContext>(BindingContext as IMvxAndroidBindingContext))
            {
                MvxRecyclerView recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
                recyclerView.Adapter = new CsddMenuRecyclerViewAdapter();                
            }
        }

        private void SetSupportActionbar()
        {
            // The custom Toolbar
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

            // Attaching the layout to the toolbar object
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Only the root menu gets the yellow back arrow; nested menus keep the default up
            // indicator.
            if (ViewModel.IsRootMenu)
            {
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_back_arrow_yellow);
            }
            
            SupportActionBar.SetHomeButtonEnabled(false);
            SupportActionBar.SetDisplayShowHomeEnabled(false);
            SupportActionBar.SetDisplayShowTitleEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The null-conditional call does nothing when no view model is attached.
            ViewModel?.OnViewModelWillStopBeingOverlayed();
        }

        protected override void OnPause()
        {
            base.OnPause();

            ViewModel?.OnViewModelWillBeOverlayed();
        }
    }
}
