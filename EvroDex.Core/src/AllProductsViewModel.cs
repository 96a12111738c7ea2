using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace EvroDex.Core
{
    /// <summary>
    /// Lists categories with their filtered families. On split view, it opens the first detail
    /// automatically.
    /// </summary>
    public class AllProductsViewModel : FennobexViewModel
    {
        private readonly IViewStructureService _viewStructureService;
        private readonly IProductProcessService _productProcessService;

        /// <summary>
        /// To ensure that the first detail item gets shown initially.
        /// </summary>
        private bool _didShowFirstProductItemOnFirstAppearance;
        private IList<NMListSectionViewItem<ViewItem, ViewItem>> _allProductsItems;

        public AllProductsViewModel(IProductProcessService productProcessService, 
                            IViewStructureService viewStructureService,
                            IMvxMessenger messenger,
                            INMDeviceInfoService deviceInfoService) : base(messenger, deviceInfoService)
        {            
            _productProcessService = productProcessService;
            _viewStructureService = viewStructureService;
        }

        /// <summary>
        /// Start is async void, so the awaits do not hold up navigation, and exceptions are not
        /// observed by the caller.
        /// </summary>
        public override async void Start()
        {
            base.Start();

            await _productProcessService.LoadAll();

            // Assigning the list refreshes HasProducts for any bound view.
            AllProductsItems = CreateFilteredCategoryAndFamilyViewItemList();

            // Only fires on the first start, so later starts keep the user's selection.
            if (_viewStructureService.UseSplitViewForProductsTab && !_didShowFirstProductItemOnFirstAppearance)
            {
                _didShowFirstProductItemOnFirstAppearance = true;
                await InvokeFirstViewItemCommandAfterDelay(100);
            }
        }       
            
        public IList<NMListSectionViewItem<ViewItem, ViewItem>> AllProductsItems
        {
            get
            {
                return _allProductsItems;
            }
            set 
            {
                _allProductsItems = value;
                RaisePropertyChanged("AllProductsItems");
                // The dependent properties are raised too, so that the empty state refreshes
                // together with the list.
                RaisePropertyChanged(() => HasProducts);
                RaisePropertyChanged(() => EmptyViewStateMessage);
            }
        }

        public bool HasProducts
        {
            get { return AllProductsItems != null && AllProductsItems.Count > 0; }
        }

        public string EmptyViewStateMessage
        {
            get
            {
                return NMResources.GetString("ProductsViewModelNoResultsFoundMessage");
            }
        }

        public bool ShouldSelectFirstViewItem
        {
            get 
            {
                return true;
            }
        }            

        public IMvxCommand ShowDetailsCommand
        {
            get
            {
                // Creates a new command on each read. Anything other than a category item is
                // treated as a family item.
                return new MvxCommand<ViewItem>(
                    item =>
                    {                        
                        if (item is ProductsViewModelAllProductsViewItem)
                        {
                            var viewItem = item as ProductsViewModelAllProductsViewItem;
                            ShowProductCategoryDetails(viewItem.Category);
                        }
                        else
                        {
                            var productViewItem = item as ProductsViewModelAllProductsProductViewItem;
                            ShowProductFamilyDetails(productViewItem.Category, productViewItem.Family);
                        }
                    });
            }
        }

        /// <summary>
        /// Need to reload all filtered products when the filter has changed.
        /// But delay the data interruption because the process of data manipulation freezes the
        /// UI for the time of data rebinding. And when the popover is open the app can crash when trying to modify the bound data.
        /// So try to close the popover during the "freezing" process of loading all products.
        /// </summary>
        /// <param name="message">Message.</param>
        protected override async void OnFilterSettingsUpdatedMessage(FilterSettingsUpdatedMessage message)
        {
            base.OnFilterSettingsUpdatedMessage(message);
                        
            AllProductsItems = CreateFilteredCategoryAndFamilyViewItemList();

            if (_viewStructureService.UseSplitViewForProductsTab)
            {
                // Wait till the popover is possibly closed.
                // In any case, the right detail ProductTypesViewController must be shown on the right side of SplitViewController
                await InvokeFirstViewItemCommandAfterDelay(400);
            }
        }

        private IList<NMListSectionViewItem<ViewItem, ViewItem>> CreateFilteredCategoryAndFamilyViewItemList()
        {
            return _productProcessService.GetCategories(true).Select(x => new NMListSectionViewItem<ViewItem, ViewItem>
            {
                Items = CreateProductsList(x)
            }).ToList();
        }

        /// <summary>
        /// Each section starts with a "see all" item for its category, then one item per filtered
        /// family.
        /// </summary>
        private IList<ViewItem> CreateProductsList(string category)
        {
            var list = new List<ViewItem>();
            list.Add(new ProductsViewModelAllProductsViewItem()
            {
                Category = category,
                SubTitle = NMResources.GetString("ProductsViewModelAllProductsButtonSeeAll")
            });
                
            var allFamilies = _productProcessService
                    .GetAllFilteredFamilies(category)
                    .Select(x => new ProductsViewModelAllProductsProductViewItem
                {
                    Category = category,
                    Family = x
                }).ToList();
            list.AddRange(allFamilies);

            return list;
        }

        private void ShowProductCategoryDetails(string category)
        {
            ShowViewModel<ProductTypesViewModel>(new { category });
        }

        private void ShowProductFamilyDetails(string category, string family)
        {
            ShowViewModel<ProductTypesViewModel>(new { category, family });
        }

        private async Task InvokeFirstViewItemCommandAfterDelay(int ms)
        {
            await Task.Delay(ms);
            InvokeFirstViewItemCommand();
        }

        private void InvokeFirstViewItemCommand()
        {
            //Needs to be called after a delay otherwise the ProductTypesViewController is not shown on the right side of SplitView
            if (AllProductsItems.Count > 0 && AllProductsItems[0].Items.Count > 0)
            {
                ShowDetailsCommand.Execute(AllProductsItems[0].Items[0]);
                RaisePropertyChanged(() => ShouldSelectFirstViewItem);
            }
        }
    }
}
