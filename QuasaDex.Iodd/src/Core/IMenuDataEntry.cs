/*
 * Describes a menu entry that carries data beside the inherited Name: a value reference, access
 * rights, datatype and display format, plus the current value, its display string, a default-value
 * string and a button. All members are read-only at this level.
 */
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Core
{
    public interface IMenuDataEntry : IMenuEntry
    {
        // ReSharper disable once UnusedMemberInSuper.Global
        [Indirection(Class = typeof(VariableValueReference))]
        IValueReference ValueReference { get; }

        // ReSharper disable once UnusedMemberInSuper.Global
        [Indirection(Class = typeof(AccessRightsT))]
        AccessRightsT AccessRights { get; }

        // ReSharper disable once UnusedMemberInSuper.Global
        [Indirection(Class = typeof(DatatypeDefinition))]
        DatatypeDefinition DatatypeDefinition { get; }

        // ReSharper disable once UnusedMemberInSuper.Global
        [Indirection(Class = typeof(DisplayFormatDefinition))]
        DisplayFormatDefinition DisplayFormat { get; }

        object Value { get; }
        string ValueDisplayString { get; }
        string DefaultValueString { get; }
        CsddButton Button { get; }
    }
}
