// Stands in for MvvmCross 5's navigation-parameter conversion (MvvmCross.Core.Platform): an object's simple
// properties to a string dictionary, and strings back to parameter types or to a rebuilt parameter object.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using MvvmCross.Platform;

namespace MvvmCross.Core.Platform
{
    public static class MvxParameterValues
    {
        /// <summary>True for the types a parameter string converts to: string, char, numbers, bool, Guid, DateTime, enums.</summary>
        public static bool CanParse(Type type)
        {
            return type == typeof(string) || type.IsEnum || type.IsPrimitive
                || type == typeof(decimal) || type == typeof(Guid) || type == typeof(DateTime);
        }

        public static object Parse(string value, Type type)
        {
            if (type == typeof(string))
                return value;
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsEnum)
                return Enum.Parse(type, value, true);
            if (type == typeof(Guid))
                return Guid.Parse(value);
            if (type == typeof(DateTime))
                return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Every public readable property of a parsable type, written invariantly (null object: none).</summary>
        public static IDictionary<string, string> FromObject(object source)
        {
            var values = new Dictionary<string, string>();
            if (source == null)
                return values;
            foreach (var property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || !CanParse(property.PropertyType))
                {
                    Mvx.TaggedTrace("mvx", "Parameter property {0} is skipped", property.Name);
                    continue;
                }
                var value = property.GetValue(source);
                values[property.Name] = value is DateTime date ? date.ToString("o", CultureInfo.InvariantCulture)
                    : value is float || value is double ? ((IFormattable)value).ToString("r", CultureInfo.InvariantCulture)
                    : value is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture)
                    : value?.ToString();
            }
            return values;
        }

        /// <summary>A new instance of the type with each settable property (any setter access) taken from its value.</summary>
        public static object ToObject(IDictionary<string, string> values, Type type)
        {
            var target = Activator.CreateInstance(type);
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanWrite && values.TryGetValue(property.Name, out var value))
                    property.SetValue(target, Parse(value, property.PropertyType));
            }
            return target;
        }
    }
}
