/*
 * Edits a device date-time value split into a date, an hour-and-minute time, and separate text
 * fields for seconds and milliseconds. Init loads the editor model, then preloads every field from
 * the stored value, the default or the current moment, converted to local time. The two text
 * fields are revalidated on each change and drive CanSaveValue. Saving recombines the parts as
 * local time and stores the result in UTC.
 */
using System;
using System.Linq.Expressions;
using QuasaDex.Misc.Core.TimeOfDay;
using QuasaDex.Resources.Core;

namespace EvroDex.Core
{
	public class EditDateTimeViewModel: AbstractDeviceEditByViewModel
	{
        private DateTime _date;
        private TimeOfDay _time;
        private string _seconds;
        private string _milliseconds;

        public EditDateTimeViewModel(IDeviceManagementSessionService deviceManagementSessionService, QuasaDex.Misc.Core.Alerts.INMAlertService alertService, IExceptionReportingService exceptionReportingService, MvvmCross.Plugins.Messenger.IMvxMessenger messenger, QuasaDex.Misc.Core.Device.INMDeviceInfoService deviceInfoService, QuasaDex.Iodd.Core.INMValueReferenceService valueReferenceService, QuasaDex.Iodd.Core.INMTextResolvingService textResolvingService, IDataContainerService dataContainerService, QuasaDex.Iodd.Csdd.INMCsddVariableValueDefinitionQueryService variableQueryService, IEditorBuilderService editorBuilderService, ICtxDeviceLoaderService deviceLoaderService, QuasaDex.Iodd.Core.INMMasterCacheService masterCacheService, QuasaDex.Iodd.Core.INMCsddDisplayFormatService displayFormatService) : base(deviceManagementSessionService, alertService, exceptionReportingService, messenger, deviceInfoService, valueReferenceService, dataContainerService, variableQueryService, editorBuilderService, deviceLoaderService, masterCacheService, textResolvingService, displayFormatService)
		{
		}

        public void Init(InputBase input)
        {
            BaseInit(input);

            PreloadValue();
        }

		/// <summary>
		/// Date starts at the current moment so that, with neither a stored DateTime nor a default,
		/// the editor shows now. A stored value that is not a DateTime falls through to the
		/// default. All derived fields come from the final Date, so 14:05:09.250 gives Seconds "9"
		/// and Milliseconds "250", and Time comes from GetTimeOfDay.
		/// </summary>
		private void PreloadValue()
		{
            object readValue = _editorModel.Value;
            Date = DateTime.Now;
            if (readValue is DateTime)
            {
                Date = ((DateTime)readValue).ToLocalTime();
            }
            else if (_editorModel.DefaultValue != null)
            {
                Date = Convert.ToDateTime(_editorModel.DefaultValue).ToLocalTime();
            }
			Time = Date.GetTimeOfDay();
			Seconds = Date.Second.ToString() ?? "";
			Milliseconds = Date.Millisecond.ToString() ?? "";
		}

		#region Public properties

        public string DateLabel
        {
            get { return GetPlatformDependentString("EditDateTimeViewModelDateLabel"); }
        }

        /// <summary>
        /// An unset field, which is default(DateTime) in year 1, reads as today at midnight.
        /// Setting the date also notifies DateDisplayString, because that string is derived from
        /// Date.
        /// </summary>
        public DateTime Date
		{
			get
			{
                if (_date == default(DateTime)) {
                    return DateTime.Today;
                }
                return _date;
			}
            set
            {
                _date = value;

                RaisePropertyChanged(() => Date);

                Expression<Func<string>> expressionForDatePickerLabelProperty =(() => DateDisplayString);
                RaisePropertyChanged(expressionForDatePickerLabelProperty);
            }
		}

        public string DateDisplayString
        {
            // The "d" format is the current culture's short date pattern.
            get { return Date.ToString("d"); }
        }

        public string TimeLabel
        {
            get { return GetPlatformDependentString("EditDateTimeViewModelTimeLabel"); }
        }

        public TimeOfDay Time
        {
            get { return _time; }
            set
            {
                _time = value;

                // TimeDisplayString is derived from Time, so it has to be re-announced as well.
                RaisePropertyChanged(() => Time);

                Expression<Func<string>> expressionForTimePickerLabelProperty =(() => TimeDisplayString);
                RaisePropertyChanged(expressionForTimePickerLabelProperty);
            }
        }

        public string TimeDisplayString
        {
            get { return Time.ToString("t"); }
        }

        public string SecondsLabel
        {
            get { return GetPlatformDependentString("EditDateTimeViewModelSecondsLabel"); }
        }

        /// <summary>
        /// Each change revalidates the field and re-announces CanSaveValue, so a bound save button
        /// can update as the user types.
        /// </summary>
        public string Seconds
        {
            get { return _seconds; }
            set
            {
                _seconds = value;

                RaisePropertyChanged(() => Seconds);

                Expression<Func<bool>> expressionForAreEnteredSecondsCorrectInputProperty =(() => AreEnteredSecondsCorrectInput);
                RaisePropertyChanged(expressionForAreEnteredSecondsCorrectInputProperty);

                Expression<Func<bool>> expressionForCanSaveValueProperty =(() => CanSaveValue);
                RaisePropertyChanged(expressionForCanSaveValueProperty);
            }
        }

        public string SecondsHint
        {
            get { return NMResources.GetString("EditDateTimeViewModelTwoDigitsHint"); }
        }

        public ITextInputFilter SecondsTextInputFilter
        {
            // Built anew on each read; it limits entry to two characters, and the 0 to 59 range is
            // checked separately by AreEnteredSecondsCorrectInput.
            get { return new MultiTextInputFilter(new PositiveIntegerNumbersTextInputFilter(), new MaxLengthTextInputFilter(2)); }
        }

        public bool AreEnteredSecondsCorrectInput
        {
            get { return ValidateInputString(Seconds, 0, 59); }
        }

        public string MillisecondsLabel
        {
            get { return GetPlatformDependentString("EditDateTimeViewModelMillisecondsLabel"); }
        }

        public string Milliseconds
        {
            get { return _milliseconds; }
            set
            {
                _milliseconds = value;

                RaisePropertyChanged(() => Milliseconds);

                Expression<Func<bool>> expressionForAreEnteredMillisecondsCorrectInputProperty =(() => AreEnteredMillisecondsCorrectInput);
                RaisePropertyChanged(expressionForAreEnteredMillisecondsCorrectInputProperty);

                Expression<Func<bool>> expressionForCanSaveValueProperty =(() => CanSaveValue);
                RaisePropertyChanged(expressionForCanSaveValueProperty);
            }
        }

        public string MillisecondsHint
        {
            get { return NMResources.GetString("EditDateTimeViewModelThreeDigitsHint"); }
        }

        public ITextInputFilter MillisecondsTextInputFilter
        {
            // Built anew on each read with a three-character limit; the 0 to 999 range is checked
            // separately by AreEnteredMillisecondsCorrectInput.
            get { return new MultiTextInputFilter(new PositiveIntegerNumbersTextInputFilter(), new MaxLengthTextInputFilter(3)); }
        }

        public bool AreEnteredMillisecondsCorrectInput
        {
            get { return ValidateInputString(Milliseconds, 0, 999); }
        }

        #endregion

        #region AbstractDeviceEditByViewModel

        /// <summary>
        /// Both text fields must be non-empty and valid, so an empty field blocks saving even if
        /// its validator would accept it.
        /// </summary>
        public override bool CanSaveValue
        {
            get
            {
                return (!string.IsNullOrEmpty(Seconds) && AreEnteredSecondsCorrectInput && !string.IsNullOrEmpty(Milliseconds) && AreEnteredMillisecondsCorrectInput);
            }
        }

        protected override void SaveValue()
        {
            var date = CreateDateTimeForEnteredValue();
            UpdateValue(date);
        }

		#endregion

		/// <summary>
		/// Builds the moment from Date's day, Time's hours and minutes, and the re-parsed text
		/// fields, treated as local time and converted to UTC. For example, local 14:05:09.250 at
		/// UTC+2 becomes 12:05:09.250 UTC. If either field does not parse, default(DateTime) is
		/// returned.
		/// </summary>
		private DateTime CreateDateTimeForEnteredValue()
		{
            int seconds, millisec;
            if (Int32.TryParse(Seconds, out seconds) && Int32.TryParse(Milliseconds, out millisec))
            {
                var dateTime = new DateTime(Date.Year, Date.Month, Date.Day, Time.Hours, Time.Minutes, seconds, millisec, DateTimeKind.Local);
                return dateTime.ToUniversalTime();
            }
            return default(DateTime);
		}
	}
}
