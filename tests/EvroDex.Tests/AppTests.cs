using System.Globalization;
using System.IO;
using System.Text;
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

        // The configurations file the app writes in its files folder.
        public static string SavedConfigurationsFile()
        {
            return Path.Combine(Os.DataDirectory, "files", "device-templates.json");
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
            string devices = StartedApp.Phone.Do("tab 1");
            Assert.Contains("1 my_products (selected)", devices);
            if (devices.Contains("-- dialog \"Location permission\""))
            {
                StartedApp.Phone.Do("button OK");
                devices = StartedApp.Phone.Do("permission grant");
            }
            Assert.DoesNotContain("Button \"Allow\"", devices);

            Assert.Contains("titleTextView: \"Version\"  SubTitleTextView: \"1.0\"", StartedApp.Phone.Do("tab 2"));
        }
    }
}
