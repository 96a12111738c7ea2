// Stand-in for the Android support library v4 (Xamarin.Android.Support: Android.Support.V4.App, .Content, .View):
// only the members EvroDex calls. Fragments keep their state and have the library's overridable lifecycle
// methods; running fragment transactions and pages is not done here yet.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.StandIn;
using Android.Views;

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        // Android prompts for what is neither granted nor denied with "don't ask again"; the host answers through
        // Os.AnswerPermissionRequest. With nothing to ask, the results come at once, without a prompt.
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            if (Os.PermissionRequest != null)
            {
                // One request at a time: Android answers another with empty results.
                activity.OnRequestPermissionsResult(requestCode, new string[0], new Permission[0]);
                return;
            }
            Os.PermissionRequest = (activity, permissions, requestCode);
            if (!Array.Exists(permissions, Os.Asks)) Os.AnswerPermissionRequest(false);
        }

        // True after the user denied the permission without "don't ask again".
        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) =>
            !Os.GrantedPermissions.Contains(permission) && Os.DeniedPermissions.TryGetValue(permission, out bool never) && !never;
    }

    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager supportFragmentManager;
        public FragmentManager SupportFragmentManager => supportFragmentManager ?? (supportFragmentManager = new FragmentManager());
    }

    // The fragments added to an activity or to a parent fragment.
    public class FragmentManager : Java.Lang.Object
    {
        internal readonly List<Fragment> added = new List<Fragment>();
        internal FragmentManager() { }

        public IList<Fragment> Fragments => new List<Fragment>(added);
    }

    public class Fragment : Java.Lang.Object
    {
        FragmentManager childFragmentManager;
        internal bool isAdded, isHidden;

        public FragmentActivity Activity { get; internal set; }
        public Bundle Arguments { get; set; }
        public FragmentManager ChildFragmentManager => childFragmentManager ?? (childFragmentManager = new FragmentManager());
        public bool HasOptionsMenu { get; set; }
        public virtual bool UserVisibleHint { get; set; } = true;
        public Android.Views.View View { get; internal set; }   // (View alone names the namespace Android.Support.V4.View here)

        // Added, not hidden, and its view shown in an attached window.
        public bool IsVisible => isAdded && !isHidden && View?.WindowToken != null && View.Visibility == ViewStates.Visible;

        public Resources Resources => (Activity ?? throw new InvalidOperationException("Fragment " + this + " not attached to Activity")).Resources;

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnAttachFragment(Fragment childFragment) { }
    }

    // A pager adapter whose pages are fragments, added to the given manager when the pager shows them.
    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        internal readonly FragmentManager fragmentManager;
        protected FragmentPagerAdapter(FragmentManager fm) { fragmentManager = fm; }

        public abstract Fragment GetItem(int position);
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        // The colour as a packed ARGB int.
        public static int GetColor(Context context, int id) => Convert.ToInt32(context.Resources.Value(id));

        public static Permission CheckSelfPermission(Context context, string permission) => Os.GrantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;
    }

    public class FileProvider : Java.Lang.Object
    {
        // The paths XML of the provider is not read here: the file's absolute path is the URI path.
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + Android.Net.Uri.Encode(file.AbsolutePath, "/"));
    }
}

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        internal event Action changed;

        public abstract int Count { get; }
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        public void NotifyDataSetChanged() => changed?.Invoke();
    }

    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        int currentItem;

        public ViewPager(Context context, Android.Util.IAttributeSet attrs = null) : base(context, attrs) { }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                currentItem = 0;
            }
        }

        // Another page is selected only when there is an adapter with pages; the item is kept within them.
        public int CurrentItem
        {
            get => currentItem;
            set
            {
                if (adapter == null || adapter.Count <= 0) return;
                int item = Math.Clamp(value, 0, adapter.Count - 1);
                if (item == currentItem) return;
                currentItem = item;
                PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            }
        }

        public int OffscreenPageLimit { get; set; } = 1;

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }
}
