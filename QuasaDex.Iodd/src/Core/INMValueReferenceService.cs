/*
 * Interface that builds an IValueReference from a variable with optional subindex, from a process
 * data item and its type, or from a stored unique id.
 */
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Core
{
    /// <summary>
    /// Creates value references; all overloads return the same reference kind.
    /// </summary>
    public interface INMValueReferenceService
    {
        [ReturnIndirection(Class = typeof(VariableValueReference))]
        IValueReference GetValueReference(IVariableT variable, byte? subIndex = null);

        /// <summary>
        /// Unlike the other two overloads, this one is marked as returning a
        /// ProcessDataValueReference.
        /// </summary>
        [ReturnIndirection(Class = typeof(ProcessDataValueReference))]
        IValueReference GetValueReference(IProcessDataT processData, ProcessDataType type);

        /// <summary>
        /// Takes the UniqueId string of an existing reference.
        /// </summary>
        [ReturnIndirection(Class = typeof(VariableValueReference))]
        IValueReference GetValueReference(string valueReferenceUniqueId);
    }
}
