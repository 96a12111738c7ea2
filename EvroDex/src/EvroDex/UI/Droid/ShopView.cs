/*
 * Fragment that inflates the shop layout, binds it to its view model, and opts in to options-menu
 * callbacks.
 */
using Android.Content;
using Android.Views;
using EvroDex.Core;
using MvvmCross.Platform;
using Android.OS;
using Android.Support.V7.App;
using QuasaDex.Core.Droid.Fragging;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Views;
using MvvmCross.Droid.Support.Fragment;
using MvvmCross.Binding.Droid.BindingContext;

namespace EvroDex.UI.Droid
{
    public class ShopView : AbstractEvroDexFragment<ShopViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Without this flag the fragment receives no options-menu callbacks.
            HasOptionsMenu = true;

            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            return this.BindingInflate(Resource.Layout.ShopView, container, attachToRoot: false);
        }
    }
}
