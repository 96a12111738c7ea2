/*
 * Base shape of the array, record and record-item definitions: name, value reference, datatype,
 * access rights, and a default value held both as string and as object, either possibly null. A
 * datatype definition can also be asked for a given value reference, and UpdateDefaultValueString
 * is the one declared member that takes a new value.
 */
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Core
{
    public interface IValueDefinition
    {
        string Name { get; }

        // ReSharper disable once UnusedMemberInSuper.Global
        [Indirection(Class = typeof(VariableValueReference))]
        IValueReference ValueReference { get; }

        DatatypeDefinition DatatypeDefinition { get; }

        [AllowNull]
        string DefaultValueString { get; }

        [AllowNull]
        object DefaultValue { get; }

        AccessRightsT AccessRights { get; }

        // ReSharper disable once UnusedMemberInSuper.Global
        [Indirection(Class = typeof(DatatypeDefinition))]
        DatatypeDefinition GetDatatypeDefinitionForValueReference(IValueReference valueReference);

        void UpdateDefaultValueString([AllowNull] string defaultValueString);
    }
}
