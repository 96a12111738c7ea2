/*
 * Menu entries for one element of an array, one kind for an array inside process data and one for
 * an array-typed variable. Both report the array's element datatype and the array's default value
 * string, not the array's own type. Both take their display name from the array definition for the
 * element's subindex. The process data entry reaches the array through the base entry's
 * ValueDefinition, while the variable entry keeps the array definition and value reference it was
 * given.
 */
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class ProcessDataArrayItemMenuDataEntry : AbstractProcessDataMenuDataEntry
    {
        public ProcessDataArrayItemMenuDataEntry(ICtxDevice ctxDevice, string processDataId, ProcessDataType processDataType, string processDataItemId, byte subIndex, DisplayFormatDefinition displayFormat = null)
            : base(ctxDevice, new ProcessDataValueReference(processDataId, processDataType, processDataItemId, subIndex), displayFormat)
        {
            Name = ArrayValueDefinition.GetNameForSubIndex(subIndex);
        }

        public override DatatypeDefinition DatatypeDefinition
        {
            // Element type rather than array type, so values are formatted and parsed one element
            // at a time.
            get { return ArrayValueDefinition.SubTypeDatatypeDefinition; }
        }
        public override string DefaultValueString
        {
            get { return ArrayValueDefinition.DefaultValueString; }
        }

        private IArrayValueDefinition ArrayValueDefinition
        {
            get { return ValueDefinition as IArrayValueDefinition; }
        }
    }

    public class VariableArrayItemMenuDataEntry : AbstractVariableMenuDataEntry
    {
        private readonly IArrayValueDefinition _arrayValueDefinition;
        private readonly VariableValueReference _variableValueReference;

        public VariableArrayItemMenuDataEntry(ICtxDevice device, IUIVariableRefT variableRef, IArrayValueDefinition arrayValueDefinition, VariableValueReference variableValueReference) 
            : base(device, variableValueReference.VariableId)
        {
            _arrayValueDefinition = arrayValueDefinition;
            _variableValueReference = variableValueReference;

            Name = arrayValueDefinition.GetNameForSubIndex((byte)variableValueReference.SubIndex);
            // A restriction on the menu reference overrides the variable's own access rights;
            // otherwise the rights come from the base entry's ValueDefinition.
            AccessRights = GetAccessRights(variableRef.accessRightRestrictionSpecified, variableRef.accessRightRestrictionEnumValue);
            // The display format is built from the element datatype, not the array datatype,
            // together with the menu reference's formatting settings.
            DisplayFormat = new DisplayFormatDefinition(arrayValueDefinition.SubTypeDatatypeDefinition.Datatype, variableRef);
        }

        public override IValueReference ValueReference
        {
            get { return _variableValueReference; }
        }
        public override DatatypeDefinition DatatypeDefinition
        {
            get { return _arrayValueDefinition.SubTypeDatatypeDefinition; }
        }
        public override string DefaultValueString
        {
            get { return _arrayValueDefinition.DefaultValueString; }
        }

        private AccessRightsT GetAccessRights(bool menuEntryAccessRightRestrictionSpecified, AccessRightsT menuEntryAccessRightRestrictionEnumValue)
        {
            return (menuEntryAccessRightRestrictionSpecified) ? menuEntryAccessRightRestrictionEnumValue : ValueDefinition.AccessRights;
        }
    }
}
