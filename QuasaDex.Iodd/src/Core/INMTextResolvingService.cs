/*
 * Resolves a text id against a device into its text string.
 */
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public interface INMTextResolvingService
    {
        string GetTextForId(ICtxDevice device, string id);
    }
}
