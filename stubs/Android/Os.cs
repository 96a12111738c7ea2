// The stand-in's own (not an Android API): the phone's side of the Android stand-in. It names the installed
// package and keeps what the app asked of the system (activities to start, dialogs shown), for the host to carry out.
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Android.StandIn
{
    public static class Os
    {
        public static string PackageName { get; set; }
        public static string AssetsDirectory { get; set; }
        public static string DataDirectory { get; set; }

        // Intents the app started, oldest first; RequestCode is -1 for StartActivity.
        public static readonly List<(Context From, Intent Intent, int RequestCode)> StartedActivities = new List<(Context, Intent, int)>();

        // Dialogs on screen, the top one last.
        public static readonly List<Dialog> Dialogs = new List<Dialog>();
    }
}
