/*
 * Enumerates value kinds; Unknown comes first, so default(Datatype) yields Unknown.
 */
namespace QuasaDex.Iodd.Core
{
    public enum Datatype
    {
        Unknown,
        Boolean,
        Integer,
        UInteger,
        Float32,
        Time,
        Timespan,
        String,
        OctetString,
        Array,
        Record
    }
}
