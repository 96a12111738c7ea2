/*
 * Fragment that shows every product in a list: it inflates its layout with bindings and gives the
 * list a ProductsViewAllProductsRecyclerViewAdapter.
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
    public class AllProductsView : AbstractEvroDexFragment<AllProductsViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.AllProductsView, container, false);
            
            // The adapter is constructed while this fragment's binding context is registered as
            // the current one on the binding stack; disposing the registration at the end of the
            // block removes it again.
            using (new MvxBindingContextStackRegistration<IMvxAndroidBindingContext>(BindingContext as IMvxAndroidBindingContext))
            {
                var recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.allProductsView);
                recyclerView.Adapter = new ProductsViewAllProductsRecyclerViewAdapter();
            }
            
            return view;
        }
    }
}
