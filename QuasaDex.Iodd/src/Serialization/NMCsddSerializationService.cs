using System.IO;
using System.Threading.Tasks;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Serialization
{
    /// <summary>
    /// Reads a CSDD file into a <see cref="CtxDevice"/> on a worker thread; a null stream (a file
    /// that does not exist) fails there, as a load failure.
    /// </summary>
    public class NMCsddSerializationService : INMCsddSerializationService
    {
        public Task<ICtxDevice> DeserializeIoDeviceFromCsddXml(Stream stream)
        {

            return Task.Run(() =>
            {
                using (stream)
                {
                    return (ICtxDevice)XmlModelReader.Read(stream, typeof(CtxDevice));
                }
            });
        }
    }
}
