/*
 * Answers the version query by asking the package manager about the app's own package, looked up
 * again on every read.
 */
using Android.App;
using QuasaDex.Misc.Core.Version;

namespace QuasaDex.Misc.Droid
{
    public class NMVersionService : INMVersionService
    {
        /// <summary>
        /// The version name of the installed package.
        /// </summary>
        public string CurrentVersionString
        {
            get
            {
                var context = Application.Context;
                // Flags 0 asks for just the basic package info, which already includes the version
                // name.
                return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
            }
        }
    }
}
