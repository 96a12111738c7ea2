/*
 * Offers an awaitable, parameterless Initialize and a read-only CtxStandard device description.
 */
using System.Threading.Tasks;
using QuasaDex.Iodd.Core;
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Csdd
{
    public interface INMCsddStandardService
    {
        Task Initialize();

        [ReturnIndirection(Class = typeof(CtxDevice))]
        ICtxDevice CtxStandard { get; }
    }
}
