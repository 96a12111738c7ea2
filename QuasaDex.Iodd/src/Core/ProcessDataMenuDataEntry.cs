/*
 * Menu entry for a process data item shown as one value. It references the whole item without a
 * subindex, copies the item's name once at construction, and reads datatype and default text from
 * the item's value definition on each access.
 */
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class ProcessDataMenuDataEntry : AbstractProcessDataMenuDataEntry
    {
        public ProcessDataMenuDataEntry(ICtxDevice ctxDevice, string processDataId, ProcessDataType processDataType, string processDataItemId, DisplayFormatDefinition displayFormat) : base(ctxDevice, new ProcessDataValueReference(processDataId, processDataType, processDataItemId), displayFormat)
        {
            Name = ValueDefinition.Name;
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
                return ValueDefinition.DefaultValueString;
            }
        }
    }
}
