/*
 * Builds the list of process-data menus of a device for one process-data id.
 */
using System.Collections.Generic;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Core
{
    public interface INMProcessDataMenuBuilderService
    {
        [ReturnIndirectionList(Type = typeof(ProcessDataMenu))]
        IList<ProcessDataMenu> GetProcessDataMenus(ICtxDevice ctxDevice, string processDataId);
    }
}
