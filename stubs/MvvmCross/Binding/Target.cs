// Stands in for MvvmCross 5's target bindings and their factories (MvvmCross.Binding.Bindings.Target(.Construction)):
// a target binding sets one target's value; a registry finds the factory for a target's type and target name.
using System;
using System.Collections.Generic;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Binding.Bindings.Target
{
    public interface IMvxTargetBinding
    {
        Type TargetType { get; }
        void SetValue(object value);
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxPluginTargetBindingFactory
    {
        IEnumerable<(Type TargetType, string TargetName)> SupportedTypes { get; }
        IMvxTargetBinding CreateBinding(object target, string targetName);
    }

    /// <summary>A target name ("fake property") for views of type TTarget, bound by the given binding.</summary>
    public class MvxCustomBindingFactory<TTarget> : IMvxPluginTargetBindingFactory where TTarget : class
    {
        private readonly string _targetFakePropertyName;
        private readonly Func<TTarget, IMvxTargetBinding> _targetBindingCreator;

        public MvxCustomBindingFactory(string targetFakePropertyName, Func<TTarget, IMvxTargetBinding> targetBindingCreator)
        {
            _targetFakePropertyName = targetFakePropertyName;
            _targetBindingCreator = targetBindingCreator;
        }

        public IEnumerable<(Type TargetType, string TargetName)> SupportedTypes => new[] { (typeof(TTarget), _targetFakePropertyName) };

        public IMvxTargetBinding CreateBinding(object target, string targetName) => target is TTarget typed ? _targetBindingCreator(typed) : null;
    }

    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterFactory(IMvxPluginTargetBindingFactory factory);

        /// <summary>The binding of the factory registered for the target's type or its nearest base type; false if none.</summary>
        bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding);
    }

    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly Dictionary<(Type, string), IMvxPluginTargetBindingFactory> _factories = new Dictionary<(Type, string), IMvxPluginTargetBindingFactory>();

        public void RegisterFactory(IMvxPluginTargetBindingFactory factory)
        {
            foreach (var supported in factory.SupportedTypes)
                _factories[supported] = factory;
        }

        public bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding)
        {
            binding = null;
            for (var type = target?.GetType(); type != null && binding == null; type = type.BaseType)
            {
                if (_factories.TryGetValue((type, targetName), out var factory))
                    binding = factory.CreateBinding(target, targetName);
            }
            return binding != null;
        }
    }
}
