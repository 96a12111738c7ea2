/*
 * A record definition lists its item definitions and looks one up by subindex byte, a lookup that
 * may return null; a flag tells whether subindex access is supported.
 */
using System.Collections.Generic;
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Core
{
    public interface IRecordValueDefinition : IValueDefinition
    {
        bool SubIndexAccessSupported { get; }

        [IndirectionList(Type = typeof(RecordItemValueDefinition))]
        IList<IRecordItemValueDefinition> RecordItemValueDefinitions { get; }

        [return: Indirection(Class = typeof(RecordItemValueDefinition))]
        [return: AllowNull]
        IRecordItemValueDefinition FindRecordItemDefinitionForSubIndex(byte subIndex);
    }
}
