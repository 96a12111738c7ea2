// Stands in for MvvmCross 5's static Mvx service locator (MvvmCross.Platform): a thread-safe IoC container
// with constructor injection, and the tagged trace calls that write through the registered IMvxTrace.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Platform
{
    public static class Mvx
    {
        // interface -> factory; a singleton's factory returns the same lazily built instance each time
        private static readonly ConcurrentDictionary<Type, Func<object>> Registrations = new ConcurrentDictionary<Type, Func<object>>();

        public static void RegisterType<TInterface, TType>() where TInterface : class where TType : class, TInterface
        {
            Registrations[typeof(TInterface)] = () => IocConstruct(typeof(TType));
        }

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
        {
            var instance = new Lazy<object>(() => IocConstruct(typeof(TType)), LazyThreadSafetyMode.ExecutionAndPublication);
            Registrations[typeof(TInterface)] = () => instance.Value;
        }

        public static void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class
        {
            Registrations[typeof(TInterface)] = () => instance;
        }

        private static bool CanResolve(Type type) => Registrations.ContainsKey(type);

        public static T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        /// <summary>False (and null) when nothing is registered for T.</summary>
        public static bool TryResolve<T>(out T resolved) where T : class
        {
            resolved = CanResolve(typeof(T)) ? Resolve<T>() : null;
            return resolved != null;
        }

        private static object Resolve(Type type)
        {
            // This stub throws InvalidOperationException. MvvmCross reports an unresolvable type
            // with MvxIoCResolveException.
            if (!Registrations.TryGetValue(type, out var factory))
                throw new InvalidOperationException("Mvx: nothing is registered for " + type.FullName);
            return factory();
        }

        /// <summary>Builds the type through its greediest public constructor whose parameters all resolve.</summary>
        public static object IocConstruct(Type type)
        {
            var constructor = type.GetConstructors()
                .Where(c => c.GetParameters().All(p => CanResolve(p.ParameterType)))
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault();
            if (constructor == null)
                throw new InvalidOperationException("Mvx: no constructor of " + type.FullName + " can be resolved");
            var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            return constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        public static void TaggedTrace(string tag, string message, params object[] args) => Write(MvxTraceLevel.Diagnostic, tag, message, args);

        public static void TaggedWarning(string tag, string message, params object[] args) => Write(MvxTraceLevel.Warning, tag, message, args);

        public static void TaggedError(string tag, string message, params object[] args) => Write(MvxTraceLevel.Error, tag, message, args);

        public static void Error(string message, params object[] args) => Write(MvxTraceLevel.Error, "mvx", message, args);

        private static void Write(MvxTraceLevel level, string tag, string message, object[] args)
        {
            if (Registrations.TryGetValue(typeof(IMvxTrace), out var trace))
                ((IMvxTrace)trace()).Trace(level, tag, message, args);
        }
    }
}
