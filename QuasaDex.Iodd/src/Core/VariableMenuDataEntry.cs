/*
 * Menu entry for one whole variable referenced from the user interface. The base resolves the
 * variable's value definition. This class copies the variable's name, applies the UI reference's
 * access restriction when one is given, and builds a display format from the UI reference. It adds
 * a button only when the UI defines one.
 */
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class VariableMenuDataEntry : AbstractVariableMenuDataEntry
    {
        private readonly IUIVariableRefT _variableSource;

        public VariableMenuDataEntry(ICtxDevice device, IUIVariableRefT variable)
            : base(device, variable.variableId)
        {
            _variableSource = variable;

            Name = ValueDefinition.Name;
            AccessRights = GetAccessRights();
            DisplayFormat = new DisplayFormatDefinition(ValueDefinition.DatatypeDefinition.Datatype, variable);
            if (_variableSource.Button != null)
            {
                // The button is bound to the variable's reference and value definition.
                Button = new CsddButton(_ctxDevice, _variableSource.Button, ValueReference as VariableValueReference, ValueDefinition);
            }
        }

        public override IValueReference ValueReference
        {
            get { return ValueDefinition.ValueReference; }
        }

        public override DatatypeDefinition DatatypeDefinition
        {
            get
            {
                return ValueDefinition.DatatypeDefinition;
            }
        }

        public override string DefaultValueString
        {
            get
            {
                // Unlike the record item entries, the default goes through the display service.
                // DefaultValue is formatted with this entry's datatype and format, and
                // DefaultValueString is passed as the last argument.
                return _valueDisplayStringService.GetDisplayString(_ctxDevice,
                                                                   ValueDefinition.DefaultValue,
                                                                   DatatypeDefinition,
                                                                   DisplayFormat,
                                                                   ValueDefinition.DefaultValueString);
            }
        }

        private AccessRightsT GetAccessRights()
        {
            // A restriction on the UI reference takes precedence over the variable's own access
            // rights.
            if (_variableSource.accessRightRestrictionSpecified)
            {
                return _variableSource.accessRightRestrictionEnumValue;
            }
            return ValueDefinition.AccessRights;
        }
    }
}
