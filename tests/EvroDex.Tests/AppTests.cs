using System.Globalization;
using System.Text;
using EvroDex.Core;
using EvroDex.Shared;
using EvroDex.UI.Droid;
using Android.Views;
using Host;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using QuasaDex.Iodd;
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
