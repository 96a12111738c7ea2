using System.IO;
using System.Threading.Tasks;
using QuasaDex.Iodd.Shared;

namespace QuasaDex.Iodd.Serialization
{
    /// <summary>
    /// Reads an IODD file into an <see cref="IODevice"/> on a worker thread.
    /// </summary>
    public class NMIoddSerializationService : INMIoddSerializationService
    {
        public Task<IIODevice> DeserializeIoDeviceFromIoddXml(Stream stream)
        {
            return Task.Run(() =>
            {
                using (stream)
                {
                    return (IIODevice)XmlModelReader.Read(stream, typeof(IODevice));
                }
            });
        }
    }
}
