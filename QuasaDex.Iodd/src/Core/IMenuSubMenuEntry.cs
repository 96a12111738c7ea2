/*
 * Submenu entry whose Items are base-typed entries, letting data entries and submenus nest.
 */
using System.Collections.Generic;
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Core
{
    public interface IMenuSubMenuEntry : IMenuEntry
    {
        [IndirectionList(Type = typeof(IMenuEntry))]
        IList<IMenuEntry> Items { get; }
    }
}
