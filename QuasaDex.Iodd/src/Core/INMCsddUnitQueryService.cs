/*
 * Maps a unit code, passed as a string, to its abbreviation text.
 */
namespace QuasaDex.Iodd.Core
{
    public interface INMCsddUnitQueryService
    {
        string GetUnitAbbreviationForUnitCode(string unitCodeString);
    }
}
