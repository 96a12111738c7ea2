/*
 * Common base of data and submenu entries; only a Name is shared.
 */
namespace QuasaDex.Iodd.Core
{
    public interface IMenuEntry
    {
        string Name { get; }
    }
}
