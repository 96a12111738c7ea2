/*
 * Finds an error definition from a code and an additional-code byte; the result may be null.
 */
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Core
{
    public interface INMCsddErrorQueryService
    {
        [return: AllowNull]
        ErrorDefinition GetErrorDefinition(Csdd.ICtxDevice ctxDevice, byte code, byte additionalCode);
    }
}
