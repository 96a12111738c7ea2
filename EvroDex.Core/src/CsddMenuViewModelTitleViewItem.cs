/*
 * A tappable menu row with id, title, action type and command; SubMenuCommand uses its Id as the
 * menu to open.
 */
using System.Windows.Input;

namespace EvroDex.Core
{
    public class CsddMenuViewModelTitleViewItem : ViewItem, IClickableViewItem
    {
        public CsddMenuViewModelTitleViewItem()
        {
        }

        public string Id { get; set; }
        public string Title { get; set; } = null;
        public ActionType ActionType { get; set; }
        public ICommand Command { get; set; } = null;
    }
}
