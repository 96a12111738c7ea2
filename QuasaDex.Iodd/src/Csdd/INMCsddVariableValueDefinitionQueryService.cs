/*
 * Query interface over one device's variable definitions, where the device to search is always
 * passed in as an ICtxDevice. Single lookups by index, id or reference return one definition or
 * null. The list queries return all definitions, all indices or writable references, and the
 * user-level variants also take a UserLevel.
 */
using System.Collections.Generic;
using QuasaDex.Iodd.Core;
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Csdd
{
    /// <summary>
    /// Looks up variable value definitions for a device by index, id or reference.
    /// </summary>
    public interface INMCsddVariableValueDefinitionQueryService
    {
        /// <summary>
        /// A null return means the device has no definition at that index.
        /// </summary>
        [return: Indirection(Class = typeof(VariableDefinition))]
        [return: AllowNull]
        IValueDefinition GetValueDefinition(ICtxDevice ctxDevice, ushort index);

        [return: Indirection(Class = typeof(VariableDefinition))]
        [return: AllowNull]
        IValueDefinition GetValueDefinition(ICtxDevice ctxDevice, string id);

        [return: Indirection(Class = typeof(VariableDefinition))]
        [return: AllowNull]
        IValueDefinition GetValueDefinition(ICtxDevice ctxDevice, VariableValueReference variableValueReference);

        /// <summary>
        /// Returns bare indices, each of the same type the index overload of GetValueDefinition
        /// accepts.
        /// </summary>
        [return: VariableList(Type = typeof(ushort), ItemName = "index")]
        IList<ushort> GetAllIndices(ICtxDevice ctxDevice);

        [return: IndirectionList(Type = typeof(VariableDefinition))]
        IList<IValueDefinition> GetAllValueDefinitions(ICtxDevice ctxDevice);

        [return: IndirectionList(Type = typeof(VariableDefinition))]
        IList<IValueDefinition> GetAllValueDefinitionsForUserLevel(ICtxDevice ctxDevice, UserLevel userLevel);

        [return: IndirectionList(Type = typeof(VariableDefinition))]
        IList<IValueDefinition> GetAllDynamicValueDefinitionsForUserLevel(ICtxDevice ctxDevice, UserLevel userLevel);

        /// <summary>
        /// Returns references rather than definitions, unlike the other list queries.
        /// </summary>
        [return: IndirectionList(Type = typeof(VariableValueReference))]
        IList<VariableValueReference> GetAllWritableVariableRefsForUserLevel(ICtxDevice ctxDevice, UserLevel userLevel);
    }
}
