/*
 * Dialog fragment that shows an Android DatePickerDialog for a given date and raises DateSelected
 * with the picked date. NewInstance stores the start date in the Arguments bundle, OnCreate reads
 * it back into fields, and OnCreateDialog builds the dialog from those fields, so the date
 * survives fragment recreation. Months stay 1-based, like DateTime, in the bundle and in the
 * event. They are converted to and from the 0-based months the platform dialog uses.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;

namespace EvroDex.UI.Droid
{
    public class DatePickerDialogFragment : DialogFragment, DatePickerDialog.IOnDateSetListener
    {
        public class DatePickerEventArgs : EventArgs
        {
            public int Year { get; private set; }
            public int Month { get; private set; }
            public int Day { get; private set; }

            public DatePickerEventArgs(int year, int month, int day)
            {
                Year = year;
                Month = month;
                Day = day;
            }
        }

        /// <summary>
        /// A recreated fragment starts with no subscribers, so the host has to subscribe again;
        /// EditDateTimeView does this in OnAttachFragment.
        /// </summary>
        public event EventHandler<DatePickerEventArgs> DateSelected;

        private const string ArgumentsYearKey = "year";
        private const string ArgumentsMonthKey = "month";
        private const string ArgumentsDayKey = "day";

        private int _year;
        private int _month;
        private int _day;

        public static DatePickerDialogFragment NewInstance()
        {
            return NewInstance(DateTime.Now);
        }

        public static DatePickerDialogFragment NewInstance(DateTime date)
        {
            var frag = new DatePickerDialogFragment();
            frag.Arguments = CreateArgumentsBundle(date);
            return frag;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            InitializeFromArguments();
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The platform dialog counts months from 0, so March (3) is passed as 2.
            return new DatePickerDialog(Activity, this, _year, _month - 1, _day);
        }

        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            // The sender is the DatePicker view, not this fragment. Example: picking March arrives
            // as month 2 and is raised as 3.
            DateSelected?.Invoke(view, new DatePickerEventArgs(year, month + 1, dayOfMonth));
        }

        private static Bundle CreateArgumentsBundle(System.DateTime date)
        {
            var bundle = new Bundle();
            bundle.PutInt(ArgumentsYearKey, date.Year);
            bundle.PutInt(ArgumentsMonthKey, date.Month);
            bundle.PutInt(ArgumentsDayKey, date.Day);
            return bundle;
        }

        private void InitializeFromArguments()
        {
            DateTime date = DateTime.Now;
            // Each missing key falls back to the matching part of today's local date.
            _year = Arguments.GetInt(ArgumentsYearKey, date.Year);
            _month = Arguments.GetInt(ArgumentsMonthKey, date.Month);
            _day = Arguments.GetInt(ArgumentsDayKey, date.Day);
        }
    }
}
