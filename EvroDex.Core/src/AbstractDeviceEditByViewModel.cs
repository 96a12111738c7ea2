/*
 * Shared base for view models that edit a single device value. A navigation input carries the
 * device id, the value reference id, the access rights and a key under which the display format
 * object is parked in the data container service. BaseInit turns that input into an editor model,
 * the loaded device and the display format. Subclasses call BaseInit from their own Init, convert
 * between values and text with GetValueDisplayString and TryGetValueFromDisplayString, and
 * implement SaveValue. The OK command sets an update flag in the data container, calls SaveValue
 * and closes the view.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Iodd;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using System;
using QuasaDex.Iodd.Core;
using QuasaDex.Misc.Core;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Iodd.Csdd;
using MvvmCross.Platform;

namespace EvroDex.Core
{
    public abstract class AbstractDeviceEditByViewModel : AbstractDeviceManagementSessionViewModel
    {
        /// <summary>
        /// Navigation payload that holds only strings and an access-rights value. The display
        /// format object is not held here; it is stored in the data container under
        /// DisplayFormatKey.
        /// </summary>
        public class InputBase
        {
            public InputBase()
            {
            }

            /// <summary>
            /// Copies the key, not the stored format, so the copy and the source point at the same
            /// container entry.
            /// </summary>
            public InputBase(InputBase input)
            {
                DeviceId = input.DeviceId;
                ValueReferenceUniqueId = input.ValueReferenceUniqueId;
                DisplayFormatKey = input.DisplayFormatKey;
                AccessRights = input.AccessRights;
            }

            /// <summary>
            /// Every construction generates a fresh GUID key, so two inputs built from the same
            /// format still get separate container entries.
            /// </summary>
            public InputBase(string deviceId, IValueReference valueReference, DisplayFormatDefinition displayFormat,
                             AccessRightsT accessRights)
            {
                DeviceId = deviceId;
                ValueReferenceUniqueId = valueReference.UniqueId;
                AccessRights = accessRights;
                SaveDisplayFormat(displayFormat);
            }

            public string DeviceId
            {
                get;
                protected set;
            }

            public string ValueReferenceUniqueId
            {
                get;
                protected set;
            }

            public string DisplayFormatKey
            {
                get;
                set;
            }

            public AccessRightsT AccessRights
            {
                get;
                set;
            }

            /// <summary>
            /// Looks up the format stored under DisplayFormatKey, passing true to TryGetData, and
            /// returns null when the lookup fails.
            /// </summary>
            public DisplayFormatDefinition GetAndClearDisplayFormat()
            {
                DisplayFormatDefinition result;
                IDataContainerService dataService = Mvx.Resolve<IDataContainerService>();
                if (dataService.TryGetData(DisplayFormatKey, true, out result))
                {
                    return result;
                }
                return null;
            }

            private void SaveDisplayFormat(DisplayFormatDefinition displayFormat)
            {
                IDataContainerService dataService = Mvx.Resolve<IDataContainerService>();
                DisplayFormatKey = Guid.NewGuid().ToString();
                dataService.SaveData(DisplayFormatKey, displayFormat);
            }

            /// <summary>
            /// Runs the same lookup as GetAndClearDisplayFormat and discards the returned format.
            /// </summary>
            public void ClearDataContainerService()
            {
                GetAndClearDisplayFormat();
            }
        }

        /// <summary>
        /// Key under which OkCommandClicked stores true in the data container when an edit is
        /// confirmed with OK.
        /// </summary>
        public const string UpdateNeededAfterEditKey = "_editorActiveKey";
        private readonly INMValueReferenceService _valueReferenceService;
        protected readonly INMCsddVariableValueDefinitionQueryService _variableQueryService;
        protected readonly IDataContainerService _dataContainerService;
        protected readonly IEditorBuilderService _editorBuilderService;
        protected readonly ICtxDeviceLoaderService _deviceLoaderService;
        protected readonly INMMasterCacheService _masterCacheService;
        protected readonly INMTextResolvingService _textResolvingService;
        /// <summary>
        /// These fields are filled by BaseInit and stay unset until it runs, so members that read
        /// _editorModel, such as IsReadOnly, CancelButtonTitle and the conversion helpers, must not
        /// be used before then.
        /// </summary>
        protected string _deviceId;
        protected ICtxDevice _device;
        protected AccessRightsT _accessRights;
        protected VariableEditorConfig _editorModel;
        protected DisplayFormatDefinition _displayFormat;
        private readonly INMCsddDisplayFormatService _displayFormatService;

        protected AbstractDeviceEditByViewModel(IDeviceManagementSessionService deviceManagementSessionService,
                                                INMAlertService alertService,
                                                IExceptionReportingService exceptionReportingService,
                                                IMvxMessenger messenger,
                                                INMDeviceInfoService deviceInfoService,
                                                INMValueReferenceService valueReferenceService,
                                                IDataContainerService dataContainerService,
                                                INMCsddVariableValueDefinitionQueryService variableQueryService,
                                                IEditorBuilderService editorBuilderService,
                                                ICtxDeviceLoaderService deviceLoaderService,
                                                INMMasterCacheService masterCacheService,
                                                INMTextResolvingService textResolvingService,
                                                INMCsddDisplayFormatService displayFormatService)
            : base(deviceManagementSessionService,
                   alertService,
                   exceptionReportingService,
                   messenger,
                   deviceInfoService)
        {
            _valueReferenceService = valueReferenceService;
            _dataContainerService = dataContainerService;
            _variableQueryService = variableQueryService;
            _editorBuilderService = editorBuilderService;
            _deviceLoaderService = deviceLoaderService;
            _masterCacheService = masterCacheService;
            _textResolvingService = textResolvingService;
            _displayFormatService = displayFormatService;
        }

        /// <summary>
        /// Must be called from a subclass Init before any other member is used. It resolves the
        /// value reference from its unique id and takes the device currently held by the loader
        /// service. input.DeviceId is only stored in _deviceId and is not used for that lookup. The
        /// editor model is then built from the device, the reference and the access rights, and the
        /// display format is fetched through GetAndClearDisplayFormat.
        /// </summary>
        protected void BaseInit(InputBase input)
        {
            _deviceId = input.DeviceId;
            var valueRef = _valueReferenceService.GetValueReference(input.ValueReferenceUniqueId);
            _device = _deviceLoaderService.GetCurrentlyLoadedDevice();
            _accessRights = input.AccessRights;
            _editorModel = _editorBuilderService.GetEditor(_device, valueRef, _accessRights);
            _displayFormat = input.GetAndClearDisplayFormat();
            Title = _editorModel.Title;
            OkButtonTitle = GetPlatformDependentString("EditViewModelOkButtonTitle");
        }

        public bool IsReadOnly
        {
            get
            {
                return _editorModel.IsReadOnly;
            }
        }

        private string _title;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        private string _okButtonTitle;

        public string OkButtonTitle
        {
            get
            {
                return _okButtonTitle;
            }
            set
            {
                _okButtonTitle = value;
                RaisePropertyChanged("OkButtonTitle");
            }
        }

        /// <summary>
        /// Read-only editors label the button as close rather than cancel. Both labels are resolved
        /// through GetPlatformDependentString.
        /// </summary>
        public string CancelButtonTitle
        {
            get
            {
                return GetPlatformDependentString(_editorModel.IsReadOnly ? "EditViewModelCloseButtonTitle" : "EditViewModelCancelButtonTitle");
            }
        }

        /// <summary>
        /// Each read builds a new command. Cancel closes without saving and without setting the
        /// update flag.
        /// </summary>
        public IMvxCommand CancelCommand
        {
            get
            {
                return new MvxCommand(() => Close(this));
            }
        }

        public IMvxCommand OkCommand
        {
            get
            {
                return new MvxCommand(() => OkCommandClicked());
            }
        }

        /// <summary>
        /// The update flag is stored before SaveValue runs, so it is set even when SaveValue writes
        /// nothing, for example for text that fails to parse. Close runs only after saving.
        /// </summary>
        protected virtual void OkCommandClicked()
        {
            _dataContainerService.SaveData(UpdateNeededAfterEditKey, true);
            SaveValue();
            Close(this);
        }

        /// <summary>
        /// Null or empty text counts as valid. Any other text must parse as an Int32 within the
        /// inclusive bounds: with bounds 0..100, "100" passes, while "101" and "abc" fail.
        /// </summary>
        public bool ValidateInputString(string inputString, int minAllowedInput, int maxAllowedInput)
        {
            if (String.IsNullOrEmpty(inputString))
            {
                return true;
            }
            int retVal;
            return Int32.TryParse(inputString, out retVal) && minAllowedInput <= retVal && retVal <= maxAllowedInput;
        }

        /// <summary>
        /// The lower bound is fixed at 0 and the upper bound is inclusive: with a max of 7, both 0
        /// and 7 pass, while -1 and 8 fail.
        /// </summary>
        public bool ValidateInputValue(int inputValue, int maxAllowedInput)
        {
            return inputValue >= 0 && inputValue <= maxAllowedInput;
        }

        public abstract bool CanSaveValue
        {
            get;
        }

        protected string ResolveText(ITextRefT textRef)
        {
            return _textResolvingService.GetTextForId(_device, textRef.textId);
        }

        /// <summary>
        /// Formats the value with the display format obtained in BaseInit and the bit length from
        /// the editor's config options.
        /// </summary>
        protected string GetValueDisplayString(object value)
        {
            return _displayFormatService.CreateStringForValue(value, _displayFormat, _editorModel.ConfigOptions.BitLength);
        }

        /// <summary>
        /// Inverse of GetValueDisplayString, using the same display format and bit length. Returns
        /// false when the text cannot be converted into a value.
        /// </summary>
        protected bool TryGetValueFromDisplayString(string displayString, out object value)
        {
            return _displayFormatService.TryCreateValueForString(displayString, _displayFormat, out value, _editorModel.ConfigOptions.BitLength);
        }

        protected abstract void SaveValue();

        /// <summary>
        /// Sets the value on the editor model and records the change in the master cache under the
        /// editor's value reference.
        /// </summary>
        protected void UpdateValue(object value)
        {
            _editorModel.Value = value;
            _masterCacheService.AddChange(_editorModel.ValueReference, value);
        }
    }
}
