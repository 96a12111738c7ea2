/*
 * Direction of process data; ProcessDataIn is zero, so it is the default.
 */
namespace QuasaDex.Iodd.Core
{
    public enum ProcessDataType
    {
        ProcessDataIn,
        ProcessDataOut
    }
}
