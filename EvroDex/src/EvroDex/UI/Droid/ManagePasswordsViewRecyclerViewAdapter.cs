/*
 * Chooses the layouts for the password list: a divider header before every section except the
 * first, a hint cell for footers whose item is a hint, and a title-with-divider cell for matching
 * rows. Everything else gets the hidden view type.
 */
using EvroDex.Core;
using EvroDex.UI.Droid;
using Android.Support.V7.Widget;
using QuasaDex.Core.Core;
using QuasaDex.Core.Droid;
using QuasaDex.Resources.Core;

namespace EvroDex.UI.Droid
{
    public class ManagePasswordsViewRecyclerViewAdapter : NMSectionedRecyclerViewAdapter<NMListSectionViewItem<ViewItem, ViewItem>>
    {
        protected override object GetItemForSectionHeader(int section)
        {
            // Every section gets the same non-null header object, independent of its data, so
            // whether a header shows is decided by section index in the method below.
            return "";
        }

        protected override int GetItemViewTypeForSectionHeader(int section)
        {
            if (section == 0)
            {
                // Section 0 has no divider above it.
                return NMBaseRecyclerViewAdapter.ItemViewTypeSectionIsHidden;
            }
            else
            {
                return Resource.Layout.ManagePasswordsViewModelDividerViewItemTableViewCell;
            }
        }

        protected override int GetItemViewTypeForSectionFooter(int section)
        {
            var item = GetItemForSectionFooter(section);
            if (item is ManagePasswordsViewModelHintViewItem)
            {
                return Resource.Layout.ManagePasswordsViewModelHintViewItemTableViewCell;
            }
            else 
            {
                return NMBaseRecyclerViewAdapter.ItemViewTypeSectionIsHidden;
            }
        }

        protected override int GetItemViewTypeForSectionAndRow(int section, int row)
        {
            var item = GetItemForSectionAndRow(section, row);

            if (item is ManagePasswordsViewModelTitleWithDividerViewItem)
            {
                return Resource.Layout.ManagePasswordsViewModelTitleWithDividerViewItemTableViewCell;
            }
            else
            {
                return NMBaseRecyclerViewAdapter.ItemViewTypeSectionIsHidden;
            }
        }
    }
}
