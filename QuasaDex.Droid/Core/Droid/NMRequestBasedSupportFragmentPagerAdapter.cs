using System.Collections.Generic;
using Android.Support.V4.App;
using MvvmCross.Core.ViewModels;

namespace QuasaDex.Core.Droid
{
    /// <summary>
    /// A pager whose pages are the fragments made for view-model requests, in the order the
    /// requests were added.
    /// </summary>
    public class NMRequestBasedSupportFragmentPagerAdapter : FragmentPagerAdapter
    {
        private readonly List<Fragment> _fragments = new List<Fragment>();

        public NMRequestBasedSupportFragmentPagerAdapter(FragmentManager fragmentManager)
            : base(fragmentManager)
        {
        }

        public override int Count => _fragments.Count;

        /// <summary>
        /// Pages have no title; the title is not used.
        /// </summary>
        public void AddPageForRequest(MvxViewModelRequest request, Fragment fragment, string title = null)
        {
            _fragments.Add(fragment);

            NotifyDataSetChanged();
        }

        public override Fragment GetItem(int position)
        {
            return _fragments[position];
        }
    }
}
