// Stands in for MvvmCross 5's binding context and fluent binding sets (MvvmCross.Binding.BindingContext,
// MvvmCross.Binding.Bindings). A context holds the view's data context (its view model) and the binding
// descriptions applied to it; making them live (reading the source path, following changes, setting the target)
// is the binding engine's work.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MvvmCross.Binding.Bindings;

namespace MvvmCross.Binding.Bindings
{
    /// <summary>Binds the target's TargetName (a property or a registered custom target) to the source path.</summary>
    public class MvxBindingDescription
    {
        public object Target { get; set; }
        public string TargetName { get; set; }
        public string SourcePath { get; set; }
    }
}

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
        IList<MvxBindingDescription> Bindings { get; }
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; }
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        public MvxBindingContext(object dataContext = null)
        {
            DataContext = dataContext;
        }

        public object DataContext { get; set; }
        public IList<MvxBindingDescription> Bindings { get; } = new List<MvxBindingDescription>();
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

        public void Apply() => _owner.BindingContext.Bindings.Add(_description);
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
