/*
 * Says whether a possibly null value of a datatype has a textual form on a device, and returns
 * that text.
 */
using QuasaDex.Iodd.Csdd;
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Core
{
    public interface INMValueRepresentationService
    {
        bool HasTextualRepresentation(ICtxDevice device, DatatypeDefinition datatypeDefinition, [AllowNull] object value);

        string GetTextualRepresentation(ICtxDevice device, DatatypeDefinition datatypeDefinition,
                                        [AllowNull] object value);
    }
}
