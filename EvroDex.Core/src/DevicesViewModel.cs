using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using QuasaDex.Bluetooth.Core;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using Debug = System.Diagnostics.Debug;

namespace EvroDex.Core
{
    /// <summary>
    /// A class that implements the view model for the devices list view.
    /// </summary>
    public class DevicesViewModel : FennobexViewModel
    {
        //
        // FIELDS
        //
        private readonly IBluetoothImplementation _bluetoothImplementation;
        private readonly IBcpDeviceConnectionService _deviceConnectionService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private readonly IProductProcessService _productProcessService;
        private readonly IUserPreferencesService _userPreferencesService;
        private readonly INMPermissionService _permissionService;
        private readonly INMAlertService _alertService;
        private BluetoothState _bluetoothState;
        private NMPermissionStatus _bluetoothPermissionStatus;
        /// <summary>
        /// Holds every recognised device seen during the current scan, whatever the filter.
        /// DevicesToPairItems only holds the subset that matches the filter, so the filter can be
        /// re-applied without rescanning.
        /// </summary>
        private IList<ConfiguredOrPairedDeviceViewItem> _allDeviceViewItems = new List<ConfiguredOrPairedDeviceViewItem>();
        private ObservableCollection<ConfiguredOrPairedDeviceViewItem> _devicesToPairItems = new ObservableCollection<ConfiguredOrPairedDeviceViewItem>();

        //
        // CONSTRUCTION
        //

        /// <summary>
        /// Create a new instance of this class.
        /// </summary>
        /// <param name="messenger">The MvvmCross messenger service.</param>
        /// <param name="deviceInfoService">The device information service of the platform.</param>
        /// <param name="bluetoothImplementation">The service to access the bluetooth functionality of the platform.</param>
        /// <param name="deviceConnectionService">The service to work with BCP devices.</param>
        /// <param name="exceptionReportingService">The service to report exceptions to.</param>
        /// <param name="productProcessservice">A service to work with products.</param>
        /// <param name="userPreferencesService">The service to access user preferences.</param>
        /// <param name="permissionService">The service to access permission services of the platform.</param>
        /// <param name="alertService">The service to use to show alerts to the user.</param>
        public DevicesViewModel(IBluetoothImplementation bluetoothImplementation, IBcpDeviceConnectionService deviceConnectionService, IExceptionReportingService exceptionReportingService, IProductProcessService productProcessservice, IUserPreferencesService userPreferencesService, INMPermissionService permissionService, INMAlertService alertService, IMvxMessenger messenger, INMDeviceInfoService deviceInfoService) : base(messenger, deviceInfoService)
        {
            _bluetoothImplementation = bluetoothImplementation;
            _deviceConnectionService = deviceConnectionService;
            _exceptionReportingService = exceptionReportingService;
            _productProcessService = productProcessservice;
            _userPreferencesService = userPreferencesService;
            _permissionService = permissionService;
            _alertService = alertService;
        }

        //
        // OVERRIDES
        //

        /// <summary>
        /// Called when the view model has started to appear.
        /// </summary>
        public override async void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            // Clears what the previous visit left behind, so the list only shows devices detected
            // during this appearance.
            ResetDevicesToPair();

            // Wait here because we don't want to WAIT on the bluetooth permission almost immediately (because bluetooth state does not update immediately
            // to Unauthorized)
            await Task.Delay(100);

            // This method is async void, so it is not awaited. When the stored status arrives, its
            // setter calls StartScanningForDevicesIfPossible again, so scanning can still start if
            // the calls below ran before the status was known.
            InitializeBluetoothPermissionState();

            // Subscribing before reading the current state below means a state change arriving in
            // between is still delivered, rather than lost.
            StartListeningForBluetoothStateChanges();
            StartScanningForDevicesIfPossible();
            InitializeBluetoothState();
        }

        /// <summary>
        /// Called when the view model is about to disappear.
        /// </summary>
        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();

            // Unsubscribing here keeps a hidden view from restarting scans or touching its lists
            // on later Bluetooth state changes.
            StopListeningForBluetoothStateChanges();
            StopScanningForDevicesIfPossible();
        }

        //
        // PUBLIC
        //

        /// <summary>
        /// The title of the product filter button.
        /// </summary>
        /// <value>The title of the filter button.</value>
        public string FilterButtonTitle
        {
            get
            {
                return NMResources.GetString("DevicesViewModelFilterButtonTitle");
            }
        }

        /// <summary>
        /// A list of available device view items that can be paired.
        /// </summary>
        /// <value>The list of device view items to pair.</value>
        public ObservableCollection<ConfiguredOrPairedDeviceViewItem> DevicesToPairItems
        {
            get
            {
                return _devicesToPairItems;
            }
            private set
            {
                // The collection is replaced rather than cleared, so a binding must be told about
                // the new instance. The empty-view values depend on its count.
                _devicesToPairItems = value;

                RaisePropertyChanged(() => DevicesToPairItems);
                RaisePropertyChanged(() => ShouldShowEmptyView);
                RaisePropertyChanged(() => EmptyViewStateMessage);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="DevicesViewModel"/> should show the empty view state.
        /// </summary>
        /// <value><c>true</c> if should show empty view; otherwise, <c>false</c>.</value>
        public bool ShouldShowEmptyView
        {
            get
            {
                // Any state other than PoweredOn shows the empty view, even if stale items are
                // still in the list.
                return (BluetoothState != BluetoothState.PoweredOn || DevicesToPairItems.Count == 0);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="DevicesViewModel"/> should show the loading indicator.
        /// </summary>
        public bool ShouldShowLoadingIndicator
        {
            get
            {
                // While powered on, the indicator stays visible as long as scanning may run, and
                // is hidden only when the permission button takes its place.
                return BluetoothState == BluetoothState.Unknown ||
                    BluetoothState == BluetoothState.TurningOn ||
                    BluetoothState == BluetoothState.TurningOff ||
                    (BluetoothState == BluetoothState.PoweredOn && !ShouldShowRequestBluetoothPermissionButton);
            }
        }

        /// <summary>
        /// Gets the empty view state message.
        /// </summary>
        public string EmptyViewStateMessage
        {
            get
            {
                // Bluetooth states are checked before list contents. Only PoweredOn can reach the
                // permission, filter and no-device messages further down.
                if (BluetoothState == BluetoothState.Unknown)
                {
                    return NMResources.GetString("DeviceViewModelBluetoothStateUnknownHint");
                }
                else if (BluetoothState == BluetoothState.Unavailable)
                {
                    return NMResources.GetString("DeviceViewModelBluetoothStateUnavailableHint");
                }
                else if (BluetoothState == BluetoothState.Unauthorized)
                {
                    return NMResources.GetString("DeviceViewModelBluetoothStateUnauthorizedHint");
                }
                else if (BluetoothState == BluetoothState.TurningOn)
                {
                    return NMResources.GetString("DeviceViewModelBluetoothStateTurningOnHint");
                }
                else if (BluetoothState == BluetoothState.TurningOff)
                {
                    return NMResources.GetString("DeviceViewModelBluetoothStateTurningOffHint");
                }
                else if (BluetoothState == BluetoothState.PoweredOff)
                {
                    return NMResources.GetString("DeviceViewModelBluetoothStateOffHint");
                }
                else if (ShouldShowEmptyView)
                {
                    if (ShouldShowRequestBluetoothPermissionButton)
                    {
                        return NMResources.GetString("DevicesViewModelEmptyStateBluetoothPermissionNotGrantedMessage");
                    }
                    else if (_allDeviceViewItems.Count > 0)
                    {
                        return NMResources.GetString("DevicesViewModelEmptyStateNoDevicesMatchingFilterMessage");
                    }
                    return NMResources.GetString("DevicesViewModelEmptyStateNoDevicesMessage");
                }

                // Reached when powered on and at least one item is visible, where no message is
                // needed.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="DevicesViewModel"/> should show request
        /// bluetooth permission button.
        /// </summary>
        /// <value><c>true</c> if should show request bluetooth permission button; otherwise, <c>false</c>.</value>
        public bool ShouldShowRequestBluetoothPermissionButton
        {
            get
            {
                // Only shown while powered on, and only while asking can still help: either the
                // user has not been asked yet, or access was denied but the system settings can be
                // opened.
                return (BluetoothState == BluetoothState.PoweredOn && (BluetoothPermissionStatus == NMPermissionStatus.NotDetermined 
                    || (BluetoothPermissionStatus == NMPermissionStatus.Denied && _permissionService.CanOpenSystemSettings())));
            }
        }

        /// <summary>
        /// Gets the request bluetooth permission button title.
        /// </summary>
        public string RequestBluetoothPermissionButtonTitle
        {
            get
            {
                return NMResources.GetString("DevicesViewModelRequestBluetoothPermissionButtonTitle");
            }
        }

        /// <summary>
        /// Commands the command to filter the products that can be paired.
        /// </summary>
        /// <value>The filter command.</value>
        public IMvxCommand FilterProductsCommand 
        {
            get
            {
                // A new command instance is created on every property read.
                return new MvxCommand(() =>
                {
                    ShowViewModel<FilterViewModel>();
                });
            } 
        }

        /// <summary>
        /// Gets the command to configure (pair & connect to) a device.
        /// </summary>
        /// <value>The configure device command.</value>
        public IMvxCommand ConfigureDeviceCommand 
        {
            get
            {
                return new MvxCommand<ConfiguredOrPairedDeviceViewItem>((item) =>
                {
                    // The Guid is passed as a string navigation parameter. The target view model
                    // has to parse it back.
                    string bluetoothDeviceGuid = item.BluetoothDeviceGuid.ToString();
                    ShowViewModel<DeviceViewModel>(new { bcpDeviceId = bluetoothDeviceGuid });
                });
            } 
        }

        /// <summary>
        /// A command to request the bluetooth permission from the operating system.
        /// </summary>
        /// <value>The request bluetooth permission command.</value>
        public IMvxCommand RequestBluetoothPermissionCommand
        {
            get
            {
                return new MvxAsyncCommand(async () => 
                {
                    await RequestBluetoothPermission();
                });
            }
        }

        //
        // PROTECTED
        //
        protected override void OnFilterSettingsUpdatedMessage(FilterSettingsUpdatedMessage message)
        {
            base.OnFilterSettingsUpdatedMessage(message);

            // The full list is filtered again from scratch. Devices hidden by an earlier filter
            // reappear if they match the new settings.
            List<ConfiguredOrPairedDeviceViewItem> filtered = _allDeviceViewItems.Where(v => _productProcessService.DoesProductMatchFilterCriteria(v.Id)).ToList();
            DevicesToPairItems = new ObservableCollection<ConfiguredOrPairedDeviceViewItem>(filtered);
        }

        //
        // PRIVATE
        //

        private BluetoothState BluetoothState
        {
            get
            {
                return _bluetoothState;
            }
            set
            {
                _bluetoothState = value;

                // Every value that depends on the state is announced, because the bindings cannot
                // observe this private property themselves.
                RaisePropertyChanged(() => ShouldShowEmptyView);
                RaisePropertyChanged(() => ShouldShowLoadingIndicator);
                RaisePropertyChanged(() => EmptyViewStateMessage);
                RaisePropertyChanged(() => ShouldShowRequestBluetoothPermissionButton);
            }
        }

        private NMPermissionStatus BluetoothPermissionStatus
        {
            get
            {
                return _bluetoothPermissionStatus;
            }
            set
            {
                _bluetoothPermissionStatus = value;

                RaisePropertyChanged(() => ShouldShowEmptyView);
                RaisePropertyChanged(() => ShouldShowLoadingIndicator);
                RaisePropertyChanged(() => EmptyViewStateMessage);
                RaisePropertyChanged(() => ShouldShowRequestBluetoothPermissionButton);

                // Every assignment, including the one after a permission request, re-checks
                // whether scanning can now start.
                StartScanningForDevicesIfPossible();
            }
        }

        private async void InitializeBluetoothPermissionState()
        {
            BluetoothPermissionStatus = await _permissionService.GetPermissionStatus(NMPermission.Bluetooth);
        }

        private async Task InitiallyRequestBluetoothPermissionIfNecessary()
        {
            // The automatic prompt happens at most once, since the stored preference is set before
            // asking. Later requests only go through RequestBluetoothPermissionCommand.
            if (BluetoothPermissionStatus != NMPermissionStatus.Granted && !_userPreferencesService.HasInitiallyRequestedBluetoothPermission)
            {
                // This flag is set before awaiting, so a second call while the prompt is still
                // open does not prompt again.
                _userPreferencesService.HasInitiallyRequestedBluetoothPermission = true;

                // This prompts the user to give us access.
                await RequestBluetoothPermission();
            }
        }

        private async Task RequestBluetoothPermission()
        {
            // NOTE for iOS: The currently signed-in user will still have to give the app permission to
            // use Bluetooth. If the user denies permission, a user interface will be shown here to lead
            // the user to the settings application where they have to grant the permission manually.
            // NOTE for Android: A first try might prompt the user with an interface and then having answered that
            // question will result in this method ending with the result(s) that were chosen. On Android there is never
            // a system settings page shown (as there is on iOS).
            NMPermissionStatus permissionStatus = await _permissionService.GetPermissionStatus(NMPermission.Bluetooth);

            // The explanation alert is awaited before the system request, so the user reads it
            // before the operating system dialog appears.
            if (permissionStatus == NMPermissionStatus.NotDetermined)
            {
                // On Android 6 we need to show the user a dialog explaining why this permission
                // is requested before we ask for permission.
                await _alertService.ShowInfoAlertAsync(NMResources.GetString("DevicesViewModelBluetoothScanningRequiresLocationPermissionAlertTitle"),
                    NMResources.GetString("DevicesViewModelBluetoothScanningRequiresLocationPermissionAlertMessage"),
                    "OK");

                permissionStatus = await _permissionService.RequestPermission(NMPermission.Bluetooth);
                if (permissionStatus != NMPermissionStatus.Granted)
                {
                    await _alertService.ShowInfoAlertAsync(NMResources.GetString("DevicesViewModelBluetoothPermissionDeniedAlertTitle"),
                        NMResources.GetString("DevicesViewModelBluetoothPermissionDeniedAlertMessage"),
                        "OK");
                }
            }
            else if (permissionStatus == NMPermissionStatus.Denied && _permissionService.CanOpenSystemSettings())
            {
                NMConfirmationAlertResult result = await _alertService.ShowConfirmationAlertAsync(NMResources.GetString("DevicesViewModelBluetoothMustGrantPermissionInSystemSettingsAlertTitle"),
                    NMResources.GetString("DevicesViewModelBluetoothMustGrantPermissionInSystemSettingsAlertMessage"), 
                    NMResources.GetString("CommonYes"), 
                    NMResources.GetString("CommonNo"));
                if (result == NMConfirmationAlertResult.ConfirmButtonPressed)
                {
                    // Opening the settings does not change permissionStatus here. Denied is stored
                    // below until the status is read again.
                    _permissionService.OpenSystemSettings();
                }
            }
            // Storing the status goes through the setter, which refreshes the UI and tries to
            // start scanning when it is Granted.
            BluetoothPermissionStatus = permissionStatus;
        }

        private void InitializeBluetoothState()
        {
            BluetoothState = _bluetoothImplementation.State;
        }

        private void StartListeningForBluetoothStateChanges()
        {
            _bluetoothImplementation.StateChanged += OnBluetoothStateChanged;
        }

        private void StopListeningForBluetoothStateChanges()
        {
            _bluetoothImplementation.StateChanged -= OnBluetoothStateChanged;
        }

        /// <summary>
        /// This is async void and called from several places. Overlapping calls are only held off
        /// from double-subscribing by the IsScanningForBcpDevices check below.
        /// </summary>
        private async void StartScanningForDevicesIfPossible()
        {
            // The one-time permission prompt is only attempted while Bluetooth is powered on.
            if (_bluetoothImplementation.State == BluetoothState.PoweredOn)
            {
                await InitiallyRequestBluetoothPermissionIfNecessary();
            }

            // The state is read again after the await, because it may have changed while the
            // prompt was open.
            if (_bluetoothImplementation.State == BluetoothState.PoweredOn && !_deviceConnectionService.IsScanningForBcpDevices
                && BluetoothPermissionStatus == NMPermissionStatus.Granted)
            {
                try
                {
                    // Handlers are attached only together with a scan start, and detached together
                    // with a scan stop, so each scan gets one subscription.
                    _deviceConnectionService.BcpDeviceDetected += OnBcpDeviceDetected;
                    _deviceConnectionService.BcpDeviceDisappeared += OnBcpDeviceDisappeared;
                    _deviceConnectionService.StartScanningForBcpDevices();
                }
                catch (Exception e)
                {
                    // A failed start is reported, not rethrown, because an exception escaping
                    // async void would end up on the synchronization context.
                    _exceptionReportingService.ReportException(e, true);
                }
            }
        }

        private void StopScanningForDevicesIfPossible()
        {
            // The handlers are detached even when Bluetooth is unavailable or no scan is running,
            // so the next scan start does not attach them a second time.
            _deviceConnectionService.BcpDeviceDetected -= OnBcpDeviceDetected;
            _deviceConnectionService.BcpDeviceDisappeared -= OnBcpDeviceDisappeared;
            if (_bluetoothImplementation.IsAvailable && _deviceConnectionService.IsScanningForBcpDevices)
            {
                _deviceConnectionService.StopScanningForBcpDevices();
            }
        }

        private void OnBluetoothStateChanged(object sender, BluetoothStateChangedArgs e)
        {
            // State events may come from a background thread. Property changes and list edits are
            // dispatched to the main thread, as the bindings require.
            Mvx.Resolve<MvvmCross.Platform.Core.IMvxMainThreadDispatcher>().RequestMainThreadAction(() =>
            {
                BluetoothState = e.NewState;
                if (BluetoothState == BluetoothState.PoweredOn)
                {
                    // Restart scanning, because powering on bluetooth will stop all scanning.
                    StartScanningForDevicesIfPossible();
                }
                else
                {
                    // Any state other than PoweredOn ends the scan and empties both lists, so
                    // devices from before are not shown after Bluetooth comes back.
                    StopScanningForDevicesIfPossible();
                    ResetDevicesToPair();
                }
            });
        }

        private void OnBcpDeviceDetected(object sender, BcpDeviceDetectedEventArgs e)
        {
            Mvx.Resolve<MvvmCross.Platform.Core.IMvxMainThreadDispatcher>().RequestMainThreadAction(() =>
            {
                // Find the corresponding model type for product type - this isn't perfect because the device type guid might be available in many different places.
                Product foundProduct = _productProcessService.GetByDeviceId(e.DetectedDevice.DeviceId.ToString(), false);
                // Devices with no matching product are ignored entirely and never appear in either
                // list.
                if (foundProduct != null)
                {
                    ConfiguredOrPairedDeviceViewItem viewItem = new ConfiguredOrPairedDeviceViewItem
                    {
                        Id = foundProduct.Id,
                        Name = e.DetectedDevice.BluetoothDevice.Name,
                        DescriptionLine1 = foundProduct.DescriptionLine1,
                        DescriptionLine2 = foundProduct.DescriptionLine2,
                        ProductName = foundProduct.Name,
                        ImagePath = _productProcessService.GetPreviewImagePathForProduct(foundProduct),
                        SignalStrengthImageName = GetSignalStrengthImageForRssi(e.DetectedDevice.BluetoothDevice),
                        BluetoothDeviceGuid = e.DetectedDevice.BluetoothDevice.Id
                    };

                    // Each detection adds a new item without checking for an existing one with the
                    // same Guid. The disappearance handler therefore removes every match.
                    _allDeviceViewItems.Add(viewItem);

                    if (_productProcessService.DoesProductMatchFilterCriteria(foundProduct.Id))
                    {
                        // The live collection is edited in place, so the bound list updates item
                        // by item without being replaced.
                        _devicesToPairItems.Add(viewItem);
                    }

                    RaisePropertyChanged(() => ShouldShowEmptyView);
                    RaisePropertyChanged(() => EmptyViewStateMessage);
                }
            });
        }

        private void OnBcpDeviceDisappeared(object sender, BcpDeviceDetectedEventArgs e)
        {
            Mvx.Resolve<MvvmCross.Platform.Core.IMvxMainThreadDispatcher>().RequestMainThreadAction(() =>
            {
                // ToList takes a snapshot, because removing from _allDeviceViewItems while
                // enumerating the query would invalidate it.
                foreach (ConfiguredOrPairedDeviceViewItem item in _allDeviceViewItems.Where(x => object.Equals(x.BluetoothDeviceGuid, e.DetectedDevice.BluetoothDevice.Id)).ToList())
                {
                    _allDeviceViewItems.Remove(item);
                    _devicesToPairItems.Remove(item);
                }

                RaisePropertyChanged(() => ShouldShowEmptyView);
                RaisePropertyChanged(() => EmptyViewStateMessage);
            });
        }

        /// <summary>
        /// Returns an image path for signal strength based on the rssi value of a device.
        /// </summary>
        /// <returns>The signal strength image for rssi.</returns>
        private string GetSignalStrengthImageForRssi(IDevice device)
        {
            if (device.Rssi.HasValue)
            {
                // The thresholds are strict: -54 gives high, -55 through -74 give medium, and -75
                // or lower, or no RSSI at all, give low.
                if (device.Rssi.Value > -55)
                {
                    return "ic_signal_circle_high";
                }
                else if (device.Rssi.Value > -75)
                {
                    return "ic_signal_circle_medium";
                }
            }
            return "ic_signal_circle_low";
        }

        private void ResetDevicesToPair()
        {
            Debug.WriteLine("Reset to start state!");
            // The full list is cleared in place. The filtered collection is replaced through its
            // setter, which raises the change for bound views.
            _allDeviceViewItems.Clear();
            DevicesToPairItems = new ObservableCollection<ConfiguredOrPairedDeviceViewItem>();
            RaisePropertyChanged(() => ShouldShowEmptyView);
            RaisePropertyChanged(() => EmptyViewStateMessage);
        }
    }
}
