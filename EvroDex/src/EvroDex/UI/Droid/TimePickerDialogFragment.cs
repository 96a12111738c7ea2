/*
 * Dialog fragment that shows an Android TimePickerDialog for a TimeOfDay and raises TimeSelected
 * with the chosen hour and minute. NewInstance stores hour and minute in the Arguments bundle,
 * OnCreate reads them back into fields, and OnCreateDialog builds the dialog from those fields, so
 * the start time survives fragment recreation. The dialog uses 12- or 24-hour display according to
 * the device setting.
 */
using System;
using Android.App;
using Android.OS;
using Android.Text.Format;
using Android.Widget;
using QuasaDex.Misc.Core.TimeOfDay;

namespace EvroDex.UI.Droid
{
    public class TimePickerDialogFragment : DialogFragment, TimePickerDialog.IOnTimeSetListener
    {
        public class TimePickerEventArgs : EventArgs
        {
            public int Hour { get; private set; }
            public int Minute { get; private set; }

            public TimePickerEventArgs(int hour, int minute)
            {
                Hour = hour;
                Minute = minute;
            }
        }

        public static TimePickerDialogFragment NewInstance()
        {
            // Starts from a default-constructed TimeOfDay.
            return NewInstance(new TimeOfDay());
        }

        public static TimePickerDialogFragment NewInstance(TimeOfDay timeOfDay)
        {
            var frag = new TimePickerDialogFragment
            {
                Arguments = CreateArgumentsBundle(timeOfDay)
            };
            return frag;
        }

        public event EventHandler<TimePickerEventArgs> TimeSelected;

        private const string ArgumentsHourKey = "hour";
        private const string ArgumentsMinuteKey = "minute";

        private int _hour;
        private int _minute;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            InitializeFromArguments();
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dlg = new TimePickerDialog(Activity, this, _hour, _minute, DateFormat.Is24HourFormat(Activity));
            // On API levels above 19, the dialog title is set to an empty string.
            if((int)Android.OS.Build.VERSION.SdkInt > 19)
            {
                dlg.SetTitle("");
            }
            return dlg;
        }

        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            // Nothing is raised when there are no subscribers or when the picker view is not shown
            // on screen.
            if(TimeSelected != null && view.IsShown)
                TimeSelected(view, new TimePickerEventArgs(hourOfDay, minute));
        }

        private static Bundle CreateArgumentsBundle(TimeOfDay timeOfDay)
        {
            var bundle = new Bundle();
            // Only hours and minutes are stored, so any other part of timeOfDay is not passed to
            // the dialog.
            bundle.PutInt(ArgumentsHourKey, timeOfDay.Hours);
            bundle.PutInt(ArgumentsMinuteKey, timeOfDay.Minutes);
            return bundle;
        }

        private void InitializeFromArguments()
        {
            var currentTimeOfDay = new TimeOfDay();
            // Each missing key falls back to the matching part of a new TimeOfDay.
            _hour = Arguments.GetInt(ArgumentsHourKey, currentTimeOfDay.Hours);
            _minute = Arguments.GetInt(ArgumentsMinuteKey, currentTimeOfDay.Minutes);
        }
    }
}
