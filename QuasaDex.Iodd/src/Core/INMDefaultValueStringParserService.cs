/*
 * Turns a default-value string into a typed object chosen by Datatype.
 */
namespace QuasaDex.Iodd.Core
{
    public interface INMDefaultValueStringParserService
    {
        object ParseValueFromStringForDatatype(string str, Datatype type);
    }
}
