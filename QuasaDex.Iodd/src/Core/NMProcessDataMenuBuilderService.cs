/*
 * Builds the process data menus for one ProcessData definition of a device: one menu for its input
 * item and one for its output item, each only if that item exists, with input first. Each menu is
 * filled according to the item's value definition: one entry per record element, one per array
 * element, or a single entry for any other type. Display formats come from the ProcessDataRef
 * query service and are handed to the entries, which look up names, datatypes and stored values
 * themselves.
 */
using System.Collections.Generic;
using System.Linq;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class NMProcessDataMenuBuilderService : INMProcessDataMenuBuilderService
    {
        /// <summary>
        /// Both services are injected through the constructor. Value definitions decide the shape
        /// of each menu, and the ref query service supplies display formats.
        /// </summary>
        private readonly INMValueDefinitionService _valueDefinitionService;
        private readonly INMCsddProcessDataRefQueryService _processDataRefQueryService;

        public NMProcessDataMenuBuilderService(INMValueDefinitionService valueDefinitionService, INMCsddProcessDataRefQueryService processDataRefQueryService)
        {
            _valueDefinitionService = valueDefinitionService;
            _processDataRefQueryService = processDataRefQueryService;
        }

        /// <summary>
        /// Returns an empty list when the definition has neither an in nor an out item.
        /// </summary>
        public IList<ProcessDataMenu> GetProcessDataMenus(ICtxDevice ctxDevice, string processDataId)
        {
            var processDataMenus = new List<ProcessDataMenu>();

            // The id match is an exact, case-sensitive string comparison, and the first match is
            // used.
            var processData = ctxDevice.ProfileBody.DeviceFunction.ProcessDataCollection.ProcessData.FirstOrDefault(pd => string.Equals(pd.id, processDataId));

            if (processData.ProcessDataIn != null)
            {
                var processDataInMenu = GetProcessDataEntries(ctxDevice, processData, ProcessDataType.ProcessDataIn, processData.ProcessDataIn);
                processDataMenus.Add(processDataInMenu);
            }

            if (processData.ProcessDataOut != null)
            {
                var processDataOutMenu = GetProcessDataEntries(ctxDevice, processData, ProcessDataType.ProcessDataOut, processData.ProcessDataOut);
                processDataMenus.Add(processDataOutMenu);
            }

            return processDataMenus;
        }

        /// <summary>
        /// Returns a ProcessDataMenu titled by the item's name. All entries it builds share
        /// processData.id, processDataType and the item id, and they differ only in subindex.
        /// </summary>
        private ProcessDataMenu GetProcessDataEntries(ICtxDevice ctxDevice, IProcessDataT processData, ProcessDataType processDataType, IProcessDataItemT processDataItem)
        {
            var menuEntries = new List<IMenuEntry>();

            // The definition is requested for the whole ProcessData and direction, not for the
            // item id that the entries use.
            var valueDefinition = _valueDefinitionService.GetValueDefinition(ctxDevice, processData, processDataType);

            // A Record datatype whose definition does not implement IRecordValueDefinition falls
            // through to the single-value case below; the same holds for Array.
            if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Record)
            {
                var recordValueDefinition = valueDefinition as IRecordValueDefinition;
                if (recordValueDefinition != null)
                {
                    // Each record element gets its own format, looked up by its datatype and
                    // subindex. That lookup returns null when the ProcessDataRef has no info for
                    // the subindex, and the entry is added anyway.
                    foreach (var recordItemValueDefinition in recordValueDefinition.RecordItemValueDefinitions)
                    {
                        var displayFormat = _processDataRefQueryService.GetDisplayFormatDefinitionForId(ctxDevice,
                                                                                                        processDataItem.id,
                                                                                                        recordItemValueDefinition.DatatypeDefinition.Datatype,
                                                                                                        recordItemValueDefinition.ValueReference.SubIndex.Value);

                        // Entries follow the order of RecordItemValueDefinitions. SubIndex must
                        // have a value here, because Nullable.Value throws otherwise.
                        menuEntries.Add(new ProcessDataRecordItemMenuDataEntry(ctxDevice,
                                                                               processData.id,
                                                                               processDataType,
                                                                               processDataItem.id,
                                                                               recordItemValueDefinition.ValueReference.SubIndex.Value,
                                                                               displayFormat));
                    }
                    return new ProcessDataMenu(ctxDevice, processDataItem, menuEntries);
                }
            } 

            if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Array)
            {
                var arrayValueDefinition = valueDefinition as IArrayValueDefinition;
                if (arrayValueDefinition != null)
                {
                    // Every array element shares one display format, looked up with the element
                    // type.
                    var displayFormat = _processDataRefQueryService.GetDisplayFormatDefinitionForId(ctxDevice,
                                                                                                    processDataItem.id, 
                                                                                                    arrayValueDefinition.SubTypeDatatypeDefinition.Datatype
                                                                                                   );
                    // Subindices start at 1. The counter is an int so that it can pass 255 and
                    // end the loop; each subindex is passed on as a byte.
                    for (int subIndex = 1; subIndex <= arrayValueDefinition.NumberOfArrayElements; subIndex++)
                    {
                        // Example: 3 elements produce entries with subindices 1, 2 and 3; with 0
                        // elements the menu has no entries.
                        menuEntries.Add(new ProcessDataArrayItemMenuDataEntry(ctxDevice,
                                                                              processData.id,
                                                                              processDataType,
                                                                              processDataItem.id,
                                                                              (byte)subIndex,
                                                                              displayFormat));
                    }
                    return new ProcessDataMenu(ctxDevice, processDataItem, menuEntries);
                }
            } 

            {
                // Single values get a format for their own type (null for a Record).
                var displayFormat = _processDataRefQueryService.GetDisplayFormatDefinitionForId(ctxDevice,
                                                                                  processDataItem.id, 
                                                                                  valueDefinition.DatatypeDefinition.Datatype
                                                                                 );
                // This path yields exactly one entry, which addresses the item as a whole with no
                // subindex.
                var processDataMenuDataEntry = new ProcessDataMenuDataEntry(ctxDevice,
                                                                            processData.id,
                                                                            processDataType,
                                                                            processDataItem.id,
                                                                            displayFormat);
                menuEntries.Add(processDataMenuDataEntry);
            }

            return new ProcessDataMenu(ctxDevice, processDataItem, menuEntries);
        }
    }
}
