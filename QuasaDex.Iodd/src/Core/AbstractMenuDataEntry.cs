/*
 * Base for menu entries that show one device value. Subclasses supply the value reference,
 * datatype and default text, and they set name, access rights, display format and button. This
 * class reads the current value from the key-value repository and turns it into display text. Both
 * services are resolved from the MvvmCross container in the constructor, so they must be
 * registered before any entry is built.
 */
using QuasaDex.Iodd.Csdd;
using MvvmCross.Platform;

namespace QuasaDex.Iodd.Core
{
    public abstract class AbstractMenuDataEntry : IMenuDataEntry
    {
        protected readonly INMValueDisplayStringService _valueDisplayStringService;

        private readonly INMKeyValueRepositoryService _keyValueRepositoryService;

        protected readonly ICtxDevice _ctxDevice;

        protected AbstractMenuDataEntry(ICtxDevice ctxDevice)
        {
            _ctxDevice = ctxDevice;

            _valueDisplayStringService = Mvx.Resolve<INMValueDisplayStringService>();
            _keyValueRepositoryService = Mvx.Resolve<INMKeyValueRepositoryService>();
        }

        public string Name { get; protected set; }

        public AccessRightsT AccessRights { get; protected set; }

        public abstract IValueReference ValueReference { get; }

        public abstract DatatypeDefinition DatatypeDefinition { get; }

        public DisplayFormatDefinition DisplayFormat { get; protected set; }

        public object Value
        {
            get
            {
                object storedValue;
                // The value is looked up on every read under the subclass's ValueReference. When
                // nothing is stored the result is null, which is still passed to the display
                // service along with DefaultValueString.
                if (_keyValueRepositoryService.TryGetStoredVariableValue(ValueReference, out storedValue))
                {
                    return storedValue;
                }
                return null;
            }
        }

        public abstract string DefaultValueString { get; }

        public string ValueDisplayString
        {
            get
            {
                // Recomputed on every read, so the text follows the latest stored value.
                return _valueDisplayStringService.GetDisplayString(_ctxDevice, Value, DatatypeDefinition, DisplayFormat, DefaultValueString);
            }
        }

        public CsddButton Button { get; protected set; }
    }
}
