using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Url;
using QuasaDex.Resources.Core;

namespace EvroDex.Core
{
    /**
     * Represents the shop view that
     * redirects to the Fennobex shop via
     * a button.
     */ 
    public class ShopViewModel : FennobexViewModel
    {
        private readonly INMUrlHelperService _urlHelperService;

        public ShopViewModel(INMUrlHelperService urlHelperService, IMvxMessenger messenger, 
            INMDeviceInfoService deviceInfoService) 
            : base(messenger, deviceInfoService)
        {
            _urlHelperService = urlHelperService;
        }

        public string BuyProductsButtonTitle => 
            NMResources.GetString("ShopViewModelBuyProductsButtonTitle");

        /// <summary>
        /// A new command is created each time this property is read. The URL is opened only if the
        /// platform reports that it can open it, otherwise the tap does nothing.
        /// </summary>
        public IMvxCommand BuyProductsCommand =>
            new MvxCommand(() =>
            {
                var url = "http://www.sensorshop.example/product-finder/safety/";
                if (_urlHelperService.CanOpenUrl(url))
                {
                    _urlHelperService.OpenUrl(url);
                }
            });
    }

    /**
     * A simple text view item that is shown on the "More" page.
     */
    public class MoreViewModelViewItem : ViewItem, IClickableViewItem
    {
        public string Title { get; set; }

        public string SubTitle { get; set; }

        /// <summary>
        /// False for rows that have no command, such as the version row.
        /// </summary>
        public bool IsSelectionEnabled { get; set; }

        public System.Windows.Input.ICommand Command { get; set; }
    }

    /**
     * A simple text view item that is shown on the "More" page.
     */
    public class MoreViewModelCopyrightViewItem : ViewItem
    {
        public string Copyright { get; set; }
    }

    /**
     * A simple product view item.
     */ 
    public class ProductsViewModelAllProductsProductViewItem : ViewItem
    {
        public string Category { get; set; }

        public string Family { get; set; }

        /// <summary>
        /// Title mirrors Family and raises no change notification of its own.
        /// </summary>
        public string Title => Family;

        public System.Windows.Input.ICommand Command { get; set; }
    }
}
