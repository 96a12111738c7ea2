/*
 * Runs whole sessions with the simulated device in range of the phone. Each test loads it through
 * StartedApp.LoadDevices, optionally changing its JSON setup first, and connects from the devices
 * tab. Default devices are restored in finally, so a failed assert leaves no changed device
 * behind. Screens are checked as text: Tap finds a row by title, and device.Stored gives the bytes
 * held at an index, compared as hex. The tests cover menus per level, staged values reaching the
 * device only on download, device errors, events, system commands and passwords.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Android.StandIn;
using EvroDex.Core;
using Host;
using MvvmCross.Platform;
using QuasaDex.Iodd.Core;
using Xunit;

namespace EvroDex.Tests
{
    /// <summary>
    /// A session with the simulated device: user levels, writing to it, events, its buttons, system commands,
    /// configurations from it and its passwords.
    /// </summary>
    public class DeviceSessionTests
    {
        private static Phone Phone
        {
            get { return StartedApp.Phone; }
        }

        // The session with the one device in range, at the user level with that password (none: Observer).
        private static string Connect(int level = 0, string password = null)
        {
            StartedApp.DevicesTab();
            string screen = Phone.Do("row DevicesView_RecyclerView 0");
            if (level > 0)
            {
                Phone.Do("row recyclerView 1");
                Phone.Do("item " + level);
                Phone.Do("type passwordEditText " + password);
                screen = Phone.Do("menu enter_password_action_save");
            }
            return screen;
        }

        // Taps the row of the list with that title.
        private static string Tap(string screen, string title, string list = "recyclerView")
        {
            // The regex takes the number of the first row whose title matches, with the title used
            // as regex text. If nothing matches, the index is empty and the command names no row.
            return Phone.Do("row " + list + " " + Regex.Match(screen, "row (\\d+): [^\n]*titleTextView: \"" + title + "\"").Groups[1].Value);
        }

        private static string Hex(byte[] bytes)
        {
            // Upper-case hex with no separators, so 500 in two bytes is "01F4".
            return Convert.ToHexString(bytes);
        }

        [Fact]
        public void UserLevelWithItsPasswordRebuildsTheMenusAndAWrongOneIsRefused()
        {
            // An unchanged setup gives the default device; Single asserts that exactly one is in
            // range.
            var device = StartedApp.LoadDevices(d => { }).Single();
            try
            {
                // Without a level the session opens at Observer, and Tap opens its user level row.
                Assert.Contains("-- dialog \"Select user level\"\n  item 0: [x] \"Observer\"\n  item 1: [ ] \"Maintenance\"", Tap(Connect(), "User level"));
                Assert.Contains("passwordEditText: EditText \"\" hint \"Password for Maintenance\"", Phone.Do("item 1"));
                Phone.Do("type passwordEditText wrong");
                string wrong = Phone.Do("menu enter_password_action_save");
                // The device refuses the wrong password, and its error code is shown in decimal.
                Assert.Contains("-- dialog \"Device error\"\n  TextView \"The device reported error code 32803.\"", wrong);
                Assert.StartsWith("== RootView", Phone.Do("button OK"));
                // The disconnect happens on the simulated radio, so the test waits for it before
                // checking.
                Os.WaitForRadio();
                Assert.False(device.IsConnected);

                string maintenance = Connect(1, "maint");
                Assert.Contains("-- dialog \"Information\"\n  TextView \"User level changed.\"", maintenance);
                Assert.Equal("Maintenance", StartedApp.Value(maintenance, "User level"));
                Assert.Equal("500 mm", StartedApp.Value(maintenance, "Measuring range"));
                Assert.Contains("titleTextView: \"Save parameters\"", maintenance);
                // Restore factory settings needs a higher level than Maintenance.
                Assert.DoesNotContain("Restore factory settings", maintenance);
                // Index 64 holds 02 followed by the UTF-8 bytes of the password just sent.
                Assert.StartsWith("02" + Hex(Encoding.UTF8.GetBytes("maint")), Hex(device.Stored(64)));
            }
            finally
            {
                StartedApp.RestoreDevices();
            }
        }

        [Fact]
        public void DownloadWritesTheStagedValueAndReadsItBackAndARefusedValueIsReported()
        {
            var device = StartedApp.LoadDevices(d => { }).Single();
            try
            {
                Connect(1, "maint");
                // OK dismisses the level dialog, then the measuring range editor opens.
                Tap(Phone.Do("button OK"), "Measuring range");
                Phone.Do("type RangeValue_EditText 750");
                string screen = Phone.Do("button OK");
                Assert.Equal("750 mm", StartedApp.Value(screen, "Measuring range"));
                // Staging alone writes nothing: the device still holds 0x01F4 = 500.
                Assert.Equal("01F4", Hex(device.Stored(81)));

                screen = Tap(screen, "Download to device");
                // Download writes 750 = 0x02EE, and the screen shows the value read back.
                Assert.Equal("02EE", Hex(device.Stored(81)));
                Assert.Equal("750 mm", StartedApp.Value(screen, "Measuring range"));
                Assert.DoesNotContain("\n-- dialog", screen);
            }
            finally
            {
                StartedApp.RestoreDevices();
            }

            // The device takes the measuring range no more.
            device = StartedApp.LoadDevices(d => d["readOnly"].AsArray().Add(81)).Single();
            try
            {
                Connect(1, "maint");
                Tap(Phone.Do("button OK"), "Measuring range");
                Phone.Do("type RangeValue_EditText 750");
                string screen = Tap(Phone.Do("button OK"), "Download to device");
                // The refusal shows the same device error dialog as a wrong password, and the
                // session ends.
                Assert.Contains("-- dialog \"Device error\"\n  TextView \"The device reported error code 32803.\"", screen);
                Assert.StartsWith("== RootView", Phone.Do("button OK"));
                // Nothing was written, so the device keeps 500.
                Assert.Equal("01F4", Hex(device.Stored(81)));
            }
            finally
            {
                StartedApp.RestoreDevices();
            }
        }
    
        [Fact]
        public void ConfigurationLoadedOntoTheDeviceIsWrittenToIt()
        {
            StartedApp.AddConfiguration("Silo 9 settings", "66051", new StagedValueChangeModel("vvr:V_Tag(24)", "Silo 9"));
            var device = StartedApp.LoadDevices(d => { }).Single();
            try
            {
                // Loading from a configuration is offered in the device session as well, already
                // at Observer level.
                string screen = Tap(Tap(Connect(), "Load from my configured products"), "Silo 9 settings", "myConfiguredProductsList");
                Assert.Contains("-- dialog \"Load configuration\"", screen);
                screen = Phone.Do("button Load");
                Assert.Equal("Silo 9", StartedApp.Value(screen, "Application tag"));
                // The device keeps its previous tag until download.
                Assert.Equal("4C532D3230", Hex(device.Stored(24)).Substring(0, 10));

                screen = Tap(screen, "Download to device");
                // The tag field is 16 bytes: "Silo 9" takes 6, and 10 zero bytes fill the rest.
                Assert.Equal(Hex(Encoding.UTF8.GetBytes("Silo 9")) + "00000000000000000000", Hex(device.Stored(24)));
                Assert.Equal("Silo 9", StartedApp.Value(screen, "Application tag"));
            }
            finally
            {
                StartedApp.RestoreDevices();
            }
        }

        [Fact]
        public void EventsShowTheirTextsAndIconsAndDismissingOneClearsItOnTheDevice()
        {
            // Lens dirty (the device's own warning), temperature overrun (a standard warning), an error of no description.
            var device = StartedApp.LoadDevices(d => d["events"] = new JsonArray("E21800", "E24210", "F29999")).Single();
            try
            {
                string screen = Connect();
                Assert.Contains("row 0: iconImageView: ImageView ic_warning  titleTextView: \"Warning: Lens dirty\"  SubTitleTextView: \"Clean the lens of the sensor.\"  eventButton: \"OK\"", screen);
                Assert.Contains("row 1: iconImageView: ImageView ic_warning  titleTextView: \"Warning: Device temperature over-run\"  SubTitleTextView: \"Clear the source of heat.\"", screen);
                // An event with no description gets a generic title and its code in decimal. The
                // pattern leaves the title's prefix open.
                Assert.Matches("row 2: iconImageView: ImageView ic_error  titleTextView: \"[^\"]* Unknown event\"  SubTitleTextView: \"Event code 39321\"", screen);

                // The eventButton of row 0 dismisses that event only.
                screen = Phone.Do("row recyclerView 0 eventButton");
                Assert.DoesNotContain("Lens dirty", screen);
                // The device drops that event and keeps the others in their order.
                Assert.Equal(new[] { "E24210", "F29999" }, device.Events.Select(Hex));
            }
            finally
            {
                StartedApp.RestoreDevices();
            }
        }

        [Fact]
        public void DeviceStateSavedAsAConfigurationHoldsItsValuesAndTheStagedOnesAndNeedsAName()
        {
            StartedApp.LoadDevices(d => { });
            try
            {
                Connect(1, "maint");
                Tap(Phone.Do("button OK"), "Measuring range");
                Phone.Do("type RangeValue_EditText 750");
                string screen = Tap(Phone.Do("button OK"), "Add to my configured products");
                Assert.Contains("-- dialog \"Save configuration\"", screen);
                // An empty name is refused before anything is saved.
                Assert.Contains("-- dialog \"Invalid name\"\n  TextView \"Please enter a name.\"", Phone.Do("button Save"));

                // OK closes the error and leaves the session screen, where the entry is tapped
                // again.
                Tap(Phone.Do("button OK"), "Add to my configured products");
                Phone.Do("type TextInput Tank from device");
                Assert.DoesNotContain("\n-- dialog", Phone.Do("button Save"));
                // Last picks the newest if the name occurs more than once.
                var saved = StartedApp.SavedConfigurations().Last(t => t.Name == "Tank from device");
                Assert.Equal("66051", saved.DeviceId);
                // The saved configuration holds the device's read values plus the staged ones: the
                // tag and mode as read, and the staged range of 750.
                var values = saved.Values.ToDictionary(v => v.ValueReferenceUniqueId, v => v.Value);
                Assert.Equal("LS-20", values["vvr:V_Tag(24)"]);
                // Stored numbers may come back as different integer types, so they are compared as
                // long.
                Assert.Equal(750L, Convert.ToInt64(values["vvr:V_Range(81)"]));
                Assert.Equal(1L, Convert.ToInt64(values["vvr:V_Mode(80)"]));
            }
            finally
            {
                StartedApp.RestoreDevices();
            }
            // The configuration saved in the session is listed under tab 1; the test then returns
            // to tab 0.
            string mine = Phone.Do("tap segmentedControl/1");
            Phone.Do("tap segmentedControl/0");
            Assert.Contains("titleTextView: \"Tank from device\"", mine);
        }
    
        [Fact]
        public void DeviceButtonSendsItsValueAndShowsItsMessage()
        {
            var device = StartedApp.LoadDevices(d => { }).Single();
            try
            {
                // Device buttons are reached here at the specialist level.
                Connect(2, "spec");
                string screen = Phone.Do("button OK");
                // The diagnosis menu's first button, after the root's own "Save parameters" row.
                int button = int.Parse(Regex.Match(screen, "row (\\d+): titleTextView: \"Diagnosis\"").Groups[1].Value) + 1;
                // The button carries the same title as the root's system command row, so it is
                // found by position, not by Tap.
                Assert.Contains("row " + button + ": titleTextView: \"Save parameters\"", screen);

                screen = Phone.Do("row recyclerView " + button);
                Assert.Contains("-- dialog \"Information\"\n  TextView \"Saving parameters...\"", screen);
                // The button writes its value to index 2 on the device.
                Assert.Equal("A2", Hex(device.Stored(2)));
                // Unlike a system command, the button leaves the session open.
                Assert.StartsWith("== DeviceView", Phone.Do("button OK"));
            }
            finally
            {
                StartedApp.RestoreDevices();
            }
        }

        [Fact]
        public void SystemCommandsAtTheirLevelsChangeTheDeviceShowTheirMessageAndEndTheSession()
        {
            // Device reset, offered at every level: the tag written (from a configuration) and not saved is undone.
            StartedApp.AddConfiguration("Tag to reset", "66051", new StagedValueChangeModel("vvr:V_Tag(24)", "Silo 4"));
            var device = StartedApp.LoadDevices(d => { }).Single();
            try
            {
                Tap(Tap(Connect(), "Load from my configured products"), "Tag to reset", "myConfiguredProductsList");
                Tap(Phone.Do("button Load"), "Download to device");
                // After download the device holds "Silo 4" as its tag.
                Assert.StartsWith(Hex(Encoding.UTF8.GetBytes("Silo 4")), Hex(device.Stored(24)));
                string screen = Tap(Phone.Screen(), "Device reset");
                Assert.Contains("-- dialog \"Information\"\n  TextView \"Resetting the device...\"", screen);
                // The reset brings back the tag from before the download, since it was never
                // saved.
                Assert.StartsWith(Hex(Encoding.UTF8.GetBytes("LS-20")), Hex(device.Stored(24)));
                Assert.StartsWith("== RootView", Phone.Do("button OK"));
                Os.WaitForRadio();
                Assert.False(device.IsConnected);
                // The app's session service ends too, not only the radio link.
                Assert.False(Mvx.Resolve<IDeviceManagementSessionService>().IsSessionStarted);
            }
            finally
            {
                StartedApp.RestoreDevices();
            }

            // Save parameters, from the maintenance level on: the written range is kept.
            device = StartedApp.LoadDevices(d => { }).Single();
            try
            {
                // At Observer level Save parameters is not offered.
                Assert.DoesNotContain("Save parameters", Connect());
                Phone.Do("back");
                Connect(1, "maint");
                Tap(Phone.Do("button OK"), "Measuring range");
                Phone.Do("type RangeValue_EditText 750");
                Tap(Phone.Do("button OK"), "Download to device");
                // With true, Stored still reads 500 after the download; it reads 750 only after
                // Save parameters.
                Assert.Equal("01F4", Hex(device.Stored(81, true)));
                string screen = Tap(Phone.Screen(), "Save parameters");
                Assert.Contains("-- dialog \"Information\"\n  TextView \"Saving parameters...\"", screen);
                Assert.Equal("02EE", Hex(device.Stored(81, true)));
                Assert.StartsWith("== RootView", Phone.Do("button OK"));
            }
            finally
            {
                StartedApp.RestoreDevices();
            }

            // Restore factory settings, from the specialist level on: the written range is undone.
            device = StartedApp.LoadDevices(d => { }).Single();
            try
            {
                // At maintenance level the factory restore is not offered.
                Assert.DoesNotContain("Restore factory settings", Connect(1, "maint"));
                Phone.Do("button OK");
                Phone.Do("back");
                Connect(2, "spec");
                Tap(Phone.Do("button OK"), "Measuring range");
                Phone.Do("type RangeValue_EditText 750");
                Tap(Phone.Do("button OK"), "Download to device");
                Assert.Equal("02EE", Hex(device.Stored(81)));
                string screen = Tap(Phone.Screen(), "Restore factory settings");
                Assert.Contains("-- dialog \"Information\"\n  TextView \"Restoring factory settings...\"", screen);
                // The restore returns index 81 to 500.
                Assert.Equal("01F4", Hex(device.Stored(81)));
                Assert.StartsWith("== RootView", Phone.Do("button OK"));
            }
            finally
            {
                StartedApp.RestoreDevices();
            }
        }
    
        [Fact]
        public void PasswordChangedAfterTheRefusalsIsTheDevicesUntilTheManufacturerResetsThemAll()
        {
            var device = StartedApp.LoadDevices(d => { }).Single();
            try
            {
                Connect(1, "maint");
                string passwords = Tap(Phone.Do("button OK"), "Passwords");
                Assert.StartsWith("== ManagePasswordsView \"Passwords\"", passwords);
                // The specialist's password is above the maintenance level.
                Assert.StartsWith("== ManagePasswordsView", Tap(passwords, "Change Specialist password"));

                Assert.StartsWith("== SetPasswordView \"Change password\"", Tap(passwords, "Change Maintenance password"));
                string screen = Phone.Do("menu action_apply");
                // An empty new password shows both an inline field error and a dialog.
                Assert.Contains("newPasswordTextInputLayout: TextInputLayout error \"The new password must not be empty.\"", screen);
                Assert.Contains("-- dialog \"Empty password\"\n  TextView \"The new password must not be empty.\"", screen);
                Phone.Do("button OK");
                Phone.Do("type newPasswordEditText m2");
                Phone.Do("type confirmPasswordEditText m3");
                screen = Phone.Do("menu action_apply");
                // A different confirmation is reported the same two ways.
                Assert.Contains("newPasswordTextInputLayout: TextInputLayout error \"The new passwords do not match.\"", screen);
                Assert.Contains("-- dialog \"Passwords differ\"\n  TextView \"The new passwords do not match.\"", screen);
                Phone.Do("button OK");
                Phone.Do("type confirmPasswordEditText m2");
                Phone.Do("type oldPasswordEditText wrong");
                // With matching new passwords, the device checks the old one; a wrong one ends the
                // session with the device error.
                Assert.Contains("-- dialog \"Device error\"\n  TextView \"The device reported error code 32803.\"", Phone.Do("menu action_apply"));
                Assert.StartsWith("== RootView", Phone.Do("button OK"));

                Connect(1, "maint");
                Tap(Tap(Phone.Do("button OK"), "Passwords"), "Change Maintenance password");
                Phone.Do("type oldPasswordEditText maint");
                Phone.Do("type newPasswordEditText m2");
                Phone.Do("type confirmPasswordEditText m2");
                // With the correct old password the device takes the new maintenance password.
                Assert.Contains("-- dialog \"Information\"\n  TextView \"Password changed.\"", Phone.Do("menu action_apply"));
                Assert.StartsWith("== RootView", Phone.Do("button OK"));
                // The old maintenance password is refused from now on.
                Assert.Contains("Device error", Connect(1, "maint"));
                Phone.Do("button OK");
                Assert.Contains("TextView \"User level changed.\"", Connect(1, "m2"));
                Phone.Do("button OK");
                Phone.Do("back");

                Connect(3, "manuf");
                // Reset passwords asks for the manufacturer password once more.
                Tap(Tap(Phone.Do("button OK"), "Passwords"), "Reset passwords");
                Phone.Do("type TextInput manuf");
                Assert.Contains("-- dialog \"Information\"\n  TextView \"Passwords reset.\"", Phone.Do("button OK"));
                Assert.StartsWith("== RootView", Phone.Do("button OK"));
                // After the reset the original maintenance password works again.
                Assert.Contains("TextView \"User level changed.\"", Connect(1, "maint"));
            }
            finally
            {
                StartedApp.RestoreDevices();
            }
        }
    
        [Fact]
        public void DeviceOutOfRangeInASessionAfterASystemCommandIsReportedAsLost()
        {
            var device = StartedApp.LoadDevices(d => { }).Single();
            try
            {
                // A system command ends its own session, so the loss below happens in a later,
                // fresh session.
                Tap(Connect(), "Device reset");
                Assert.StartsWith("== RootView", Phone.Do("button OK"));

                Connect();
                // Takes the device named "LS-20 Tank 1" out of radio range mid-session.
                string lost = Phone.Do("range LS-20 Tank 1 out");
                Assert.Contains("-- dialog \"Connection lost\"\n  TextView \"The connection to the device was lost.\"\n  Button \"OK\"\n", lost);
                // The loss is reported as a lost connection, not as a communication error.
                Assert.DoesNotContain("Communication error", lost);
                Assert.StartsWith("== RootView", Phone.Do("button OK"));
                Assert.False(device.IsConnected);
            }
            finally
            {
                StartedApp.RestoreDevices();
            }
        }
    }
}
