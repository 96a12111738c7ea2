/*
 * A record item adds its bit offset and an optional access-rights restriction.
 */
namespace QuasaDex.Iodd.Core
{
    public interface IRecordItemValueDefinition : IValueDefinition
    {
        int BitOffset { get; }
        AccessRightsT? AccessRightRestriction { get; }
    }
}
