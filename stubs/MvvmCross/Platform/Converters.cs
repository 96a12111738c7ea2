// Stands in for MvvmCross 5's value converters (MvvmCross.Platform.Converters), used by the bindings, and their
// registry, which the bindings look converters up in by name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace MvvmCross.Platform.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
    }

    /// <summary>Typed converter; a value that is not a TFrom (null included) is converted as default(TFrom).</summary>
    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        object IMvxValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value is TFrom from ? from : default(TFrom), targetType, parameter, culture);
        }

        protected abstract TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture);
    }

    public interface IMvxValueConverterLookup
    {
        /// <summary>The converter of that name; null if none.</summary>
        IMvxValueConverter Find(string converterName);
    }

    /// <summary>
    /// The converters of the given assemblies: one of each public, non-abstract converter class with a parameterless
    /// constructor, named by its class name without the suffix "ValueConverter" or "Converter".
    /// </summary>
    public class MvxValueConverterRegistry : IMvxValueConverterLookup
    {
        private readonly Dictionary<string, IMvxValueConverter> _converters = new Dictionary<string, IMvxValueConverter>();

        public void Fill(IEnumerable<Assembly> assemblies)
        {
            var types = assemblies.Distinct().SelectMany(assembly => assembly.GetExportedTypes())
                .Where(type => !type.IsAbstract && !type.ContainsGenericParameters && typeof(IMvxValueConverter).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null);
            foreach (var type in types)
            {
                var name = type.Name.EndsWith("ValueConverter") ? type.Name.Substring(0, type.Name.Length - 14)
                    : type.Name.EndsWith("Converter") ? type.Name.Substring(0, type.Name.Length - 9) : type.Name;
                _converters[name] = (IMvxValueConverter)Activator.CreateInstance(type);
            }
        }

        public IMvxValueConverter Find(string converterName) => converterName != null && _converters.TryGetValue(converterName, out var converter) ? converter : null;
    }
}
