/*
 * Fragment for the devices view model that shows its items in a grid. It inflates the bound layout
 * and gives the recycler view a grid layout manager. It also adds a spacing decoration. Both use
 * the same column-count integer resource, and the spacing is the quarter-margin dimension in
 * pixels.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using EvroDex.Core;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using QuasaDex.Core.Core;

namespace EvroDex.UI.Droid
{
    public class DevicesView : AbstractEvroDexFragment<DevicesViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater,
                                          ViewGroup container,
                                          Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Lets this fragment contribute items to the activity's options menu.
            HasOptionsMenu = true;
            var view = this.BindingInflate(Resource.Layout.DevicesView, container, false);
            // Pushes this fragment's binding context for the block so bindings created inside use
            // it; disposal pops it again.
            using (new MvxBindingContextStackRegistration<IMvxAndroidBindingContext>(BindingContext as IMvxAndroidBindingContext))
            {
                var mvxRecyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.DevicesView_RecyclerView);

                // Arguments are context, span count, orientation 1 (vertical) and no reversed
                // layout.
                var layoutManager = new GridLayoutManager(Activity, Resources.GetInteger(Resource.Integer.DeviceTemplateFacadeColumns), 1, false);

                mvxRecyclerView.SetLayoutManager(layoutManager);
                int spacingInPixels = Resources.GetDimensionPixelSize(Resource.Dimension.standard_quarter_margin);
                // Passing the same column count as the layout manager keeps the spacing aligned
                // with the actual spans.
                mvxRecyclerView.AddItemDecoration(new GridSpacingItemDecoration(Resources.GetInteger(Resource.Integer.DeviceTemplateFacadeColumns), spacingInPixels, true));
            }
            return view;
        }

    }
}
