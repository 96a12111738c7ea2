/*
 * Lets the user edit a string device variable as text, limited to a fixed byte length in a
 * configured encoding. Init reads both settings from the editor configuration and loads the
 * starting text. The input filter and the save check use those settings, and saving hands the text
 * to UpdateValue.
 */
using System.Linq.Expressions;

using MvvmCross.Plugins.Messenger;

using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;

namespace EvroDex.Core
{
    public class EditTextInputViewModel : AbstractDeviceEditByViewModel
    {
        private readonly IEncodingService _encodingService;

        private int _fixedLength;
        private System.Text.Encoding _encoding;

        private string _textInput;

        public EditTextInputViewModel(
            IDeviceManagementSessionService deviceManagementSessionService,
            INMAlertService alertService,
            IExceptionReportingService exceptionReportingService,
            IMvxMessenger messenger,
            INMDeviceInfoService deviceInfoService,
            INMValueReferenceService valueReferenceService,
            INMTextResolvingService textResolvingService,
            IDataContainerService dataContainerService,
            INMCsddVariableValueDefinitionQueryService variableQueryService,
            IEditorBuilderService editorBuilderService,
            ICtxDeviceLoaderService deviceLoaderService,
            INMMasterCacheService masterCacheService,
            INMCsddDisplayFormatService displayFormatService,
            IEncodingService encodingService)
            : base(deviceManagementSessionService, alertService, exceptionReportingService, messenger, deviceInfoService, valueReferenceService,
                  dataContainerService, variableQueryService, editorBuilderService, deviceLoaderService, masterCacheService, textResolvingService,
                  displayFormatService)
        {
            _encodingService = encodingService;
        }

        public void Init(InputBase input)
        {
            // BaseInit must run first because the lines after it read _editorModel; ConfigOptions
            // must be StringVariableEditorConfigOptions, otherwise the cast gives null and reading
            // FixedLength throws.
            BaseInit(input);
            var config = _editorModel.ConfigOptions as StringVariableEditorConfigOptions;
            _fixedLength = config.FixedLength;
            _encoding = _encodingService.GetEncoding(config.Encoding, true);
            // Length and encoding are set before preloading because assigning TextInput raises
            // CanSaveValue, which reads both.
            PreloadValue();
        }

        // Set initial text for editing.
        private void PreloadValue()
        {
            var currentValue = _editorModel.Value;
            // Falls back to the default value, then to an empty string, so TextInput is not null
            // after Init; a non-string value makes the cast below throw.
            if (currentValue == null)
            {
                if (_editorModel.DefaultValue != null)
                    currentValue = _editorModel.DefaultValue;
                else
                    currentValue = "";
            }

            TextInput = (string)currentValue;
        }

        /// <summary>
        /// Gets or sets the text input value.
        /// </summary>
        public string TextInput
        {
            get
            {
                return _textInput;
            }
            set
            {
                _textInput = value;
                RaisePropertyChanged(() => TextInput);
                // CanSaveValue depends on the text, so its change is raised with every edit.
                RaisePropertyChanged(() => CanSaveValue);
            }
        }

        public ITextInputFilter TextInputFilter
        {
            get
            {
                // A new filter is built on each read, chaining ValidCharacterTextInputFilter and
                // MaxByteLengthTextInputFilter with the current encoding and fixed length.
                return new MultiTextInputFilter(
                        new ValidCharacterTextInputFilter(_encoding),
                        new MaxByteLengthTextInputFilter(_encoding, _fixedLength)
                    );
            }
        }

        public override bool CanSaveValue
        {
            get
            {
                // Counts encoded bytes, not characters: if the encoding is UTF-8, "äb" is 3 bytes,
                // so with a fixed length of 2 saving is refused.
                return _encoding.GetBytes(_textInput).Length <= _fixedLength;
            }
        }

        protected override void SaveValue()
        {
            UpdateValue(_textInput);
        }
    }
}
