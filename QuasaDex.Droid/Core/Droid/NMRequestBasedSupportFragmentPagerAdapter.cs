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
        private readonly List<string> _titles = new List<string>();

        public NMRequestBasedSupportFragmentPagerAdapter(FragmentManager fragmentManager)
            : base(fragmentManager)
        {
        }

        public override int Count => _fragments.Count;

        public void AddPageForRequest(MvxViewModelRequest request, Fragment fragment, string title = null)
        {
            _fragments.Add(fragment);
            _titles.Add(title);

            NotifyDataSetChanged();
        }

        public override Fragment GetItem(int position)
        {
            return _fragments[position];
        }

        /// <summary>
        /// A page added without a title has none.
        /// </summary>
        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return _titles[position] == null ? null : new Java.Lang.String(_titles[position]);
        }
    }
}
