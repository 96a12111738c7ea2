/*
 * Contract that returns the current process data in and out value definitions, and their id, for a
 * device description.
 */
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;

namespace EvroDex.Core
{
	public interface ICsddProcessDataService
	{
		IValueDefinition GetCurrentProcessDataIn(ICtxDevice ctxDevice);
		IValueDefinition GetCurrentProcessDataOut(ICtxDevice ctxDevice);
		string GetIdOfCurrentProcessData(ICtxDevice ctxDevice);
	}
}
