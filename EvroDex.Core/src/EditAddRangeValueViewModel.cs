/*
 * Edits a numeric value that must lie within inclusive bounds passed in the navigation input. Init
 * runs BaseInit, stores the bounds and preloads the current or default value as display text into
 * RangeValue. Every change to RangeValue re-raises IsEnteredValueInGivenRange and CanSaveValue.
 * These parse the text back through the display format and compare it with the bounds. The
 * input-support flags and TextInputFilter pick the accepted input style from the datatype and the
 * display format. SaveValue parses RangeValue again and passes the value to UpdateValue if it
 * converts.
 */
using System;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Resources.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using MvvmCross.Core.ViewModels;

namespace EvroDex.Core
{
    public class EditAddRangeValueViewModel : AbstractDeviceEditByViewModel
    {
        public EditAddRangeValueViewModel(IDeviceManagementSessionService deviceManagementSessionService,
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
                                          INMCsddDisplayFormatService displayFormatService)
            : base(deviceManagementSessionService,
                   alertService,
                   exceptionReportingService,
                   messenger,
                   deviceInfoService,
                   valueReferenceService,
                   dataContainerService,
                   variableQueryService,
                   editorBuilderService,
                   deviceLoaderService,
                   masterCacheService,
                   textResolvingService,
                   displayFormatService)
        {
        }

        /// <summary>
        /// Adds the lower and upper bounds, as floats, to the base navigation input.
        /// </summary>
        public class Input : AbstractDeviceEditByViewModel.InputBase
        {
            public Input()
            {
            }

            public Input(string deviceId,
                         IValueReference valueReference,
                         DisplayFormatDefinition displayFormat,
                         QuasaDex.Iodd.AccessRightsT accessRights,
                         float lowestRange,
                         float highestRange)
            : base(deviceId,
                   valueReference,
                   displayFormat,
                   accessRights)
            {
                LowestRange = lowestRange;
                HighestRange = highestRange;
            }

            public float LowestRange
            {
                get;
                protected set;
            }

            public float HighestRange
            {
                get;
                protected set;
            }
        }

        private float _lowestRangeValue;
        private float _highestRangeValue;

        /// <summary>
        /// The bounds are stored before PreloadValue runs, because setting RangeValue there raises
        /// CheckValue, which reads them.
        /// </summary>
        public void Init(Input input)
        {
            BaseInit(input);
            _lowestRangeValue = input.LowestRange;
            _highestRangeValue = input.HighestRange;
            PreloadValue();
        }

        /// <summary>
        /// Uses the current value, falls back to the default value when it is null, and uses 0 when
        /// both are null. Boolean and UInteger values go through 64-bit integer conversion and are
        /// then widened to float, so a stored true becomes 1 and false becomes 0.
        /// </summary>
        private void PreloadValue()
        {
            object readValue = _editorModel.Value;
            if (readValue == null && _editorModel.DefaultValue != null)
            {
                readValue = _editorModel.DefaultValue;
            }
            float value = readValue != null ?
                 _editorModel.ConfigOptions.Datatype == Datatype.Boolean ? Convert.ToInt64(readValue) :
                 _editorModel.ConfigOptions.Datatype == Datatype.UInteger ? Convert.ToUInt64(readValue) :
                 Convert.ToSingle(readValue) : 0f;
            RangeValue = GetValueDisplayString(value);
        }

        /// <summary>
        /// Fills the two placeholders of the localized description with both bounds. The bounds are
        /// formatted through the same display format as the entered value, so they match what the
        /// user types.
        /// </summary>
        public string Description
        {
            get
            {
                string description = NMResources.GetString("EditAddRangeValueViewModelDescription");
                string lowerBound = GetValueDisplayString(_lowestRangeValue);
                string upperBound = GetValueDisplayString(_highestRangeValue);
                return String.Format(description, lowerBound, upperBound);
            }
        }

        private string _rangeValue;
        /// <summary>
        /// Backing text for the entry field. The setter also raises the two validity properties,
        /// because they are computed from this text on each read and not stored.
        /// </summary>
        public string RangeValue
        {
            get
            {
                return _rangeValue;
            }
            set
            {
                _rangeValue = value;
                RaisePropertyChanged("RangeValue");
                RaisePropertyChanged(() => IsEnteredValueInGivenRange);
                RaisePropertyChanged(() => CanSaveValue);
            }
        }

        /// <summary>
        /// Signed entry is offered only for non-UInteger datatypes that are shown in neither binary
        /// nor hex format.
        /// </summary>
        public bool ShouldSupportSignedNumberInput
        {
            get
            {
                return ((_editorModel.ConfigOptions.Datatype != Datatype.UInteger) && !ShouldSupportBinNumberInput && !ShouldSupportHexNumberInput);
            }
        }

        /// <summary>
        /// Offered for the Float32 datatype, or for any decimal display format regardless of
        /// datatype.
        /// </summary>
        public bool ShouldSupportDecimalNumberInput
        {
            get
            {
                return ((_editorModel.ConfigOptions.Datatype == Datatype.Float32) || _displayFormat.IsDecDisplayFormat || _displayFormat.IsAnyDecXDisplayFormat);
            }
        }

        public bool ShouldSupportBinNumberInput
        {
            get
            {
                return _displayFormat.IsBinDisplayFormat;
            }
        }

        public bool ShouldSupportHexNumberInput
        {
            get
            {
                return _displayFormat.IsHexDisplayFormat;
            }
        }

        public CheckValueOptions IsEnteredValueInGivenRange
        {
            get
            {
                return CheckValue(RangeValue);
            }
        }

        /// <summary>
        /// Decimal support is checked first, so a UInteger shown in a decimal format gets the float
        /// filter rather than the positive-integer one. Anything neither decimal nor UInteger gets
        /// the signed filter.
        /// </summary>
        public ITextInputFilter TextInputFilter
        {
            get
            {
                if (ShouldSupportDecimalNumberInput)
                {
                    return new FloatNumbersTextInputFilter(_displayFormat);
                }
                else if (_editorModel.ConfigOptions.Datatype == Datatype.UInteger)
                {
                    return new PositiveIntegerNumbersTextInputFilter(_displayFormat);
                }
                return new SignedIntegerNumbersTextInputFilter(_displayFormat);
            }
        }

        /// <summary>
        /// Saving is allowed only for Valid. Unknown, which means empty text, counts the same as
        /// Invalid.
        /// </summary>
        public override bool CanSaveValue
        {
            get
            {
                return IsEnteredValueInGivenRange == CheckValueOptions.Valid;
            }
        }

        /// <summary>
        /// Returns Unknown for empty text. It returns Invalid when the text does not parse, when
        /// the parsed value cannot be converted to double, or when it lies outside the bounds, and
        /// Valid otherwise. Bounds are inclusive and compared as doubles: with bounds 0 and 10 and
        /// a plain decimal format, "10" is Valid, "10.5" is Invalid and "" is Unknown.
        /// </summary>
        private CheckValueOptions CheckValue(string enteredValue)
        {
            if (!String.IsNullOrEmpty(enteredValue))
            {
                object value;
                if (TryGetValueFromDisplayString(enteredValue, out value))
                {
                    try
                    {
                        var convertedValue = Convert.ToDouble(value);
                        if (convertedValue >= _lowestRangeValue && convertedValue <= _highestRangeValue)
                        {
                            return CheckValueOptions.Valid;
                        }
                        return CheckValueOptions.Invalid;
                    }
                    catch (Exception)
                    {
                        return CheckValueOptions.Invalid;
                    }
                }
                return CheckValueOptions.Invalid;
            }
            return CheckValueOptions.Unknown;
        }

        /// <summary>
        /// Re-parses the text instead of reusing the result of CheckValue, and does not compare
        /// against the bounds. Text that fails to parse leaves the value unchanged.
        /// </summary>
        protected override void SaveValue()
        {
            object value;
            if (TryGetValueFromDisplayString(_rangeValue, out value))
            {
                UpdateValue(value);
            }
        }
    }
}
