using System;
using Android.Content;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Droid.Platform;

namespace QuasaDex.Core.Droid
{
    /// <summary>
    /// Base of the app's setup. It adds the "Object" binding target, which hands each value of the
    /// source to an Action&lt;object&gt; bound in a fluent binding set.
    /// </summary>
    public abstract class NMAndroidSetup : MvxAndroidSetup
    {
        protected NMAndroidSetup(Context applicationContext)
            : base(applicationContext)
        {
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            base.FillTargetFactories(registry);
            registry.RegisterFactory(new MvxCustomBindingFactory<Action<object>>("Object", action => new NMActionTargetBinding(action)));
        }
    }
}
