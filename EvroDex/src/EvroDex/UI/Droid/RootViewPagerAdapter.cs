/*
 * Extends a fragment pager adapter with a fixed list of three drawable resource ids, built once in
 * the constructor and read through IconResources.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using QuasaDex.Core.Droid;

namespace EvroDex.UI.Droid
{
    public class RootViewPagerAdapter : NMRequestBasedSupportFragmentPagerAdapter
    {
        /// <summary>
        /// The icons are listed by position: shop, my products, tools.
        /// </summary>
        public RootViewPagerAdapter(FragmentManager manager) : base(manager)
        {
            var iconResources = new List<int>();
            iconResources.Add(Resource.Drawable.shop);
            iconResources.Add(Resource.Drawable.my_products);
            iconResources.Add(Resource.Drawable.tools);

            IconResources = iconResources;
        }

        /// <summary>
        /// Only this class can assign the list, and the constructor always does, so it is never
        /// null after construction.
        /// </summary>
        public List<int> IconResources { get; private set; }
    }
}
