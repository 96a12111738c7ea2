using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Url;

namespace EvroDex.Core
{
    /// <summary>
    /// A view-model which shows a list of avaiable products and allows them to be added.
    /// </summary>
    public class ProductTypesViewModel : FennobexViewModel
    {
        private readonly INMAlertService _alertService;
        private readonly INMUrlHelperService _urlHelperService;
        private readonly IDeviceTemplateProcessService _deviceTemplateProcessService;
        private readonly ITextInputAlertService _textInputAlertService;
        private readonly IProductProcessService _productProcessService;

        /// <summary>
        /// Shown as the title only when no family is set.
        /// </summary>
        private string _category;
        /// <summary>
        /// A null family means the view lists every family in the category, with one section for
        /// each.
        /// </summary>
        private string _family;
        private IList<NMListSectionViewItem<ViewItem, ViewItem>> _productTypesItems;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="alertService">The <see cref="INMAlertService"/> implementation for showing alerts.</param>
        /// <param name="urlHelperService">The <see cref="INMUrlHelperService"/> implementation for opening Urls in the native browser.</param>
        /// <param name="deviceTemplateProcessService">The <see cref="IDeviceTemplateProcessService"/> which takes care of adding <see cref="DeviceTemplate"/>s.</param>
        /// <param name="productProcessService">The <see cref="IProductProcessService"/> which takes care of providing necessary details for <see cref="Product"/>s.</param>
        /// <param name="textInputAlertService">The <see cref="ITextInputAlertService"/> for showing a text-input alert.</param>
        /// <param name="messenger">The <see cref="IMvxMessenger" /> instance to communicate between the <see cref="FennobexViewModel" />s.</param>
        /// <param name="deviceInfoService">
        /// The <see cref="NMDeviceInfoService" />, which is required to obtain device information in order to determine a responsive layout.
        /// </param>
        public ProductTypesViewModel(
            INMAlertService alertService, 
            INMUrlHelperService urlHelperService,
            IDeviceTemplateProcessService deviceTemplateProcessService,
            ITextInputAlertService textInputAlertService,
            IProductProcessService productProcessService,
            IMvxMessenger messenger, 
            INMDeviceInfoService deviceInfoService)
            : base(messenger, deviceInfoService)
        {
            _alertService = alertService;
            _urlHelperService = urlHelperService;
            _deviceTemplateProcessService = deviceTemplateProcessService;
            _textInputAlertService = textInputAlertService;
            _productProcessService = productProcessService;
        }

        /// <summary>
        /// Init this instance with the given category and family.
        /// </summary>
        /// <param name="category">The category to filter for.</param>
        /// <param name="family">The family to filter for.</param>
        public void Init(string category, string family)
        {
            _category = category;
            _family = family;
        }

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public override void Start()
        {
            base.Start();
            // The list is built once on start and then again on every filter update.
            ProductTypesItems = CreateProductTypesViewItemList(_category, _family);
        }

        /// <summary>
        /// The list of suitable device-templates to be grouped by section.
        /// </summary>
        public IList<NMListSectionViewItem<ViewItem, ViewItem>> ProductTypesItems {
            get { return _productTypesItems; } 
            set
            {
                _productTypesItems = value;
                RaisePropertyChanged(() => ProductTypesItems);
            }
        }

        /// <summary>
        /// The title for this view.
        /// </summary>
        public string Title
        {
            get
            {
                // A chosen family is more specific than the category, so it takes the title.
                if (_family != null)
                {
                    return _family;
                }

                return _category;
            }
        }

        /// <summary>
        /// The command to execute when the buy-button is clicked.
        /// </summary>
        public IMvxCommand BuyProductCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // The URL is opened only when the platform says it can open it; otherwise the
                    // command does nothing.
                    if (_urlHelperService.CanOpenUrl("http://www.sensor-vendor.example/product-finder/safety/"))
                    {
                        _urlHelperService.OpenUrl("http://www.sensor-vendor.example/product-finder/safety/");
                    }
                });
            }
        }

        /// <summary>
        /// The command to execute when the add-button is clicked.
        /// </summary>
        public IMvxCommand AddProductCommand
        {
            get
            {
                // The command takes the product id; it comes from each item's own AddCommand.
                return new MvxCommand<string>(id =>
                {
                    _textInputAlertService.ShowTextInputAlertOnMainThread(
                        NMResources.GetString("ProductTypesViewModelAddDeviceTemplateAlertTitle"),
                        NMResources.GetString("ProductTypesViewModelAddDeviceTemplateAlertMessage"),
                        NMResources.GetString("ProductTypesViewModelAddDeviceTemplateAlertConfirmButtonTitle"),
                        NMResources.GetString("ProductTypesViewModelAddDeviceTemplateAlertDeclineButtonTitle"),
                        async name => 
                        {
                            // The name from the input alert is checked there, so empty input ends
                            // in an info alert and not in a new template.
                            await AddAndShowDeviceTemplate(id, name);
                        }, null);
                });
            }
        }

        /// <summary>
        /// The command to execute when the close-button is clicked.
        /// </summary>
        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(() => Close(this));
            }
        }

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        /// <param name="message">The message with updated settings.</param>
        protected override void OnFilterSettingsUpdatedMessage(FilterSettingsUpdatedMessage message)
        {
            base.OnFilterSettingsUpdatedMessage(message);
            ProductTypesItems = CreateProductTypesViewItemList(_category, _family);
        }

        /// <summary>
        /// Gets the suitable list of products for the given <paramref name="category"/> and <paramref name="family"/> using <see cref="IProductProcessService"/>.
        /// If <paramref name="family"/> is <c>null</c> the list of families for list of available products (filtered by the given <paramref name="category"/>) is built,
        /// grouped by family.
        /// </summary>
        /// <param name="category">The category to filter for.</param>
        /// <param name="family">The family to filter for.</param>
        private IList<NMListSectionViewItem<ViewItem, ViewItem>> CreateProductTypesViewItemList(string category, string family)
        {
            IList<NMListSectionViewItem<ViewItem, ViewItem>> productTypesItems = new List<NMListSectionViewItem<ViewItem, ViewItem>>();

            // Null family gives one section per family; otherwise a single section with no header.
            if (family == null)
            {
                productTypesItems = GetViewItemsBasedOnCategories(category);
            }
            else
            {
                productTypesItems.Add(GetViewItemsBasedOnFamilies(category, family));
            }

            return productTypesItems;
        }

        /// <summary>
        /// Gets the list of available product-types (filtered by the given <paramref name="category"/>) from <see cref="IProductProcessService"/>,
        /// grouping them by family.
        /// </summary>
        /// <param name="category">The category to filter for.</param>
        /// <returns>The list of product-types for available products, grouped by family.</returns>
        private IList<NMListSectionViewItem<ViewItem, ViewItem>> GetViewItemsBasedOnCategories(string category)
        {
            // Grouping by family keeps one entry per distinct family; each family is then queried
            // again to fill its own section.
            return _productProcessService.GetAllFilteredProducts(category)
                .GroupBy(x => x.Family)
                .Select(x => x.First().Family)
                .Select(x => GetViewItemsBasedOnFamilies(category, x, true))
                .ToList();
        }

        /// <summary>
        /// Gets the list of suitable product-types (filtered by the given <paramref name="category"/> and <paramref name="family"/>) from <see cref="IProductProcessService"/>.
        /// </summary>
        /// <param name="category">The category to filter for.</param>
        /// <param name="family">The family to filter for, or <c>null</c> if all products for the given category should be fetched.</param>
        /// <param name="addHeader">Add a header for <paramref name="family"/>?</param>
        private NMListSectionViewItem<ViewItem, ViewItem> GetViewItemsBasedOnFamilies(string category, string family, bool addHeader = false)
        {
            var items = _productProcessService.GetAllFilteredProducts(category, family)
                .Select(x => new ProductTypeViewItem
                    {
                        Id = x.Id,
                        Title = x.Name,
                        Position = ProductTypeCellPosition.Middle,
                        AddCommand = new MvxCommand(() => AddProductCommand.Execute(x.Id)),
                        BuyCommand = BuyProductCommand
                    })
                .ToList();

            // Cell positions set rounded corners: one item is both top and bottom, two or more get
            // a top and a bottom with middles between, and an empty section is left as is.
            if (items.Count > 0)
            {
                if (items.Count == 1)
                {
                    items.First().Position = ProductTypeCellPosition.TopAndBottom;
                }
                else
                {
                    items.First().Position = ProductTypeCellPosition.Top;
                    items.Last().Position = ProductTypeCellPosition.Bottom;
                }
            }

            var viewItem = new NMListSectionViewItem<ViewItem, ViewItem>();
            // Header only in the category-wide view, where several family sections need telling
            // apart.
            viewItem.Header = addHeader ? new ProductTypeHeaderViewItem(family) : null; 
            viewItem.Items = items.Select(x => (ViewItem)x).ToList();

            return viewItem;
        }

        /// <summary>
        /// Add a <see cref="DeviceTemplate"/> with the given identifier and name using <see cref="IDeviceTemplateProcessService"/>
        /// and show the configuration-view for this <see cref="DeviceTemplate"/>
        /// </summary>
        /// <param name="id">The identifier of the underyling device for which a <see cref="DeviceTemplate"/> is added.</param>
        /// <param name="name">The name of the to-be-added device-template.</param>
        private async Task AddAndShowDeviceTemplate(string id, string name)
        {
            // A whitespace-only name is treated as missing and shows an info alert instead.
            if (!string.IsNullOrWhiteSpace(name))
            {
                var template = new DeviceTemplate(name, id);
                // Awaited so that the template is added before its configuration view is opened.
                await _deviceTemplateProcessService.AddDeviceTemplate(template);

                ShowViewModel<ConfiguredProductViewModel>(new
                    {
                        templateId = template.Id
                    });
            }
            else
            {
                _alertService.ShowInfoAlert(
                    NMResources.GetString("AbstractCsddMenuViewModelInvalidDeviceTemplateNameAlertTitle"), 
                    NMResources.GetString("AbstractCsddMenuViewModelInvalidDeviceTemplateNameAlertMessage"), 
                    "OK");
            }
        }
    }
}
