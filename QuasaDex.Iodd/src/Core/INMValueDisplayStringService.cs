/*
 * Formats a possibly null value as display text from its datatype definition, an optional display
 * format and an optional default string.
 */
using QuasaDex.Iodd.Csdd;
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Core
{
    public interface INMValueDisplayStringService
    {
        string GetDisplayString(ICtxDevice ctxDevice, [AllowNull] object value, DatatypeDefinition datatypeDefinition,
                                [AllowNull] DisplayFormatDefinition displayFormat, [AllowNull] string defaultValueString);
    }
}
