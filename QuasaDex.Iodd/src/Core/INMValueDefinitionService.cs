/*
 * Creates a value definition either from a variable of the variable collection, optionally with a
 * standard-variable reference, or from process data of a given ProcessDataType; both overloads may
 * return null.
 */
using QuasaDex.Iodd.Csdd;
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Core
{
    public interface INMValueDefinitionService
    {
        [ReturnIndirection(Class = typeof(RecordItemValueDefinition))]
        [return: AllowNull]
        IValueDefinition GetValueDefinition(ICtxDevice device, IVariableCollectionTVariable variable,
                                            IStdVariableRefT stdVariableRef = null);

        [ReturnIndirection(Class = typeof(RecordItemValueDefinition))]
        [return: AllowNull]
        IValueDefinition GetValueDefinition(ICtxDevice device, IProcessDataT processData, ProcessDataType processDataType);
    }
}
