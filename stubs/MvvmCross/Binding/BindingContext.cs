// Stands in for MvvmCross 5's binding context and fluent binding sets (MvvmCross.Binding.BindingContext,
// MvvmCross.Binding.Bindings). A context holds the view's data context (its view model) and the live bindings
// registered in it; a new data context rebinds them all.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MvvmCross.Binding.Bindings;
using MvvmCross.Platform.Converters;

namespace MvvmCross.Binding.Bindings
{
    /// <summary>Binds the target's TargetName (a property or a registered custom target) to the source path.</summary>
    public class MvxBindingDescription
    {
        public object Target { get; set; }
        public string TargetName { get; set; }
        public string SourcePath { get; set; }
        public IMvxValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public MvxBindingMode Mode { get; set; }
    }
}

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }

        /// <summary>Makes the description live against the data context, now and after each change of it.</summary>
        void RegisterBinding(MvxBindingDescription description);

        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; }
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<MvxFullBinding> _bindings = new List<MvxFullBinding>();
        private object _dataContext;

        public MvxBindingContext(object dataContext = null)
        {
            _dataContext = dataContext;
        }

        public object DataContext
        {
            get => _dataContext;
            set
            {
                if (ReferenceEquals(_dataContext, value))
                    return;
                _dataContext = value;
                foreach (var binding in _bindings.ToList())
                    binding.DataContext = value;
            }
        }

        /// <summary>A description whose target cannot be bound is left out (with a warning), as MvvmCross does.</summary>
        public void RegisterBinding(MvxBindingDescription description)
        {
            var binding = MvxFullBinding.Create(description, _dataContext);
            if (binding != null)
                _bindings.Add(binding);
        }

        public void ClearAllBindings()
        {
            _bindings.ForEach(binding => binding.Dispose());
            _bindings.Clear();
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwner, TSource> CreateBindingSet<TOwner, TSource>(this TOwner owner)
            where TOwner : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TOwner, TSource>(owner);
        }
    }

    public class MvxFluentBindingDescriptionSet<TOwner, TSource> where TOwner : class, IMvxBindingContextOwner
    {
        private readonly TOwner _owner;
        private readonly List<Action> _applies = new List<Action>();

        public MvxFluentBindingDescriptionSet(TOwner owner)
        {
            _owner = owner;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Bind<TTarget>(TTarget target) where TTarget : class
        {
            var description = new MvxFluentBindingDescription<TTarget, TSource>(_owner, target);
            _applies.Add(description.Apply);
            return description;
        }

        public void Apply() => _applies.ForEach(apply => apply());
    }

    public class MvxFluentBindingDescription<TTarget, TSource> where TTarget : class
    {
        private readonly IMvxBindingContextOwner _owner;
        private readonly MvxBindingDescription _description = new MvxBindingDescription();

        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
        {
            _owner = owner;
            _description.Target = target;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            _description.TargetName = targetPropertyName;
            return this;
        }

        /// <summary>The source is a property path of the view model (casts are looked through): vm => vm.A.B is "A.B".</summary>
        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourcePropertyPath)
        {
            var path = new List<string>();
            var node = sourcePropertyPath.Body;
            while (node is UnaryExpression cast && (cast.NodeType == ExpressionType.Convert || cast.NodeType == ExpressionType.ConvertChecked))
                node = cast.Operand;
            for (; node is MemberExpression member; node = member.Expression)
                path.Insert(0, member.Member.Name);
            if (!(node is ParameterExpression))
                throw new ArgumentException("A binding source must be a property path: " + sourcePropertyPath);
            _description.SourcePath = string.Join(".", path);
            return this;
        }

        public void Apply() => _owner.BindingContext.RegisterBinding(_description);
    }

    /// <summary>
    /// While registered, the context is the current one: views and adapters created meanwhile (inflating a layout,
    /// a list's adapter) bind within it.
    /// </summary>
    public sealed class MvxBindingContextStackRegistration<TContext> : IDisposable
    {
        [ThreadStatic] private static Stack<TContext> _stack;

        public MvxBindingContextStackRegistration(TContext context)
        {
            (_stack ??= new Stack<TContext>()).Push(context);
        }

        /// <summary>The innermost registered context of this thread, or default when none is.</summary>
        public static TContext Current => _stack != null && _stack.Count > 0 ? _stack.Peek() : default(TContext);

        public void Dispose() => _stack.Pop();
    }
}
