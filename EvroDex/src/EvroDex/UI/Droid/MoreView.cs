/*
 * Fragment for the "more" view model that inflates its bound layout and enables the options menu.
 * It gives the layout's recycler view a dedicated adapter in place of the default one.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvroDex.Core;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using QuasaDex.Core.Core;

namespace EvroDex.UI.Droid
{
    public class MoreView : AbstractEvroDexFragment<MoreViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater,
                                          ViewGroup container,
                                          Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            HasOptionsMenu = true;
            var view = this.BindingInflate(Resource.Layout.MoreView, container, false);
            // Keeps this fragment's binding context on the stack while the adapter is created, so
            // bindings made then use it.
            using (new MvxBindingContextStackRegistration<IMvxAndroidBindingContext>(BindingContext as IMvxAndroidBindingContext))
            {
                var mvxRecyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.MoreView_MvxRecyclerView);
                // Setting Adapter replaces whatever adapter the recycler view created on its own.
                mvxRecyclerView.Adapter = new MoreViewRecyclerViewAdapter();
            }
            return view;
        }


    }
}
