/*
 * Shared base for menu entries bound to process data. It keeps the ProcessDataValueReference,
 * loads the value definition of the referenced in or out item, and derives access rights from the
 * data's direction.
 */
using MvvmCross.Platform;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public abstract class AbstractProcessDataMenuDataEntry : AbstractMenuDataEntry
    {
        protected ProcessDataValueReference _valueReference;

        protected AbstractProcessDataMenuDataEntry(ICtxDevice ctxDevice, ProcessDataValueReference valueReference, DisplayFormatDefinition displayFormat = null) : base(ctxDevice)
        {

            _valueReference = valueReference;

            // This runs after the base constructor has set _ctxDevice, which GetValueDefinition
            // needs. Subclass constructors run later and can rely on ValueDefinition being set.
            ValueDefinition = GetValueDefinition(_valueReference.ProcessDataItemId);
            DisplayFormat = displayFormat;
            AccessRights = _valueReference.ProcessDataType.GetAccessRights();
        }

        public override IValueReference ValueReference
        {
            get
            {
                return _valueReference;
            }
        }

        protected IValueDefinition ValueDefinition { get; private set; }

        protected IValueDefinition GetValueDefinition(string processDataItemId)
        {
            // The query service is resolved on each call, not kept in a field.
            var processDataQueryService = Mvx.Resolve<INMCsddProcessDataQueryService>();
            return processDataQueryService.GetValueDefinitionForProcessDataInOrOut(_ctxDevice, processDataItemId);
        }
    }
}
