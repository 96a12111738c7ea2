/*
 * Contract that loads a device description asynchronously by string or int id, and returns the one
 * currently loaded.
 */
using System.Threading.Tasks;
using QuasaDex.Iodd.Csdd;

namespace EvroDex.Core
{
	public interface ICtxDeviceLoaderService
	{
		Task<ICtxDevice> GetDeviceAsync(string id);
		ICtxDevice GetCurrentlyLoadedDevice();

		Task<ICtxDevice> GetDeviceAsync(int id);
	}
}
