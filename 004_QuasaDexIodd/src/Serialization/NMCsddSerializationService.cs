using System.IO;
using System.Threading.Tasks;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Serialization
{
    /// <summary>
    /// Reads a CSDD file into a <see cref="CtxDevice"/> on a worker thread; a null stream (a file
    /// that does not exist) gives null.
    /// </summary>
    public class NMCsddSerializationService : INMCsddSerializationService
    {
        public Task<ICtxDevice> DeserializeIoDeviceFromCsddXml(Stream stream)
        {
            if (stream == null)
            {
                return Task.FromResult<ICtxDevice>(null);
            }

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
