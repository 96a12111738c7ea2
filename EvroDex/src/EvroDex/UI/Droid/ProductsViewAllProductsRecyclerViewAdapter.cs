/*
 * Chooses the product row layout: all-products items get their own cell, and every other item gets
 * the configured-products cell.
 */
using EvroDex.Core;
using EvroDex.UI.Droid;
using Android.Support.V7.Widget;
using QuasaDex.Core.Core;
using QuasaDex.Core.Droid;
using QuasaDex.Resources.Core;

namespace EvroDex.UI.Droid
{
    public class ProductsViewAllProductsRecyclerViewAdapter : NMSectionedRecyclerViewAdapter<NMListSectionViewItem<ViewItem, ViewItem>>
    {
        protected override int GetItemViewTypeForSectionAndRow(int section, int row)
        {
            var item = GetItemForSectionAndRow(section, row);

            if (item is ProductsViewModelAllProductsViewItem)
            {
                return Resource.Layout.AllProductsViewModelAllProductsViewItemTableViewCell;
            }
            else 
            {
                // There is no hidden fallback here, so every row is drawn with one of the two
                // layouts.
                return Resource.Layout.MyConfiguredProductsViewModelMyConfiguredProductsViewItemTableViewCell;
            }
        }
    }
}
