/*
 * Edits the variable values stored in a saved device template through the inherited menu screens.
 * Init clears the key-value repository, loads the template by id and hands its device id and name
 * to the base Initialize. Root menu start-up then clears the master cache and stages each stored
 * value as a change, so the menus show the template's values. Save, share and duplicate read the
 * staged changes back out of the master cache and turn them into template values; save and delete
 * persist through the template process service and then close. Init must run first, because every
 * command and the root start-up read the template it loads.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvroDex.Core
{
    public class ConfiguredProductViewModel : AbstractCsddMenuViewModel
    {
        private readonly ISharingService _sharingService;
        private readonly INMKeyValueRepositoryService _keyValueRepositoryService;

        /// <summary>
        /// Set only by Init; the commands, the sub-menu navigation and
        /// StartRootMenuInitializationTasks all dereference it, so it is null until Init has run.
        /// </summary>
        private DeviceTemplate _deviceTemplate;

        public ConfiguredProductViewModel(
            ITextInputAlertService textInputAlertService,
            IDeviceTemplateProcessService deviceTemplateProcessService,
            INMAlertService alertService,
            IDataContainerService dataContainerService,
            IDialogService dialogService,
            ICtxDeviceLoaderService deviceLoaderService,
            IExceptionReportingService exceptionReportingService,
            INMMenuBuilderService menuBuilderService,
            ISharingService sharingService,
            INMValueReferenceService valueReferenceService,
            INMCsddVariableValueDefinitionQueryService variableQueryService,
            INMKeyValueRepositoryService keyValueRepositoryService,
            INMValueDisplayStringService valueDisplayStringService,
            IEditorBuilderService editorBuilderService,
            INMMasterCacheService masterCacheService,
            IMvxMessenger messenger,
            INMDeviceInfoService deviceInfoService) : base(
                alertService,
                dialogService,
                deviceTemplateProcessService,
                dataContainerService,
                masterCacheService,
                deviceLoaderService,
                textInputAlertService,
                exceptionReportingService,
                menuBuilderService,
                valueDisplayStringService,
                editorBuilderService,
                valueReferenceService,
                variableQueryService,
                messenger,
                deviceInfoService)
        {
            _sharingService = sharingService;
            _keyValueRepositoryService = keyValueRepositoryService;
        }

        public void Init(string templateId, UserLevel userLevel, string menuId)
        {
            // Each Init starts from an empty key-value repository. This includes the instances
            // opened for sub-menus by SubMenuCommand.
            _keyValueRepositoryService.Clear();

            // A null result here would make the next line throw a NullReferenceException.
            _deviceTemplate = _deviceTemplateProcessService.GetDeviceTemplateById(templateId);

            Initialize(_deviceTemplate.DeviceId, _deviceTemplate.Name, userLevel, menuId);
        }

        public string CloseButtonTitle => NMResources.GetString("AbstractWebViewViewModelAlertDeclineButtonText");
        public string DoneButtonTitle => NMResources.GetString("ConfiguredProductViewModelDoneBarButtonItemTitle");

        protected override Task StartRootMenuInitializationTasks()
        {
            // Clearing first keeps changes from any earlier template out of the cache, so the
            // cache holds only this template's stored values and the user's later edits.
            _masterCacheService.Clear();

            foreach (DeviceTemplateVariableValue value in _deviceTemplate.Values)
            {
                // Stored values carry only a unique id, and the cache is keyed by the resolved
                // value reference.
                IValueReference valueReference = _valueReferenceService.GetValueReference(value.ValueReferenceUniqueId);
                _masterCacheService.AddChange(valueReference, value.Value);
            }

            SetupMenu();
            // All the work above is synchronous, so an already completed task is returned.
            return Task.FromResult(true);
        }

        /// <summary>
        /// A new command is created on every read. Cancelling the dialog does nothing; picking an
        /// entry selects that level and rebuilds the menu, so the user-level row's subtitle and the
        /// visible items follow the new level.
        /// </summary>
        public override IMvxCommand ChangeUserLevelCommand => new MvxCommand(() =>
        {
            _dialogService.ShowDialogOnMainThread
                (
                    SelectedUserLevelIndex,
                    NMResources.GetString("AbstractCsddMenuViewModelChangeUserLevelAlertTitle"),
                    GetPlatformDependentString("AbstractCsddMenuViewModelChangeUserLevelAlertDeclineButtonTitle"),
                    "",
                    _userLevelStrings,
                    (obj) =>
                    {
                        SelectUserLevelIndex(obj);
                        SetupMenu();
                    },
                    () => { }
                );
        });

        public IMvxCommand SaveCommand => new MvxCommand(async () =>
        {
            // The template's values are replaced wholesale by whatever the master cache holds.
            // Root start-up staged every stored value as a change, so unchanged values are kept
            // only because of that staging.
            _deviceTemplate.Values = _masterCacheService.GetAllChanges().Select(x => new DeviceTemplateVariableValue(x)).ToList();
            await _deviceTemplateProcessService.UpdateDeviceTemplate(_deviceTemplate);
            // Close runs only after the update has completed; if the update throws, the view stays
            // open.
            Close(this);
        });

        public IMvxCommand DuplicateDeviceCommand => new MvxCommand(() =>
        {
            _textInputAlertService.ShowTextInputAlertOnMainThread
                (
                    NMResources.GetString("ConfiguredProductViewModelDuplicateDeviceTemplateAlertTitle"),
                    NMResources.GetString("ConfiguredProductViewModelDuplicateDeviceTemplateAlertMessage"),
                    NMResources.GetString("ConfiguredProductViewModelDuplicateDeviceTemplateAlertConfirmButtonTitle"),
                    NMResources.GetString("ConfiguredProductViewModelDuplicateDeviceTemplateAlertDeclineButtonTitle"),
                    async (string name) =>
                    {
                        // Runs only on confirm (the decline callback is null) and duplicates from
                        // the template as loaded, merged with the current staged edits.
                        await DuplicateAndAddDeviceTemplate(_deviceTemplate, name);
                    }, null
                );
        });

        public IMvxCommand ShareCommand => new MvxCommand(() =>
        {
            // A deep copy lets the shared template carry the unsaved edits while the loaded
            // template and its stored values stay untouched.
            DeviceTemplate deviceTemplate = _deviceTemplate.DeepCopy();
            deviceTemplate.Values = _masterCacheService.GetAllChanges().Select(x => new DeviceTemplateVariableValue(x)).ToList();
            _sharingService.ShareTemplate(deviceTemplate);
        });

        public IMvxCommand DeleteCommand => new MvxCommand(() =>
        {
            _alertService.ShowConfirmationAlert
                (
                    NMResources.GetString("ConfiguredProductViewModelDeleteDeviceTemplateConfirmationAlertTitle"),
                    NMResources.GetString("ConfiguredProductViewModelDeleteDeviceTemplateConfirmationAlertMessage"),
                    NMResources.GetString("ConfiguredProductViewModelDeleteDeviceTemplateConfirmationAlertConfirmButtonTitle"),
                    NMResources.GetString("ConfiguredProductViewModelDeleteDeviceTemplateConfirmationAlertCancelButtonTitle"),
                    async () =>
                    {
                        // Deletion runs only from the confirm callback of the alert.
                        await DeleteDeviceTemplateAndClose(_deviceTemplate);
                    }
                );
        });

        public override IMvxCommand LoadFromDeviceCommand => new MvxCommand(() =>
        {
            LoadDeviceTemplate(_deviceTemplate.Id);
        });

        public override IMvxCommand SubMenuCommand => new MvxCommand<CsddMenuViewModelTitleViewItem>((viewItem) =>
        {
            // Opens another instance of this view model. The anonymous object's member names match
            // Init's parameters, so the new instance loads the same template at the same user
            // level but shows the tapped row's menu id, and it is not presented modally.
            ShowViewModel<ConfiguredProductViewModel>(new { templateId = _deviceTemplate.Id, userLevel = _userLevel, menuId = viewItem.Id }, NMPresentationHints.CreatePreventModalPresentationHint());
        });

        public override IMvxCommand CsddButtonTriggeredCommand => new MvxCommand<CsddMenuViewModelCsddButtonViewItem>((viewItem) =>
        {
            // In a configured product, CSDD buttons only show an informational alert and send
            // nothing.
            _alertService.ShowInfoAlert(NMResources.GetString("ConfiguredProductViewModelCsddButtonAlertTitle"), NMResources.GetString("ConfiguredProductViewModelCsddButtonAlertMessage"), NMResources.GetString("CommonOk"));
        });

        /// <summary>
        /// Builds two sections. The first is a single row showing the current user level, which
        /// opens the level dialog. The second holds the load, duplicate, share and delete actions,
        /// with delete marked destructive.
        /// </summary>
        protected override IList<NMListSectionViewItem<ViewItem, ViewItem>> GetMainSubMenus()
        {
            return new List<NMListSectionViewItem<ViewItem, ViewItem>>()
            {
                new NMListSectionViewItem<ViewItem, ViewItem>
                {
                    Items = new List<ViewItem>
                    {
                        new CsddMenuViewModelTitleSubTitleViewItem
                        {
                            Title = NMResources.GetString("ConfiguredProductViewModelUserLevelTitle"),
                            SubTitle = SelectedUserLevelDisplayString,
                            Command = ChangeUserLevelCommand
                        }
                    }
                },

                new NMListSectionViewItem<ViewItem, ViewItem>
                {
                    Header = new CsddMenuViewModelHeaderViewItem(),
                    Items = new List<ViewItem>
                    {
                        new CsddMenuViewModelTitleViewItem
                        {
                            Title = NMResources.GetString("ConfiguredProductViewModelLoadFromMyConfiguredProductsTitle"),
                            ActionType = ActionType.Regular,
                            Command = LoadFromDeviceCommand,
                        },
                        new CsddMenuViewModelTitleViewItem
                        {
                            Title = NMResources.GetString("ConfiguredProductViewModelDuplicateTitle"),
                            ActionType = ActionType.Regular,
                            Command = DuplicateDeviceCommand,
                        },
                        new CsddMenuViewModelTitleViewItem
                        {
                            Title = NMResources.GetString("ConfiguredProductViewModelShareTitle"),
                            ActionType = ActionType.Regular,
                            Command = ShareCommand,
                        },
                        new CsddMenuViewModelTitleViewItem
                        {
                            Title = NMResources.GetString("ConfiguredProductViewModelDeleteTitle"),
                            ActionType = ActionType.Destructive,
                            Command = DeleteCommand,
                        }
                    }
                }
            };
        }

        private async Task DuplicateAndAddDeviceTemplate(DeviceTemplate deviceTemplate, string name)
        {
            // The callback runs with the name as DoWithValidatedDeviceTemplateName passes it
            // through.
            await DoWithValidatedDeviceTemplateName(name, async (validatedName) =>
            {
                DeviceTemplate duplicatedDeviceTemplate = deviceTemplate.Duplicate(validatedName);
                IEnumerable<DeviceTemplateVariableValue> currentValues = _masterCacheService.CreateCopyOfStagedValueChanges().Select(x => new DeviceTemplateVariableValue(x.Value));
                // Union keeps the duplicate's values first and appends staged ones, then grouping
                // by unique id and taking Last lets a staged value win. Example: the duplicate has
                // A=1, B=2 and the staged changes have B=5; the groups are A:[1] and B:[2,5],
                // giving A=1, B=5.
                List<DeviceTemplateVariableValue> mergedValues = duplicatedDeviceTemplate.Values.Union(currentValues).GroupBy(x => x.ValueReferenceUniqueId).Select(x => x.Last()).ToList();
                duplicatedDeviceTemplate.Values = mergedValues;
                await _deviceTemplateProcessService.AddDeviceTemplate(duplicatedDeviceTemplate);
            });
        }

        private async Task DeleteDeviceTemplateAndClose(DeviceTemplate deviceTemplate)
        {
            await _deviceTemplateProcessService.DeleteDeviceTemplate(deviceTemplate);
            // Close runs only after the delete has completed; an exception from the delete leaves
            // the view open.
            Close(this);
        }
    }
}
