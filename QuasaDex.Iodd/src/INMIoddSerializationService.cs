/*
 * Declares an asynchronous contract that reads an IODD XML stream into a device model.
 */
using System.Threading.Tasks;

namespace QuasaDex.Iodd
{
	public interface INMIoddSerializationService {

		Task<IIODevice>  DeserializeIoDeviceFromIoddXml( System.IO.Stream stream);
	}
}
