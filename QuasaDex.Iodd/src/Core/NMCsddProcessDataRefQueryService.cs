/*
 * Finds display formats for process data by looking up the device's user-interface ProcessDataRef
 * entry for an in or out item id. A whole value takes the single info item of that entry, and a
 * record element takes the info item whose subindex matches. When no matching entry exists,
 * formats carry only the datatype.
 */
using System.Linq;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class NMCsddProcessDataRefQueryService : INMCsddProcessDataRefQueryService
    {
        public NMCsddProcessDataRefQueryService()
        {
        }

        /// <summary>
        /// Records get null here (their items take the subindex overload); every other type gets a display format.
        /// </summary>
        public DisplayFormatDefinition GetDisplayFormatDefinitionForId(ICtxDevice ctxDevice, string processDataInOutId, Datatype type)
        {
            if (type == Datatype.Record)
            {
                return null;
            }

            var processDataRef = GetProcessDataRefForId(ctxDevice, processDataInOutId);

            // A missing entry, or one with more than one info item, yields a format built from the
            // datatype alone; an info item is only applied when it is the sole one.
            if (processDataRef == null || processDataRef.Items.Length != 1)
            {
                return new DisplayFormatDefinition(type);
            }

            return new DisplayFormatDefinition(type, processDataRef.Items[0]);
        }

        public DisplayFormatDefinition GetDisplayFormatDefinitionForId(ICtxDevice ctxDevice, string processDataInOutId, Datatype subIndexDatatype, byte subIndex)
        {
            var processDataRef = GetProcessDataRefForId(ctxDevice, processDataInOutId);

            // Without a ProcessDataRef entry the caller still gets a type-only format, but an
            // entry that lacks the subindex yields null.
            if (processDataRef == null)
            {
                return new DisplayFormatDefinition(subIndexDatatype);
            }

            return GetDisplayFormatDefinitionForSubIndex(processDataRef.Items, subIndexDatatype, subIndex);
        }

        private IProcessDataRefT GetProcessDataRefForId(ICtxDevice ctxDevice, string processDataId)
        {
            // Returns null when the collection is absent or empty, when no entry has this id
            // (compared ordinally and case-sensitively), or when the entry has no items. Callers
            // therefore need only one null check.
            var processDataRefs = ctxDevice.ProfileBody.DeviceFunction.UserInterface.ProcessDataRefCollection;
            if (processDataRefs == null || processDataRefs.Length == 0)
            {
                return null;
            }

            var processDataRef = processDataRefs.FirstOrDefault(r => string.Equals(r.processDataId, processDataId));
            if (processDataRef == null || processDataRef.Items == null || processDataRef.Items.Length == 0)
            {
                return null;
            }

            return processDataRef;
        }

        private DisplayFormatDefinition GetDisplayFormatDefinitionForSubIndex(IProcessDataInfoT[] processDataInfos, Datatype subIndexDatatype, byte subIndex)
        {
            // Items that are not record item infos are skipped, and the first one with the
            // requested subindex wins.
            foreach (var processDataInfo in processDataInfos)
            {
                var recordItemInfo = processDataInfo as IProcessDataRecordItemInfoT;
                if (recordItemInfo != null && recordItemInfo.subindex == subIndex)
                {
                    return new DisplayFormatDefinition(subIndexDatatype, recordItemInfo);
                }
            }
            return null;
        }
    }
}
