using MvvmCross.Core.ViewModels;

namespace EvroDex.Core
{
    /**
     * View items are parents for all view items
     * which are shown on the more page or product
     * view.
     */
    public class ViewItem : MvxNotifyPropertyChanged
    {
    }

    /**
     * This class represents the special "all products"
     * item that is shown on the product pages in the
     * table view.
     */ 
    public class ProductsViewModelAllProductsViewItem : ViewItem
    {
        public string Category { get; set; }

        /// <summary>
        /// Title mirrors Category, so setting Category alone changes the displayed title. Neither
        /// property raises a change notification.
        /// </summary>
        public string Title => Category;

        public string SubTitle { get; set; }

        public System.Windows.Input.ICommand SeeAllCommand { get; set; }
    }
}
