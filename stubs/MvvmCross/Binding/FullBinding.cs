// Stands in for MvvmCross 5's binding engine (MvvmCross.Binding, .Bindings, .Bindings.Target): the live binding of a
// description (source path → converter → target, and back when two-way), the reflection target of a view's public
// property, and the parser of MvxBind texts.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;

namespace MvvmCross.Binding
{
    /// <summary>Default: two-way for a target that reports its own changes, one-way for others.</summary>
    public enum MvxBindingMode
    {
        Default,
        OneWay,
        TwoWay,
        OneTime
    }
}

namespace MvvmCross.Binding.Bindings
{
    /// <summary>
    /// A live binding. The source path is read from the data context; each object along it that notifies property
    /// changes is followed (a change re-reads the path and re-subscribes, so a new intermediate object is followed
    /// too). The value goes through the converter to the target; a path that cannot be read gives the target its
    /// type's default. Two-way, the target's own changes are written to the path's last property.
    /// </summary>
    internal sealed class MvxFullBinding : IDisposable
    {
        private const string Tag = "MvxBind";
        private readonly MvxBindingDescription _description;
        private readonly IMvxTargetBinding _target;
        private readonly string[] _path;
        private readonly MvxBindingMode _mode;
        private readonly List<Action> _unsubscribes = new List<Action>();
        private object _dataContext;
        private bool _updatingTarget;

        private MvxFullBinding(MvxBindingDescription description, IMvxTargetBinding target, object dataContext)
        {
            _description = description;
            _target = target;
            _path = (description.SourcePath ?? "").Split('.', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            var propertyTarget = target as MvxPropertyInfoTargetBinding;
            _mode = description.Mode != MvxBindingMode.Default ? description.Mode : propertyTarget?.DefaultMode ?? MvxBindingMode.OneWay;
            if (_mode == MvxBindingMode.TwoWay && propertyTarget != null)
                propertyTarget.ValueChanged += OnTargetValueChanged;
            DataContext = dataContext;
        }

        /// <summary>The target is the registered custom target of that name, else the target's public property.</summary>
        public static MvxFullBinding Create(MvxBindingDescription description, object dataContext)
        {
            IMvxTargetBinding target = null;
            if (!(Mvx.TryResolve(out IMvxTargetBindingFactoryRegistry registry) && registry.TryCreateBinding(description.Target, description.TargetName, out target)))
                target = MvxPropertyInfoTargetBinding.TryCreate(description.Target, description.TargetName);
            if (target != null)
                return new MvxFullBinding(description, target, dataContext);
            Mvx.TaggedWarning(Tag, "No target {0} on {1}: binding left out", description.TargetName, description.Target);
            return null;
        }

        public object DataContext
        {
            set
            {
                _dataContext = value;
                UpdateTarget(Subscribe(out var source), source);
            }
        }

        public void Dispose()
        {
            Unsubscribe();
            if (_target is MvxPropertyInfoTargetBinding propertyTarget)
                propertyTarget.ValueChanged -= OnTargetValueChanged;
        }

        private void Unsubscribe()
        {
            _unsubscribes.ForEach(unsubscribe => unsubscribe());
            _unsubscribes.Clear();
        }

        /// <summary>
        /// Reads the path, following each object along it that notifies property changes (unless one-time); the value
        /// at its end, false when it cannot be read that far.
        /// </summary>
        private bool Subscribe(out object value)
        {
            Unsubscribe();
            value = _dataContext;
            for (var i = 0; i < _path.Length; i++)
            {
                if (_mode != MvxBindingMode.OneTime && value is INotifyPropertyChanged notifying)
                {
                    var name = _path[i];
                    PropertyChangedEventHandler handler = (sender, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
                            UpdateTarget(Subscribe(out var source), source);
                    };
                    notifying.PropertyChanged += handler;
                    _unsubscribes.Add(() => notifying.PropertyChanged -= handler);
                }
                if (!TryRead(value, _path[i], out value))
                    return false;
            }
            return true;
        }

        /// <summary>The value after the first count steps of the path; false when it cannot be read that far.</summary>
        private bool TryReadPath(int count, out object value)
        {
            value = _dataContext;
            for (var i = 0; i < count; i++)
            {
                if (!TryRead(value, _path[i], out value))
                    return false;
            }
            return true;
        }

        private static bool TryRead(object source, string name, out object value)
        {
            value = null;
            if (source == null)
                return false;
            var property = MvxPropertyInfoTargetBinding.FindProperty(source.GetType(), name);
            if (property == null)
            {
                Mvx.TaggedWarning(Tag, "No source property {0} on {1}", name, source.GetType().Name);
                return false;
            }
            try
            {
                value = property.GetValue(source);
            }
            catch (TargetInvocationException e)
            {
                Mvx.TaggedWarning(Tag, "Problem reading {0} on {1}: {2}", name, source.GetType().Name, e.InnerException?.Message);
                return false;
            }
            return true;
        }

        /// <summary>The path's value (read says whether it could be read) through the converter; errors are logged and the binding goes on, as in MvvmCross.</summary>
        private void UpdateTarget(bool read, object source)
        {
            _updatingTarget = true;
            try
            {
                object value = null;
                if (read)
                    value = _description.Converter == null ? source : _description.Converter.Convert(source, _target.TargetType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
                _target.SetValue(MakeSafeValue(_target.TargetType, value));
            }
            catch (Exception e)
            {
                Mvx.TaggedError(Tag, "Problem binding {0} {1} on {2}: {3}", _description.TargetName, _description.SourcePath, _description.Target, e);
            }
            finally
            {
                _updatingTarget = false;
            }
        }

        /// <summary>Converters here convert one way only, so a converted binding writes nothing back.</summary>
        private void OnTargetValueChanged(object sender, object value)
        {
            if (_updatingTarget || _path.Length == 0 || _description.Converter != null || !TryReadPath(_path.Length - 1, out var owner) || owner == null)
                return;
            var property = MvxPropertyInfoTargetBinding.FindProperty(owner.GetType(), _path[_path.Length - 1]);
            try
            {
                property?.SetValue(owner, MakeSafeValue(property.PropertyType, value));
            }
            catch (Exception e)
            {
                Mvx.TaggedError(Tag, "Problem writing {0} back to {1}: {2}", _description.TargetName, _description.SourcePath, e);
            }
        }

        /// <summary>The value as the type: null as its default, anything as text for a string, numbers and names for enums.</summary>
        private static object MakeSafeValue(Type type, object value)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            if (type == typeof(string))
                return value.ToString();
            var plain = Nullable.GetUnderlyingType(type) ?? type;
            if (plain.IsEnum)
                return value is string name ? Enum.Parse(plain, name, true) : Enum.ToObject(plain, value);
            return Convert.ChangeType(value, plain, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>Parses MvxBind: "Target Source.Path, Converter=Name, ConverterParameter=x, Mode=TwoWay; Target2 Source2".</summary>
    public static class MvxBindingDescriptionParser
    {
        /// <summary>A missing or "." source path binds the data context itself; an unknown converter is left out.</summary>
        public static IEnumerable<MvxBindingDescription> Parse(object target, string text)
        {
            foreach (var binding in Split(text, ';').Where(binding => binding.Trim().Length > 0))
            {
                var parts = Split(binding, ',').ToList();
                var words = parts[0].Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                var description = new MvxBindingDescription { Target = target, TargetName = words[0], SourcePath = words.Length > 1 ? words[1] : "" };
                foreach (var option in parts.Skip(1).Select(part => part.Split('=', 2, StringSplitOptions.TrimEntries)))
                {
                    var value = option.Length > 1 ? option[1].Trim('\'', '"') : null;
                    if (option[0] == "Converter" && Mvx.TryResolve(out IMvxValueConverterLookup converters))
                        description.Converter = converters.Find(value);
                    else if (option[0] == "ConverterParameter")
                        description.ConverterParameter = value;
                    else if (option[0] == "Mode")
                        description.Mode = Enum.Parse<MvxBindingMode>(value, true);
                    if (option[0] == "Converter" && description.Converter == null)
                        Mvx.TaggedWarning("MvxBind", "No converter named {0}", value);
                }
                yield return description;
            }
        }

        /// <summary>Splits at the separator outside quotes.</summary>
        private static IEnumerable<string> Split(string text, char separator)
        {
            var start = 0;
            var quote = '\0';
            for (var i = 0; i <= text.Length; i++)
            {
                if (i == text.Length || (quote == '\0' && text[i] == separator))
                {
                    yield return text.Substring(start, i - start);
                    start = i + 1;
                }
                else if (quote == '\0' && (text[i] == '\'' || text[i] == '"'))
                    quote = text[i];
                else if (text[i] == quote)
                    quote = '\0';
            }
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    /// <summary>
    /// A public settable property of the target, set when the value differs. A view that reports its own changes of it
    /// (text typed, box checked) is given with those changes and is bound two-way by default.
    /// </summary>
    public class MvxPropertyInfoTargetBinding : IMvxTargetBinding
    {
        private readonly object _target;
        private readonly PropertyInfo _property;

        public MvxPropertyInfoTargetBinding(object target, string propertyName, Action<EventHandler> subscribeToChanges = null)
        {
            _target = target;
            _property = FindProperty(target.GetType(), propertyName);
            DefaultMode = subscribeToChanges == null ? MvxBindingMode.OneWay : MvxBindingMode.TwoWay;
            subscribeToChanges?.Invoke((sender, e) => ValueChanged?.Invoke(this, _property.GetValue(_target)));
        }

        public event EventHandler<object> ValueChanged;

        public MvxBindingMode DefaultMode { get; }

        public Type TargetType => _property.PropertyType;

        public void SetValue(object value)
        {
            if (!Equals(_property.GetValue(_target), value))
                _property.SetValue(_target, value);
        }

        /// <summary>Null when the target has no such public settable property.</summary>
        public static MvxPropertyInfoTargetBinding TryCreate(object target, string propertyName)
        {
            var property = target == null ? null : FindProperty(target.GetType(), propertyName);
            return property?.SetMethod?.IsPublic == true ? new MvxPropertyInfoTargetBinding(target, propertyName) : null;
        }

        /// <summary>The public instance property of the most derived type that declares it (a "new" one hides the base's).</summary>
        public static PropertyInfo FindProperty(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null)
                    return property;
            }
            return null;
        }
    }
}
