/*
 * Addresses a value by UniqueId and optional SubIndex; it yields its base reference or a subindex
 * reference, and tests base relation or index.
 */
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Core
{
    public interface IValueReference
    {
        byte? SubIndex { get; }
        string UniqueId { get; }
        IValueReference GetBaseReference();

        [ReturnIndirection(Class = typeof(VariableValueReference))]
        IValueReference GetReferenceToSubIndex(byte subIndex);

        bool IsBaseReferenceForReferenceWithUniqueId(string uniqueId);
        bool IsReferencingIndex(ushort index);
    }
}
