/*
 * Shows a view only when the products screen is in the state named by the binding parameter, so
 * two views bound to the same state can alternate.
 */
using MvvmCross.Platform.Converters;
using Android.Views;
using System;
using System.Globalization;
using EvroDex.Core;


namespace EvroDex.UI.Droid
{
    public class ProductsViewModelViewTypeToVisibilityConverter : MvxValueConverter<ProductsViewModelViewState, ViewStates>
    {
        private const string AllProductsParameterKey = "AllProducts";
        private const string MyConfiguredProductsParameterKey = "MyConfiguredProducts";

        protected override ViewStates Convert(ProductsViewModelViewState value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be non-null, because Equals is called on it. For example, the
            // parameter "AllProducts" with state MyConfiguredProducts yields Gone, and with state
            // AllProducts yields Visible.
            if (parameter.Equals(AllProductsParameterKey))
            {
                if (value == ProductsViewModelViewState.AllProducts)
                {
                    return ViewStates.Visible;
                }
                else
                {
                    return ViewStates.Gone;
                }
            }
            else if (parameter.Equals(MyConfiguredProductsParameterKey))
            {
                if (value == ProductsViewModelViewState.MyConfiguredProducts)
                {
                    return ViewStates.Visible;
                }
                else
                {
                    return ViewStates.Gone;
                }
            }

            // A parameter matching neither key always hides the view.
            return ViewStates.Gone;
        }
    }
}
