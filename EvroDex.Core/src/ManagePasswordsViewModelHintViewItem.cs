/*
 * List row model carrying one hint string for password-management lists.
 */
namespace EvroDex.Core
{
    public class ManagePasswordsViewModelHintViewItem : ViewItem
    {

        public ManagePasswordsViewModelHintViewItem()
        {


        }




        public string Hint { get; set; }
    }
}
