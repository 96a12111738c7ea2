// Stands in for MvvmCross 5's Android binding context and target bindings (MvvmCross.Binding.Droid.BindingContext,
// MvvmCross.Binding.Droid.Target): layouts are inflated within a binding context (the current one while inflating),
// their MvxBind attributes bound in it; the Android targets that are no plain view property.
using System;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Binding.Droid.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        LayoutInflater LayoutInflater { get; set; }
        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot);
    }

    /// <summary>An owner (activity, fragment) whose BindingContext is an IMvxAndroidBindingContext.</summary>
    public interface IMvxAndroidBindingContextOwner : IMvxBindingContextOwner
    {
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        private readonly Context _context;
        private LayoutInflater _layoutInflater;

        public MvxAndroidBindingContext(Context context, object dataContext = null) : base(dataContext)
        {
            _context = context;
        }

        /// <summary>The one set (a fragment sets the inflater it is given), else the context's.</summary>
        public LayoutInflater LayoutInflater
        {
            get => _layoutInflater ?? (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            set => _layoutInflater = value;
        }

        /// <summary>Inflates with the binding factory on the inflater, so the layout's MvxBind bind within this context.</summary>
        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            using (new MvxBindingContextStackRegistration<IMvxAndroidBindingContext>(this))
                return MvxBindingLayoutInflaterFactory.Install(LayoutInflater).Inflate(resourceId, viewGroup, attachToRoot);
        }
    }

    /// <summary>
    /// The inflater's factory: while a binding context is current, it creates each view that has local:MvxBind (as the
    /// inflater would) and registers its bindings in that context. Other views it leaves to the inflater.
    /// </summary>
    public sealed class MvxBindingLayoutInflaterFactory : Java.Lang.Object, LayoutInflater.IFactory2
    {
        public const string ResAutoNamespace = "http://schemas.android.com/apk/res-auto";
        private static readonly string[] Prefixes = { "android.widget.", "android.webkit.", "android.app.", "android.view." };
        private readonly LayoutInflater _inflater;

        private MvxBindingLayoutInflaterFactory(LayoutInflater inflater)
        {
            _inflater = inflater;
        }

        /// <summary>The inflater itself once it has the factory; a clone with it when the inflater has another factory.</summary>
        public static LayoutInflater Install(LayoutInflater inflater)
        {
            if (inflater.Factory2 is MvxBindingLayoutInflaterFactory)
                return inflater;
            if (inflater.Factory != null)
                inflater = inflater.CloneInContext(inflater.Context);
            inflater.Factory2 = new MvxBindingLayoutInflaterFactory(inflater);
            return inflater;
        }

        public View OnCreateView(View parent, string name, Context context, IAttributeSet attrs)
        {
            var bindingContext = MvxBindingContextStackRegistration<IMvxAndroidBindingContext>.Current;
            var bindText = attrs.GetAttributeValue(ResAutoNamespace, "MvxBind");
            if (bindingContext == null || string.IsNullOrWhiteSpace(bindText))
                return null;
            var view = CreateView(name, attrs);
            foreach (var description in MvxBindingDescriptionParser.Parse(view, bindText))
                bindingContext.RegisterBinding(description);
            return view;
        }

        public View OnCreateView(string name, Context context, IAttributeSet attrs) => OnCreateView(null, name, context, attrs);

        /// <summary>A name without a package is looked for in Android's view packages, as the inflater does.</summary>
        private View CreateView(string name, IAttributeSet attrs)
        {
            if (name.Contains('.'))
                return _inflater.CreateView(name, null, attrs);
            foreach (var prefix in Prefixes)
            {
                try
                {
                    return _inflater.CreateView(name, prefix, attrs);
                }
                catch (Java.Lang.ClassNotFoundException) when (prefix != Prefixes[Prefixes.Length - 1])
                {
                }
            }
            return null;
        }
    }

    public static class MvxAndroidBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxAndroidBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
        {
            return owner.BindingInflate(resourceId, viewGroup, viewGroup != null);
        }

        public static View BindingInflate(this IMvxAndroidBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            return ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup, attachToRoot);
        }
    }
}

namespace MvvmCross.Binding.Droid.Target
{
    /// <summary>A custom target binding on an Android view: SetValue hands the value to SetValueImpl with the target.</summary>
    public abstract class MvxAndroidTargetBinding : IMvxTargetBinding
    {
        protected MvxAndroidTargetBinding(object target)
        {
            Target = target;
        }

        protected object Target { get; }

        public abstract Type TargetType { get; }

        public void SetValue(object value) => SetValueImpl(Target, value);

        protected abstract void SetValueImpl(object target, object value);
    }

    /// <summary>Click: a click runs the bound command if it can execute.</summary>
    public class MvxViewClickBinding : MvxAndroidTargetBinding
    {
        private ICommand _command;

        public MvxViewClickBinding(View view) : base(view)
        {
            view.Click += (sender, e) =>
            {
                if (_command != null && _command.CanExecute(null))
                    _command.Execute(null);
            };
        }

        public override Type TargetType => typeof(ICommand);

        protected override void SetValueImpl(object target, object value) => _command = (ICommand)value;
    }

    /// <summary>DrawableId: the image view shows the drawable of that resource id.</summary>
    public class MvxImageViewDrawableTargetBinding : MvxAndroidTargetBinding
    {
        public MvxImageViewDrawableTargetBinding(ImageView view) : base(view)
        {
        }

        public override Type TargetType => typeof(int);

        protected override void SetValueImpl(object target, object value) => ((ImageView)target).SetImageResource((int)value);
    }
}
