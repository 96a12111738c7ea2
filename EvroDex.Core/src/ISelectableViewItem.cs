/*
 * Exposes a read-write selection flag for items shown in views.
 */
namespace EvroDex.Core
{
    public interface ISelectableViewItem
    {
        bool IsSelected { get; set; }
    }
}
