/*
 * Resolves device datatypes: a definition by id or from an object holding a datatype or datatype
 * reference, the Datatype kind of such an object, and the raw datatype by id, possibly null.
 */
using QuasaDex.Iodd.Core;
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Csdd
{
    public interface INMCsddDatatypeQueryService
    {
        [return: ReturnIndirection(Class = typeof(DatatypeDefinition))]
        DatatypeDefinition GetDatatypeDefinitionForId(ICtxDevice device, string id);

        [return: ReturnIndirection(Class = typeof(DatatypeDefinition))]
        DatatypeDefinition GetDatatypeDefinitionForDatatypeOrDatatypeRef(ICtxDevice ctxDevice, object datatypeOrDatatypeRef);

        Datatype GetDatatypeForDatatypeOrDatatypeRef(ICtxDevice ctxDevice, object datatypeOrDatatypeRef);

        [return: AllowNull]
        IDatatypeT GetDatatypeSourceForId(ICtxDevice device, string id);
    }
}
