/*
 * Plain list row model holding a title, a divider flag, an action type, an edit flag and an
 * optional command, all set by whoever builds the row. It raises no change notifications.
 */
using MvvmCross.Core.ViewModels;

namespace EvroDex.Core
{
    public class ManagePasswordsViewModelTitleWithDividerViewItem : ViewItem
    {

        public ManagePasswordsViewModelTitleWithDividerViewItem()
        {
            

        }


      

        public string Title { get; set; }
        public bool ShouldShowDivider { get; set; }

        public ActionType ActionType { get; set; }

        public bool CanBeEdited { get; set; }

        public IMvxCommand Command { get; set; }
    }
}
