// Stand-in for Mono.Android (Android.Views, Android.Views.InputMethods, Android.Util): only the members EvroDex
// calls. Views keep their state and tree; nothing is measured or drawn here, so drawing calls keep no state. A view
// is attached while its window (an activity's or a dialog's) is; a layout request runs the view's layout pass (a
// list's rows, a pager's pages) from the main thread's queue while it is attached, as Android's traversal does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.StandIn;
using Android.Util;
using Android.Widget;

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
        internal Window window;   // the window it is attached to, or null
        bool needsLayout;
        IOnClickListener clickListener;
        EventHandler click;

        // The standard attributes of a layout are read here: id, visibility, enabled, clickable, focusable.
        public View(Context context, IAttributeSet attrs = null)
        {
            Context = context;
            if (attrs.Android("id") is string id) Id = context.Resources.IdOf(id);
            if (attrs.Android("visibility") is string visibility) Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (attrs.Android("enabled") is string enabled) Enabled = context.Resources.ResolveBool(enabled);
            if (attrs.Android("clickable") is string clickable) Clickable = context.Resources.ResolveBool(clickable);
            if (attrs.Android("focusable") is string focusable) Focusable = context.Resources.ResolveBool(focusable);
        }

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
        public bool IsShown => Visibility == ViewStates.Visible && window != null && (parent == null || parent.IsShown);

        // The token of the attached window; null when not attached.
        public IBinder WindowToken => window?.token;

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

        // Its layout pass runs from the main thread's queue once it is attached.
        internal void RequestLayout()
        {
            needsLayout = true;
            if (window != null) Os.Post(RunLayout);
        }

        void RunLayout()
        {
            if (!needsLayout || window == null) return;
            needsLayout = false;
            Layout();
        }

        internal virtual void Layout() { }

        internal virtual void DispatchAttached(Window window)
        {
            this.window = window;
            OnAttached();
            if (needsLayout) Os.Post(RunLayout);
        }

        internal virtual void DispatchDetached()
        {
            window = null;
            OnDetached();
        }

        internal virtual void OnAttached() { }
        internal virtual void OnDetached() { }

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
            if (child.parent != null) throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.parent = this;
            children.Add(child);
            if (window != null) child.DispatchAttached(window);
        }

        public void RemoveView(View view)
        {
            if (!children.Remove(view)) return;
            view.parent = null;
            if (view.window != null) view.DispatchDetached();
        }

        public void RemoveAllViews()
        {
            foreach (var child in children.ToList()) RemoveView(child);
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

        internal override void DispatchAttached(Window window)
        {
            base.DispatchAttached(window);
            foreach (var child in children.ToList()) child.DispatchAttached(window);
        }

        internal override void DispatchDetached()
        {
            base.DispatchDetached();
            foreach (var child in children.ToList()) child.DispatchDetached();
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    // An activity's or a dialog's window: its content goes into the decor (Android's android.R.id.content frame).
    public class Window : Java.Lang.Object
    {
        internal readonly IBinder token = new Android.OS.Binder();
        internal readonly FrameLayout decor;

        internal Window(Context context) { decor = new FrameLayout(context); }

        // The window's theme attributes (R.styleable.Window indexes) that the activity's theme sets.
        public TypedArray WindowStyle { get; } = new TypedArray();

        public void AddFlags(WindowManagerFlags flags) { }
        public void ClearFlags(WindowManagerFlags flags) { }
        public void SetSoftInputMode(SoftInput mode) { }

        internal void SetContent(View view)
        {
            decor.RemoveAllViews();
            if (view != null) decor.AddView(view);
        }

        internal void Attach() => decor.DispatchAttached(this);
        internal void Detach() => decor.DispatchDetached();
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

    // An options menu: its items as the menu XML lists them.
    sealed class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> items = new List<MenuItem>();
    }

    sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        public int ItemId { get; internal set; }
        internal string title;
        internal bool visible = true, enabled = true;
    }

    public class InflateException : Util.AndroidRuntimeException
    {
        public InflateException(string message, Exception cause = null) : base(message, cause) { }
    }

    // Builds views from the app's layout XML (res/layout/<name>.xml), as Android's phone inflater does. For each
    // element it first asks its factories: Factory2.OnCreateView(parent, name, context, attrs), or
    // Factory.OnCreateView(name, context, attrs) for one that is no IFactory2. When they give null it creates the
    // view itself: a short name through OnCreateView(parent, name, attrs), which tries CreateView(name, prefix,
    // attrs) with the prefixes "android.widget.", "android.webkit.", "android.app." and last "android.view."; a
    // full name through CreateView(name, null, attrs). CreateView finds the class prefix + name among the loaded
    // assemblies' views, the namespace compared whatever its case (so android.support.v7.widget.RecyclerView,
    // mvvmcross.droid.support.v7.recyclerview.MvxRecyclerView, MvvmCross.Droid...MvxRecyclerView and
    // evrodex.ui.droid.SegmentedControlWidget all name their C# classes; a [Register] name counts too), constructs
    // it with (Context, IAttributeSet), else (Context), or throws Java.Lang.ClassNotFoundException. The attribute
    // set gives each attribute of the element as written, GetAttributeValue(namespace, name) with a null namespace
    // matching any (layouts write local:MvxBind in http://schemas.android.com/apk/res-auto); the view's constructor
    // reads the standard android: attributes. A factory can be set once on an inflater (a second set throws, as in
    // Android); CloneInContext gives an inflater with the same factories, on which one more can be set, asked first.
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly string[] Prefixes = { "android.widget.", "android.webkit.", "android.app." };
        static Dictionary<string, Type> viewTypes;
        static readonly Dictionary<string, XElement> layouts = new Dictionary<string, XElement>();   // by file, parsed once (inflating only reads them)
        readonly List<IFactory> factories;
        bool factorySet;

        protected LayoutInflater(Context context)
        {
            Context = context;
            factories = new List<IFactory>();
        }

        protected LayoutInflater(LayoutInflater original, Context newContext)
        {
            Context = newContext;
            factories = new List<IFactory>(original.factories);
        }

        internal static LayoutInflater Create(Context context) => new LayoutInflater(context);

        public Context Context { get; }

        public IFactory Factory
        {
            get => factories.FirstOrDefault();
            set
            {
                if (factorySet) throw new InvalidOperationException("A factory has already been set on this LayoutInflater");
                factorySet = true;
                factories.Insert(0, value);
            }
        }

        public IFactory2 Factory2
        {
            get => factories.FirstOrDefault() as IFactory2;
            set => Factory = value;
        }

        public virtual LayoutInflater CloneInContext(Context newContext) => new LayoutInflater(this, newContext);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var file = Context.Resources.FileOf(resource, "layout");
            XElement element;
            lock (layouts)
                if (!layouts.TryGetValue(file, out element)) layouts[file] = element = XDocument.Load(file, LoadOptions.SetLineInfo).Root;
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(root, element, file);
                return root;
            }
            var view = CreateViewFromTag(root, element, file);
            InflateChildren(view, element, file);
            if (root == null || !attachToRoot) return view;
            root.AddView(view);
            return root;
        }

        void InflateChildren(View parent, XElement element, string file)
        {
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName == "requestFocus") continue;
                var group = parent as ViewGroup ?? throw new InflateException(Position(file, child) + ": " + parent.GetType().Name + " is no ViewGroup");
                if (child.Name.LocalName == "include")
                {
                    int count = group.ChildCount;
                    Inflate(Context.Resources.IdOf((string)child.Attribute("layout")), group, true);
                    if (child.Attributes().FirstOrDefault(a => a.Name.LocalName == "id") is XAttribute id && group.ChildCount == count + 1) group.GetChildAt(count).Id = Context.Resources.IdOf(id.Value);
                    continue;
                }
                var view = CreateViewFromTag(group, child, file);
                InflateChildren(view, child, file);
                group.AddView(view);
            }
        }

        View CreateViewFromTag(View parent, XElement element, string file)
        {
            string name = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
            var attrs = new XmlAttributeSet(element, Position(file, element));
            try
            {
                View view = null;
                foreach (var factory in factories)
                    if ((view = factory is IFactory2 factory2 ? factory2.OnCreateView(parent, name, Context, attrs) : factory.OnCreateView(name, Context, attrs)) != null) break;
                return view ?? (name.Contains('.') ? CreateView(name, null, attrs) : OnCreateView(parent, name, attrs));
            }
            catch (Exception e) when (!(e is InflateException))
            {
                throw new InflateException(attrs.PositionDescription + ": Error inflating class " + name, e);
            }
        }

        static string Position(string file, XElement element) => "Binary XML file " + Path.GetFileName(file) + " line #" + ((System.Xml.IXmlLineInfo)element).LineNumber;

        protected virtual View OnCreateView(View parent, string name, IAttributeSet attrs) => OnCreateView(name, attrs);

        protected virtual View OnCreateView(string name, IAttributeSet attrs)
        {
            foreach (var prefix in Prefixes)
                try { return CreateView(name, prefix, attrs); }
                catch (Java.Lang.ClassNotFoundException) { }
            return CreateView(name, "android.view.", attrs);
        }

        public View CreateView(string name, string prefix, IAttributeSet attrs)
        {
            var fullName = prefix + name;
            if (!ViewTypes().TryGetValue(fullName, out var type)) throw new Java.Lang.ClassNotFoundException("Didn't find class \"" + fullName + "\"");
            var constructor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            var arguments = constructor != null ? new object[] { Context, attrs } : new object[] { Context };
            constructor ??= type.GetConstructor(new[] { typeof(Context) }) ?? throw new InflateException(attrs.PositionDescription + ": " + fullName + " has no constructor (Context, IAttributeSet)");
            return (View)constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        // The views of the loaded assemblies and those they reference, by full name and [Register] name.
        static Dictionary<string, Type> ViewTypes()
        {
            lock (Prefixes)
            {
                if (viewTypes != null) return viewTypes;
                viewTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                var assemblies = new HashSet<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
                for (var pending = new Queue<Assembly>(assemblies); pending.Count > 0;)
                    foreach (var reference in pending.Dequeue().GetReferencedAssemblies())
                    {
                        try
                        {
                            var assembly = Assembly.Load(reference);
                            if (assemblies.Add(assembly)) pending.Enqueue(assembly);
                        }
                        catch (IOException) { }
                    }
                foreach (var assembly in assemblies)
                {
                    Type[] types;
                    try { types = assembly.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var type in types.Where(t => t.IsSubclassOf(typeof(View)) && !t.IsAbstract && !t.ContainsGenericParameters))
                    {
                        viewTypes.TryAdd(type.FullName, type);
                        if (type.GetCustomAttribute<RegisterAttribute>(false) is RegisterAttribute register) viewTypes.TryAdd(register.Name.Replace('/', '.'), type);
                    }
                }
                return viewTypes;
            }
        }

        public interface IFactory
        {
            View OnCreateView(string name, Context context, IAttributeSet attrs);
        }

        public interface IFactory2 : IFactory
        {
            View OnCreateView(View parent, string name, Context context, IAttributeSet attrs);
        }
    }

    // Builds an options menu from res/menu/<name>.xml: its items (in groups too), ids and titles.
    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;
        internal MenuInflater(Context context) { this.context = context; }

        public void Inflate(int menuRes, IMenu menu)
        {
            var resources = context.Resources;
            foreach (var item in XDocument.Load(resources.FileOf(menuRes, "menu")).Root.Descendants("item"))
            {
                var attrs = new XmlAttributeSet(item, null);
                ((Menu)menu).items.Add(new MenuItem
                {
                    ItemId = attrs.Android("id") is string id ? resources.IdOf(id) : 0,
                    title = resources.ResolveText(attrs.Android("title")),
                    visible = attrs.Android("visible") is not string visible || resources.ResolveBool(visible),
                    enabled = attrs.Android("enabled") is not string enabled || resources.ResolveBool(enabled)
                });
            }
        }
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
        int AttributeCount { get; }
        string PositionDescription { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceURI, string name);
    }

    // The attributes of a layout element as written, its namespace declarations left out.
    sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly XAttribute[] attributes;

        internal XmlAttributeSet(XElement element, string position)
        {
            attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
            PositionDescription = position;
        }

        public int AttributeCount => attributes.Length;
        public string PositionDescription { get; }
        public string GetAttributeName(int index) => attributes[index].Name.LocalName;
        public string GetAttributeValue(int index) => attributes[index].Value;
        public string GetAttributeValue(string namespaceURI, string name) => attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceURI == null || a.Name.NamespaceName == namespaceURI))?.Value;
    }

    static class AttributeSets
    {
        internal const string AndroidNamespace = "http://schemas.android.com/apk/res/android";

        // The android: attribute as written, or null (also for no attribute set).
        internal static string Android(this IAttributeSet attrs, string name) => attrs?.GetAttributeValue(AndroidNamespace, name);
    }

    public class AndroidRuntimeException : Exception
    {
        public AndroidRuntimeException(string message, Exception cause = null) : base(message, cause) { }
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
