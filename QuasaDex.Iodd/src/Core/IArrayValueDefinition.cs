/*
 * Adds array shape to a value definition: element datatype, element count, a subindex-access flag,
 * and for each subindex byte a value reference and a name.
 */
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Core
{
    public interface IArrayValueDefinition : IValueDefinition
    {
        // ReSharper disable once UnusedMemberInSuper.Global
        [Indirection(Class = typeof(DatatypeDefinition))]
        DatatypeDefinition SubTypeDatatypeDefinition { get; }

        int NumberOfArrayElements { get; }
        bool SubIndexAccessSupported { get; }

        IValueReference GetValueReferenceForSubIndex(byte subIndex);
        string GetNameForSubIndex(byte subIndex);
    }
}
