/*
 * Launcher activity that shows the splash layout while MvvmCross starts. NoHistory keeps it off
 * the back stack once it navigates onward.
 */
using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;
using Android.Content.PM;

namespace EvroDex.UI.Droid
{
    [Activity(MainLauncher = true, Theme = "@style/Theme.EvroDex.Splash", NoHistory = true)]
    public class SplashScreenView : MvxSplashScreenActivity
    {
        public SplashScreenView()
            : base(Resource.Layout.SplashScreen)
        {

        }
    }
}
