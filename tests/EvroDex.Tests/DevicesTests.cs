/*
 * Drives the started app with Phone.Do commands, which return the resulting screen as text, and
 * checks that text with Contains, StartsWith and StartedApp.Value. StartedApp.LoadDevices sets up
 * the devices in range with one callback per device. Every test ends with
 * StartedApp.RestoreDevices in a finally block, so it runs even when an assertion fails. Alongside
 * the screen, the tests read the state behind it: the connection service's scan flag, the session
 * service's flag, and the Os Bluetooth devices. Because test parallelization is off for the
 * assembly, these tests never run concurrently.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.StandIn;
using EvroDex.Core;
using Host;
using MvvmCross.Platform;
using Xunit;

namespace EvroDex.Tests
{
    /// <summary>
    /// The devices tab with the simulated devices: the scan, a session with a device, its live data, the refusals.
    /// </summary>
    public class DevicesTests
    {
        /// <summary>
        /// Read on each use, so every test reaches the phone of the one started app.
        /// </summary>
        private static Phone Phone
        {
            get { return StartedApp.Phone; }
        }

        [Fact]
        public void ScanListsCataloguedDevicesInRangeUntilTheyLeave()
        {
            // Three devices: the first keeps the defaults, the second is renamed and given a
            // stronger signal, and the third gets a device id that matches no catalogue product.
            StartedApp.LoadDevices(
                device => { },
                device => { device["name"] = "LS-20 Tank 2"; device["rssi"] = -50; },
                device => { device["name"] = "Unknown sensor"; device["deviceId"] = 0x0A0B0C; });
            try
            {
                // Two rows for three devices, because the uncatalogued one is filtered out.
                string devices = StartedApp.DevicesTab();
                Assert.Contains("DevicesView_RecyclerView: MvxRecyclerView, 2 rows", devices);
                // Each row shows the image, name, product, description, range and a signal icon.
                // The second device's rssi of -50 gives the high icon, where the first shows
                // medium.
                Assert.Contains(": ImageView img_ls_20  titleTextView: \"LS-20 Tank 1\"  SubTitleTextView: \"LS-20\"  \"Level sensor\"  \"Range 10 to 1000 mm\"  ImageView ic_signal_circle_medium\n", devices);
                Assert.Contains("\"LS-20 Tank 2\"  SubTitleTextView: \"LS-20\"  \"Level sensor\"  \"Range 10 to 1000 mm\"  ImageView ic_signal_circle_high\n", devices);
                // Its id is in no product of the catalogue.
                Assert.DoesNotContain("Unknown sensor", devices);

                // The screen returned by the range command already reflects the device that has
                // left.
                devices = Phone.Do("range LS-20 Tank 2 out");
                Assert.Contains("DevicesView_RecyclerView: MvxRecyclerView, 1 rows", devices);
                Assert.DoesNotContain("LS-20 Tank 2", devices);
            }
            finally
            {
                StartedApp.RestoreDevices();
            }
        }

        [Fact]
        public void BluetoothOffShowsItsHintAndStopsTheScanUntilItIsOnAgain()
        {
            // Resolved before the try so that the scan flag can be read after each Bluetooth
            // change.
            var connections = Mvx.Resolve<IBcpDeviceConnectionService>();
            try
            {
                Assert.Contains("\"LS-20 Tank 1\"", StartedApp.DevicesTab());

                // With Bluetooth off, the hint replaces the list, the recycler view is gone, and
                // scanning stops.
                string off = Phone.Do("bluetooth off");
                Assert.Contains("TextView \"Bluetooth is turned off. Turn it on to find devices.\"", off);
                Assert.Contains("DevicesView_RecyclerView: MvxRecyclerView (gone)", off);
                Assert.False(connections.IsScanningForBcpDevices);

                // Turning Bluetooth on again brings back row 0 without reopening the tab, and
                // scanning resumes.
                Assert.Contains("row 0: ImageView img_ls_20  titleTextView: \"LS-20 Tank 1\"", Phone.Do("bluetooth on"));
                Assert.True(connections.IsScanningForBcpDevices);
            }
            finally
            {
                StartedApp.RestoreDevices();
            }
        }

        [Fact]
        public void TappedDeviceShowsTheMenusOfTheUserLevelWithTheValuesItHolds()
        {
            // Application tag (index 24): "Silo 7" instead of the description's default.
            StartedApp.LoadDevices(device => device["parameters"]["24"] = "53696C6F203700000000000000000000");
            try
            {
                StartedApp.DevicesTab();
                // The returned screen already shows the loading indicator gone, so the values read
                // below are those the device holds.
                string device = Phone.Do("row DevicesView_RecyclerView 0");
                Assert.StartsWith("== DeviceView \"Device\"  [up]", device);
                Assert.Contains("CsddMenuViewLoadingIndicator: ProgressBar (gone)", device);
                // StartedApp.Value picks the value shown under the given title out of the screen
                // text. The session starts at the observer level.
                Assert.Equal("Observer", StartedApp.Value(device, "User level"));
                Assert.Equal("Silo 7", StartedApp.Value(device, "Application tag"));
                // The address appears as hex followed by h, and the temperature with its unit.
                Assert.Equal("00000001h", StartedApp.Value(device, "Station address"));
                Assert.Equal("23 °C", StartedApp.Value(device, "Device temperature"));
                // The parameters menu is the maintenance level's.
                Assert.DoesNotContain("Operating mode", device);
                // The process data sections and the event the device reports.
                Assert.Contains("titleTextView: \"Level and switching signal\"", device);
                // The switching signal comes from process data and is shown as a boolean.
                Assert.Equal("true", StartedApp.Value(device, "Switching signal"));
                Assert.Contains("iconImageView: ImageView ic_warning  titleTextView: \"Warning: Lens dirty\"", device);
                // The session counts as started while the device view is open.
                Assert.True(Mvx.Resolve<IDeviceManagementSessionService>().IsSessionStarted);

                // Back from the device view leads to the root view.
                Assert.StartsWith("== RootView", Phone.Do("back"));
                // The test waits for the radio before reading IsConnected. The Single call also
                // requires exactly one Bluetooth device.
                Os.WaitForRadio();
                Assert.False(Os.BluetoothDevices.Single().IsConnected);
            }
            finally
            {
                StartedApp.RestoreDevices();
            }
        }

        [Fact]
        public void SubMenuOfTheObserverMenusShowsTheValuesTheDeviceHoldsAndBackKeepsTheSession()
        {
            // The second switch threshold (index 87, sub-index 2): 25 instead of 20.
            StartedApp.LoadDevices(device => device["parameters"]["87"]["2"] = "19");
            try
            {
                StartedApp.DevicesTab();
                Phone.Do("row DevicesView_RecyclerView 0");
                // Tapping a sub-menu entry stays in the device view and lists that menu, with its
                // title at row 0.
                string subMenu = Phone.Do("tap Advanced");
                Assert.StartsWith("== DeviceView \"Device\"  [up]", subMenu);
                Assert.Contains("row 0: titleTextView: \"Advanced\"\n", subMenu);
                Assert.Equal("25", StartedApp.Value(subMenu, "#2"));
                Assert.Equal("true", StartedApp.Value(subMenu, "Active high"));

                // Back pops the sub-menu only; the session goes on.
                Assert.Equal("Observer", StartedApp.Value(Phone.Do("back"), "User level"));
                // The session is still started after leaving the sub-menu, which shows that back
                // did not end it.
                Assert.True(Mvx.Resolve<IDeviceManagementSessionService>().IsSessionStarted);
            }
            finally
            {
                StartedApp.RestoreDevices();
            }
        }

        [Fact]
        public void ProcessDataOnScreenMovesOnWithTheCycle()
        {
            try
            {
                StartedApp.DevicesTab();
                // Two seconds of waiting give the cycle time to change the level text.
                string level = StartedApp.Value(Phone.Do("row DevicesView_RecyclerView 0"), "Level");
                Assert.EndsWith(" %", level);
                Assert.NotEqual(level, StartedApp.Value(Phone.Do("wait 2"), "Level"));

                // Communication with the device torn down and set up again while its cycle waits, then the cyclic upload
                // stopped and started again: each loop runs once, one exchange a second and one upload in five seconds.
                var communication = Mvx.Resolve<IBcpCommunicationService>();
                // The discovered device is looked up by a Guid built from a zero prefix and the
                // Bluetooth address with its colons removed.
                var bcpDevice = Mvx.Resolve<IBcpDeviceConnectionService>().GetDiscoveredDevice(new Guid("00000000-0000-0000-0000-" + Os.BluetoothDevices.Single().Address.Replace(":", "")));
                // The description of the current session is passed to the setup call again.
                var ctxDevice = communication.CurrentDeviceCsdd;
                // Set on the first process data exchange. The restart waits on it, so it begins
                // only once the cycle is running.
                var exchanged = new ManualResetEventSlim();
                int exchanges = 0, uploads = 0;
                // The counters are read only after the phone's waits have let these handlers run.
                EventHandler onExchange = (sender, e) => { exchanged.Set(); exchanges++; };
                EventHandler onUpload = (sender, e) => uploads++;
                communication.ProcessDataInChanged_OnMainThread += onExchange;
                try
                {
                    // Runs on a pool thread so it can block on the exchange that the cycle raises
                    // during the phone's wait.
                    Task restarted = Task.Run(async () =>
                    {
                        exchanged.Wait();
                        await communication.TearDownCommunicationWithDevice();
                        await communication.SetupCommunicationWithDevice(bcpDevice, ctxDevice);
                        await communication.StartCyclicUploadFromDevice();
                        await communication.StopCyclicUploadFromDevice();
                        await communication.StartCyclicUploadFromDevice();
                    });
                    // One second is enough for the first exchange and the restart; the Wait call
                    // then joins the restart.
                    Phone.Do("wait 1");
                    restarted.Wait();
                    Phone.Do("wait 1");
                    // Reset here so that only exchanges after the restart count. The upload
                    // handler is added only now for the same reason.
                    exchanges = 0;
                    communication.CyclicUploadFromDeviceUpdatedData_OnMainThread += onUpload;
                    Phone.Do("wait 5");
                    // Five seconds at one exchange a second gives five. The range 4 to 8 leaves
                    // room for timing at either end but catches a doubled loop, which would give
                    // about ten.
                    Assert.InRange(exchanges, 4, 8);
                    // Exactly one upload in five seconds. A second upload loop left running would
                    // give two.
                    Assert.Equal(1, uploads);
                }
                finally
                {
                    // The handlers are removed even when an assertion fails, so they stop counting
                    // after this test.
                    communication.ProcessDataInChanged_OnMainThread -= onExchange;
                    communication.CyclicUploadFromDeviceUpdatedData_OnMainThread -= onUpload;
                }
            }
            finally
            {
                StartedApp.RestoreDevices();
            }
        }

        [Fact]
        public void DeviceWhoseProductHasNoCsddIsRefusedBeforeItConnects()
        {
            // A DS-10 in range while the app's assets lack the DS-10 description.
            StartedApp.LoadDevices(device => { device["name"] = "DS-10 Bay 3"; device["deviceId"] = 66052; });
            // The assets are copied without any file whose path contains DS-10, and Os is pointed
            // at the copy.
            string assets = Os.AssetsDirectory;
            // The "N" form of a new Guid gives each run a directory name of its own.
            string copy = Path.Combine(Path.GetTempPath(), "evrodex-assets-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(assets, "*", SearchOption.AllDirectories).Where(file => !file.Contains("DS-10")))
            {
                // GetRelativePath keeps the subdirectories, so the copy mirrors the original
                // layout.
                string target = Path.Combine(copy, Path.GetRelativePath(assets, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            Os.AssetsDirectory = copy;
            try
            {
                StartedApp.DevicesTab();
                // The refusal appears as an error dialog over the device list, with the generic
                // message.
                string refused = Phone.Do("row DevicesView_RecyclerView 0");
                Assert.Contains("-- dialog \"Error\"\n  TextView \"Something went wrong. Please try again.\"", refused);

                // OK closes the dialog and leaves the device in the list.
                Assert.Contains("titleTextView: \"DS-10 Bay 3\"", Phone.Do("button OK"));
                Assert.False(Mvx.Resolve<IDeviceManagementSessionService>().IsSessionStarted);
                // No session was started and the device is not connected.
                Assert.False(Os.BluetoothDevices.Single().IsConnected);
            }
            finally
            {
                // The assets directory is set back before the copy is deleted.
                Os.AssetsDirectory = assets;
                Directory.Delete(copy, true);
                StartedApp.RestoreDevices();
            }
        }

        [Fact]
        public void DeviceWhoseIdBytesDoNotMatchItsAdvertisementIsRefused()
        {
            // Index 0 holds the device id 66052 (sub-indices 10 to 12) while the device advertises 66051.
            StartedApp.LoadDevices(device => device["parameters"]["0"]["12"] = "04");
            try
            {
                StartedApp.DevicesTab();
                // A mismatch in the id bytes is refused with the same dialog as a missing
                // description.
                string refused = Phone.Do("row DevicesView_RecyclerView 0");
                Assert.Contains("-- dialog \"Error\"\n  TextView \"Something went wrong. Please try again.\"", refused);
                Assert.False(Mvx.Resolve<IDeviceManagementSessionService>().IsSessionStarted);

                // After OK the list is back and the device is not connected.
                Assert.Contains("titleTextView: \"LS-20 Tank 1\"", Phone.Do("button OK"));
                Assert.False(Os.BluetoothDevices.Single().IsConnected);
            }
            finally
            {
                StartedApp.RestoreDevices();
            }
        }
    }
}
