/*
 * Drives the editor dialogs of a saved LS-20 configuration through the shared phone. Each test
 * opens the configuration at maintenance level, taps a menu row, types or picks values and checks
 * the rendered screen text. OK does not save: it leaves a pending change in the master cache,
 * which Staged reads through the value reference service. Every test ends by going up to RootView,
 * leaving the shared app at its root screen.
 */
using System;
using EvroDex.Core;
using Host;
using MvvmCross.Platform;
using QuasaDex.Iodd.Core;
using Xunit;

namespace EvroDex.Tests
{
    /// <summary>
    /// The boolean, date-and-time and time-span editors and a read-only entry, opened from a saved LS-20 configuration:
    /// each checks its input, OK stages the value and the menu row shows it before saving.
    /// </summary>
    public class ChoiceAndTimeEditorTests
    {
        /// <summary>
        /// All tests drive the one started app through this phone.
        /// </summary>
        private static Phone Phone
        {
            get { return StartedApp.Phone; }
        }

        /// <summary>
        /// Turns the reference string into a value reference and reads its pending change; the test
        /// fails if nothing was staged for it.
        /// </summary>
        private static object Staged(string reference)
        {
            object value;
            Assert.True(Mvx.Resolve<INMMasterCacheService>().TryGetChange(Mvx.Resolve<INMValueReferenceService>().GetValueReference(reference), out value));
            return value;
        }

        [Fact]
        public void BooleanEditorOffersTheCsddNamesPreselectsTheValueAndStagesTheChoice()
        {
            // The configuration opens with true already staged for V_Invert, so the row shows the
            // CSDD name for true before the editor opens.
            Assert.Contains("titleTextView: \"Output logic\"  SubTitleTextView: \"Inverted\"", StartedApp.OpenAtMaintenanceLevel("Choice A", new StagedValueChangeModel("vvr:V_Invert(84)", true)));
            string editor = Phone.Do("tap Output logic");
            Assert.Contains("== EditBooleanValueView  (over ConfiguredProductView)\n-- dialog \"Output logic\"\n  item 0: [ ] \"Normal\"\n  item 1: [x] \"Inverted\"\n  Button \"Cancel\"\n  Button \"OK\"", editor);
            // Choosing item 0 only moves the mark; nothing is staged until OK.
            Assert.Contains("item 0: [x] \"Normal\"", Phone.Do("item 0"));
            Assert.Contains("titleTextView: \"Output logic\"  SubTitleTextView: \"Normal\"", Phone.Do("button OK"));
            // The name "Normal" maps back to false, as the staged value shows.
            Assert.Equal(false, Staged("vvr:V_Invert(84)"));
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void DateTimeEditorTakesThePickersAndStagesTheValueInUtc()
        {
            StartedApp.OpenAtMaintenanceLevel("When A");
            Phone.Do("tap Advanced");
            string editor = Phone.Do("tap Commissioning date");
            Assert.Contains("-- dialog \"Commissioning date\"\n  TextView \"Date\"\n  DateButton: TextView", editor);
            // The date button opens a picker; "date" sets it and OK closes it, putting
            // month/day/year on the button.
            Assert.Contains("DatePicker", Phone.Do("tap DateButton"));
            Phone.Do("date 2024-03-01");
            Assert.Contains("DateButton: TextView \"3/1/2024\"", Phone.Do("button OK"));
            Assert.Contains("TimePicker", Phone.Do("tap TimeButton"));
            Phone.Do("time 13:05");
            // The time as the phone's locale writes it ("1:05 PM").
            Assert.Contains("TimeButton: TextView \"1:05", Phone.Do("button OK"));
            // Seconds and milliseconds are typed fields, unlike the date and time, which come from
            // pickers.
            Phone.Do("type EditTextSeconds 30");
            Assert.Contains("Button \"OK\"\n", Phone.Do("type EditTextMilliseconds 250"));

            Assert.Contains("titleTextView: \"Commissioning date\"  SubTitleTextView: \"2024-03-01 13:05:30.250\"", Phone.Do("button OK"));
            var staged = (DateTime)Staged("vvr:V_Commissioned(86)");
            // The entered fields are local time. The staged value is converted to UTC and marked
            // Utc, while the row subtitle shows the local time as entered.
            Assert.Equal((DateTimeKind.Utc, new DateTime(2024, 3, 1, 13, 5, 30, 250, DateTimeKind.Local).ToUniversalTime()), (staged.Kind, staged));
            Phone.Do("back");
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void DateTimeEditorRefusesSecondsAndMillisecondsOutOfBounds()
        {
            StartedApp.OpenAtMaintenanceLevel("When B");
            Phone.Do("tap Advanced");
            Phone.Do("tap Commissioning date");
            // 75 is past 59 seconds, so OK is disabled while the field keeps the typed text.
            Assert.Contains("EditTextSeconds: EditText \"75\"\n  TextView \"Milliseconds\"\n  EditTextMilliseconds: EditText \"0\"\n  Button \"Cancel\"\n  Button \"OK\" (disabled)", Phone.Do("type EditTextSeconds 75"));
            Phone.Do("type EditTextSeconds 59");
            // Typing 1000 leaves 100 in the field: the fourth digit is not taken.
            Assert.Contains("EditTextMilliseconds: EditText \"100\"", Phone.Do("type EditTextMilliseconds 1000"));
            // Typing nothing empties the field, which also disables OK.
            Assert.Contains("Button \"OK\" (disabled)", Phone.Do("type EditTextMilliseconds"));
            // Cancel stages nothing, so the row still shows the unset value DateTime.MinValue.
            Assert.Contains("titleTextView: \"Commissioning date\"  SubTitleTextView: \"0001-01-01 00:00:00.000\"", Phone.Do("button Cancel"));
            Phone.Do("back");
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void TimeSpanEditorShowsTheSixFieldsAndStagesTheSpan()
        {
            // The row shows a signed span, with the day count written only when it is non-zero, as
            // in "+360 00:00:00.000".
            Assert.Contains("titleTextView: \"Switching delay\"  SubTitleTextView: \"+00:00:00.500\"", StartedApp.OpenAtMaintenanceLevel("Delay A"));
            string editor = Phone.Do("tap Switching delay");
            Assert.Contains("-- dialog \"Switching delay\"\n  TextView \"Years\"\n  EditTextYears: EditText \"0\"\n  TextView \"Days\"\n  EditTextDays: EditText \"0\"\n"
                + "  TextView \"Hours\"\n  EditTextHours: EditText \"0\"\n  TextView \"Minutes\"\n  EditTextMinutes: EditText \"0\"\n"
                + "  TextView \"Seconds\"\n  EditTextSeconds: EditText \"0\"\n  TextView \"Milliseconds\"\n  EditTextMilliseconds: EditText \"500\"", editor);
            Phone.Do("type EditTextYears 1");
            // Fields may be negative: 1 year counted as 365 days, minus 5 days, gives the 360 days
            // checked below.
            Phone.Do("type EditTextDays -5");
            Phone.Do("type EditTextMilliseconds 0");

            Assert.Contains("titleTextView: \"Switching delay\"  SubTitleTextView: \"+360 00:00:00.000\"", Phone.Do("button OK"));
            Assert.Equal(TimeSpan.FromDays(360), Staged("vvr:V_Delay(85)"));
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void TimeSpanEditorRefusesASpanBeyondItsBounds()
        {
            StartedApp.OpenAtMaintenanceLevel("Delay B");
            Phone.Do("tap Switching delay");
            // 68 years and 364 days are each within their field, together beyond 2^31 seconds.
            Assert.Contains("Button \"OK\"\n", Phone.Do("type EditTextYears 68"));
            // 68 years of 365 days are 2,144,448,000 s, under 2^31 = 2,147,483,648. Adding 364
            // days gives 2,175,897,600 s, which is over it.
            Assert.Contains("Button \"OK\" (disabled)", Phone.Do("type EditTextDays 364"));
            // A lone minus is unfinished input; it keeps OK disabled rather than being read as
            // zero.
            string unfinished = Phone.Do("type EditTextDays -");
            Assert.Contains("EditTextDays: EditText \"-\"", unfinished);
            Assert.Contains("Button \"OK\" (disabled)", unfinished);
            // Back discards the dialog, and the row keeps the 500 ms it opened with.
            Assert.Contains("titleTextView: \"Switching delay\"  SubTitleTextView: \"+00:00:00.500\"", Phone.Do("back"));
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void ReadOnlyEntryOpensWithOnlyClose()
        {
            StartedApp.OpenAtMaintenanceLevel("Serial A");
            string editor = Phone.Do("tap Serial number");
            Assert.Contains("-- dialog \"Serial number\"", editor);
            Assert.Contains("Button \"Close\"", editor);
            // A read-only entry offers no OK, so nothing can be staged from it.
            Assert.DoesNotContain("Button \"OK\"", editor);
            Assert.Contains("titleTextView: \"Serial number\"", Phone.Do("button Close"));
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }
    }
}
