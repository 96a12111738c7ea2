/*
 * Reads a device description from XML on a stream asynchronously; the task's result may be null.
 */
using System.IO;
using System.Threading.Tasks;
using QuasaDex.Iodd.Core;
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Csdd
{
    public interface INMCsddSerializationService
    {
        [ReturnIndirection(Class = typeof(CtxDevice))]
        [return: AllowNull]
        Task<ICtxDevice> DeserializeIoDeviceFromCsddXml(Stream stream);
    }
}
