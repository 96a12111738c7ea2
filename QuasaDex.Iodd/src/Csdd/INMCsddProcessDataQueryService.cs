/*
 * Queries process data of a device: the set of conditions, the input or output value definition
 * under a condition, a definition from a process-data value reference or from an in-or-out id, the
 * process-data id for a condition, and whether an id denotes input or output. Every condition
 * parameter defaults to default(ProcessDataCondition), so callers may omit it.
 */
using System.Collections.Generic;
using QuasaDex.Iodd.Core;

namespace QuasaDex.Iodd.Csdd
{
    public interface INMCsddProcessDataQueryService
    {
        ISet<ProcessDataCondition> GetProcessDataConditions(ICtxDevice ctxDevice);
        IValueDefinition GetValueDefinition(ICtxDevice ctxDevice, ProcessDataValueReference processDataValueReference);

        IValueDefinition GetValueDefinitionForProcessDataIn(ICtxDevice ctxDevice,
                                                            ProcessDataCondition condition = default(ProcessDataCondition));

        IValueDefinition GetValueDefinitionForProcessDataOut(ICtxDevice ctxDevice,
                                                             ProcessDataCondition condition = default(ProcessDataCondition));

        string GetProcessDataId(ICtxDevice ctxDevice,
                                ProcessDataCondition condition = default(ProcessDataCondition));

        ProcessDataType GetProcessDataTypeForProcessDataInOrOutId(ICtxDevice ctxDevice, string processDataInOrOutId);

        IValueDefinition GetValueDefinitionForProcessDataInOrOut(ICtxDevice ctxDevice, string processDataInOrOutId);
    }
}
