/*
 * Fragment listing the user's configured products as a grid. It inflates its bound layout, then
 * gives the list a grid layout manager and a spacing decoration. The column count for both is read
 * from an integer resource.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using EvroDex.Core;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Support.V7.Widget;
using Android.Content;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace EvroDex.UI.Droid
{
    public class MyConfiguredProductsView : AbstractEvroDexFragment<MyConfiguredProductsViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.MyConfiguredProductsView, container, false);
            
            using (new MvxBindingContextStackRegistration<IMvxAndroidBindingContext>(BindingContext as IMvxAndroidBindingContext))
            {
                var recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.myConfiguredProductsView);

                // The same integer resource feeds both the span count here and the decoration
                // below, so the spacing is worked out for the real column count; changing only one
                // of them would put the gaps in the wrong places.
                var gridLayoutManager = new GridLayoutManager(Activity, Resources.GetInteger(Resource.Integer.my_configured_products_grid_column_count));

                recyclerView.SetLayoutManager(gridLayoutManager);

                // grid_spacing is read as a whole number of pixels for the decoration.
                var space = Resources.GetDimensionPixelSize(Resource.Dimension.grid_spacing);
                recyclerView.AddItemDecoration(new GridSpacingItemDecoration(Resources.GetInteger(Resource.Integer.my_configured_products_grid_column_count), space, true));
            }
            
            return view;
        }
    }
}
