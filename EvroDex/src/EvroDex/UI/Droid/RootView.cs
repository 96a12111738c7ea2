/*
 * Main activity that hosts up to five tabbed fragments in a view pager with a bottom tab layout.
 * It also imports a device template when it is opened with a data URI. The presenter checks
 * CanShowRequest for the five tab view models. ShowRequestImmediately then adds each one as a
 * pager page and reapplies tab icons. On creation, a URI in the launching intent is read as text
 * from the content resolver, an HTTP(S) download or a local path. The text is deserialized as a
 * DeviceTemplate, added through the template service and confirmed with an alert. Any exception
 * goes to the exception reporting service.
 */
using System;
using System.IO;
using EvroDex.Core;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Java.IO;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Core.Droid;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;
using Android.Content;

namespace EvroDex.UI.Droid
{
    // SingleTop plus the handled configuration changes mean an orientation change does not
    // recreate the activity. The intent filters route views of .ctx paths from content, file and
    // web URIs here. Each successive path pattern requires one more dot in the path, up to six.
    // The last two filters differ only in the wildcard MIME type, so intents with a type and
    // intents without one can both match.
    [Activity(LaunchMode = LaunchMode.SingleTop,
              ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden,
              Theme = "@style/Theme.EvroDex")]
    [IntentFilter(
        new[] { Android.Content.Intent.ActionView },
        DataScheme = global::Android.Content.ContentResolver.SchemeContent,
        DataMimeType = "application/octet-stream",
        DataPathPattern = ".*\\.ctx",
        Categories = new[] {
            Android.Content.Intent.CategoryDefault })]
    [IntentFilter(new[] { Intent.ActionView },
                    DataMimeType = "*/*",
                    DataSchemes = new[] { "file", "content", "http", "https" },
                    DataPathPatterns = new[] {
                ".*\\.ctx",
                ".*\\..*\\.ctx",
                ".*\\..*\\..*\\.ctx",
                ".*\\..*\\..*\\..*\\.ctx",
                ".*\\..*\\..*\\..*\\..*\\.ctx",
                ".*\\..*\\..*\\..*\\..*\\..*\\.ctx"
            },
                    DataHost = "*",
                    Categories = new[] {
                Intent.CategoryOpenable,
                Intent.CategoryDefault,
                Intent.CategoryBrowsable
            })]
    [IntentFilter(new[] { Intent.ActionView },
                    DataSchemes = new[] { "file", "content", "http", "https" },
                    DataPathPatterns = new[] {
                ".*\\.ctx",
                ".*\\..*\\.ctx",
                ".*\\..*\\..*\\.ctx",
                ".*\\..*\\..*\\..*\\.ctx",
                ".*\\..*\\..*\\..*\\..*\\.ctx",
                ".*\\..*\\..*\\..*\\..*\\..*\\.ctx"
            },
                    DataHost = "*",
                    Categories = new[] {
                Intent.CategoryOpenable,
                Intent.CategoryDefault,
                Intent.CategoryBrowsable
            })]
    public class RootView : EvroDexActivity<RootViewModel>
    {
        // Pager, tab strip and adapter are created in OnCreate and used by every later method, so
        // none may run before it.
        ViewPager _viewPager;
        TabLayout _tabLayout;
        RootViewPagerAdapter _pagerAdapter;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.RootView);

            _tabLayout = FindViewById<TabLayout>(Resource.Id.RootView_TabLayout_Bottom);
            _pagerAdapter = new RootViewPagerAdapter(SupportFragmentManager);
            _viewPager = FindViewById<ViewPager>(Resource.Id.RootView_ViewPager);
            // Keeps up to five pages on each side alive; with the five-page cap, no tab fragment
            // is destroyed when switching tabs.
            _viewPager.OffscreenPageLimit = 5;
            _viewPager.Adapter = _pagerAdapter;
            // Tabs are generated from the adapter's pages, so icons are set separately afterwards.
            _tabLayout.SetupWithViewPager(_viewPager);

            // Runs after the pager is set up, so a failed import still leaves a working UI.
            ImportDeviceTemplateFromIntentIfNecessary();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Reapplied on resume so every existing tab has its icon.
            SetUpTabLayoutIcons();
        }

        public override bool CanShowRequest(MvxViewModelRequest request)
        {
            Type viewModelType = request.ViewModelType;
            // Only the five tab view models are accepted; any other request is left to other
            // hosts.
            return viewModelType == typeof(ProductsRootViewModel)
            || viewModelType == typeof(DevicesViewModel)
            || viewModelType == typeof(SpecificationViewModel)
            || viewModelType == typeof(ShopViewModel)
            || viewModelType == typeof(MoreViewModel);
        }

        public override void ShowRequestImmediately(MvxViewModelRequest request, global::Android.Support.V4.App.Fragment fragment)
        {
            // Caps the pager at five pages; further requests are dropped without error.
            if (_pagerAdapter.Count >= 5)
            {
                return;
            }

            _pagerAdapter.AddPageForRequest(request, fragment, null);
            SetUpTabLayoutIcons();
        }

#region Private

        void SetUpTabLayoutIcons()
        {
            // IconResources is indexed by tab position, so it needs at least TabCount entries.
            for (int i = 0; i < _tabLayout.TabCount; i++)
            {
                _tabLayout.GetTabAt(i).SetIcon(_pagerAdapter.IconResources[i]);
            }
        }

        void ImportDeviceTemplateFromIntentIfNecessary()
        {
            // Launches without data, such as from the launcher, skip importing entirely.
            if (Intent.Data != null)
            {
                try
                {
                    var buffReader = GetBufferedReader(Intent.Data);
                    var content = GetContentFromBufferedReader(buffReader);
                    var jsonService = Mvx.Resolve<IJsonConverterService>();
                    var deviceTemplate = jsonService.Deserialize<DeviceTemplate>(content);

                    var deviceTemplateProcessService = Mvx.Resolve<IDeviceTemplateProcessService>();
                    deviceTemplateProcessService.AddDeviceTemplate(deviceTemplate);

                    var alertService = Mvx.Resolve<INMAlertService>();
                    // The alert title is the imported template's name.
                    alertService.ShowInfoAlert(deviceTemplate.Name, NMResources.GetString("ConfiguredProductViewModelDeviceTemplateImportetAlertMessage"), "OK");
                }
                catch (Exception e)
                {
                    // A failure at any step, from reading through parsing to adding, is reported
                    // and no alert is shown; the activity continues normally.
                    var exceptionReportingService = Mvx.Resolve<IExceptionReportingService>();
                    exceptionReportingService.ReportException(e);
                }
            }

        }

        // Content URIs have no usable file path, so they are opened through the content resolver's
        // file descriptor; http and https URIs are downloaded on a worker thread, since network
        // access is not allowed on the main thread; any other scheme is read as a local file from the URI path.
        BufferedReader GetBufferedReader(Android.Net.Uri uri)
        {
            Reader reader = null;

            if (string.Equals(ContentResolver.SchemeContent, uri.Scheme, StringComparison.OrdinalIgnoreCase))
            {
                // Need to get resolved content
                ParcelFileDescriptor parcelFileDescriptor = Application.ContentResolver.OpenFileDescriptor(uri, "r");
                Java.IO.FileDescriptor fileDescriptor = parcelFileDescriptor.FileDescriptor;
                reader = new FileReader(fileDescriptor);
            }
            else if (string.Equals("http", uri.Scheme, StringComparison.OrdinalIgnoreCase)
                     || string.Equals("https", uri.Scheme, StringComparison.OrdinalIgnoreCase))
            {
                // GetResult blocks until the download finishes and rethrows its exception directly
                // rather than wrapped in an AggregateException.
                byte[] data = System.Threading.Tasks.Task.Run(() =>
                {
                    using (var client = new System.Net.WebClient())
                    {
                        return client.DownloadData(uri.ToString());
                    }
                }).GetAwaiter().GetResult();
                // The downloaded bytes are decoded with the platform's default charset.
                reader = new InputStreamReader(new ByteArrayInputStream(data));
            }
            else
            {
                Java.IO.File f = new Java.IO.File(uri.Path);
                reader = new FileReader(f);
            }

            return new BufferedReader(reader);
        }

        // The loop starts with an empty line, so the result begins with an extra newline, and
        // every line read gets a trailing newline. For content "a\nb", the empty string then "a"
        // and "b" are appended, giving "\na\nb\n"; the null from ReadLine ends the loop.
        string GetContentFromBufferedReader(BufferedReader buffReader)
        {
            try
            {
                var stringBuilder = new System.Text.StringBuilder();

                for (var line = ""; line != null; line = buffReader.ReadLine())
                {
                    stringBuilder.Append(line);
                    stringBuilder.Append("\n");
                }

                return stringBuilder.ToString();
            }
            finally
            {
                // A failure while closing is swallowed so it cannot replace the returned text or
                // an exception already in flight.
                try
                {
                    buffReader.Close();
                }
                catch (Exception)
                {

                }
            }
        }
#endregion 
    }
}
