using System;
using System.Linq;
using System.Collections.Generic;

using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

using QuasaDex.Resources.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Alerts;

namespace EvroDex.Core
{
    /// <summary>
    /// A view-model which shows a list of all configured <see cref="DeviceTemplate"/>s, which are suitable for loading settings from.
    /// </summary>
    public class LoadFromViewModel : FennobexViewModel
    {
        private readonly IDeviceTemplateProcessService _deviceTemplateProcessService;
        private readonly INMAlertService _alertService;
        private readonly IDataContainerService _dataContainerService;
        private readonly IProductProcessService _productProcessService;

        /// <summary>
        /// Only saved configurations whose DeviceId equals this value are listed.
        /// </summary>
        private string _deviceId;
        /// <summary>
        /// A null value leaves the list unfiltered; otherwise this configuration is removed from
        /// it.
        /// </summary>
        private string _excludedDeviceTemplateId;
        /// <summary>
        /// Key under which the chosen configuration id is stored; the caller reads the selection
        /// back from the data container using this key.
        /// </summary>
        private string _selectedDeviceTemplateIdKey;

        /// <summary>
        /// Set while the list is built when a matching configuration is left out because its
        /// product is not returned; it chooses which empty message is shown.
        /// </summary>
        private bool _areMatchingDeviceTemplatesHiddenDueToFilterSettings;
        private IList<ConfiguredOrPairedDeviceViewItem> _myConfiguredProductsItems;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="deviceTemplateProcessService">
        /// The <see cref="IDeviceTemplateProcessService" /> which takes care of fetching available <see cref="DeviceTemplate" />s.
        /// </param>
        /// <param name="alertService">The <see cref="INMAlertService"/> implementation for showing alerts.</param>
        /// <param name="dataContainerService">The <see cref="IDataContainerService"/> which is used to save settings.</param>
        /// <param name="productProcessService">The <see cref="IProductProcessService"/> which takes care of providing necessary details for <see cref="Product"/>s.</param>
        /// <param name="messenger">The <see cref="IMvxMessenger" /> instance to communicate between the <see cref="FennobexViewModel" />s.</param>
        /// <param name="deviceInfoService">
        /// The <see cref="NMDeviceInfoService" />, which is required to obtain device information in order to determine a responsive layout.
        /// </param>
        public LoadFromViewModel(
            IDeviceTemplateProcessService deviceTemplateProcessService,
            INMAlertService alertService,
            IDataContainerService dataContainerService,
            IProductProcessService productProcessService,
            IMvxMessenger messenger, 
            INMDeviceInfoService deviceInfoService)
            : base(messenger, deviceInfoService)
        {
            _deviceTemplateProcessService = deviceTemplateProcessService;
            _alertService = alertService;
            _dataContainerService = dataContainerService;
            _productProcessService = productProcessService;
        }

        /// <summary>
        /// Init this instance with the given device-id and an optional id for a configured device which should be excluded.
        /// </summary>
        /// <param name="deviceId">The device-id to filter for.</param>
        /// <param name="excludedDeviceTemplateId">If set, this configured device will be excluded from the list.</param>
        /// <param name="selectedDeviceTemplateIdKey">If set, this id will be used to save the selected device-id to.</param>
        public void Init(string deviceId, string excludedDeviceTemplateId, string selectedDeviceTemplateIdKey)
        {
            _deviceId = deviceId;
            _excludedDeviceTemplateId = excludedDeviceTemplateId;
            _selectedDeviceTemplateIdKey = selectedDeviceTemplateIdKey;
        }

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();
            // The list is rebuilt each time the view appears, so configurations added or removed
            // elsewhere show up.
            MyConfiguredProductsItems = CreateMyConfiguredProductsList();
        }

        /// <summary>
        /// The title for this view.
        /// </summary>
        public string Title
        {
            get { return NMResources.GetString("LoadFromViewModelTitle"); }
        }

        /// <summary>
        /// The title for the filter-button.
        /// </summary>
        public string FilterButtonTitle
        {
            get { return NMResources.GetString("LoadFromViewModelFilterButtonTitle"); }
        }

        /// <summary>
        /// The title of the close-button.
        /// </summary>
        public string CloseButtonTitle
        {
            get { return NMResources.GetString("AbstractWebViewViewModelAlertDeclineButtonText"); }
        }

        /// <summary>
        /// The list of suitable product-types shown in section 'My Configured Products'.
        /// </summary>
        public IList<ConfiguredOrPairedDeviceViewItem> MyConfiguredProductsItems
        {
            get { return _myConfiguredProductsItems; }
            set
            {
                // The count flag and the empty message both come from this list, so their change
                // notices are raised along with it.
                _myConfiguredProductsItems = value;
                RaisePropertyChanged(() => MyConfiguredProductsItems);
                RaisePropertyChanged(() => HasSuitableConfiguredProducts);
                RaisePropertyChanged(() => EmptyViewStateMessage);
            }
        }

        /// <summary>
        /// Flags whether <see cref="MyConfiguredProductsItems"/> are available.
        /// </summary>
        public bool HasSuitableConfiguredProducts
        {
            // Throws if read before the list is first built, because the field starts out null.
            get { return _myConfiguredProductsItems.Count > 0; }
        }

        /// <summary>
        /// A message to be shown when no suitable configured device-templates are available.
        /// </summary>
        public string EmptyViewStateMessage
        {
            get
            {
                // Set only when matching configurations were dropped, so the user learns that
                // changing the filter can show them.
                if (_areMatchingDeviceTemplatesHiddenDueToFilterSettings)
                {
                    return NMResources.GetString("LoadFromViewModelNoResultsFoundDueToFilterSettingsMessage");    
                }

                return NMResources.GetString("LoadFromViewModelNoResultsFoundMessage");
            }
        }

        /// <summary>
        /// The command to execute when the filter-button is clicked.
        /// </summary>
        public IMvxCommand FilterProductsCommand
        {
            get
            {
                return new MvxCommand(() => ShowViewModel<FilterViewModel>(null, NMPresentationHints.CreateCurrentContextModalPresentationHint()));
            }
        }

        /// <summary>
        /// The command to execute when an item is selected.
        /// </summary>
        public IMvxCommand SelectConfiguredProductCommand
        {
            get
            {
                return new MvxCommand<ConfiguredOrPairedDeviceViewItem>((ConfiguredOrPairedDeviceViewItem item) =>
                    {
                        _alertService.ShowConfirmationAlert(
                            NMResources.GetString("LoadFromViewModelConfirmSelectedDeviceTemplateAlertTitle"),
                            NMResources.GetString("LoadFromViewModelConfirmSelectedDeviceTemplateAlertMessage"), 
                            NMResources.GetString("LoadFromViewModelConfirmSelectedDeviceTemplateAlertOkButtonTitle"),
                            NMResources.GetString("LoadFromViewModelConfirmSelectedDeviceTemplateAlertDeclineButtonTitle"),
                            () =>
                            {
                                // The chosen id is saved before closing, so the view that opened
                                // this one can read it under the given key once it returns.
                                _dataContainerService.SaveData(_selectedDeviceTemplateIdKey, item.Id);
                                Close(this);
                            },
                            () =>
                            {
                            });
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
            // Filter changes alter which products are returned, so the list and the hidden-items
            // flag are rebuilt together.
            MyConfiguredProductsItems = CreateMyConfiguredProductsList();
        }

        /// <summary>
        /// Creates the list of suitable (filtered by device-type and excluded configured device-template, available via <see cref="IProductProcessService"/>) configured device-templates
        /// from all available <see cref="DeviceTemplate"/>s.
        /// </summary>
        /// <returns>The list of suitable configured device-templates.</returns>
        private IList<ConfiguredOrPairedDeviceViewItem> CreateMyConfiguredProductsList()
        {
            var myConfiguredProductsItems = new List<ConfiguredOrPairedDeviceViewItem>();

            // Reset for each rebuild, so a flag left over from an earlier filter does not stay.
            _areMatchingDeviceTemplatesHiddenDueToFilterSettings = false;
            var configuredDeviceTemplatesSuitable = _deviceTemplateProcessService.GetAllDeviceTemplates()
                .Where(x => x.DeviceId == _deviceId).ToList();

            if (_excludedDeviceTemplateId != null)
            {
                configuredDeviceTemplatesSuitable = configuredDeviceTemplatesSuitable.Where(x => x.Id != _excludedDeviceTemplateId).ToList();       
            }

            foreach (var deviceTemplate in configuredDeviceTemplatesSuitable)
            {
                // The second argument is passed as true; a null product is counted as hidden by
                // the filter settings, not as an error.
                var product = _productProcessService.GetByDeviceId(deviceTemplate.DeviceId, true);
                if (product != null)
                {
                    myConfiguredProductsItems.Add(new ConfiguredOrPairedDeviceViewItem
                        {
                            Id = deviceTemplate.Id,
                            ImagePath = _productProcessService.GetPreviewImagePathForProduct(product),
                            Name = deviceTemplate.Name,
                            DescriptionLine1 = product.DescriptionLine1,
                            DescriptionLine2 = product.DescriptionLine2,
                            ProductName = product.Name
                        });
                }
                else
                {
                    // One hidden configuration is enough to switch the empty-view message.
                    _areMatchingDeviceTemplatesHiddenDueToFilterSettings = true;
                }
            }

            return myConfiguredProductsItems;
        }
    }
}
