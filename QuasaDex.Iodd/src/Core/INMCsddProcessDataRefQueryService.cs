/*
 * Gets a display format for a process-data in/out id on a device, either for the whole value given
 * its datatype, or for one subindex given that subindex and its datatype.
 */
namespace QuasaDex.Iodd.Core
{
    public interface INMCsddProcessDataRefQueryService
    {
        DisplayFormatDefinition GetDisplayFormatDefinitionForId(QuasaDex.Iodd.Csdd.ICtxDevice ctxDevice, string processDataInOutId,
                                                                Datatype type);

        DisplayFormatDefinition GetDisplayFormatDefinitionForId(QuasaDex.Iodd.Csdd.ICtxDevice ctxDevice, string processDataInOutId,
                                                                Datatype subIndexDatatype, byte subIndex);
    }
}
