// Stands in for MvvmCross 5's Android binding context and target bindings (MvvmCross.Binding.Droid.BindingContext,
// MvvmCross.Binding.Droid.Target): layouts are inflated within a binding context (the current one while inflating).
using System;
using Android.Content;
using Android.Views;
using MvvmCross.Binding.BindingContext;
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

        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            using (new MvxBindingContextStackRegistration<IMvxAndroidBindingContext>(this))
                return LayoutInflater.Inflate(resourceId, viewGroup, attachToRoot);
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
}
