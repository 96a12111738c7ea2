/*
 * Splits a TimeSpan into whole seconds and a leftover fraction for BCP time encoding, and into
 * 365-day years and remaining days.
 */
using System;

namespace EvroDex.Core
{
    public static class TimeSpanExtensionMethods
    {
        /// <summary>
        /// Returns the total amount of full seconds for a time span, being whole days, hours, minutes and seconds
        /// </summary>
        /// <returns>The total amount of full seconds for a given time span</returns>
        /// <param name="timeSpan">Time span.</param>
        public static uint TotalFullSeconds(this TimeSpan timeSpan)
        {
	        // Sums the components as int before casting to uint: 1 day 2 h 3 min 4.5 s gives
	        // 86400+7200+180+4 = 93784; beyond about 24855 days the int sum overflows.
	        return (uint)(timeSpan.Days * 60 * 60 * 24 + timeSpan.Hours * 60 * 60 + timeSpan.Minutes * 60 + timeSpan.Seconds);
        }

        /// <summary>
        /// Returns the fractional part of a given time span
        /// </summary>
        /// <returns>The fractional part of this instance.</returns>
        /// <param name="timeSpan">Time span.</param>
        public static TimeSpan FractionOfASecond(this TimeSpan timeSpan)
        {
            var zeroFractionSpan = new TimeSpan(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            // Subtracting the whole-second part leaves only the sub-second ticks, so the 4.5 s
            // above yields 0.5 s, or 5,000,000 ticks.
            return timeSpan - zeroFractionSpan;
        }

        /// <summary>
        /// evaluates the biggest whole number of years between a timespan.
        /// </summary>
        /// <param name="timespan"></param>
        /// <returns></returns>
        public static int GetYearsForDays(this TimeSpan timespan)
        {
            const int daysInYear = 365;

            // The cast applies to TotalDays before the division, so 800.9 days becomes 800, and
            // 800 / 365 = 2 years, ignoring leap days.
            return (int)timespan.TotalDays / daysInYear;
        }

        /// <summary>
        /// evaluates the rest amount of days after evaluating the years.
        /// </summary>
        /// <param name="timespan"></param>
        /// <returns></returns>
        public static int GetDaysWithoutYear(this TimeSpan timespan)
        {
            const int daysInYear = 365;

            // The same 800 days leave 800 % 365 = 70, and GetDaysForYear(2) = 730 plus those 70
            // gives back the 800 whole days.
            return (int)timespan.TotalDays % daysInYear;
        }

        /// <summary>
        /// Method that return the days concerning of a number of years.
        /// </summary>
        /// <param name="years"></param>
        /// <returns></returns>
        public static int GetDaysForYear(this int years)
        {
            return years * 365;
        }
    }
}
