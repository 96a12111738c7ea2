using EvroDex.Core;
using EvroDex.UI.Droid;
using Android.Support.V7.Widget;
using QuasaDex.Core.Core;
using QuasaDex.Core.Droid;
using MvvmCross.Platform.Converters;

namespace EvroDex.UI.Droid
{
    public class MoreViewRecyclerViewAdapter : NMSectionedRecyclerViewAdapter<NMListSectionViewItem<ViewItem>>
    {
        protected override int GetItemViewTypeForSectionHeader(int section)
        {
            var item = GetItemForSectionHeader(section);

            if (item is AbstractContactViewModelImageViewItem)
            {
                return Resource.Layout.AbstractContactViewModelImageViewItemTableViewCell;
            }

            // A section whose header is missing or is not an image item shows no header.
            return NMBaseRecyclerViewAdapter.ItemViewTypeSectionIsHidden;
        }

        protected override int GetItemViewTypeForSectionFooter(int section)
        {
            var item = GetItemForSectionFooter(section);

            if (item is MoreViewModelCopyrightViewItem)
            {
                return Resource.Layout.MoreViewModelCopyrightViewItemTableViewCell;
            }

            return NMBaseRecyclerViewAdapter.ItemViewTypeSectionIsHidden;
        }

        protected override int GetItemViewTypeForSectionAndRow(int section, int row)
        {
            var item = GetItemForSectionAndRow(section, row);

            // A row item matching neither type is hidden rather than drawn with a default cell.
            if (item is MoreViewModelViewItem) return Resource.Layout.MoreViewModelTableViewCell;
            if (item is AbstractContactViewModelIconAndTitleViewItem) return Resource.Layout.AbstractContactViewModelIconAndTitleViewItemTableViewCell;

            return NMBaseRecyclerViewAdapter.ItemViewTypeSectionIsHidden;
        }
    }
}
