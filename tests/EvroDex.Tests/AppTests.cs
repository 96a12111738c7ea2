using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using EvroDex.Core;
using EvroDex.Shared;
using EvroDex.UI.Droid;
using Android.StandIn;
using Android.Views;
using Host;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using QuasaDex.Iodd;
using QuasaDex.Iodd.Core;
using QuasaDex.Misc.Core.Alerts;
using Xunit;

namespace EvroDex.Tests
{
    /// <summary>
    /// The app started once per test run as the phone starts it: its application, the launcher activity, its Setup.
    /// </summary>
    public static class StartedApp
    {
        private static Phone _phone;

        public static Phone Phone
        {
            get { return _phone ?? (_phone = Phone.Start()); }
        }

        // A configuration as the app keeps it (LS-20 unless another product id is given), added through its own service.
        public static DeviceTemplate AddConfiguration(string name, string deviceId = "66051", params StagedValueChangeModel[] values)
        {
            Assert.NotNull(Phone);
            var template = new DeviceTemplate(name, deviceId);
            foreach (var value in values) template.Values.Add(new DeviceTemplateVariableValue(value));
            Mvx.Resolve<IDeviceTemplateProcessService>().AddDeviceTemplate(template).Wait();
            return template;
        }

        // The configuration opened from My configurations.
        public static string OpenConfiguration(string name)
        {
            Phone.Do("tab 0");
            Phone.Do("tap segmentedControl/1");
            return Phone.Do("tap " + name);
        }

        // A new LS-20 configuration with the given values, opened at the Maintenance level (parameters shown).
        public static string OpenAtMaintenanceLevel(string name, params StagedValueChangeModel[] values)
        {
            AddConfiguration(name, "66051", values);
            OpenConfiguration(name);
            Phone.Do("row recyclerView 0");
            return Phone.Do("item 1");
        }

        // Adds a configuration of LS-20 through the family's product types; the screen then shows it opened.
        public static string CreateConfiguration(string name)
        {
            Phone.Do("tab 0");
            Phone.Do("tap segmentedControl/0");
            Phone.Do("row allProductsView 1");
            Phone.Do("row productsView 0 Add");
            Phone.Do("type TextInput " + name);
            return Phone.Do("button Create");
        }

        // The configurations file the app writes in its files folder.
        public static string SavedConfigurationsFile()
        {
            return Path.Combine(Os.DataDirectory, "files", "device-templates.json");
        }

        // The configurations the app saved, as it reads them.
        public static List<DeviceTemplate> SavedConfigurations()
        {
            return Mvx.Resolve<IJsonConverterService>().Deserialize<List<DeviceTemplate>>(File.ReadAllText(SavedConfigurationsFile()));
        }

        // The devices tab, scanning anew (its first visit's permission request granted).
        public static string DevicesTab()
        {
            Phone.Do("tab 0");
            string devices = Phone.Do("tab 1");
            if (devices.Contains("-- dialog \"Location permission\""))
            {
                Phone.Do("button OK");
                devices = Phone.Do("permission grant");
            }
            return devices;
        }

        // Test-only devices in a folder of their own, in range in place of the others (the app on the products tab):
        // each the default device (LS-20 Tank 1) with its file changed by one edit.
        public static IReadOnlyList<SimulatedDevice> LoadDevices(params Action<JsonObject>[] edits)
        {
            Phone.Do("tab 0");
            string folder = Path.Combine(Path.GetTempPath(), "evrodex-devices-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            for (int i = 0; i < edits.Length; i++)
            {
                var device = JsonNode.Parse(File.ReadAllText(Path.Combine(Phone.DevicesDirectory, "LS-20.json"))).AsObject();
                edits[i](device);
                File.WriteAllText(Path.Combine(folder, i + ".json"), device.ToJsonString());
            }
            // The devices read their files as they load.
            Os.LoadBluetoothDevices(folder);
            Directory.Delete(folder, true);
            Os.WaitForRadio();
            return Os.BluetoothDevices;
        }

        // Back at the root screen on the products tab (open dialogs answered OK), Bluetooth on, the default devices around.
        public static void RestoreDevices()
        {
            string screen;
            for (int i = 0; i < 6 && !((screen = Phone.Screen()).StartsWith("== RootView") && !screen.Contains("\n-- dialog")); i++)
            {
                Phone.Do(screen.Contains("\n-- dialog") && screen.Contains("Button \"OK\"") ? "button OK" : "back");
            }
            if (!Os.BluetoothOn)
            {
                Phone.Do("bluetooth on");
            }
            Os.LoadBluetoothDevices(Phone.DevicesDirectory);
            Os.WaitForRadio();
            Phone.Do("tab 0");
        }

        // The value shown in the row with that title.
        public static string Value(string screen, string title)
        {
            return Regex.Match(screen, "titleTextView: \"" + title + "\"  SubTitleTextView: \"([^\"]*)\"").Groups[1].Value;
        }
    }

    public class AppTests
    {
        [Fact]
        public void SetupRegistersTheAppsPlatformServices()
        {
            Assert.Contains("== RootView", StartedApp.Phone.Screen());

            Assert.IsType<ConfigurationService>(Mvx.Resolve<IConfigurationService>());
            Assert.IsType<EncodingService>(Mvx.Resolve<IEncodingService>());
            Assert.IsType<SharingService>(Mvx.Resolve<ISharingService>());
            Assert.IsType<TextInputAlertService>(Mvx.Resolve<ITextInputAlertService>());
            Assert.IsType<FragmentBasedDialogService>(Mvx.Resolve<IDialogService>());
            Assert.IsType<AssetFileStreamService>(Mvx.Resolve<IAssetFileStreamService>());
            Assert.IsType<CXAlertService>(Mvx.Resolve<INMAlertService>());
            Assert.IsType<CXAndroidViewPresenter>(Mvx.Resolve<IMvxAndroidViewPresenter>());
            // App.Initialize registered its services and started the app on its root view model.
            Assert.IsType<ExceptionReportingService>(Mvx.Resolve<IExceptionReportingService>());
            Assert.IsType<MvxAppStart<RootViewModel>>(Mvx.Resolve<IMvxAppStart>());
        }

        [Fact]
        public void EncodingServiceRefusesWhatItsEncodingCannotHoldWhenAskedToThrow()
        {
            Assert.NotNull(StartedApp.Phone);
            var encodings = Mvx.Resolve<IEncodingService>();

            Assert.Throws<EncoderFallbackException>(() => encodings.GetEncoding(CharacterEncodingT.USASCII, true).GetBytes("é"));
            Assert.Equal(new[] { (byte)'?' }, encodings.GetEncoding(CharacterEncodingT.USASCII).GetBytes("é"));
            Assert.Equal(2, encodings.GetEncoding(CharacterEncodingT.UTF8, true).GetBytes("é").Length);
        }

        [Fact]
        public void ProductsVisibilityConverterShowsOnlyTheListOfTheState()
        {
            IMvxValueConverter converter = new ProductsViewModelViewTypeToVisibilityConverter();
            object Convert(ProductsViewModelViewState state, string list) =>
                converter.Convert(state, typeof(ViewStates), list, CultureInfo.InvariantCulture);

            Assert.Equal(ViewStates.Visible, Convert(ProductsViewModelViewState.AllProducts, "AllProducts"));
            Assert.Equal(ViewStates.Gone, Convert(ProductsViewModelViewState.MyConfiguredProducts, "AllProducts"));
            Assert.Equal(ViewStates.Visible, Convert(ProductsViewModelViewState.MyConfiguredProducts, "MyConfiguredProducts"));
            Assert.Equal(ViewStates.Gone, Convert(ProductsViewModelViewState.AllProducts, "Other"));
        }

        [Fact]
        public void StartShowsTheRootScreenWithItsThreeTabs()
        {
            StartedApp.Phone.Do("tab 0");
            string products = StartedApp.Phone.Do("tap segmentedControl/0");
            Assert.Contains("TabLayout: 0 shop (selected)  1 my_products  2 tools", products);
            // The catalogue's categories and families, from DeviceDatabase.json.
            Assert.Contains("row 0: titleTextView: \"Level sensors\"", products);
            Assert.Contains("row 1: titleTextView: \"LS\"", products);
            Assert.Contains("row 2: titleTextView: \"Distance sensors\"", products);
            Assert.Contains("row 3: titleTextView: \"DS\"", products);

            // The first visit of the devices tab (in this run, maybe by another test) asks for the location permission.
            string devices = StartedApp.DevicesTab();
            Assert.Contains("1 my_products (selected)", devices);
            Assert.DoesNotContain("Button \"Allow\"", devices);

            Assert.Contains("titleTextView: \"Version\"  SubTitleTextView: \"1.0\"", StartedApp.Phone.Do("tab 2"));
        }
    }
}
