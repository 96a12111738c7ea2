// Stand-in for the Android support libraries v7 AppCompat and RecyclerView and Design (Xamarin.Android.Support:
// Android.Support.V7.App, .V7.Widget, .Design.Widget): only the members EvroDex calls.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        // Null until a toolbar is set: the app's themes have no window action bar.
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) => SupportActionBar = toolbar == null ? null : new ActionBar(toolbar);
    }

    // The action bar a toolbar acts as; it shows the activity's title.
    public class ActionBar : Java.Lang.Object
    {
        internal readonly Android.Support.V7.Widget.Toolbar toolbar;
        internal bool homeAsUp;
        internal ActionBar(Android.Support.V7.Widget.Toolbar toolbar) { this.toolbar = toolbar; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => homeAsUp = showHomeAsUp;
        public void SetDisplayShowHomeEnabled(bool showHome) { }
        public void SetDisplayShowTitleEnabled(bool showTitle) { }
        public void SetHomeAsUpIndicator(int resId) { }
        public void SetHomeButtonEnabled(bool enabled) { }
    }

    public class AlertDialog : Android.App.Dialog
    {
        AlertDialog(Builder builder) : base(builder.context)
        {
            SetTitle(builder.title);
            message = builder.message;
            content = builder.view;
            cancelable = builder.cancelable;
            cancelListener = builder.cancelListener;
            items = builder.items;
            checkedItem = builder.checkedItem;
            singleChoice = builder.singleChoiceListener != null;
            itemClick = which =>
            {
                if (builder.singleChoiceListener != null) builder.singleChoiceListener.OnClick(this, which);
                else builder.itemsHandler?.Invoke(this, new DialogClickEventArgs(which));
            };
            buttonTexts[0] = builder.positiveText;
            buttonClicks[0] = () => builder.positiveHandler?.Invoke(this, new DialogClickEventArgs((int)DialogButtonType.Positive));
            buttonTexts[1] = builder.negativeText;
            buttonClicks[1] = () => builder.negativeHandler?.Invoke(this, new DialogClickEventArgs((int)DialogButtonType.Negative));
        }

        // Null until the dialog is first shown; a button that was not set is there, but gone.
        public Button GetButton(int whichButton) => whichButton == (int)DialogButtonType.Positive ? buttons[0] : whichButton == (int)DialogButtonType.Negative ? buttons[1] : null;

        public class Builder : Java.Lang.Object
        {
            internal readonly Context context;
            internal string title, message, positiveText, negativeText;
            internal EventHandler<DialogClickEventArgs> positiveHandler, negativeHandler, itemsHandler;
            internal string[] items;
            internal int checkedItem = -1;
            internal IDialogInterfaceOnClickListener singleChoiceListener;
            internal View view;
            internal bool cancelable = true;
            internal IDialogInterfaceOnCancelListener cancelListener;

            public Builder(Context context) { this.context = context; }

            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetView(View view) { this.view = view; return this; }
            public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener onCancelListener) { cancelListener = onCancelListener; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { positiveText = text; positiveHandler = handler; return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { negativeText = text; negativeHandler = handler; return this; }

            // A list whose item click calls the handler and dismisses the dialog.
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { this.items = items; itemsHandler = handler; return this; }

            // A list with one checked item; a click checks the item and calls the listener, the dialog stays.
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, IDialogInterfaceOnClickListener listener)
            {
                this.items = items;
                this.checkedItem = checkedItem;
                singleChoiceListener = listener;
                return this;
            }

            public AlertDialog Create() => new AlertDialog(this);
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    // Its layout pass asks the adapter for every row (ItemCount, GetItemViewType, OnCreateViewHolder for a type it
    // holds no spare row of, OnBindViewHolder) and keeps the rows as its children; it runs when the recycler view
    // is attached and whenever the adapter, its data or the layout manager change. Without a layout manager there
    // is no layout, and no row, as in Android.
    public class RecyclerView : ViewGroup
    {
        Adapter adapter;
        LayoutManager layout;
        internal readonly List<ViewHolder> holders = new List<ViewHolder>();   // the rows on screen
        internal readonly List<ItemDecoration> decorations = new List<ItemDecoration>();

        public RecyclerView(Context context, IAttributeSet attrs = null) : base(context, attrs) { RequestLayout(); }

        public Adapter GetAdapter() => adapter;

        public void SetAdapter(Adapter adapter)
        {
            if (this.adapter != null) this.adapter.changed -= RequestLayout;
            this.adapter = adapter;
            if (adapter != null) adapter.changed += RequestLayout;
            RequestLayout();
        }

        public void AddItemDecoration(ItemDecoration decor) => decorations.Add(decor);

        // -1 (NO_POSITION) for a view that is not a row on screen.
        public int GetChildAdapterPosition(View child) => holders.Find(holder => holder.ItemView == child)?.position ?? -1;

        public void SetLayoutManager(LayoutManager layout)
        {
            if (this.layout != null)
            {
                if (window != null) this.layout.OnDetachedFromWindow(this, new Recycler());
                this.layout.recyclerView = null;
            }
            this.layout = layout;
            if (layout != null)
            {
                layout.recyclerView = this;
                if (window != null) layout.OnAttachedToWindow(this);
            }
            RequestLayout();
        }

        internal override void OnAttached() => layout?.OnAttachedToWindow(this);
        internal override void OnDetached() => layout?.OnDetachedFromWindow(this, new Recycler());

        internal override void Layout()
        {
            var spare = new List<ViewHolder>(holders);
            holders.Clear();
            RemoveAllViews();
            if (layout == null || adapter == null) return;
            for (int position = 0; position < adapter.ItemCount; position++)
            {
                int type = adapter.GetItemViewType(position);
                var holder = spare.Find(h => h.ItemViewType == type);
                if (holder != null) spare.Remove(holder);
                else
                {
                    holder = adapter.OnCreateViewHolder(this, type);
                    holder.ItemViewType = type;
                }
                holder.position = position;
                adapter.OnBindViewHolder(holder, position);
                holders.Add(holder);
                AddView(holder.ItemView);
            }
            foreach (var holder in holders)
                foreach (var decoration in decorations) decoration.GetItemOffsets(new Rect(), holder.ItemView, this, new State());
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal event Action changed;

            public abstract int ItemCount { get; }
            public virtual int GetItemViewType(int position) => 0;
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public void NotifyDataSetChanged() => changed?.Invoke();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            internal int position = -1;
            public ViewHolder(View itemView) { ItemView = itemView; }
            public View ItemView { get; }
            public int ItemViewType { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView recyclerView;

            protected LayoutManager() { }
            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public int ItemCount => recyclerView?.adapter?.ItemCount ?? 0;

            // The row's position; -1 for a view that is not a row on screen.
            public int GetPosition(View view) => recyclerView?.GetChildAdapterPosition(view) ?? -1;

            // The row holding the view, or null when the view is not in this recycler view.
            public View FindContainingItemView(View view)
            {
                if (recyclerView == null) return null;
                for (var v = view; v != null; v = v.parent)
                    if (v.parent == recyclerView) return v;
                return null;
            }

            public virtual void OnAttachedToWindow(RecyclerView view) { }
            public virtual void OnDetachedFromWindow(RecyclerView view, Recycler recycler) { }
            public virtual View OnInterceptFocusSearch(View focused, int direction) => null;
        }

        public sealed class Recycler : Java.Lang.Object
        {
            internal Recycler() { }
        }

        // Offsets the rows' bounds; by default by nothing.
        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) => outRect.Left = outRect.Top = outRect.Right = outRect.Bottom = 0;
        }

        // The state of a layout pass.
        public class State : Java.Lang.Object { }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public LinearLayoutManager(Context context) { }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        // The span count and orientation of the layout attributes are not read here: the defaults hold.
        public GridLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context) { }

        public GridLayoutManager(Context context, int spanCount) : base(context) { }

        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { }
    }
}

namespace Android.Support.Design.Widget
{
    // Its tabs follow the pages of the view pager it is set up with; the pager's current page is the selected tab.
    public class TabLayout : ViewGroup
    {
        readonly List<Tab> tabs = new List<Tab>();
        Android.Support.V4.View.ViewPager viewPager;
        Android.Support.V4.View.PagerAdapter adapter;

        public TabLayout(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public int TabCount => tabs.Count;
        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;
        internal int SelectedTab => viewPager?.CurrentItem ?? -1;

        public void SetupWithViewPager(Android.Support.V4.View.ViewPager viewPager)
        {
            if (adapter != null) adapter.changed -= Populate;
            this.viewPager = viewPager;
            adapter = viewPager?.Adapter;
            if (adapter != null) adapter.changed += Populate;
            Populate();
        }

        // A tap on a tab selects the pager's page.
        internal void Select(int index) => viewPager.CurrentItem = index;

        // New tabs, one per page, as Android rebuilds them when the pages change.
        void Populate()
        {
            tabs.Clear();
            for (int i = 0; i < (adapter?.Count ?? 0); i++) tabs.Add(new Tab(i));
        }

        public sealed class Tab : Java.Lang.Object
        {
            internal readonly int position;
            internal int icon;
            internal Tab(int position) { this.position = position; }

            public Tab SetIcon(int resId)
            {
                icon = resId;
                return this;
            }
        }
    }

    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
        public string Error { get; set; }
    }
}
