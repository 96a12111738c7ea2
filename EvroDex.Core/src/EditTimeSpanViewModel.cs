/*
 * Edits a TimeSpan device value as six signed text fields: years, days, hours, minutes, seconds
 * and milliseconds. Init loads the current or default value and splits it into the fields. Each
 * field setter then re-raises every per-field validity flag and CanSaveValue, and these recompute
 * by parsing all six strings through TryCreateTimespanForInputValues. SaveValue rebuilds the
 * TimeSpan the same way and passes it to UpdateValue only if parsing and the range check succeed.
 * The text filters cap each field's length, and the validity flags add per-field ranges.
 */
using System;

using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace EvroDex.Core
{
	public class EditTimeSpanViewModel : AbstractDeviceEditByViewModel
	{
		public EditTimeSpanViewModel(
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
			INMCsddDisplayFormatService displayFormatService)
			: base(deviceManagementSessionService, alertService, exceptionReportingService, messenger, deviceInfoService, valueReferenceService, dataContainerService, variableQueryService, editorBuilderService, deviceLoaderService, masterCacheService, textResolvingService, displayFormatService)
		{
		}

		/// <summary>
		/// BaseInit runs first; PreloadValue then fills the fields, and their setters already raise
		/// the change and validity notifications.
		/// </summary>
		public void Init(InputBase input)
		{
			BaseInit(input);
			PreloadValue();
		}

		/// <summary>
		/// Uses the editor's current value when it is a TimeSpan, otherwise its default, otherwise
		/// a zero TimeSpan. The GetYearsForDays and GetDaysWithoutYear extensions split the day
		/// part between Years and Days. The remaining fields take TimeSpan's components, which
		/// carry the sign of the span, so a negative span fills each field with a negative number.
		/// </summary>
		void PreloadValue()
		{
			object currentValue = _editorModel.Value;
			TimeSpan result = new TimeSpan();
			if (currentValue is TimeSpan)
			{
				result = (TimeSpan)currentValue;
			}
			else if (_editorModel.DefaultValue != null)
			{
				result = (TimeSpan)_editorModel.DefaultValue;
			}
			Years = result.GetYearsForDays().ToString() ?? "";
			Days = result.GetDaysWithoutYear().ToString() ?? "";
			Hours = result.Hours.ToString() ?? "";
			Minutes = result.Minutes.ToString() ?? "";
			Seconds = result.Seconds.ToString() ?? "";
			Milliseconds = result.Milliseconds.ToString() ?? "";
		}

		public string YearsLabel
		{
			get
			{
				return GetPlatformDependentString("EditTimeSpanViewModelYearsLabel");
			}
		}

		string _years;
		public string Years
		{
			get { return _years; }
			set
			{
				_years = value;
				RaisePropertyChanged(() => Years);
				RaiseInputRelatedPropertiesChanged();
			}
		}

		public string YearsHint
		{
			get
			{
				return NMResources.GetString("EditTimeSpanViewModelTwoDigitsHint");
			}
		}

		public ITextInputFilter YearsTextInputFilter
		{
			get
			{
				// A new filter is built on every read; the sign filter runs first, then three
				// characters bound the whole text, enough for -68.
				return new MultiTextInputFilter(new SignedIntegerNumbersTextInputFilter(), new MaxLengthTextInputFilter(3));
			}
		}

		public bool AreEnteredYearsCorrectInput
		{
			get
			{
				// ValidateInputString checks this field's range, and CanSaveValue requires all six
				// fields to parse into an in-range span, so one bad field turns every field's flag
				// false.
				return ValidateInputString(Years, -68, 68) && CanSaveValue;
			}
		}

		public string DaysLabel
		{
			get
			{
				return GetPlatformDependentString("EditTimeSpanViewModelDaysLabel");
			}
		}

		string _days;
		public string Days
		{
			get { return _days; }
			set
			{
				_days = value;
				RaisePropertyChanged(() => Days);
				RaiseInputRelatedPropertiesChanged();
			}
		}

		public ITextInputFilter DaysTextInputFilter
		{
			get
			{
				// Four characters fit -364.
				return new MultiTextInputFilter(new SignedIntegerNumbersTextInputFilter(), new MaxLengthTextInputFilter(4));
			}
		}

		public bool AreEnteredDaysCorrectInput
		{
			get
			{
				return ValidateInputString(Days, -364, 364) && CanSaveValue;
			}
		}

		public string DaysHint
		{
			get
			{
				return NMResources.GetString("EditTimeSpanViewModelThreeDigitsHint");
			}
		}

		public string HoursLabel
		{
			get
			{
				return GetPlatformDependentString("EditTimeSpanViewModelHoursLabel");
			}
		}

		string _hours;
		public string Hours
		{
			get { return _hours; }
			set
			{
				_hours = value;
				RaisePropertyChanged(() => Hours);
				RaiseInputRelatedPropertiesChanged();
			}
		}

		public ITextInputFilter HoursTextInputFilter
		{
			get
			{
				return new MultiTextInputFilter(new SignedIntegerNumbersTextInputFilter(), new MaxLengthTextInputFilter(3));
			}
		}

		public bool AreEnteredHoursCorrectInput
		{
			get
			{
				return ValidateInputString(Hours, -23, 23) && CanSaveValue;
			}
		}

		public string HoursHint
		{
			get
			{
				return NMResources.GetString("EditTimeSpanViewModelTwoDigitsHint");
			}
		}

		public string MinutesLabel
		{
			get
			{
				return GetPlatformDependentString("EditTimeSpanViewModelMinutesLabel");
			}
		}

		string _minutes;
		public string Minutes
		{
			get { return _minutes; }
			set
			{
				_minutes = value;
				RaisePropertyChanged(() => Minutes);
				RaiseInputRelatedPropertiesChanged();
			}
		}

		public ITextInputFilter MinutesTextInputFilter
		{
			get
			{
				return new MultiTextInputFilter(new SignedIntegerNumbersTextInputFilter(), new MaxLengthTextInputFilter(3));
			}
		}

		public bool AreEnteredMinutesCorrectInput
		{
			get
			{
				return ValidateInputString(Minutes, -59, 59) && CanSaveValue;
			}
		}

		public string MinutesHint
		{
			get
			{
				return NMResources.GetString("EditTimeSpanViewModelTwoDigitsHint");
			}
		}

		public string SecondsLabel
		{
			get
			{
				return GetPlatformDependentString("EditTimeSpanViewModelSecondsLabel");
			}
		}

		string _seconds;
		public string Seconds
		{
			get { return _seconds; }
			set
			{
				_seconds = value;
				RaisePropertyChanged(() => Seconds);
				RaiseInputRelatedPropertiesChanged();
			}
		}

		public ITextInputFilter SecondsTextInputFilter
		{
			get
			{
				return new MultiTextInputFilter(new SignedIntegerNumbersTextInputFilter(), new MaxLengthTextInputFilter(3));
			}
		}

		public bool AreEnteredSecondsCorrectInput
		{
			get
			{
				return ValidateInputString(Seconds, -59, 59) && CanSaveValue;
			}
		}

		public string SecondsHint
		{
			get
			{
				return NMResources.GetString("EditTimeSpanViewModelTwoDigitsHint");
			}
		}

		public string MillisecondsLabel
		{
			get
			{
				return GetPlatformDependentString("EditTimeSpanViewModelMillisecondsLabel");
			}
		}

		string _milliseconds;
		public string Milliseconds
		{
			get { return _milliseconds; }
			set
			{
				_milliseconds = value;
				RaisePropertyChanged(() => Milliseconds);
				RaiseInputRelatedPropertiesChanged();
			}
		}

		public ITextInputFilter MillisecondsTextInputFilter
		{
			get
			{
				// Four characters fit -999.
				return new MultiTextInputFilter(new SignedIntegerNumbersTextInputFilter(), new MaxLengthTextInputFilter(4));
			}
		}

		public bool AreEnteredMillisecondsCorrectInput
		{
			get
			{
				return ValidateInputString(Milliseconds, -999, 999) && CanSaveValue;
			}
		}

		public string MillisecondsHint
		{
			get
			{
				return NMResources.GetString("EditTimeSpanViewModelThreeDigitsHint");
			}
		}

		/// <summary>
		/// Recomputed on each read by a full parse of the six strings; no result is cached.
		/// </summary>
		public override bool CanSaveValue
		{
			get
			{
				TimeSpan result;
				return TryCreateTimespanForInputValues(out result);
			}
		}

		/// <summary>
		/// Invalid input is dropped without notice here: UpdateValue runs only when the same parse
		/// and range check that back CanSaveValue succeed.
		/// </summary>
		protected override void SaveValue()
		{
			TimeSpan result;
			if (TryCreateTimespanForInputValues(out result))
			{
				UpdateValue(result);
			}
		}

		/// <summary>
		/// Raised after any field change because each flag below depends on CanSaveValue, which
		/// depends on all six fields.
		/// </summary>
		void RaiseInputRelatedPropertiesChanged()
		{
			RaisePropertyChanged(() => AreEnteredYearsCorrectInput);
			RaisePropertyChanged(() => AreEnteredDaysCorrectInput);
			RaisePropertyChanged(() => AreEnteredHoursCorrectInput);
			RaisePropertyChanged(() => AreEnteredMinutesCorrectInput);
			RaisePropertyChanged(() => AreEnteredSecondsCorrectInput);
			RaisePropertyChanged(() => AreEnteredMillisecondsCorrectInput);
			RaisePropertyChanged(() => CanSaveValue);
		}
			
		/// <summary>
		/// Parses all six strings; a null, empty or non-numeric field fails the whole attempt.
		/// Years become days through GetDaysForYear and are added to Days. The TimeSpan constructor
		/// then folds overflow into larger units, so 25 hours becomes 1 day 1 hour; per-field
		/// ranges are not checked here. The span is accepted only between MinMilliseconds and
		/// MaxMilliseconds; otherwise result is default and false is returned.
		/// </summary>
		bool TryCreateTimespanForInputValues(out TimeSpan result)
		{
			int inputYears;
			int inputDays;
			int inputHours;
			int inputMinutes;
			int inputSeconds;
			int inputMilliseconds;

			if (int.TryParse(Years, out inputYears) &&
				int.TryParse(Days, out inputDays) &&
				int.TryParse(Hours, out inputHours) &&
				int.TryParse(Minutes, out inputMinutes) &&
				int.TryParse(Seconds, out inputSeconds) &&
				int.TryParse(Milliseconds, out inputMilliseconds))
			{
				var days = inputYears.GetDaysForYear() + inputDays;
				var calculatedTimespan = new TimeSpan(days, inputHours, inputMinutes, inputSeconds, inputMilliseconds);
				if (calculatedTimespan.TotalMilliseconds >= MinMilliseconds && calculatedTimespan.TotalMilliseconds <= MaxMilliseconds)
				{
					result = calculatedTimespan;
					return true;
				}
			}
			result = default(TimeSpan);
			return false;
		}

		/// <summary>
		/// Both limits evaluate to 2^31 seconds in milliseconds, about ±2,147,483,648,000 ms or
		/// roughly 68 years, which lines up with the ±68 range checked for Years.
		/// </summary>
		static readonly long MinMilliseconds = (long)(-(Math.Pow(2, 63) / (Math.Pow(2, 32) / 1000)));
		static readonly long MaxMilliseconds = (long)((Math.Pow(2, 63) - 1) / (Math.Pow(2, 32) / 1000));
	}
}
