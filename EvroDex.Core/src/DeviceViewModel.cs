/*
 * Drives a screen that connects to a device through a device-management session service, builds
 * its menu sections from the session's current user level, and tears the session down again. Init
 * resolves the device ID and hands it to the base initializer, and root-menu start-up connects and
 * reads data. Menu commands then route through the session service: download, upload, cyclic
 * upload, user-level change, button presses and system commands. While the view is visible it
 * subscribes to the session's events, which refresh the menu, keep the event list in step, or
 * report errors and close down to the root. Every failure path funnels into
 * ReportExceptionAndCloseDownToRoot or ShowInfoAlertAndCloseDownToRoot, which behave differently
 * once the user has chosen to end the session.
 */
using MvvmCross.Core.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace EvroDex.Core
{
    /// <summary>
    /// The ViewModel for displaying and configuring devices on a high level. Each parameter, process variable or generic CSDD-variable is divided into logical menus in a coherent navigational context.
    /// </summary>
    public class DeviceViewModel : AbstractCsddMenuViewModel
    {
        /// <summary>
        /// Tag for static trace calls; per-instance traces use _instanceSpecificLogTag instead.
        /// </summary>
        private const string LogTag = "DeviceViewModel";

        /// <summary>
        /// Bundle keys used by SaveStateToBundle and ReloadFromBundle to keep a pending
        /// password-based user-level change across a state save and restore.
        /// </summary>
        private const string EnteredPasswordKeySavedStateKey = "EnteredPasswordKeySavedStateKey";
        private const string DesiredUserLevelUponEnteringPasswordSavedStateKey = "DesiredUserLevelUponEnteringPasswordSavedStateKey";

        /// <summary>
        /// The session service is the only path to the device: connecting, reading and writing
        /// data, user level, events and teardown all go through it.
        /// </summary>
        private readonly IDeviceManagementSessionService _deviceManagementSessionService;
        private readonly INMKeyValueRepositoryService _keyValueRepositoryService;
        private readonly INMCsddEventQueryService _eventQueryService;
        private readonly INMTextResolvingService _textResolvingService;

        /// <summary>
        /// LogTag plus this instance's hash code. Each sub-menu pushes a new DeviceViewModel, so
        /// this tells their traces apart.
        /// </summary>
        private readonly string _instanceSpecificLogTag;

        /// <summary>
        /// Kept so that sub-menu navigation can pass the same device on to the next
        /// DeviceViewModel.
        /// </summary>
        private string _bcpDeviceId;

        /// <summary>
        /// A one-time key under which the password screen returns its input through the data
        /// container. It is non-null only while a password entry is pending.
        /// </summary>
        private string _enteredPasswordKey;
        private UserLevel _desiredUserLevelUponEnteringPassword;

        /// <summary>
        /// Current device events. _eventsViewItem mirrors these codes as view items and is
        /// reconciled against this list whenever either changes.
        /// </summary>
        private IList<EventDefinition> _events;
        private NMListSectionViewItem<ViewItem, ViewItem> _eventsViewItem;

        /// <summary>
        /// As soon as finishing the device management session has been triggered on purpose (e.g. by pressing the Close button or by triggering a restore function) we need to note so that any possibly occurring exception will be ignored
        /// </summary>
        private bool _isFinishingDeviceManagementSessionOnUserChoice;

        #region Initialization

        /// <summary>
        /// Takes the base class's services plus four used only here. It stores them and derives the
        /// per-instance log tag, for example "DeviceViewModel(43942917)" when the hash code is
        /// 43942917.
        /// </summary>
        public DeviceViewModel(
            INMAlertService alertService,
            IDialogService dialogService,
            IDeviceTemplateProcessService deviceTemplateProcessService,
            IDataContainerService dataContainerService,
            INMMasterCacheService masterCacheService,
            ICtxDeviceLoaderService deviceLoaderService,
            ITextInputAlertService textInputAlertService,
            IExceptionReportingService exceptionReportingService,
            INMMenuBuilderService menuBuilderService,
            INMValueDisplayStringService valueDisplayStringService,
            IEditorBuilderService editorBuilderService,
            INMValueReferenceService valueReferenceService,
            INMCsddVariableValueDefinitionQueryService variableQueryService,
            IMvxMessenger messenger,
            INMDeviceInfoService deviceInfoService,
            IDeviceManagementSessionService deviceManagementSessionService,
            INMKeyValueRepositoryService keyValueRepositoryService,
            INMCsddEventQueryService eventQueryService,
            INMTextResolvingService textResolvingService)
            : base(alertService, dialogService, deviceTemplateProcessService, dataContainerService, masterCacheService, deviceLoaderService, textInputAlertService, exceptionReportingService, menuBuilderService, valueDisplayStringService, editorBuilderService, valueReferenceService, variableQueryService, messenger, deviceInfoService)
        {
            _deviceManagementSessionService = deviceManagementSessionService;
            _keyValueRepositoryService = keyValueRepositoryService;
            _eventQueryService = eventQueryService;
            _textResolvingService = textResolvingService;

            _instanceSpecificLogTag = string.Format("{0}({1})", LogTag, GetHashCode());
        }

        /// <summary>
        /// Navigation entry point. menuId is null for the root menu and set for sub-menus, which
        /// CloseCommand relies on. The event containers are created before any early return so
        /// later code never sees them null.
        /// </summary>
        public void Init(string bcpDeviceId, UserLevel userLevel, string menuId)
        {
            _events = new List<EventDefinition>();
            _eventsViewItem = new NMListSectionViewItem<ViewItem, ViewItem> { Items = new ObservableCollection<ViewItem>() };

            _bcpDeviceId = bcpDeviceId;

            // The session service maps the device ID passed in navigation to the context device ID
            // that the CSDD menu code needs. If no mapping exists, the view closes itself without
            // initializing.
            var ctxDeviceId = _deviceManagementSessionService.GetCtxDeviceIdForBcpDeviceId(_bcpDeviceId);
            if (ctxDeviceId == null)
            {
                Close(this);
                return;
            }

            Initialize(ctxDeviceId, NMResources.GetString("DeviceViewModelTitle"), userLevel, menuId);
        }

        /// <summary>
        /// Root-menu start-up consists solely of opening the session and reading the device data.
        /// </summary>
        protected override async Task StartRootMenuInitializationTasks()
        {
            await ConnectToDeviceAndReadData();
        }

        #endregion

        #region Saving and reloading state

        /// <summary>
        /// Persists the pending password key and the target level so that a password entry in
        /// progress on a separate screen can still be finished after the view model is recreated.
        /// </summary>
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            bundle.Data[EnteredPasswordKeySavedStateKey] = _enteredPasswordKey;

            // The enum is stored as its name and parsed back by TryGetEnumData in
            // ReloadFromBundle.
            bundle.Data[DesiredUserLevelUponEnteringPasswordSavedStateKey] = _desiredUserLevelUponEnteringPassword.ToString();
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            state.TryGetStringData(EnteredPasswordKeySavedStateKey, out _enteredPasswordKey);

            state.TryGetEnumData<UserLevel>(DesiredUserLevelUponEnteringPasswordSavedStateKey, out _desiredUserLevelUponEnteringPassword);
        }

        #endregion

        #region Appearance changes

        /// <summary>
        /// async void because it overrides a lifecycle hook, so the awaited level change runs after
        /// the hook has returned.
        /// </summary>
        public override async void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            // Subscribing on every appearance is balanced by unsubscribing in
            // OnViewModelWillDisappear, so only the visible instance handles session events and
            // handlers are not attached twice.
            SubscribeToDeviceManagementSessionEvents();

            // User level and cyclic-upload state are read back from the session because another
            // screen may have changed them while this one was hidden.
            SelectUserLevelIndex((int)_deviceManagementSessionService.UserLevel);

            IsContinuouslyTransferringData = _deviceManagementSessionService.IsCyclicUploadStarted;

            // Set only on iOS and Android, where the password is entered on a separate screen. When this view
            // reappears, the password is read from the data container under a one-time key, and
            // the pending level change is finished.
            if (_enteredPasswordKey != null)
            {
                string enteredPassword;
                if (_dataContainerService.TryGetData(_enteredPasswordKey, true, out enteredPassword))
                {
                    await PerformUserLevelChange((int)_desiredUserLevelUponEnteringPassword, enteredPassword);
                }

                // Cleared whether or not a password came back, so a cancelled password screen does
                // not retry the change on later appearances.
                _enteredPasswordKey = null;
            }
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();

            UnsubscribeFromDeviceManagementSessionEvents();
        }

        #endregion

        #region Common properties and commands

        /// <summary>
        /// Reuses the decline-button text resource for the close button title.
        /// </summary>
        public string CloseButtonTitle
        {
            get { return NMResources.GetString("AbstractWebViewViewModelAlertDeclineButtonText"); }
        }

        /// <summary>
        /// Each command getter builds a new MvxCommand on every access. The async lambdas are
        /// fire-and-forget, and failures are handled inside the awaited methods.
        /// </summary>
        public IMvxCommand DownloadToDeviceCommand
        {
            get { return new MvxCommand(async () => await DownloadToDevice()); }
        }

        public IMvxCommand UploadFromDeviceCommand
        {
            get { return new MvxCommand(async () => await UploadFromDevice()); }
        }

        /// <summary>
        /// Chooses start or stop from the session's own flag rather than from
        /// IsContinuouslyTransferringData, so the toggle follows the real upload state.
        /// </summary>
        public IMvxCommand ToggleCyclicUploadCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    if (_deviceManagementSessionService.IsCyclicUploadStarted)
                    {
                        await StopCyclicUploadFromDevice().ConfigureAwait(false);
                    }
                    else
                    {
                        await StartCyclicUploadFromDevice().ConfigureAwait(false);
                    }
                });
            }
        }

        /// <summary>
        /// The four system-command items share PerformSystemCommand, which closes down to the root
        /// after success.
        /// </summary>
        public IMvxCommand SaveParametersCommand
        {
            get { return new MvxCommand(async () => await PerformSystemCommand(SystemCommand.ParameterSaving)); }
        }

        public IMvxCommand ApplicationResetCommand
        {
            get { return new MvxCommand(async () => await PerformSystemCommand(SystemCommand.ApplicationReset)); }
        }

        public IMvxCommand DeviceResetCommand
        {
            get { return new MvxCommand(async () => await PerformSystemCommand(SystemCommand.DeviceReset)); }
        }

        public IMvxCommand RestoreFactorySettingsCommand
        {
            get { return new MvxCommand(async () => await PerformSystemCommand(SystemCommand.RestoreFactorySettings)); }
        }

        public IMvxCommand ShowManagePasswordsViewModelCommand
        {
            // The password management screen receives the user level currently held by this view
            // model.
            get { return new MvxCommand(() => ShowViewModel<ManagePasswordsViewModel>(new { userLevel = _userLevel })); }
        }

        /// <summary>
        /// Dismissing an event clears it on the device by its code. Local removal happens only
        /// after the device call succeeds.
        /// </summary>
        public IMvxCommand DismissEventCommand
        {
            get
            {
                return new MvxCommand<DeviceViewBcpEventViewItem>(async (DeviceViewBcpEventViewItem item) =>
                {
                    await ClearEventWithCode(item.EventCode);
                });
            }
        }

        /// <summary>
        /// A sub-menu instance (non-null _menuId) only closes itself. The root instance also ends
        /// the device session and navigates to the root.
        /// </summary>
        public override IMvxCommand CloseCommand
        {
            get { return new MvxCommand(async () => { if (_menuId != null) { Close(this); } else { await DisconnectAndClose().ConfigureAwait(false); } }); } // Is not actually awaited to proceed; the IMvxCommand interface only defines void Execute() and bool CanExecute(), not a Task. The await might be pro forma because the respective ICommands define async methods which require an await. But in our case this makes no difference.
        }

        /// <summary>
        /// Asks for a name in a text input alert, and the confirm callback stores the device's
        /// current values as a new configured product.
        /// </summary>
        public IMvxCommand CreateConfigurationFromCurrentStateCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    _textInputAlertService.ShowTextInputAlertOnMainThread(
                        NMResources.GetString("ConfiguredProductViewModelDuplicateDeviceTemplateAlertTitle"),
                        NMResources.GetString("ConfiguredProductViewModelDeviceTemplateAlertMessage"),
                        NMResources.GetString("ConfiguredProductViewModelDuplicateDeviceTemplateAlertConfirmButtonTitle"),
                        NMResources.GetString("ConfiguredProductViewModelDuplicateDeviceTemplateAlertDeclineButtonTitle"),
                        async (string name) => await CreateConfigurationFromCurrentStateAsync(name),
                        null);
                });
            }
        }

        /// <summary>
        /// Opens the level-picker dialog, and BeginUserLevelChange decides how a password is
        /// obtained.
        /// </summary>
        public override IMvxCommand ChangeUserLevelCommand
        {
            get { return new MvxCommand(() => BeginUserLevelChange()); }
        }

        /// <summary>
        /// Delegates to the base LoadDeviceTemplate with a null argument.
        /// </summary>
        public override IMvxCommand LoadFromDeviceCommand
        {
            get { return new MvxCommand(() => LoadDeviceTemplate(null)); }
        }

        /// <summary>
        /// Drilling into a sub-menu pushes a new DeviceViewModel for the same device and level,
        /// with the tapped item's ID as menuId. The presentation hint asks that it not be shown
        /// modally.
        /// </summary>
        public override IMvxCommand SubMenuCommand
        {
            get
            {
                return new MvxCommand<CsddMenuViewModelTitleViewItem>((CsddMenuViewModelTitleViewItem viewItem) =>
                {
                    ShowViewModel<DeviceViewModel>(new { bcpDeviceId = _bcpDeviceId, userLevel = _userLevel, menuId = viewItem.Id }, NMPresentationHints.CreatePreventModalPresentationHint());
                });
            }
        }

        public override IMvxCommand CsddButtonTriggeredCommand
        {
            get
            {
                return new MvxCommand<CsddMenuViewModelCsddButtonViewItem>(async (CsddMenuViewModelCsddButtonViewItem viewItem) =>
                {
                    await SendCsddButtonPress(viewItem.CsddButton);
                });
            }
        }

        /// <summary>
        /// Writes to the device, clears the master cache, then uploads again so the menu shows what
        /// the device now holds. IsEstablishingConnection is reset by UploadFromDevice's finally
        /// block.
        /// </summary>
        private async Task DownloadToDevice()
        {
            try
            {
                IsEstablishingConnection = true;

                await _deviceManagementSessionService.DownloadToDevice();
                _masterCacheService.Clear();
                await UploadFromDevice();
            }
            catch (Exception ex)
            {
                await ReportExceptionAndCloseDownToRoot(ex);
            }
        }

        /// <summary>
        /// Reads all data from the device, then rebuilds the menu from it. The busy flag is cleared
        /// in finally on both success and failure.
        /// </summary>
        private async Task UploadFromDevice()
        {
            try
            {
                IsEstablishingConnection = true;

                await _deviceManagementSessionService.UploadFromDevice();
                SetupMenu();
            }
            catch (Exception ex)
            {
                await ReportExceptionAndCloseDownToRoot(ex);
            }
            finally
            {
                IsEstablishingConnection = false;
            }
        }

        /// <summary>
        /// IsContinuouslyTransferringData is set only after the session call succeeds. Later data
        /// arrives through OnCyclicUploadFromDeviceUpdatedData.
        /// </summary>
        private async Task StartCyclicUploadFromDevice()
        {
            try
            {
                await _deviceManagementSessionService.StartCyclicUpload();

                IsContinuouslyTransferringData = true;
            }
            catch (Exception ex)
            {
                await ReportExceptionAndCloseDownToRoot(ex);
            }
        }

        private async Task StopCyclicUploadFromDevice()
        {
            try
            {
                await _deviceManagementSessionService.StopCyclicUpload();

                IsContinuouslyTransferringData = false;
            }
            catch (Exception ex)
            {
                await ReportExceptionAndCloseDownToRoot(ex);
            }
        }

        /// <summary>
        /// Runs only for a name accepted by the base DoWithValidatedDeviceTemplateName.
        /// </summary>
        private async Task CreateConfigurationFromCurrentStateAsync(string name)
        {
            await DoWithValidatedDeviceTemplateName(name, async (string validatedName) =>
            {
                var deviceTemplate = new DeviceTemplate(validatedName, _deviceId);

                // Collects stored values of writable variables for each of the four user levels,
                // so the template covers variables writable at any level, not just the current
                // one.
                var observerWritables = _variableQueryService.GetAllWritableVariableRefsForUserLevel(_ctxDevice, UserLevel.Observer);
                var observerChanges = GetChangesForWritables(observerWritables);

                var specialistWritables = _variableQueryService.GetAllWritableVariableRefsForUserLevel(_ctxDevice, UserLevel.Specialist);
                var specialistChanges = GetChangesForWritables(specialistWritables);

                var maintenanceWritables = _variableQueryService.GetAllWritableVariableRefsForUserLevel(_ctxDevice, UserLevel.Maintenance);
                var maintenanceChanges = GetChangesForWritables(maintenanceWritables);

                var manufacturerWritables = _variableQueryService.GetAllWritableVariableRefsForUserLevel(_ctxDevice, UserLevel.Manufacturer);
                var manufacturerChanges = GetChangesForWritables(manufacturerWritables);

                // Union keeps source order and GroupBy keeps element order within a group, so Last
                // picks the latest source for each variable. Staged master-cache changes, chained
                // last, override stored values. For example, stored 5 and staged 7 for one
                // reference give group [5, 7] and the template takes 7.
                var changesToApply = observerChanges.Union(specialistChanges).Union(maintenanceChanges).Union(manufacturerChanges).Union(_masterCacheService.GetAllChanges()).GroupBy(x => x.ValueReferenceUniqueId).Select(x => x.Last());
                deviceTemplate.Values = changesToApply.Select(x => new DeviceTemplateVariableValue(x)).ToList();

                await _deviceTemplateProcessService.AddDeviceTemplate(deviceTemplate);
            });
        }

        /// <summary>
        /// Returns a change model for each writable that has a stored value. Writables without one
        /// are logged and skipped, so an empty input or no stored values gives an empty list.
        /// </summary>
        private IList<StagedValueChangeModel> GetChangesForWritables(IList<VariableValueReference> writables)
        {
            var modifiedWritables = new List<StagedValueChangeModel>();

            object value;
            foreach (var w in writables)
            {
                if (_keyValueRepositoryService.TryGetStoredVariableValue(w, out value))
                {
                    modifiedWritables.Add(new StagedValueChangeModel(w, value));
                }
                else
                {
                    Mvx.TaggedWarning(LogTag, "No value stored for index: {0}", w);
                }
            }

            return modifiedWritables;
        }

        /// <summary>
        /// Shows the level picker at the current index. Picking the Observer index needs no
        /// password and passes an empty one. On iOS and Android the password comes from a separate
        /// screen and finishes in OnViewModelWillAppear. On Windows it comes from an inline text
        /// alert. On other platforms, and on decline, nothing happens.
        /// </summary>
        private void BeginUserLevelChange()
        {
            _dialogService.ShowDialogOnMainThread(
                SelectedUserLevelIndex,
                NMResources.GetString("AbstractCsddMenuViewModelChangeUserLevelAlertTitle"),
                GetPlatformDependentString("AbstractCsddMenuViewModelChangeUserLevelAlertDeclineButtonTitle"),
                "",
                _userLevelStrings,
                async (int newlySelectedIndex) =>
                {
                    if (newlySelectedIndex == (int)UserLevel.Observer)
                    {
                        await PerformUserLevelChange(newlySelectedIndex, string.Empty);
                    }
                    else if (_deviceInfoService.Platform == NMPlatform.Ios || _deviceInfoService.Platform == NMPlatform.Android)
                    {
                        // The picked index doubles as both a UserLevel value and an index into
                        // _userLevelStrings, so the two orders must match.
                        var message = string.Format(NMResources.GetString("EnterPasswordViewModelPasswordHint"), _userLevelStrings[newlySelectedIndex]);
                        // A fresh GUID key per request lets the password screen hand back its
                        // input through the data container under a key that cannot collide with
                        // earlier requests.
                        _enteredPasswordKey = Guid.NewGuid().ToString();
                        var input = new EnterPasswordViewModel.Input(message, _enteredPasswordKey);
                        ShowViewModel<EnterPasswordViewModel>(input);
                        _desiredUserLevelUponEnteringPassword = (UserLevel)newlySelectedIndex;
                    }
                    else if (_deviceInfoService.Platform == NMPlatform.Windows)
                    {
                        var result = await _textInputAlertService.ShowTextInputAlertOnMainThread(
                            NMResources.GetString("EnterPasswordViewModelTitle"),
                            string.Format(NMResources.GetString("EnterPasswordViewModelPasswordHint"), _userLevelStrings[newlySelectedIndex]),
                            NMResources.GetString("CommonOk"),
                            NMResources.GetString("CommonCancel"),
                            true);

                        // A null result or a declined alert abandons the change.
                        if (result != null && result.IsConfirmed)
                        {
                            await PerformUserLevelChange(newlySelectedIndex, result.TextInput);
                        }
                    }
                },
                () => { });
        }

        /// <summary>
        /// After the change, the level is read back from the session rather than taken from
        /// userLevelIndex, so the screen shows the level the device actually granted. The menu is
        /// rebuilt because role-dependent sections depend on it.
        /// </summary>
        private async Task PerformUserLevelChange(int userLevelIndex, string password)
        {
            try
            {
                IsEstablishingConnection = true;

                var successMessage = await _deviceManagementSessionService.ChangeUserLevel((UserLevel)userLevelIndex, password);
                SelectUserLevelIndex((int)_deviceManagementSessionService.UserLevel);
                SetupMenu();

                await ShowSystemCommandSuccessMessage(successMessage);
            }
            catch (Exception ex)
            {
                await ReportExceptionAndCloseDownToRoot(ex);
            }
            finally
            {
                IsEstablishingConnection = false;
            }
        }

        /// <summary>
        /// A CSDD button press runs on the device, and its optional success message is shown. A
        /// failure closes down to the root like other device errors.
        /// </summary>
        private async Task SendCsddButtonPress(CsddButton csddButton)
        {
            try
            {
                var successMessage = await _deviceManagementSessionService.ExecuteButtonPress(csddButton);

                await ShowSystemCommandSuccessMessage(successMessage);
            }
            catch (Exception ex)
            {
                await ReportExceptionAndCloseDownToRoot(ex);
            }
        }

        #region System commands

        /// <summary>
        /// A successful system command always returns to the root after its message, because the
        /// device state shown by every open menu may no longer hold.
        /// </summary>
        private async Task PerformSystemCommand(SystemCommand systemCommand)
        {
            try
            {
                var successMessage = await _deviceManagementSessionService.ExecuteParameterlessSystemCommand(systemCommand);

                await ShowSystemCommandSuccessMessage(successMessage);

                CloseDownToRoot();
            }
            catch (Exception ex)
            {
                await ReportExceptionAndCloseDownToRoot(ex);
            }
        }

        /// <summary>
        /// A null message means the service has nothing to report, so no alert is shown.
        /// </summary>
        private async Task ShowSystemCommandSuccessMessage(string successMessage)
        {
            if (successMessage != null)
            {
                await _alertService.ShowInfoAlertAsync(NMResources.GetString("CommonInformation"), successMessage, NMResources.GetString("CommonOk"));
            }
        }

        #endregion

        #endregion

        #region DeviceManagementSession

        /// <summary>
        /// Opens the session for the stored device ID and builds the menu. A canceled task and an
        /// unsupported device get specific alerts. Any other exception is reported, and every
        /// failure path closes down to the root.
        /// </summary>
        private async Task ConnectToDeviceAndReadData()
        {
            Mvx.TaggedTrace(_instanceSpecificLogTag, "Connect to device and read data");

            try
            {
                IsEstablishingConnection = true;

                await _deviceManagementSessionService.StartSession(_bcpDeviceId);

                // Moving this before the 'await' brings about a HockeyApp/Xam exception and sends the app into an endless loop on the iPad
                IsEstablishingConnection = false;

                SetupMenu();
            }
            catch (Exception ex)
            {
                if (ex is TaskCanceledException)
                {
                    await ShowInfoAlertAndCloseDownToRoot(NMResources.GetString("DeviceViewModelDeviceConnectionFailedAlertTitle"), NMResources.GetString("DeviceViewModelDeviceConnectionFailedAlertMessage"));
                }
                else if (ex is UnsupportedBcpDeviceException)
                {
                    await ShowInfoAlertAndCloseDownToRoot(NMResources.GetString("DeviceViewModelUnsupportedDeviceAlertTitle"), NMResources.GetString("DeviceViewModelUnsupportedDeviceAlertMessage"));
                }
                else
                {
                    await ReportExceptionAndCloseDownToRoot(ex);
                }
            }
        }

        /// <summary>
        /// Sets the user-choice flag before anything else, so any exception raised during teardown
        /// is reported without alerts or further navigation.
        /// </summary>
        private async Task DisconnectAndClose()
        {
            Mvx.TaggedTrace(_instanceSpecificLogTag, "Disconnect and close requested");

            _isFinishingDeviceManagementSessionOnUserChoice = true;

            // First prepare the nav stack w/o any delay, then send the actual command. It is extremely prone to causing a Xam/HA exception if there is an asynchronous delay between the enqueue from the view which previously triggered this command and the actual initiation of the appear/disp lifecycle methods.
            CloseDownToRoot();

            try
            {
                // Exceptions here go to ReportExceptionAndCloseDownToRoot, which takes its
                // teardown branch because the flag is already set.
                await _deviceManagementSessionService.FinishSession();
            }
            catch (Exception ex)
            {
                await ReportExceptionAndCloseDownToRoot(ex);
            }
        }

        #endregion

        #region Captering events from  the DeviceManagementSessionService

        /// <summary>
        /// Attaches all eight session handlers. This list must stay in one-to-one step with
        /// UnsubscribeFromDeviceManagementSessionEvents, or handlers would leak onto hidden
        /// instances.
        /// </summary>
        private void SubscribeToDeviceManagementSessionEvents()
        {
            _deviceManagementSessionService.BcpEventReceived_OnMainThread += OnBcpEventsReceived;
            _deviceManagementSessionService.ProcessDataOutChanged_OnMainThread += OnProcessDataOutChanged;
            _deviceManagementSessionService.ProcessDataInChanged_OnMainThread += OnProcessDataInChanged;
            _deviceManagementSessionService.DynamicVariablesChanged_OnMainThread += OnDynamicVariablesChanged;
            _deviceManagementSessionService.ExceptionOccurredInNominalWorking_OnMainThread += OnBcpExceptionOccurredInNominalWorking;
            _deviceManagementSessionService.DeviceDisconnectedUnexpectedly_OnMainThread += OnDeviceDisconnectedUnexpectedly;
            _deviceManagementSessionService.CyclicUploadFromDeviceUpdatedData_OnMainThread += OnCyclicUploadFromDeviceUpdatedData;
            _deviceManagementSessionService.ExceptionOccurredInCyclicUpload_OnMainThread += OnExceptionOccurredInCyclicUpload;
        }

        private void UnsubscribeFromDeviceManagementSessionEvents()
        {
            _deviceManagementSessionService.BcpEventReceived_OnMainThread -= OnBcpEventsReceived;
            _deviceManagementSessionService.ProcessDataOutChanged_OnMainThread -= OnProcessDataOutChanged;
            _deviceManagementSessionService.ProcessDataInChanged_OnMainThread -= OnProcessDataInChanged;
            _deviceManagementSessionService.DynamicVariablesChanged_OnMainThread -= OnDynamicVariablesChanged;
            _deviceManagementSessionService.ExceptionOccurredInNominalWorking_OnMainThread -= OnBcpExceptionOccurredInNominalWorking;
            _deviceManagementSessionService.DeviceDisconnectedUnexpectedly_OnMainThread -= OnDeviceDisconnectedUnexpectedly;
            _deviceManagementSessionService.CyclicUploadFromDeviceUpdatedData_OnMainThread -= OnCyclicUploadFromDeviceUpdatedData;
            _deviceManagementSessionService.ExceptionOccurredInCyclicUpload_OnMainThread -= OnExceptionOccurredInCyclicUpload;
        }

        /// <summary>
        /// Pops every navigation level above the root through a presentation hint.
        /// </summary>
        private void CloseDownToRoot()
        {
            ChangePresentation(new NMCloseToRootPresentationHint());
        }

        /// <summary>
        /// Replaces the whole event list with the events just received, then reconciles the view
        /// items. A code the event query cannot resolve, whatever the exception, gets a placeholder
        /// definition with an "unknown" title and a description that shows the code. The finally
        /// step therefore always adds a definition.
        /// </summary>
        private void OnBcpEventsReceived(object sender, BcpEventReceivedArgs e)
        {
            var eventDefs = new List<EventDefinition>();

            foreach (var bcpEvent in e.ReceivedEvents)
            {
                EventDefinition eventDef = null;

                try
                {
                    eventDef = _eventQueryService.GetEventDefinition(_ctxDevice, bcpEvent.CodeValue);
                }
                catch
                {
                    var unknownEventDescription = string.Format(NMResources.GetString("DeviceViewModelUnknownEventDescriptionFormat"), bcpEvent.CodeValue);
                    eventDef = new EventDefinition(bcpEvent.CodeValue, bcpEvent.ToEventDescTType(), NMResources.GetString("DeviceViewModelUnknownEventTitle"), unknownEventDescription);
                }
                finally
                {
                    eventDefs.Add(eventDef);
                }
            }

            // Assigning a fresh list drops events no longer reported. For example, if items show
            // codes 10 and 20 and 20 and 30 arrive, 10 is removed, 30 is added and 20's item is
            // kept.
            _events = eventDefs;

            UpdateEventViewItems();
        }

        /// <summary>
        /// Process data changes refresh only the process-data part of the menu through the base
        /// class, while dynamic-variable changes rebuild the whole menu.
        /// </summary>
        private void OnProcessDataOutChanged(object sender, EventArgs e)
        {
            UpdateProcessDataMenu();
        }

        private void OnProcessDataInChanged(object sender, EventArgs e)
        {
            UpdateProcessDataMenu();
        }

        private void OnDynamicVariablesChanged(object sender, EventArgs e)
        {
            SetupMenu();
        }

        /// <summary>
        /// Communication exceptions take the common reporting path. Any other exception is reported
        /// directly and then shown with its message. During a user-chosen teardown that alert and
        /// the close are skipped, but the report still goes out.
        /// </summary>
        private async void OnBcpExceptionOccurredInNominalWorking(object sender, ExceptionEventArgs e)
        {
            var bcpEx = e.Exception as BcpCommunicationException;
            if (bcpEx != null)
            {
                await ReportExceptionAndCloseDownToRoot(bcpEx);
            }
            else
            {
                _exceptionReportingService.ReportException(e.Exception);
                await ShowInfoAlertAndCloseDownToRoot(NMResources.GetString("DeviceViewModelExceptionDuringNominalWorkingAlertTitle"), string.Format(NMResources.GetString("DeviceViewModelExceptionDuringNominalWorkingAlertMessage"), e.Exception.Message));
            }
        }

        /// <summary>
        /// Each batch of cyclically uploaded data rebuilds the whole menu so it shows the latest
        /// values.
        /// </summary>
        private void OnCyclicUploadFromDeviceUpdatedData(object sender, EventArgs e)
        {
            SetupMenu();
        }

        private async void OnExceptionOccurredInCyclicUpload(object sender, ExceptionEventArgs e)
        {
            await ReportExceptionAndCloseDownToRoot(e.Exception);
        }

        /// <summary>
        /// Unlike the other handlers, this alert is not suppressed during a user-chosen teardown.
        /// After the user confirms it, the view closes down to the root.
        /// </summary>
        private async void OnDeviceDisconnectedUnexpectedly(object sender, EventArgs e)
        {
            await _alertService.ShowInfoAlertAsync(NMResources.GetString("DeviceViewModelDeviceDisconnectedUnexpectedlyAlertTitle"), NMResources.GetString("DeviceViewModelDeviceDisconnectedUnexpectedlyAlertMessage"), NMResources.GetString("CommonOk"));

            CloseDownToRoot();
        }

        #endregion

        /// <summary>
        /// Section order: the shared events section, the user level row, the download section with
        /// a header, then the level-dependent sections. _eventsViewItem is the same instance across
        /// rebuilds, so shown events survive each SetupMenu call.
        /// </summary>
        protected override IList<NMListSectionViewItem<ViewItem, ViewItem>> GetMainSubMenus()
        {
            var allSubMenus = new List<NMListSectionViewItem<ViewItem, ViewItem>>();

            allSubMenus.Add(_eventsViewItem);

            allSubMenus.Add(new NMListSectionViewItem<ViewItem, ViewItem>
            {
                Items = new List<ViewItem>
                {
                    new CsddMenuViewModelTitleSubTitleViewItem
                    {
                        Title = NMResources.GetString("DeviceViewModelUserLevelTitle"),
                        SubTitle = _userLevel.ToString(),
                        Command = ChangeUserLevelCommand
                    }
                }
            });

            allSubMenus.Add(new NMListSectionViewItem<ViewItem,ViewItem>
            {
                Header = new CsddMenuViewModelHeaderViewItem(),
                Items = new List<ViewItem>
                {
                    new CsddMenuViewModelTitleViewItem
                    {
                        Title = NMResources.GetString("DeviceViewModelDownloadToDeviceTitle"),
                        ActionType = ActionType.Regular,
                        Command = DownloadToDeviceCommand
                    }
                }
            });

            allSubMenus.AddRange(CreateRoleDependentViewItems());

            return allSubMenus;
        }

        /// <summary>
        /// The level decides the sections. "Save parameters" and "Passwords" each need
        /// IsAtLeastMaintenance, and "Restore factory settings" needs IsAtLeastSpecialist. The
        /// auxiliary section with add, load and device reset is always present. For example, a
        /// level that passes only the Specialist check yields one section with four items.
        /// </summary>
        private IList<NMListSectionViewItem<ViewItem, ViewItem>> CreateRoleDependentViewItems()
        {
            var roleDependentViewItems = new List<NMListSectionViewItem<ViewItem, ViewItem>>();

            if (_userLevel.IsAtLeastMaintenance())
            {
                roleDependentViewItems.Add(new NMListSectionViewItem<ViewItem, ViewItem>
                {
                    Items = new List<ViewItem>
                    {
                        new CsddMenuViewModelTitleViewItem
                        {
                            Title = NMResources.GetString("DeviceViewModelSaveParametersTitle"),
                            ActionType = ActionType.Regular,
                            Command = SaveParametersCommand
                        }
                    }
                });
            }

            var auxiliaryCommandsSection = new NMListSectionViewItem<ViewItem, ViewItem>
            {
                Items = new List<ViewItem>
                {
                    new CsddMenuViewModelTitleViewItem {
                        Title = NMResources.GetString("DeviceViewModelAddToMyConfiguredProductsTitle"),
                        ActionType = ActionType.Regular,
                        Command = CreateConfigurationFromCurrentStateCommand,
                    },
                    new CsddMenuViewModelTitleViewItem {
                        Title = NMResources.GetString("DeviceViewModelLoadFromMyConfiguredProductsTitle"),
                        ActionType = ActionType.Regular,
                        Command = LoadFromDeviceCommand,
                    },
                    new CsddMenuViewModelTitleViewItem {
                        Title = NMResources.GetString("DeviceViewModelDeviceResetTitle"),
                        ActionType = ActionType.Destructive,
                        Command = DeviceResetCommand
                    }
                }
            };

            if (_userLevel.IsAtLeastSpecialist())
            {
                // Items is created as a List, so the extra item can be appended after
                // construction.
                auxiliaryCommandsSection.Items.Add(new CsddMenuViewModelTitleViewItem
                {
                    Title = NMResources.GetString("DeviceViewModelRestoreFactorySettingsTitle"),
                    ActionType = ActionType.Destructive,
                    Command = RestoreFactorySettingsCommand
                });
            }

            roleDependentViewItems.Add(auxiliaryCommandsSection);

            if (_userLevel.IsAtLeastMaintenance())
            {
                roleDependentViewItems.Add(new NMListSectionViewItem<ViewItem,ViewItem>
                {
                    Items = new List<ViewItem>
                    {
                        new CsddMenuViewModelTitleViewItem
                        {
                            Title = NMResources.GetString("DeviceViewModelPasswordTitle"),
                            ActionType = ActionType.Normal,
                            Command = ShowManagePasswordsViewModelCommand
                        }
                    }
                });
            }

            return roleDependentViewItems;
        }

        #region Handling device events

        /// <summary>
        /// The event is cleared on the device first. The local list and view items change only on
        /// success, so a failed clear leaves the event visible while the error closes the view.
        /// </summary>
        private async Task ClearEventWithCode(ushort code)
        {
            try
            {
                await _deviceManagementSessionService.ClearEvent(code);

                RemoveEventWithCode(code);
                RemoveEventViewItemsWithoutCorrespondingEvent();
            }
            catch (Exception ex)
            {
                await ReportExceptionAndCloseDownToRoot(ex);
            }
        }

        /// <summary>
        /// Removes only the first event with a matching code, so duplicate codes keep their later
        /// entries.
        /// </summary>
        private void RemoveEventWithCode(ushort code)
        {
            for (int i = 0; i < _events.Count; i++)
            {
                if (_events[i].Code == code)
                {
                    _events.RemoveAt(i);
                    return;
                }
            }
        }

        private void UpdateEventViewItems()
        {
            RemoveEventViewItemsWithoutCorrespondingEvent();
            AddEventViewItemsForEventsWithoutCorrespondingEventViewItem();
        }

        /// <summary>
        /// Walks the items and collects those whose code is no longer in _events, then removes them
        /// in a second pass so the collection is not changed while it is being iterated.
        /// </summary>
        private void RemoveEventViewItemsWithoutCorrespondingEvent()
        {
            var eventViewItemsToRemove = new List<DeviceViewBcpEventViewItem>();
            for (int i = _eventsViewItem.Items.Count - 1;i >= 0; i--)
            {
                var eventViewItem = _eventsViewItem.Items[i] as DeviceViewBcpEventViewItem;
                if (!DoesCorrespondingEventExistForEventViewItem(eventViewItem))
                {
                    eventViewItemsToRemove.Add(eventViewItem);
                }
            }

            if (eventViewItemsToRemove.Count > 0)
            {
                foreach (var viewItem in eventViewItemsToRemove)
                {
                    _eventsViewItem.Items.Remove(viewItem);
                }
            }
        }

        /// <summary>
        /// Appends a view item bound to DismissEventCommand for each event whose code has no item
        /// yet. Existing items keep their position, and new ones go at the end.
        /// </summary>
        private void AddEventViewItemsForEventsWithoutCorrespondingEventViewItem()
        {
            var viewItemsToAdd = new List<DeviceViewBcpEventViewItem>();
            foreach (var eventDef in _events)
            {
                if (!DoesCorrespondingEventViewItemExistForEvent(eventDef))
                {
                    viewItemsToAdd.Add(new DeviceViewBcpEventViewItem(eventDef, DismissEventCommand));
                }
            }

            if (viewItemsToAdd.Count > 0)
            {
                foreach (var viewItem in viewItemsToAdd)
                {
                    _eventsViewItem.Items.Add(viewItem);
                }
            }
        }

        /// <summary>
        /// Matches by event code only, with a linear scan of _events. A null item counts as having
        /// no event.
        /// </summary>
        private bool DoesCorrespondingEventExistForEventViewItem(DeviceViewBcpEventViewItem eventViewItem)
        {
            if (eventViewItem == null)
            {
                return false;
            }

            foreach (var eventDef in _events)
            {
                if (eventViewItem.EventCode == eventDef.Code)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches by event code against event view items, skipping items of other types. A null
        /// definition counts as having no item.
        /// </summary>
        private bool DoesCorrespondingEventViewItemExistForEvent(EventDefinition eventDefinition)
        {
            if (eventDefinition == null)
            {
                return false;
            }

            foreach (var viewItem in _eventsViewItem.Items)
            {
                var eventViewItem = viewItem as DeviceViewBcpEventViewItem;
                if (eventViewItem != null && eventViewItem.EventCode == eventDefinition.Code)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Outside a user-chosen teardown, errors are reported with true and the view closes down
        /// to the root. During teardown the same report is made with false and no navigation
        /// happens, because DisconnectAndClose has already navigated. Communication exceptions are
        /// reported along with the context device.
        /// </summary>
        private async Task ReportExceptionAndCloseDownToRoot(Exception e)
        {
            if (!_isFinishingDeviceManagementSessionOnUserChoice)
            {
                Mvx.TaggedTrace(_instanceSpecificLogTag, "Exception occurred");

                var bcpEx = e as BcpCommunicationException;
                if (bcpEx != null)
                {
                    await _exceptionReportingService.ReportBcpCommunincationExceptionAsync(bcpEx, _ctxDevice, true);
                }
                else
                {
                    await _exceptionReportingService.ReportExceptionAsync(e, true);
                }

                CloseDownToRoot();
            }
            else
            {
                Mvx.TaggedTrace(_instanceSpecificLogTag, "Exception occurred during user initiated session teardown");

                var bcpEx = e as BcpCommunicationException;
                if (bcpEx != null)
                {
                    await _exceptionReportingService.ReportBcpCommunincationExceptionAsync(bcpEx, _ctxDevice, false);
                }
                else
                {
                    await _exceptionReportingService.ReportExceptionAsync(e, false);
                }
            }
        }

        /// <summary>
        /// Suppressed entirely during a user-chosen teardown, so no alert and no navigation happens
        /// while the session is being ended on purpose.
        /// </summary>
        private async Task ShowInfoAlertAndCloseDownToRoot(string title, string message)
        {
            if (!_isFinishingDeviceManagementSessionOnUserChoice)
            {
                await _alertService.ShowInfoAlertAsync(title, message, NMResources.GetString("CommonOk"));

                CloseDownToRoot();
            }
        }
    }
}
