// Stand-in for the Android support library v4 (Xamarin.Android.Support: Android.Support.V4.App, .Content, .View):
// only the members EvroDex calls. Fragments move through the library's lifecycle with their activity or parent
// fragment; transactions and a ViewPager's pages add, detach and remove them.
using System;
using System.Collections.Generic;
using System.Linq;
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
        // Os.AnswerPermissionRequest. While a prompt waits, Android answers another request with empty results.
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            if (Os.PermissionRequest != null) activity.OnRequestPermissionsResult(requestCode, new string[0], new Permission[0]);
            else Os.RequestPermissions(activity, permissions, requestCode);
        }

        // True after the user denied the permission without "don't ask again".
        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) =>
            !Os.GrantedPermissions.Contains(permission) && Os.DeniedPermissions.TryGetValue(permission, out bool never) && !never;
    }

    // Its fragments follow its lifecycle, as the support library's FragmentActivity moves them.
    public class FragmentActivity : Android.App.Activity
    {
        public FragmentActivity() { SupportFragmentManager = new FragmentManager(this, null); }

        public FragmentManager SupportFragmentManager { get; }

        public virtual void OnAttachFragment(Fragment fragment) { }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SupportFragmentManager.Dispatch(1);
        }

        protected override void OnStart()
        {
            base.OnStart();
            SupportFragmentManager.Dispatch(3);
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();
            SupportFragmentManager.Dispatch(4);
        }

        protected override void OnPause()
        {
            base.OnPause();
            SupportFragmentManager.Dispatch(3);
        }

        protected override void OnStop()
        {
            base.OnStop();
            SupportFragmentManager.Dispatch(2);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            SupportFragmentManager.Dispatch(0);
        }
    }

    // The fragments of an activity or of a parent fragment. Each moves with its host, one state at a time, through
    // Android's states (0 initializing, 1 created, 2 activity created: its view made and put in its container,
    // 3 started, 4 resumed); a detached one stays created, a removed one goes down to 0.
    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity activity;
        readonly Fragment parent;
        readonly List<Fragment> active = new List<Fragment>();   // added or detached
        internal int state;

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            this.activity = activity;
            this.parent = parent;
        }

        FragmentActivity Host => parent?.Activity ?? activity;

        public IList<Fragment> Fragments => active.Where(f => f.isAdded).ToList();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentByTag(string tag) => active.FindLast(f => f.Tag == tag);

        internal void Dispatch(int newState)
        {
            state = newState;
            foreach (var fragment in active.ToList()) Move(fragment);
        }

        internal void Add(Fragment fragment, int containerViewId, string tag)
        {
            fragment.containerId = containerViewId;
            fragment.Tag = tag;
            Attach(fragment);
        }

        internal void Attach(Fragment fragment)
        {
            fragment.isAdded = true;
            fragment.detached = false;
            if (!active.Contains(fragment)) active.Add(fragment);
            Move(fragment);
        }

        internal void Detach(Fragment fragment)
        {
            fragment.isAdded = false;
            fragment.detached = true;
            Move(fragment);
        }

        internal void Remove(Fragment fragment)
        {
            fragment.isAdded = fragment.detached = false;
            Move(fragment);
            active.Remove(fragment);
        }

        internal void SetHidden(Fragment fragment, bool hidden)
        {
            fragment.isHidden = hidden;
            if (fragment.View != null) fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            fragment.OnHiddenChanged(hidden);
        }

        void Move(Fragment f)
        {
            int target = f.isAdded ? state : f.detached ? Math.Min(state, 1) : 0;
            while (f.state < target)
                switch (f.state++)
                {
                    case 0:
                        f.manager = this;
                        f.Activity = Host;
                        if (parent != null) parent.OnAttachFragment(f);
                        else Host.OnAttachFragment(f);
                        f.OnCreate(null);
                        f.DispatchChildren(1);
                        break;
                    case 1:
                        var container = f.containerId == 0 ? null : (parent != null ? parent.View?.FindViewById(f.containerId) : Host.FindViewById(f.containerId)) as ViewGroup;
                        if (f.containerId != 0 && container == null) throw new ArgumentException("No view found for id 0x" + f.containerId.ToString("x") + " for fragment " + f.GetType().Name);
                        f.View = f.OnCreateView(Host.LayoutInflater, container, null);
                        if (f.View != null)
                        {
                            if (f.isHidden) f.View.Visibility = ViewStates.Gone;
                            container?.AddView(f.View);
                        }
                        f.OnActivityCreated(null);
                        f.DispatchChildren(2);
                        f.OnViewStateRestored(null);
                        break;
                    case 2:
                        f.OnStart();
                        f.DispatchChildren(3);
                        break;
                    case 3:
                        f.OnResume();
                        f.DispatchChildren(4);
                        break;
                }
            while (f.state > target)
                switch (f.state--)
                {
                    case 4:
                        f.DispatchChildren(3);
                        f.OnPause();
                        break;
                    case 3:
                        f.DispatchChildren(2);
                        f.OnStop();
                        break;
                    case 2:
                        f.DispatchChildren(1);
                        f.OnDestroyView();
                        if (f.View?.parent is ViewGroup viewParent) viewParent.RemoveView(f.View);
                        f.View = null;
                        break;
                    case 1:
                        f.DispatchChildren(0);
                        f.OnDestroy();
                        f.Activity = null;
                        break;
                }
        }
    }

    // Its operations run in order when it is committed: with the next message (Commit), or at once (CommitNow).
    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> operations = new List<Action>();
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Do(() => manager.Add(fragment, containerViewId, tag));
        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);

        // The fragments in the container leave, the fragment comes.
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Do(() =>
        {
            foreach (var added in manager.Fragments.Where(f => f.containerId == containerViewId)) manager.Remove(added);
            manager.Add(fragment, containerViewId, tag);
        });

        public FragmentTransaction Remove(Fragment fragment) => Do(() => manager.Remove(fragment));
        public FragmentTransaction Show(Fragment fragment) => Do(() => manager.SetHidden(fragment, false));
        public FragmentTransaction Hide(Fragment fragment) => Do(() => manager.SetHidden(fragment, true));
        public FragmentTransaction Attach(Fragment fragment) => Do(() => manager.Attach(fragment));
        public FragmentTransaction Detach(Fragment fragment) => Do(() => manager.Detach(fragment));

        public int Commit()
        {
            Os.Post(CommitNow);
            return -1;
        }

        public int CommitAllowingStateLoss() => Commit();
        public void CommitNow() => operations.ForEach(operation => operation());
        public void CommitNowAllowingStateLoss() => CommitNow();

        FragmentTransaction Do(Action operation)
        {
            operations.Add(operation);
            return this;
        }
    }

    public class Fragment : Java.Lang.Object
    {
        FragmentManager childFragmentManager;
        internal FragmentManager manager;
        internal int state, containerId;
        internal bool isAdded, isHidden, detached;

        public FragmentActivity Activity { get; internal set; }
        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }
        public bool HasOptionsMenu { get; set; }
        public virtual bool UserVisibleHint { get; set; } = true;
        public Android.Views.View View { get; internal set; }   // (View alone names the namespace Android.Support.V4.View here)

        // Made the first time it is asked for, in the fragment's state.
        public FragmentManager ChildFragmentManager => childFragmentManager ?? (childFragmentManager = new FragmentManager(null, this) { state = state });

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

        internal void DispatchChildren(int newState) => childFragmentManager?.Dispatch(newState);
    }

    // A pager adapter whose pages are fragments of the given manager, each added with the tag
    // "android:switcher:<pager id>:<position>" the first time the pager shows its page, and detached when the
    // pager lets the page go; only the pager's current page's fragment has UserVisibleHint true.
    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager fragmentManager;
        FragmentTransaction transaction;
        Fragment primary;

        protected FragmentPagerAdapter(FragmentManager fm) { fragmentManager = fm; }

        public abstract Fragment GetItem(int position);

        internal override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            transaction ??= fragmentManager.BeginTransaction();
            string tag = "android:switcher:" + container.Id + ":" + position;
            var fragment = fragmentManager.FindFragmentByTag(tag);
            if (fragment != null) transaction.Attach(fragment);
            else transaction.Add(container.Id, fragment = GetItem(position), tag);
            if (fragment != primary) fragment.UserVisibleHint = false;
            return fragment;
        }

        internal override void DestroyItem(ViewGroup container, int position, Java.Lang.Object item) => (transaction ??= fragmentManager.BeginTransaction()).Detach((Fragment)item);

        internal override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object item)
        {
            var fragment = (Fragment)item;
            if (fragment == primary) return;
            if (primary != null) primary.UserVisibleHint = false;
            fragment.UserVisibleHint = true;
            primary = fragment;
        }

        internal override void FinishUpdate(ViewGroup container)
        {
            transaction?.CommitNowAllowingStateLoss();
            transaction = null;
        }

        internal override Android.Views.View ViewOf(Java.Lang.Object item) => ((Fragment)item).View;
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

        // The pager's calls (Android's instantiateItem ... finishUpdate); a page here is a fragment's view.
        internal virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException("Required method instantiateItem was not overridden");
        internal virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object item) { }
        internal virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object item) { }
        internal virtual void FinishUpdate(ViewGroup container) { }
        internal virtual Android.Views.View ViewOf(Java.Lang.Object item) => item as Android.Views.View;
    }

    // Its layout pass makes the pages within OffscreenPageLimit of the current one (from its adapter) and lets the
    // others go, the current one the adapter's primary item; it runs when the pager is attached, when the adapter
    // changes and at once when the current page changes.
    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        int currentItem, offscreenPageLimit = 1;
        readonly SortedDictionary<int, Java.Lang.Object> items = new SortedDictionary<int, Java.Lang.Object>();

        public ViewPager(Context context, Android.Util.IAttributeSet attrs = null) : base(context, attrs) { }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.changed -= RequestLayout;
                    foreach (var item in items) adapter.DestroyItem(this, item.Key, item.Value);
                    adapter.FinishUpdate(this);
                    items.Clear();
                }
                adapter = value;
                currentItem = 0;
                if (value != null) value.changed += RequestLayout;
                RequestLayout();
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
                if (window != null) Layout();
                else RequestLayout();
                PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            }
        }

        public int OffscreenPageLimit
        {
            get => offscreenPageLimit;
            set
            {
                offscreenPageLimit = Math.Max(1, value);
                RequestLayout();
            }
        }

        // The view of the page at the position, or null when the pager has not made it.
        internal Android.Views.View PageView(int position) => items.TryGetValue(position, out var item) ? adapter.ViewOf(item) : null;

        internal override void Layout()
        {
            int count = adapter?.Count ?? 0;
            if (count == 0) return;
            currentItem = Math.Clamp(currentItem, 0, count - 1);
            for (int position = Math.Max(0, currentItem - offscreenPageLimit); position <= Math.Min(count - 1, currentItem + offscreenPageLimit); position++)
                if (!items.ContainsKey(position)) items[position] = adapter.InstantiateItem(this, position);
            foreach (var position in items.Keys.Where(p => Math.Abs(p - currentItem) > offscreenPageLimit).ToList())
            {
                adapter.DestroyItem(this, position, items[position]);
                items.Remove(position);
            }
            adapter.SetPrimaryItem(this, currentItem, items[currentItem]);
            adapter.FinishUpdate(this);
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }
}
