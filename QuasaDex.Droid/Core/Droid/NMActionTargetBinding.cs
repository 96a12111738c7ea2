using System;
using MvvmCross.Binding.Bindings.Target;

namespace QuasaDex.Core.Droid
{
    /// <summary>
    /// Binds an Action&lt;object&gt;: setting the value runs the action with it.
    /// </summary>
    public class NMActionTargetBinding : IMvxTargetBinding
    {
        private readonly Action<object> _action;

        public NMActionTargetBinding(Action<object> action)
        {
            _action = action;
        }

        public Type TargetType => typeof(object);

        public void SetValue(object value)
        {
            _action(value);
        }
    }
}
