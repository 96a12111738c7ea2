using System;

namespace QuasaDex.Misc.Core.TimeOfDay
{
    /// <summary>
    /// A time of day to the second, without a date.
    /// </summary>
    public class TimeOfDay
    {
        private readonly TimeSpan _time;

        /// <summary>
        /// The current local time of day.
        /// </summary>
        public TimeOfDay()
            : this(DateTime.Now)
        {
        }

        public TimeOfDay(int hour, int minute, int second)
        {
            _time = new TimeSpan(hour, minute, second);
        }

        internal TimeOfDay(DateTime dateTime)
            : this(dateTime.Hour, dateTime.Minute, dateTime.Second)
        {
        }

        public int Hours => _time.Hours;

        public int Minutes => _time.Minutes;

        /// <summary>
        /// Formats the time with a date and time format string, for example "t" for the short time.
        /// </summary>
        public string ToString(string format)
        {
            return DateTime.MinValue.Add(_time).ToString(format);
        }
    }

    public static class TimeOfDayExtensions
    {
        /// <summary>
        /// The time of day of the date, to the second.
        /// </summary>
        public static TimeOfDay GetTimeOfDay(this DateTime dateTime)
        {
            return new TimeOfDay(dateTime);
        }
    }
}
