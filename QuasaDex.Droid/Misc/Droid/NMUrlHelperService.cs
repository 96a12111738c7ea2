using Android.App;
using Android.Content;
using QuasaDex.Misc.Core.Url;

namespace QuasaDex.Misc.Droid
{
    /// <summary>
    /// Hands URLs to other apps through an ACTION_VIEW intent.
    /// </summary>
    public class NMUrlHelperService : INMUrlHelperService
    {
        public bool CanOpenUrl(string url)
        {
            return CreateViewIntent(url).ResolveActivity(Application.Context.PackageManager) != null;
        }

        public void OpenUrl(string url)
        {
            // Started from the application context, which has no task of its own.
            Application.Context.StartActivity(CreateViewIntent(url).AddFlags(ActivityFlags.NewTask));
        }

        private Intent CreateViewIntent(string url)
        {
            return new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
        }
    }
}
