// Stand-in for Mono.Android (Android.Views, Android.Views.InputMethods): only the members EvroDex calls. Views keep
// their state and tree; nothing is measured or drawn here, so drawing calls keep no state. Layout and menu XML
// is not inflated here yet.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum FocusSearchDirection { Backward = 1, Forward = 2 }

    [Flags]
    public enum SoftInput { StateAlwaysVisible = 5, AdjustResize = 0x10 }

    [Flags]
    public enum WindowManagerFlags { NotFocusable = 8, AltFocusableIm = 0x20000 }

    public class View : Java.Lang.Object
    {
        public const int FocusUp = 33;
        public const int FocusDown = 130;

        internal ViewGroup parent;
        internal Window window;   // set on the root of an activity's or a dialog's content while it is attached
        IOnClickListener clickListener;
        EventHandler click;

        public View(Context context, IAttributeSet attrs = null) { Context = context; }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }
        public int Id { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public bool Focusable { get; set; }
        public bool Selected { get; set; }
        public string ContentDescription { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public int MeasuredWidth { get; internal set; }
        public int MeasuredHeight { get; internal set; }

        // Visible, with every ancestor, in an attached window.
        public bool IsShown => Visibility == ViewStates.Visible && (parent != null ? parent.IsShown : window != null);

        // The token of the attached window; null when not attached.
        public IBinder WindowToken => parent != null ? parent.WindowToken : window?.token;

        // Xamarin's Click goes through the view's one click listener: adding a handler replaces a listener set
        // before, and SetOnClickListener drops the handlers.
        public event EventHandler Click
        {
            add
            {
                clickListener = null;
                click += value;
                Clickable = true;
            }
            remove { click -= value; }
        }

        public void SetOnClickListener(IOnClickListener l)
        {
            click = null;
            clickListener = l;
            Clickable = true;
        }

        // Calls the click listener; false when there is none.
        public virtual bool PerformClick()
        {
            if (clickListener == null && click == null) return false;
            clickListener?.OnClick(this);
            click?.Invoke(this, EventArgs.Empty);
            return true;
        }

        public View FindViewById(int id) => id == -1 ? null : Find(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        internal virtual View Find(int id) => Id == id ? this : null;

        public void Invalidate() { }
        public void SetWillNotDraw(bool willNotDraw) { }
        public void SetBackgroundColor(Color color) { }
        public void SetBackgroundResource(int resid) { }
        protected virtual void OnDraw(Canvas canvas) { }

        internal virtual void AddFocusables(List<View> views)
        {
            if (Visibility == ViewStates.Visible && Focusable && Enabled) views.Add(this);
        }

        public interface IOnClickListener
        {
            void OnClick(View v);
        }
    }

    public abstract class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public void AddView(View child)
        {
            if (child.parent != null) throw new InvalidOperationException("The specified child already has a parent.");
            child.parent = this;
            children.Add(child);
        }

        internal override View Find(int id)
        {
            if (Id == id) return this;
            foreach (var child in children)
                if (child.Find(id) is View found) return found;
            return null;
        }

        internal override void AddFocusables(List<View> views)
        {
            if (Visibility != ViewStates.Visible) return;
            base.AddFocusables(views);
            foreach (var child in children) child.AddFocusables(views);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    public class Window : Java.Lang.Object
    {
        internal readonly IBinder token = new Binder();
        internal WindowManagerFlags flags;
        internal SoftInput softInputMode;
        internal Window() { }

        // The window's theme attributes: those its style sets (none is read here yet).
        public TypedArray WindowStyle { get; } = new TypedArray();

        public void AddFlags(WindowManagerFlags flags) => this.flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => this.flags &= ~flags;
        public void SetSoftInputMode(SoftInput mode) => softInputMode = mode;
    }

    public sealed class FocusFinder : Java.Lang.Object
    {
        FocusFinder() { }
        public static FocusFinder Instance { get; } = new FocusFinder();

        // The next (or previous) focusable view in tree order, wrapping round at the ends as Android does.
        public View FindNextFocus(ViewGroup root, View focused, FocusSearchDirection direction)
        {
            var views = new List<View>();
            root.AddFocusables(views);
            if (views.Count == 0) return null;
            int index = views.LastIndexOf(focused);
            if (direction == FocusSearchDirection.Forward) return index >= 0 && index + 1 < views.Count ? views[index + 1] : views[0];
            return index > 0 ? views[index - 1] : views[views.Count - 1];
        }
    }

    public interface IMenu { }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        internal readonly Context context;
        internal LayoutInflater(Context context) { this.context = context; }

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => throw new NotImplementedException("Layout XML is not inflated here yet.");
    }

    public class MenuInflater : Java.Lang.Object
    {
        internal MenuInflater(Context context) { }

        public void Inflate(int menuRes, IMenu menu) => throw new NotImplementedException("Menu XML is not inflated here yet.");
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    public sealed class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();
        internal View servedView;   // the view the soft keyboard is shown for
        InputMethodManager() { }

        public bool ShowSoftInput(View view, int flags)
        {
            if (!view.IsShown) return false;
            servedView = view;
            return true;
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            if (servedView == null || servedView.WindowToken != windowToken) return false;
            servedView = null;
            return true;
        }
    }
}
