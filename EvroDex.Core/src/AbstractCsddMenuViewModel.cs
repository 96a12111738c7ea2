/*
 * A base view model that shows one device's parameter menu as sections of list items. Start loads
 * the device for the id given to Initialize, then builds either the root menu (subclass sections,
 * menus for the current user level, then process data) or the single section named by the menu id.
 * Pending value changes live in the master cache and override device values in the display.
 * Editors and the template picker are opened as separate view models. Their results come back
 * through the data container service and are read when this view reappears or stops being
 * overlaid.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Iodd;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace EvroDex.Core
{
	public abstract class AbstractCsddMenuViewModel : FennobexViewModel
	{
		#region Constants

		/// <summary>
		/// Keys for the three values written in SaveStateToBundle and read back in
		/// ReloadFromBundle.
		/// </summary>
		private const string IsRestoredFromSavedStateKey = "IsRestoredFromSavedStateKey";
		private const string UserLevelSavedStateKey = "UserLevelSavedStateKey";
		private const string SelectedDeviceTemplateIdKeySavedStateKey = "SelectedDeviceTemplateIdKeySavedStateKey";

		#endregion

		#region Private And Protected Fields

		protected readonly INMAlertService _alertService;
		protected readonly IDeviceTemplateProcessService _deviceTemplateProcessService;
		protected readonly IDataContainerService _dataContainerService;
		protected readonly IDialogService _dialogService;
		protected readonly INMMasterCacheService _masterCacheService;
		protected readonly ICtxDeviceLoaderService _deviceLoaderService;
		protected readonly INMMenuBuilderService _menuBuilderService;
		protected readonly ITextInputAlertService _textInputAlertService;
		protected readonly IExceptionReportingService _exceptionReportingService;
		protected readonly INMValueReferenceService _valueReferenceService;
		protected readonly INMCsddVariableValueDefinitionQueryService _variableQueryService;
		private readonly INMValueDisplayStringService _valueDisplayStringService;
		private readonly IEditorBuilderService _editorBuilderService;

		/// <summary>
		/// True between OnViewModelWillBeOverlayed and OnViewModelWillStopBeingOverlayed, so the
		/// appearance tasks rerun only after a real overlay.
		/// </summary>
		private bool _isOverlayed;
		private bool _wasRestoredFromSavedState;

		/// <summary>
		/// The index order of this list matches _userLevelStrings and the hard-coded indices in
		/// GetIndexForCurrentUserLevel, so all three must change together.
		/// </summary>
		private IList<UserLevel> _userLevelList;
		protected string[] _userLevelStrings;
		protected UserLevel _userLevel;
		protected string _deviceId;
		protected QuasaDex.Iodd.Csdd.ICtxDevice _ctxDevice;
		protected string _menuId;
		/// <summary>
		/// Data container key made for each template-load request; the picker stores the chosen
		/// template id under it, and it is cleared once the template is applied.
		/// </summary>
		private string _selectedDeviceTemplateIdKey;
		/// <summary>
		/// Cache from the last GetProcessDataMenus call, used by UpdateProcessDataMenu. The menus
		/// list and the view items list are paired by position, and all three fields are reset to
		/// null together when no process data applies.
		/// </summary>
		private string _lastProcessDataId;
		private IList<ProcessDataMenu> _lastProcessDataMenus;
		private IList<NMListSectionViewItem<ViewItem, ViewItem>> _lastProcessDataMenuViewItems;

		#endregion

		#region Constructors

		protected AbstractCsddMenuViewModel(INMAlertService alertService,
											IDialogService dialogService,
											IDeviceTemplateProcessService deviceTemplateProcessService,
											IDataContainerService dataContainerService,
											INMMasterCacheService masterCacheService,
											ICtxDeviceLoaderService deviceLoaderService,
											ITextInputAlertService textInputAlertsService,
											IExceptionReportingService exceptionReportingService,
											INMMenuBuilderService menuBuilderService,
											INMValueDisplayStringService valueDisplayStringService,
											IEditorBuilderService editorBuilderService,
											INMValueReferenceService valueReferenceService,
											INMCsddVariableValueDefinitionQueryService variableQueryService,
											IMvxMessenger messenger,
											INMDeviceInfoService deviceInfoService) : base(messenger, deviceInfoService)
		{
			_alertService = alertService;
			_deviceTemplateProcessService = deviceTemplateProcessService;
			_dataContainerService = dataContainerService;
			_dialogService = dialogService;
			_masterCacheService = masterCacheService;
			_deviceLoaderService = deviceLoaderService;
			_menuBuilderService = menuBuilderService;
			_textInputAlertService = textInputAlertsService;
			_exceptionReportingService = exceptionReportingService;
			_valueReferenceService = valueReferenceService;
			_variableQueryService = variableQueryService;
			_valueDisplayStringService = valueDisplayStringService;
			_editorBuilderService = editorBuilderService;

			// At this point _userLevel still holds the enum default, which the mapping sends to
			// index 0 unless it equals one of the three named levels. The string array does not
			// exist yet, so SelectedUserLevelDisplayString reports null until it is built on the
			// next line.
			SelectedUserLevelIndex = GetIndexForCurrentUserLevel(_userLevel);
			CreateUserLevelStringArray();
		}

		#endregion

		#region Abstract Methods

		protected abstract Task StartRootMenuInitializationTasks();

		#endregion

		#region Initialization

		protected void Initialize(string deviceId, string title, UserLevel userLevel, string menuId)
		{
			Title = title;
			_deviceId = deviceId;
			_userLevel = userLevel;
			_menuId = menuId;
		}

		/// <summary>
		/// This is an async void override, so a failure to load the device is reported here and not
		/// rethrown. The fields from Initialize or ReloadFromBundle must already be set.
		/// </summary>
		public override async void Start()
		{
			base.Start();

			try
			{
				_ctxDevice = await _deviceLoaderService.GetDeviceAsync(_deviceId);
			}
			catch (Exception ex)
			{
				await _exceptionReportingService.ReportExceptionAsync(ex);
			}

			// The device is still null if loading failed or the loader returned none, so the view
			// closes itself.
			if (_ctxDevice == null)
			{
				Close(this);
			}
			else if (_wasRestoredFromSavedState != true)
			{
				// On a fresh root menu the level is reset to Observer before the subclass runs its
				// root setup; a submenu is built straight away.
				if (_menuId == null)
				{
					_userLevel = UserLevel.Observer;
					await StartRootMenuInitializationTasks();
				}
				else
				{
					SetupMenu();
				}
			}
			else
			{
				// Restored path: _userLevel came from the bundle. IndexOf returns -1 for a level
				// not in the list, which SelectUserLevelIndex turns into index 0 (Observer).
				SelectUserLevelIndex(_userLevelList.IndexOf(_userLevel));
				SetupMenu();
			}
		}

		#endregion

		#region Save State & Restore From Saved State Methods

		protected override void SaveStateToBundle(IMvxBundle bundle)
		{
			// The flag is stored as the string form of true so that ReloadFromBundle can read it
			// back with TryGetBoolData.
			bundle.Data[IsRestoredFromSavedStateKey] = true.ToString();
			bundle.Data[UserLevelSavedStateKey] = _userLevel.ToString();
			// Keeping the pending key lets a template picked while this view model was torn down
			// still be found after restore.
			bundle.Data[SelectedDeviceTemplateIdKeySavedStateKey] = _selectedDeviceTemplateIdKey;
		}

		protected override void ReloadFromBundle(IMvxBundle state)
		{
			state.TryGetBoolData(IsRestoredFromSavedStateKey, out _wasRestoredFromSavedState);
			state.TryGetEnumData<UserLevel>(UserLevelSavedStateKey, out _userLevel);
			state.TryGetStringData(SelectedDeviceTemplateIdKeySavedStateKey, out _selectedDeviceTemplateIdKey);
		}

		public override void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();
			PerformViewModelAppearanceTasks();
		}

		/// <summary>
		/// The tasks run only if an overlay was recorded, which prevents a second run when no
		/// overlay happened.
		/// </summary>
		public void OnViewModelWillStopBeingOverlayed()
		{
			if (_isOverlayed == true)
			{
				PerformViewModelAppearanceTasks();
			}

			_isOverlayed = false;
		}

		public void OnViewModelWillBeOverlayed()
		{
			_isOverlayed = true;
		}

		private void PerformViewModelAppearanceTasks()
		{
			bool editorWasActive;
			string deviceTemplateId;

			// The template is applied only when a load request is pending and the picker stored an
			// id under its key. Clearing the key afterwards keeps the same template from being
			// applied on the next appearance.
			if (string.IsNullOrEmpty(_selectedDeviceTemplateIdKey) == false && _dataContainerService.TryGetData(_selectedDeviceTemplateIdKey, true, out deviceTemplateId) == true)
			{
				var deviceTemplate = _deviceTemplateProcessService.GetDeviceTemplateById(deviceTemplateId);
				OnDeviceTemplateLoaded(deviceTemplate);
				_selectedDeviceTemplateIdKey = null;
			}

			// Editors leave this shared flag behind; the menu is rebuilt only when it is present
			// and true, so edited values show up.
			if (_dataContainerService.TryGetData(AbstractDeviceEditByViewModel.UpdateNeededAfterEditKey, true, out editorWasActive) == true)
			{
				if (editorWasActive == true)
				{
					SetupMenu();
				}
			}
		}
		#endregion

		#region View Model Properties

		public string Title
		{
			get
			{
				return _title;
			}

			set
			{
				_title = value;
				RaisePropertyChanged(() => Title);
			}
		}

		public bool IsRootMenu
		{
			get
			{
				// A null menu id marks the root menu; SetupMenu and Start branch on the same test.
				return _menuId == null;
			}
		}

		public string EmptyViewStateMessage
		{
			get { return NMResources.GetString("DeviceViewModelEmptyStateMessage"); }
		}

		private string _title;

		private IList<NMListSectionViewItem<ViewItem, ViewItem>> _items;
		public IList<NMListSectionViewItem<ViewItem, ViewItem>> Items
		{
			get
			{
				return _items;
			}
			set
			{
				_items = value;
				RaisePropertyChanged(() => Items);
			}
		}

		private int _selectedUserLevelIndex;
		public int SelectedUserLevelIndex
		{
			get
			{
				return _selectedUserLevelIndex;
			}
			set
			{
				_selectedUserLevelIndex = value;
				RaisePropertyChanged(() => SelectedUserLevelIndex);
				RaisePropertyChanged(() => SelectedUserLevelDisplayString);
			}
		}

		protected string SelectedUserLevelDisplayString
		{
			get
			{
				// The bounds check makes this return null for an index outside the array,
				// including the moment before the array is created in the constructor.
				if ((_userLevelStrings != null) && (SelectedUserLevelIndex >= 0) && (SelectedUserLevelIndex < _userLevelStrings.Length))
				{
					return _userLevelStrings[SelectedUserLevelIndex];
				}
				else
				{
					return null;
				}
			}
		}
		
		private bool _isEstablishingConnection;
		public bool IsEstablishingConnection
		{
			get
			{
				return _isEstablishingConnection;
			}

			protected set
			{
				_isEstablishingConnection = value;
				RaisePropertyChanged(() => IsEstablishingConnection);
			}
		}

		private bool _isContinuouslyTransferringData;
		public bool IsContinuouslyTransferringData
		{
			get
			{
				return _isContinuouslyTransferringData;
			}

			protected set
			{
				_isContinuouslyTransferringData = value;
				RaisePropertyChanged(() => IsContinuouslyTransferringData);
			}
		}

		public abstract IMvxCommand ChangeUserLevelCommand { get; }

		public abstract IMvxCommand LoadFromDeviceCommand { get; }

		/// <summary>
		/// A new command is made on each get. Items that are not IClickableViewItem, or that have
		/// no command, do nothing when selected.
		/// </summary>
		public IMvxCommand ItemSelectedCommand
		{
			get
			{
				return new MvxCommand<ViewItem>(selectedViewItem =>
				{
					var clickableViewItem = selectedViewItem as IClickableViewItem;

					if ((clickableViewItem != null) && (clickableViewItem.Command != null))
					{
						clickableViewItem.Command.Execute(selectedViewItem);
					}
				});
			}
		}

		public abstract IMvxCommand SubMenuCommand { get; }

		public virtual IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					Close(this);
				});
			}
		}

		public IMvxCommand ShowEditorCommand
		{
			get
			{
				return new MvxCommand<CsddMenuViewModelTitleValueViewItem>(viewItem =>
				{
					ShowEditor(viewItem.ValueReference, viewItem.DisplayFormat, viewItem.AccessRights);
				});
			}
		}

		/// <summary>
		/// Picks an editor by datatype. For numeric types the editor rules decide: no rules opens a
		/// range editor bounded by the type's bit length, exactly one range rule opens a range
		/// editor with that rule's bounds, and anything else opens the list editor. Datatypes not
		/// listed here open nothing.
		/// </summary>
		private void ShowEditor(IValueReference valueReference, DisplayFormatDefinition displayFormat, AccessRightsT accessRights)
		{
			var inputBase = new AbstractDeviceEditByViewModel.InputBase(_deviceId, valueReference, displayFormat, accessRights);

			if (displayFormat.Type == Datatype.UInteger || displayFormat.Type == Datatype.Integer || displayFormat.Type == Datatype.Float32)
			{
				var variableEditorConfig = _editorBuilderService.GetEditor(_ctxDevice, valueReference, accessRights);
				// The numeric branch relies on numeric types getting
				// NumericalVariableEditorConfigOptions from the editor builder.
				var ruleList = (variableEditorConfig.ConfigOptions as NumericalVariableEditorConfigOptions).Rules;

				if (ruleList.Count == 0)
				{
					ShowDefaultEditor(variableEditorConfig, displayFormat, accessRights);
				}
				else if (ruleList.Count == 1 && (ruleList[0] is IIntegerValueRangeT || ruleList[0] is IUIntegerValueRangeT || ruleList[0] is IFloat32ValueRangeT))
				{
					inputBase.ClearDataContainerService();

					// Exactly one of these three casts succeeds, because the condition above
					// checked the rule's type; the float case is therefore the last branch.
					var intRange = ruleList[0] as IIntegerValueRangeT;
					var uintRange = ruleList[0] as IUIntegerValueRangeT;
					var float32Range = ruleList[0] as IFloat32ValueRangeT;

					EditAddRangeValueViewModel.Input input;

					if (intRange != null)
					{
						input = new EditAddRangeValueViewModel.Input(_deviceId, valueReference, displayFormat, accessRights, intRange.lowerValue, intRange.upperValue);
					}
					else if (uintRange != null)
					{
						input = new EditAddRangeValueViewModel.Input(_deviceId, valueReference, displayFormat, accessRights, uintRange.lowerValue, uintRange.upperValue);
					}
					else
					{
						input = new EditAddRangeValueViewModel.Input(_deviceId, valueReference, displayFormat, accessRights, float32Range.lowerValue, float32Range.upperValue);

					}

					ShowViewModel<EditAddRangeValueViewModel>(input);
				}
				else
				{
					ShowViewModel<EditAddRangeValueListViewModel>(inputBase);
				}
			}
			else if (displayFormat.Type == Datatype.String)
			{
				ShowViewModel<EditTextInputViewModel>(inputBase);
			}
			else if (displayFormat.Type == Datatype.Boolean)
			{
				ShowViewModel<EditBooleanValueViewModel>(inputBase);
			}
			else if (displayFormat.Type == Datatype.Time)
			{
				ShowViewModel<EditDateTimeViewModel>(inputBase);
			}
			else if (displayFormat.Type == Datatype.Timespan)
			{
				ShowViewModel<EditTimeSpanViewModel>(inputBase);
			}
			else if (displayFormat.Type == Datatype.OctetString)
			{
				ShowViewModel<EditHexValueViewModel>(inputBase);
			}
		}

		/// <summary>
		/// With no rules, the allowed range is the full span for the datatype at the configured bit
		/// length, taken from DatatypeExtensionMethods.
		/// </summary>
		private void ShowDefaultEditor(VariableEditorConfig editorModel, DisplayFormatDefinition displayFormat, AccessRightsT accessRights)
		{
			var range = DatatypeExtensionMethods.GetNumericalValueRangeForBitLength(displayFormat.Type, editorModel.ConfigOptions.BitLength);

			var input = new EditAddRangeValueViewModel.Input(_deviceId, editorModel.ValueReference, displayFormat, accessRights, range.MinValue, range.MaxValue);
			ShowViewModel<EditAddRangeValueViewModel>(input);
		}

		#endregion
		
		/// <summary>
		/// Keeps SelectedUserLevelIndex and _userLevel in step. Any index outside the array, such
		/// as -1 or 4, falls back to index 0 (Observer). Example: index 2 selects Specialist.
		/// </summary>
		protected void SelectUserLevelIndex(int userLevelIndex)
		{
			if (_userLevelStrings != null && userLevelIndex >= 0 && userLevelIndex < _userLevelStrings.Length)
			{
				SelectedUserLevelIndex = userLevelIndex;
				_userLevel = _userLevelList[(int)userLevelIndex];
			}
			else
			{
				SelectedUserLevelIndex = 0;
				_userLevel = _userLevelList[0];
			}
		}

		/// <summary>
		/// Builds Observer=0, Maintenance=1, Specialist=2, Manufacturer=3, and uses each enum name
		/// as its display string.
		/// </summary>
		private void CreateUserLevelStringArray()
		{
			_userLevelList = new List<UserLevel>
			{
				UserLevel.Observer, UserLevel.Maintenance, UserLevel.Specialist, UserLevel.Manufacturer
			};

			_userLevelStrings = new string[_userLevelList.Count];

			for (var i = 0; i < _userLevelList.Count; i++)
			{
				_userLevelStrings[i] = _userLevelList[i].ToString();
			}
		}

		/// <summary>
		/// Example: Specialist maps to 2, and any level not named here maps to 0.
		/// </summary>
		private int GetIndexForCurrentUserLevel(UserLevel userLevel)
		{
			if (userLevel == UserLevel.Maintenance)
			{
				return 1;
			}
			else if (userLevel == UserLevel.Specialist)
			{
				return 2;
			}
			else if (userLevel == UserLevel.Manufacturer)
			{
				return 3;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Each call makes a new GUID key, so a stale result from an earlier request is never read.
		/// The picker gets the device id, an optional template id to exclude, and the key to store
		/// its choice under.
		/// </summary>
		protected void LoadDeviceTemplate(string excludedDeviceTemplateId = null)
		{
			_selectedDeviceTemplateIdKey = Guid.NewGuid().ToString();

			var input = new
			{
				deviceId = _deviceId,
				excludedDeviceTemplateId = excludedDeviceTemplateId,
				selectedDeviceTemplateIdKey = _selectedDeviceTemplateIdKey,
			};

			ShowViewModel<LoadFromViewModel>(input);
		}

		/// <summary>
		/// Pending changes are cleared first, so only the template's values remain. Each one is
		/// then cached against its value reference, and the menu is rebuilt so GetDisplayValue
		/// shows them.
		/// </summary>
		private void OnDeviceTemplateLoaded(DeviceTemplate deviceTemplate)
		{
			_masterCacheService.Clear();

			foreach (DeviceTemplateVariableValue deviceTemplateVariableValue in deviceTemplate.Values)
			{
				var valueReference = _valueReferenceService.GetValueReference(deviceTemplateVariableValue.ValueReferenceUniqueId);
				_masterCacheService.AddChange(valueReference, deviceTemplateVariableValue.Value);
			}

			SetupMenu();
		}

		/// <summary>
		/// A null, empty or whitespace-only name shows an info alert and skips the callback. Any
		/// other name is passed on unchanged and awaited.
		/// </summary>
		protected async Task DoWithValidatedDeviceTemplateName(string deviceTemplateName, Func<string, Task> callback)
		{
			if (String.IsNullOrWhiteSpace(deviceTemplateName) == false)
			{
				await callback(deviceTemplateName);
			}
			else
			{
				_alertService.ShowInfoAlert(NMResources.GetString("AbstractCsddMenuViewModelInvalidDeviceTemplateNameAlertTitle"),
																  NMResources.GetString("AbstractCsddMenuViewModelInvalidDeviceTemplateNameAlertMessage"),
																  "OK",
																  null, null);
			}
		}

		/// <summary>
		/// On the root menu, sections come in this order: subclass main sections, the complete menu
		/// for _userLevel, then process data if any. Items is replaced as a whole, which raises a
		/// single property change.
		/// </summary>
		protected void SetupMenu()
		{
			var menuList = new List<NMListSectionViewItem<ViewItem, ViewItem>>();

			if (_menuId == null)
			{
				var mainSubMenus = GetMainSubMenus();
				menuList.AddRange(mainSubMenus);

				foreach (var subMenuModel in _menuBuilderService.GetCompleteMenuForUserLevel(_ctxDevice, _userLevel))
				{
					menuList.Add(GetSubMenuForMenuModel(subMenuModel));
				}

				var processDataMenus = GetProcessDataMenus();
				if (processDataMenus != null)
				{
					menuList.AddRange(processDataMenus);
				}
			}
			else
			{
				var menu = _menuBuilderService.GetMenuForId(_ctxDevice, _menuId);
				menuList.Add(GetSubMenuForMenuModel(menu));
			}

			Items = menuList;
		}

		/// <summary>
		/// Process data is optional. A condition or not-found exception resets the cache to null
		/// and returns null, so SetupMenu adds no process sections. Other exceptions propagate.
		/// </summary>
		private IList<NMListSectionViewItem<ViewItem, ViewItem>> GetProcessDataMenus()
		{
			try
			{
				_lastProcessDataId = Mvx.Resolve<ICsddProcessDataService>().GetIdOfCurrentProcessData(_ctxDevice);
				_lastProcessDataMenus = Mvx.Resolve<INMProcessDataMenuBuilderService>().GetProcessDataMenus(_ctxDevice, _lastProcessDataId);
				_lastProcessDataMenuViewItems = new List<NMListSectionViewItem<ViewItem, ViewItem>>();

				foreach (ProcessDataMenu processData in _lastProcessDataMenus)
				{
					_lastProcessDataMenuViewItems.Add(GetSubMenuForMenuModel(processData));
				}
			}
			catch (ProcessDataConditionException)
			{
				_lastProcessDataId = null;
				_lastProcessDataMenus = null;
				_lastProcessDataMenuViewItems = null;
			}
			catch (ProcessDataNotFoundException)
			{
				_lastProcessDataId = null;
				_lastProcessDataMenus = null;
				_lastProcessDataMenuViewItems = null;
			}
			return _lastProcessDataMenuViewItems;
		}

		protected List<NMListSectionViewItem<ViewItem, ViewItem>> GetSubMenusForMenuModels(IList<IMenuSubMenuEntry> menuModels)
		{
			return menuModels.Select(x => GetSubMenuForMenuModel(x)).ToList();
		}

		protected abstract IList<NMListSectionViewItem<ViewItem, ViewItem>> GetMainSubMenus();

		/// <summary>
		/// Each entry becomes one list item in the section. Submenu links navigate through
		/// SubMenuCommand. Write-only entries become buttons, and only when a button is defined.
		/// Read-write, string and octet-string entries become editable items. Everything else shows
		/// a read-only display string.
		/// </summary>
		protected NMListSectionViewItem<ViewItem, ViewItem> GetSubMenuForMenuModel(IMenuSubMenuEntry menuModel)
		{
			NMListSectionViewItem<ViewItem, ViewItem> menuViewItem;

			menuViewItem = new NMListSectionViewItem<ViewItem, ViewItem>();
			menuViewItem.Items = new List<ViewItem>();
			menuViewItem.Header = new CsddMenuViewModelHeaderViewItem { Title = menuModel.Name };

			foreach (IMenuEntry entry in menuModel.Items)
			{
				if (entry is MenuSubMenuEntry)
				{
					var subMenuEntry = entry as MenuSubMenuEntry;

					menuViewItem.Items.Add(new CsddMenuViewModelTitleViewItem
					{
						Id = subMenuEntry.Id,
						Title = subMenuEntry.Name,
						ActionType = ActionType.Normal,
						Command = SubMenuCommand
					});
				}
				else if (entry is IMenuDataEntry)
				{
					var menuDataEntry = entry as IMenuDataEntry;

					// A write-only entry without a button adds no item to the section.
					if (menuDataEntry.AccessRights == AccessRightsT.wo) //Write only enty
					{
						if (menuDataEntry.Button != null)
						{
							menuViewItem.Items.Add(new CsddMenuViewModelCsddButtonViewItem
							{
								CsddButton = menuDataEntry.Button,
								Title = menuDataEntry.Button.Label,
								Command = CsddButtonTriggeredCommand
							});
						}
					}
					else
					{
						// String and octet-string entries count as editable whatever their access
						// rights, and their access rights are passed on to the editor.
						if (menuDataEntry.AccessRights == AccessRightsT.rw || menuDataEntry.DatatypeDefinition.Datatype == Datatype.OctetString || menuDataEntry.DatatypeDefinition.Datatype == Datatype.String)
						{
							menuViewItem.Items.Add(new CsddMenuViewModelTitleValueViewItem
							{
								ValueReference = menuDataEntry.ValueReference,
								DisplayFormat = menuDataEntry.DisplayFormat,
								AccessRights = menuDataEntry.AccessRights,
								Title = menuDataEntry.Name,
								Value = GetDisplayValue(menuDataEntry),
								IsEditable = true,
								Command = ShowEditorCommand
							});
						}
						else
						{
							menuViewItem.Items.Add(new CsddMenuViewModelTitleValueViewItem
							{
								Title = menuDataEntry.Name,
								Value = menuDataEntry.ValueDisplayString
							});
						}
					}
				}
			}

			return menuViewItem;
		}

		public abstract IMvxCommand CsddButtonTriggeredCommand { get; }

		/// <summary>
		/// If the device reports the same process data id as the cached one, values are refreshed
		/// in place and the list structure is not rebuilt; otherwise the whole menu is rebuilt.
		/// This relies on the cache filled by a previous root SetupMenu.
		/// </summary>
		protected void UpdateProcessDataMenu()
		{
			string currentProcessDataId = Mvx.Resolve<ICsddProcessDataService>().GetIdOfCurrentProcessData(_ctxDevice);

			if (string.Equals(_lastProcessDataId, currentProcessDataId))
			{
				for (int iMenu = 0; iMenu < _lastProcessDataMenus.Count; ++iMenu)
				{
					ProcessDataMenu menu = _lastProcessDataMenus[iMenu];
					NMListSectionViewItem<ViewItem, ViewItem> viewItem = _lastProcessDataMenuViewItems[iMenu];

					for (int iItem = 0; iItem < menu.Items.Count; ++iItem)
					{
						var menuDataEntry = menu.Items[iItem] as IMenuDataEntry;
						// Model entries and view items are paired by position; pairs that do not
						// cast to a data entry and a title-value item are skipped.
						var isd = viewItem.Items[iItem] as CsddMenuViewModelTitleValueViewItem;

						if (menuDataEntry != null && isd != null)
						{
							// Read-only entries always show the device's display string; other
							// entries prefer a pending cached change.
							if (menuDataEntry.AccessRights == AccessRightsT.ro)
							{
								isd.Value = menuDataEntry.ValueDisplayString;
							}
							else
							{
								isd.Value = GetDisplayValue(menuDataEntry);
							}

						}
					}
				}
			}
			else
			{
				SetupMenu();
			}
		}

		/// <summary>
		/// A pending change in the master cache is formatted with the entry's datatype, display
		/// format and default string. Without one, the device's own display string is used.
		/// </summary>
		protected string GetDisplayValue(IMenuDataEntry menuDataEntry)
		{
			object data;

			if (_masterCacheService.TryGetChange(menuDataEntry.ValueReference, out data))
			{
				return _valueDisplayStringService.GetDisplayString(_ctxDevice, data, menuDataEntry.DatatypeDefinition, menuDataEntry.DisplayFormat, menuDataEntry.DefaultValueString);
			}
			else
			{
				return menuDataEntry.ValueDisplayString;
			}
		}
	}
}
