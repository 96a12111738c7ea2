/*
 * Dialog activity for EditHexValueViewModel that inflates the hex editing layout and lays out its
 * Items list as a three-column grid.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Support.V7.App;
using Android.Views;
using EvroDex.Core;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace EvroDex.UI.Droid
{
    [Activity(Theme = "@style/Theme.EvroDex.Dialog", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class EditHexValueView : AbstractDeviceEditByView<EditHexValueViewModel>
    {
        protected override View OnCreateAlertDialogContentView()
        {
            View view = this.BindingInflate(Resource.Layout.view_edit_hex, null);
            MvxRecyclerView mvxRecyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.Items);
            // This layout manager makes up/down focus moves go to the previous or next cell in
            // order rather than to the cell above or below.
            mvxRecyclerView.SetLayoutManager(new LtrFocusSearchingGridLayoutManager(this, 3));
            return view;
        }
    }
}
