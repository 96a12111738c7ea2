/*
 * Chooses a cell layout for each header and row of the menu list from the runtime type of the
 * item, and uses the layout resource id itself as the view type. Items of unrecognised types, and
 * sections with no header item, map to the hidden view type. After a row is bound, event rows get
 * a click handler on their event button that runs the item's command with the item as parameter.
 */
using EvroDex.Core;
using EvroDex.UI.Droid;
using Android.Support.V7.Widget;
using QuasaDex.Core.Core;
using QuasaDex.Core.Droid;
using QuasaDex.Resources.Core;
using Android.Text;
using Android.Support.V4.Content;
using MvvmCross.Platform;
using Java.Util;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Core;

namespace EvroDex.UI.Droid
{
    public class CsddMenuRecyclerViewAdapter : NMSectionedRecyclerViewAdapter<NMListSectionViewItem<ViewItem, ViewItem>>
    {
        protected override int GetItemViewTypeForSectionHeader(int section)
        {
            var item = GetItemForSectionHeader(section);

            if (item != null)
            {
                // Any non-null header item uses the title cell, whatever its type.
                return Resource.Layout.CsddMenuViewModelTitleViewItemTableViewCell;
            }
            else
            {
                return NMBaseRecyclerViewAdapter.ItemViewTypeSectionIsHidden;
            }
        }

        protected override int GetItemViewTypeForSectionAndRow(int section, int row)
        {
            var item = GetItemForSectionAndRow(section, row);

            // The checks run in order with is, so if one item type derives from another listed
            // type, the first matching check decides the layout.
            if (item is CsddMenuViewModelTitleViewItem) return Resource.Layout.CsddMenuViewModelTitleViewItemTableViewCell;
            if (item is CsddMenuViewModelTitleValueViewItem) return Resource.Layout.CsddMenuViewModelTitleValueViewItemTableViewCell;
            if (item is CsddMenuViewModelToggleViewItem) return Resource.Layout.CsddMenuViewModelToggleViewItemTableViewCell;
            if (item is CsddMenuViewModelTitleSubTitleViewItem) return Resource.Layout.CsddMenuViewModelTitleSubTitleViewItemTableViewCell;
            if (item is DeviceViewBcpEventViewItem) return Resource.Layout.DeviceViewBcpEventViewItemTableViewCell;

            return NMBaseRecyclerViewAdapter.ItemViewTypeSectionIsHidden;
        }

        protected override void OnPostBindViewHolderForSectionAndRow(int section, int row, object item, RecyclerView.ViewHolder holder)
        {
            if (item is DeviceViewBcpEventViewItem)
            {
                DeviceViewBcpEventViewItem eventItem = item as DeviceViewBcpEventViewItem;

                TextView eventButton = holder.ItemView.FindViewById<TextView>(Resource.Id.eventButton);

                // SetOnClickListener replaces any earlier listener, so a recycled holder always
                // invokes the command of the item it was bound to last.
                eventButton.SetOnClickListener(new ActionClickListener(() =>
                {
                    eventItem.Command.Execute(eventItem);
                }));
            }
        }
    }
}
