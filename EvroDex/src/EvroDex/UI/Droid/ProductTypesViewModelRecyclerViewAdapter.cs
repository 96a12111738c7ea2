/*
 * Sectioned list adapter for product types whose view types are layout resource ids: a header
 * layout for sections that have a header item, and one item layout for every row.
 */
using Android.Support.V7.Widget;
using EvroDex.Core;
using QuasaDex.Core.Core;
using QuasaDex.Core.Droid;

namespace EvroDex.UI.Droid
{
    public class ProductTypesViewModelRecyclerViewAdapter : NMSectionedRecyclerViewAdapter<NMListSectionViewItem<ViewItem, ViewItem>>
    {
        protected override int GetItemViewTypeForSectionHeader(int section)
        {
            var itemType = GetItemForSectionHeader(section);
            if (itemType != null)
            {
                return Resource.Layout.ViewItemHeaderView;
            }
            return -23;
        }

        protected override int GetItemViewTypeForSectionAndRow(int section, int row)
        {
            return Resource.Layout.ViewItemItemView;
        }
    }
}
