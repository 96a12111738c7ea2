/*
 * Menu entry for one element of a record variable. It is built either from a variable reference
 * together with an already known element definition, or from a UI record item reference that names
 * the variable and a subindex. In both cases the element's value reference carries the subindex,
 * so stored values are read per element, while the inherited ValueDefinition still describes the
 * whole variable. Access rights fall back from the menu entry's restriction to the element's
 * restriction, then to the variable's rights.
 */
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class VariableRecordItemMenuDataEntry : AbstractVariableMenuDataEntry
    {
        private readonly IRecordItemValueDefinition _recordItemValueDefinition;
        private readonly VariableValueReference _variableValueReference;

        /// <summary>
        /// The element's reference must be a VariableValueReference, and its variable id selects
        /// the base definition. This form never sets a button.
        /// </summary>
        public VariableRecordItemMenuDataEntry(ICtxDevice device, IUIVariableRefT variableRef, IRecordItemValueDefinition recordItemValueDefinition)
            : base(device, (recordItemValueDefinition.ValueReference as VariableValueReference).VariableId)
        {
            _variableValueReference = recordItemValueDefinition.ValueReference as VariableValueReference;
            _recordItemValueDefinition = recordItemValueDefinition;

            Name = _recordItemValueDefinition.Name;
            AccessRights = GetAccessRights(variableRef.accessRightRestrictionSpecified, variableRef.accessRightRestrictionEnumValue);
            // Here the display format is built from the variable reference, not from a record item
            // reference.
            DisplayFormat = new DisplayFormatDefinition(_recordItemValueDefinition.DatatypeDefinition.Datatype, variableRef);
        }

        /// <summary>
        /// Builds the element reference from the variable's own reference plus the UI subindex,
        /// then finds the element definition for that subindex. The variable's definition must be a
        /// record.
        /// </summary>
        public VariableRecordItemMenuDataEntry(ICtxDevice device, IUIRecordItemRefT recordItemRef)
            : base(device, recordItemRef.variableId)
        {
            _variableValueReference = new VariableValueReference(ValueDefinition.ValueReference as VariableValueReference, recordItemRef.subindex);
            _recordItemValueDefinition = RecordValueDefinition.FindRecordItemDefinitionForSubIndex(_variableValueReference.SubIndex.Value);

            Name = _recordItemValueDefinition.Name;
            AccessRights = GetAccessRights(recordItemRef.accessRightRestrictionSpecified, recordItemRef.accessRightRestrictionEnumValue);
            DisplayFormat = new DisplayFormatDefinition(_recordItemValueDefinition.DatatypeDefinition.Datatype, recordItemRef);
            if (recordItemRef.Button != null)
            {
                Button = new CsddButton(device, recordItemRef.Button, _variableValueReference, _recordItemValueDefinition);
            }
        }

        public override IValueReference ValueReference
        {
            get { return _variableValueReference; }
        }

        public override DatatypeDefinition DatatypeDefinition
        {
            get
            {
                return _recordItemValueDefinition.DatatypeDefinition;
            }
        }

        public override string DefaultValueString
        {
            get
            {
                return _recordItemValueDefinition.DefaultValueString;
            }
        }

        private IRecordValueDefinition RecordValueDefinition
        {
            get
            {
                // Uses an as-cast, so it is null when the variable's definition is not a record.
                return ValueDefinition as IRecordValueDefinition;
            }
        }

        private AccessRightsT GetAccessRights(bool menuEntryAccessRightRestrictionSpecified, AccessRightsT menuEntryAccessRightRestrictionEnumValue)
        {
            // Example: with no restriction on the menu entry and none on the element, the whole
            // variable's AccessRights apply.
            if (menuEntryAccessRightRestrictionSpecified)
            {
                return menuEntryAccessRightRestrictionEnumValue;
            }
            if (_recordItemValueDefinition.AccessRightRestriction.HasValue)
            {
                return _recordItemValueDefinition.AccessRightRestriction.Value;
            }
            return ValueDefinition.AccessRights;
        }
    }
}
