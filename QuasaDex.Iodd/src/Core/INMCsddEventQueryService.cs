/*
 * Maps a ushort event code of a device to its event definition.
 */
namespace QuasaDex.Iodd.Core
{
    public interface INMCsddEventQueryService
    {
        EventDefinition GetEventDefinition(Csdd.ICtxDevice ctxDevice, ushort code);
    }
}
