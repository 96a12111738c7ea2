/*
 * Shows the imprint page in a web view. Everything comes from AbstractWebViewView, with
 * ImprintViewModel supplying the title and the URL to load. Like the other screens, it handles
 * orientation, keyboard and screen-size changes itself instead of being recreated.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using MvvmCross.Binding.Droid;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using Mvx = MvvmCross.Platform.Mvx;
using MvvmCross.Core;
using MvvmCross.Binding.BindingContext;
using EvroDex.Core;
using Android.Webkit;
using System.Linq.Expressions;
using Android.Support.V7.Widget.Helper;

namespace EvroDex.UI.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize,
             Theme = "@style/Theme.EvroDex")]
    public class ImprintView :AbstractWebViewView<ImprintViewModel>
    {
    }
}
