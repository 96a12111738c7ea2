/*
 * Fragment that switches between the all-products page and the my-configured-products page. It
 * hosts the fragments of those two view models and adds each one as a ViewPager page when the
 * presenter routes its request here. The current page and the view model's ViewModelViewState are
 * kept in step both ways: swiping sets the state, and a change of state moves the pager. The
 * segmented control runs the view model's show commands.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using EvroDex.Core;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Core.Core;
using QuasaDex.Core.Droid;
using Android.Support.V4.View;
using QuasaDex.Resources.Core;
using Color = Android.Graphics.Color;

namespace EvroDex.UI.Droid
{
    public class ProductsRootView : NMHostSupportFragment<ProductsRootViewModel>
    {
        private ViewPager _viewPager;

        /// <summary>
        /// Created in OnCreateView, which the fragment lifecycle runs before OnActivityCreated, so
        /// the adapter exists when the base class replays queued requests.
        /// </summary>
        private NMRequestBasedSupportFragmentPagerAdapter _viewPagerAdapter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.ProductsRootView, container, false);

            var segmentedControl = view.FindViewById<SegmentedControlWidget>(Resource.Id.segmentedControl);

            // The segmented control runs these commands itself; this fragment does not watch the
            // control.
            segmentedControl.SelectAllProductsCommand = ViewModel.ShowAllProductsCommand;
            segmentedControl.SelectMyConfiguredProductsCommand = ViewModel.ShowMyConfiguredProductsCommand;

            _viewPager = view.FindViewById<ViewPager>(Resource.Id.viewPager);
            // ChildFragmentManager is used because the pages are fragments nested inside this one.
            _viewPagerAdapter = new NMRequestBasedSupportFragmentPagerAdapter(ChildFragmentManager);
            _viewPager.Adapter = _viewPagerAdapter;

            // Page 0 is AllProducts and every other page is MyConfiguredProducts; this must match the
            // mapping in OnViewModelViewStateChanged.
            _viewPager.PageSelected += (sender, e) =>
            {
                if (e.Position == 0)
                {
                    ViewModel.ViewModelViewState = ProductsViewModelViewState.AllProducts;
                }
                else
                {
                    ViewModel.ViewModelViewState = ProductsViewModelViewState.MyConfiguredProducts;
                }
            };

            this.CreateBindingSet<ProductsRootView, ProductsRootViewModel>()
            .Bind((Action<object>)((obj) =>
            {
                if (obj != null)
                {
                    // Values arrive boxed and are cast back to the enum before the pager is moved.
                    OnViewModelViewStateChanged((ProductsViewModelViewState)obj);
                }
            })).For("Object").To((ProductsRootViewModel vm) => vm.ViewModelViewState)
            .Apply();

            return view;
        }

        public override bool CanShowRequest(MvxViewModelRequest request)
        {
            var viewModelType = request.ViewModelType;
            // Only these two view model types become pages here; any other type returns false.
            return (viewModelType == typeof(AllProductsViewModel))
                   || (viewModelType == typeof(MyConfiguredProductsViewModel));
        }

        public override void ShowRequestImmediately(MvxViewModelRequest request, Fragment fragment)
        {
            // Called directly once the host is ready, or from the base class's replay for requests
            // that were queued before OnActivityCreated.
            _viewPagerAdapter.AddPageForRequest(request, fragment);
        }

        private void OnViewModelViewStateChanged(ProductsViewModelViewState viewState)
        {
            // AllProducts selects page 0 and every other state selects page 1;
            // MyConfiguredProducts, for example, selects page 1.
            if (viewState == ProductsViewModelViewState.AllProducts)
            {
                _viewPager.CurrentItem = 0;
            }
            else
            {
                _viewPager.CurrentItem = 1;
            }
        }
    }
}
