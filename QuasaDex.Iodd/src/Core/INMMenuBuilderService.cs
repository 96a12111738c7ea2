/*
 * Builds menu trees from a device: all menus for a UserLevel, one submenu by id, and the first
 * button matching a button byte, which may be null.
 */
using System.Collections.Generic;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Core
{
    public interface INMMenuBuilderService
    {
        [ReturnIndirectionList(Type = typeof(MenuSubMenuEntry))]
        IList<MenuSubMenuEntry> GetCompleteMenuForUserLevel(ICtxDevice device, UserLevel userLevel);

        [ReturnIndirection(Class = typeof(MenuSubMenuEntry))]
        MenuSubMenuEntry GetMenuForId(ICtxDevice device, string menuId);

        [return: AllowNull]
        CsddButton FindFirstButtonDefinitionWithButtonValue(ICtxDevice device, byte buttonValue);
    }
}
