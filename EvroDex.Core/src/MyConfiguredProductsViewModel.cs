/*
 * Builds a list of view items for the device templates whose product lookup by device id, made
 * with the flag true, returns a product, and exposes that list for binding. The list is rebuilt
 * when the view is about to appear (after a short delay), when a filter settings update message
 * arrives and when a device templates data update message arrives. Each rebuild also recomputes a
 * private flag: whether any template has a product when looked up with the flag false. That flag
 * and the list together pick the empty-state message. The list setter raises change notifications
 * for the two derived read-only properties, because they have no setters of their own to do so.
 */
namespace EvroDex.Core
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    using MvvmCross.Core.ViewModels;
    using MvvmCross.Plugins.Messenger;

    using QuasaDex.Misc.Core.Device;
    using QuasaDex.Resources.Core;

    public class MyConfiguredProductsViewModel : FennobexViewModel
    {
        private readonly IDeviceTemplateProcessService _deviceTemplateProcessService;

        private readonly IProductProcessService _productProcessService;

        private IList<ConfiguredOrPairedDeviceViewItem> _myConfiguredProductsItems;

        private bool _hasAnyDeviceTemplate;

        public MyConfiguredProductsViewModel(IDeviceTemplateProcessService deviceTemplateProcessService, IProductProcessService productProcessService, IMvxMessenger messenger, INMDeviceInfoService deviceInfoService)
        : base(messenger, deviceInfoService)
        {
            _deviceTemplateProcessService = deviceTemplateProcessService;
            _productProcessService = productProcessService;
        }

        /// <summary>
        /// Being async void, this returns to its caller at the await, so the list is filled about
        /// 200 ms after the view starts to appear; until then the previous list, or null on first
        /// appearance, stays bound.
        /// </summary>
        public override async void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            // Necessary delay to let View Model transitions finish.
            // Otherwise some layout changes could fail
            await System.Threading.Tasks.Task.Delay(200);

            UpdateMyConfiguredProductsList();
        }

        public IList<ConfiguredOrPairedDeviceViewItem> MyConfiguredProductsItems
        {
            get { return _myConfiguredProductsItems; }
            set
            {
                // The whole list is replaced rather than edited in place, so one set of
                // notifications refreshes everything bound to it.
                _myConfiguredProductsItems = value;

                RaisePropertyChanged(() => MyConfiguredProductsItems);

                RaisePropertyChanged(() => HasConfiguredDevices);
                RaisePropertyChanged(() => EmptyViewStateMessage);
            }
        }

        public bool HasConfiguredDevices
        {
            // Null counts as empty, so this is false before the first update has run.
            get { return _myConfiguredProductsItems != null && _myConfiguredProductsItems.Count > 0; }
        }

        public string EmptyViewStateMessage
        {
            get
            {
                // Example: three templates have a product under the false lookup but none under
                // the true lookup, so the list is empty and the no-results text is shown; with no
                // template matching either lookup, the general empty text is used instead, as it
                // also is whenever the list has items.
                if (HasAnyDeviceTemplate && !HasConfiguredDevices)
                {
                    return NMResources.GetString("ProductsViewModelNoResultsFoundMessage");
                }

                return NMResources.GetString("ProductsViewModelMyConfiguredProductsEmptyMessage");
            }
        }

        private bool HasAnyDeviceTemplate
        {
            get => _hasAnyDeviceTemplate; 
            set {
                _hasAnyDeviceTemplate = value;
                // Only the message depends on this flag, so it is the only notification raised
                // here.
                RaisePropertyChanged(() => EmptyViewStateMessage);
            } 
        }

        public IMvxCommand ShowMyConfiguredProductsDetailCommand
        {
            get
            {
                // A new command is created on every read; the parameter must be a non-null item,
                // whose Id (a template Id) is passed as templateId.
                return new MvxCommand<ConfiguredOrPairedDeviceViewItem>((item) => 
                {
                    ShowViewModel<ConfiguredProductViewModel>(new { templateId = item.Id });
                });
            }
        }
           
        protected override void OnFilterSettingsUpdatedMessage(FilterSettingsUpdatedMessage message)
        {
            base.OnFilterSettingsUpdatedMessage(message);

            // Refresh upon changes
            UpdateMyConfiguredProductsList();
        }

        protected override void OnDeviceTemplatesDataUpdatedMessage(DeviceTemplatesDataUpdatedMessage message)
        {
            base.OnDeviceTemplatesDataUpdatedMessage(message);

            // Refresh upon changes
            UpdateMyConfiguredProductsList();
        }

        private void UpdateMyConfiguredProductsList()
        {
            // The flag is set before the list so the message notification it raises is followed by
            // the list setter's, which re-reads both values.
            HasAnyDeviceTemplate = _deviceTemplateProcessService.GetAllDeviceTemplates().Any(x => _productProcessService.GetByDeviceId(x.DeviceId, false) != null);
            var allConfiguredDeviceTemplates = _deviceTemplateProcessService.GetAllDeviceTemplates().Where(x => _productProcessService.GetByDeviceId(x.DeviceId, true) != null).ToList();

            var myConfiguredProductsItems = new List<ConfiguredOrPairedDeviceViewItem>();
            foreach (var deviceTemplate in allConfiguredDeviceTemplates)
            {
                // The same true lookup already passed the filter above, which is why product is
                // dereferenced without a null check.
                var product = _productProcessService.GetByDeviceId(deviceTemplate.DeviceId, true);
                myConfiguredProductsItems.Add(new ConfiguredOrPairedDeviceViewItem
                {
                    Id = deviceTemplate.Id,
                    ImagePath = _productProcessService.GetPreviewImagePathForProduct(product),
                    Name = deviceTemplate.Name,
                    DescriptionLine1 = product.DescriptionLine1,
                    DescriptionLine2 = product.DescriptionLine2,
                    ProductName = product.Name,
                });
            }

            // Assigning through the property, not the field, is what fires the change
            // notifications.
            MyConfiguredProductsItems = myConfiguredProductsItems;
        }
    }
}
