/*
 * Opens named configurations at the maintenance level, edits one row's value in the dialog that a
 * tap opens, and checks the screen text that Phone.Do returns. Each test uses a configuration name
 * of its own and ends by going up to the root view. One test skips the screens and round-trips
 * values through the display format service. Refusals show either as OK disabled or as keys the
 * field does not take.
 */
using System.Collections.Generic;
using EvroDex.Core;
using Host;
using MvvmCross.Platform;
using QuasaDex.Iodd.Core;
using Xunit;

namespace EvroDex.Tests
{
    /// <summary>
    /// The value editors of a configuration's rows: a number in a range, a choice of values and ranges, a text, hex
    /// bytes. OK stages the value, which the menu row then shows.
    /// </summary>
    public class ValueEditorTests
    {
        private static Phone Phone
        {
            get { return StartedApp.Phone; }
        }

        [Fact]
        public void RangeEditorStagesAValueWithinItsBounds()
        {
            StartedApp.OpenAtMaintenanceLevel("Values A");
            string editor = Phone.Do("tap Measuring range");
            // The description gives the variable's bounds with its unit.
            Assert.Contains("-- dialog \"Measuring range\"\n  rangeValueDescription: TextView \"Enter a value from 10 mm to 1000 mm.\"", editor);
            // The current value in its display format; the field's filter takes the unit's letters.
            Assert.Contains("RangeValue_EditText: EditText \"500 mm\"", editor);
            // The typed text replaces the field. With a valid value, OK shows no disabled mark.
            Assert.Contains("RangeValue_EditText: EditText \"75 mm\"\n  Button \"Cancel\"\n  Button \"OK\"\n", Phone.Do("type RangeValue_EditText 75 mm"));
            // OK closes the dialog, and the row shows the staged value.
            Assert.Contains("titleTextView: \"Measuring range\"  SubTitleTextView: \"75 mm\"", Phone.Do("button OK"));
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void RangeEditorRefusesAValueOutOfRangeOrUnparsable()
        {
            StartedApp.OpenAtMaintenanceLevel("Values B");
            Phone.Do("tap Measuring range");
            // 1001 is one above the upper bound of 1000. The field keeps the text, and OK is
            // disabled instead.
            Assert.Contains("EditText \"1001\"\n  Button \"Cancel\"\n  Button \"OK\" (disabled)", Phone.Do("type RangeValue_EditText 1001"));
            // The letter m is taken, but "5 m" does not parse as a value in the unit, so OK stays
            // disabled.
            Assert.Contains("EditText \"5 m\"\n  Button \"Cancel\"\n  Button \"OK\" (disabled)", Phone.Do("type RangeValue_EditText 5 m"));
            // Signs and letters other than the unit's are not taken.
            Assert.Contains("EditText \"\"\n  Button \"Cancel\"\n  Button \"OK\" (disabled)", Phone.Do("type RangeValue_EditText -x"));
            // Cancel leaves the row at its earlier 500 mm.
            Assert.Contains("SubTitleTextView: \"500 mm\"", Phone.Do("button Cancel"));
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void RangeEditorReadsBackTheBinOrHexItShowsOfAnyBitLength()
        {
            // Reading Phone starts the app, so the format service is registered before it is
            // resolved.
            Assert.NotNull(Phone);
            var formats = Mvx.Resolve<INMCsddDisplayFormatService>();
            // Each case is a format, a bit length and a value. -1 in 12 bits is all ones, 2047 is
            // the largest positive 12-bit value, and -2 is tried in 24 bits. Each must read back
            // equal to the original, so the sign follows from the bit length.
            foreach (var (format, bitLength, value) in new[] { ("Bin", 12, -1L), ("Bin", 12, 2047L), ("Hex", 24, -2L) })
            {
                var displayFormat = new DisplayFormatDefinition(Datatype.Integer, format);
                string shown = formats.CreateStringForValue(value, displayFormat, bitLength);
                Assert.True(formats.TryCreateValueForString(shown, displayFormat, out object read, bitLength));
                Assert.Equal(value, read);
            }
        }

        [Fact]
        public void ListEditorStagesASingleValueOrLeadsToTheRangeEditor()
        {
            StartedApp.OpenAtMaintenanceLevel("Values C");
            // The current value is the checked item.
            Assert.Contains("-- dialog \"Operating mode\"\n  item 0: [ ] \"Off\"\n  item 1: [x] \"Automatic\"\n  item 2: [ ] \"Manual\"", Phone.Do("tap Operating mode"));
            Phone.Do("item 2");
            Assert.Contains("titleTextView: \"Operating mode\"  SubTitleTextView: \"Manual\"", Phone.Do("button OK"));
            // Reopening shows the staged value checked, not the device's value.
            Assert.Contains("item 2: [x] \"Manual\"", Phone.Do("tap Operating mode"));
            Phone.Do("button Cancel");

            // The list holds a single value and a range entry.
            Assert.Contains("item 0: [x] \"No offset\"\n  item 1: [ ] \"Custom offset\"", Phone.Do("tap Zero offset"));
            // Choosing the range entry replaces OK with Continue.
            Assert.Contains("Button \"Continue\"", Phone.Do("item 1"));
            string range = Phone.Do("button Continue");
            // Continue opens the range editor as a view of its own over the configuration, not as
            // a dialog.
            Assert.StartsWith("== EditAddRangeValueView  (over ConfiguredProductView)", range);
            Assert.Contains("rangeValueDescription: TextView \"Enter a value from -100 mm to 100 mm.\"", range);
            // Unlike in the measuring range's editor, a minus sign is taken here.
            Phone.Do("type RangeValue_EditText -50");
            string menu = Phone.Do("button OK");
            Assert.StartsWith("== ConfiguredProductView \"Values C\"", menu);
            Assert.Contains("titleTextView: \"Zero offset\"  SubTitleTextView: \"-50 mm\"", menu);
            // Reopening the list checks the range entry for the staged -50.
            Assert.Contains("item 1: [x] \"Custom offset\"", Phone.Do("tap Zero offset"));
            Phone.Do("button Cancel");
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void TextEditorStagesTheText()
        {
            StartedApp.OpenAtMaintenanceLevel("Values D");
            // The dialog opens with the current text in the field.
            Assert.Contains("-- dialog \"Application tag\"\n  EditText: EditText \"LS-20\"", Phone.Do("tap Application tag"));
            Phone.Do("type EditText Tank D");
            Assert.Contains("titleTextView: \"Application tag\"  SubTitleTextView: \"Tank D\"", Phone.Do("button OK"));
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void TextEditorRefusesMoreBytesThanTheFixedLength()
        {
            StartedApp.OpenAtMaintenanceLevel("Values E");
            Phone.Do("tap Application tag");
            // Eighteen characters are typed and sixteen are kept; the field drops what goes past
            // the fixed length.
            Assert.Contains("EditText: EditText \"0123456789abcdef\"", Phone.Do("type EditText 0123456789abcdefgh"));
            // In UTF-8 "ä" takes two bytes: a 17th byte.
            Assert.Contains("EditText: EditText \"0123456789abcde\"", Phone.Do("type EditText 0123456789abcdeä"));
            // Cancel keeps the row's earlier text.
            Assert.Contains("SubTitleTextView: \"LS-20\"", Phone.Do("button Cancel"));
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void HexEditorStagesOneByteAFieldBlanksAsZero()
        {
            StartedApp.OpenAtMaintenanceLevel("Values F");
            string editor = Phone.Do("tap Station address");
            // Four rows, one per byte, numbered from 001. The current value's bytes are 00, 00, 00
            // and 01.
            Assert.Contains("-- dialog \"Station address\"\n  Items: MvxRecyclerView, 4 rows\n    row 0: \"001\"  \"0x\"  HexValueEditText: \"00\"\n"
                + "    row 1: \"002\"  \"0x\"  HexValueEditText: \"00\"\n    row 2: \"003\"  \"0x\"  HexValueEditText: \"00\"\n    row 3: \"004\"  \"0x\"  HexValueEditText: \"01\"", editor);
            // The single digit ends up as the byte 0A, as the staged value below shows.
            Phone.Do("type HexValueEditText a");
            // The first field still showing 00 is the second: blanked, then the third.
            Assert.Contains("row 1: \"002\"  \"0x\"  HexValueEditText: \"\" hint \"00\"", Phone.Do("type 00"));
            // The digits typed as ff are shown upper case.
            Assert.Contains("row 2: \"003\"  \"0x\"  HexValueEditText: \"FF\"", Phone.Do("type 00 ff"));
            // The bytes 0A, 00 from the blank field, FF and the untouched 01 are joined into one
            // hex value ending in h.
            Assert.Contains("titleTextView: \"Station address\"  SubTitleTextView: \"0A00FF01h\"", Phone.Do("button OK"));
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void HexEditorRefusesWhatIsNoHexByte()
        {
            // A configuration whose first byte is no hex (as a hand-edited shared file may hold).
            StartedApp.OpenAtMaintenanceLevel("Values G", new StagedValueChangeModel("vvr:V_Address(25)", new List<string> { "0G", "00", "00", "01" }));
            Assert.Contains("HexValueEditText: \"0G\"", Phone.Do("tap Station address"));
            // OK stays disabled while a field holds no hex byte.
            Assert.Contains("Button \"OK\" (disabled)", Phone.Screen());
            // Typed keys that are no hex digits are not taken.
            string typed = Phone.Do("type HexValueEditText G7");
            // G is dropped and 7 replaces the field's text. OK is then enabled again.
            Assert.Contains("row 0: \"001\"  \"0x\"  HexValueEditText: \"7\"", typed);
            Assert.Contains("Button \"OK\"\n", typed);
            Phone.Do("button Cancel");
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }
    }
}
