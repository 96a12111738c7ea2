// The stand-in's own (not an Android API): the phone's side of the Android stand-in. It names the installed
// package and keeps what the app asked of the system (activities to start, dialogs shown, permissions), for the host
// to carry out, and what the system keeps for the app (preferences, permissions, the configuration).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.StandIn
{
    public static class Os
    {
        public static string PackageName { get; set; }
        public static string AssetsDirectory { get; set; }
        public static string DataDirectory { get; set; }

        // The package's version name while there is no AndroidManifest.xml beside the assets (the manifest's wins).
        public static string VersionName { get; set; }

        // The phone's configuration; SmallestScreenWidthDp is 0 (undefined, as in Android) until the host sets it.
        public static Configuration Configuration { get; } = new Configuration();

        // Intents the app started, oldest first; RequestCode is -1 for StartActivity.
        public static readonly List<(Context From, Intent Intent, int RequestCode)> StartedActivities = new List<(Context, Intent, int)>();

        // Dialogs on screen, the top one last.
        public static readonly List<Dialog> Dialogs = new List<Dialog>();

        // Shared preferences by name, values by key; in memory, for the app's life.
        public static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, object>> Preferences = new ConcurrentDictionary<string, ConcurrentDictionary<string, object>>();

        // Runtime permissions granted, and those the user denied (true when with "don't ask again").
        public static readonly HashSet<string> GrantedPermissions = new HashSet<string>();
        public static readonly Dictionary<string, bool> DeniedPermissions = new Dictionary<string, bool>();

        // The permission prompt on screen (Android shows one request at a time); null when none.
        public static (Activity Activity, string[] Permissions, int RequestCode)? PermissionRequest { get; internal set; }

        // The user's answer to the prompt, for each permission it asks; then the activity gets the results.
        public static void AnswerPermissionRequest(bool grant, bool dontAskAgain = false)
        {
            var (activity, permissions, requestCode) = PermissionRequest.Value;
            PermissionRequest = null;
            foreach (var permission in permissions)
                if (Asks(permission))
                {
                    if (grant) GrantedPermissions.Add(permission);
                    else DeniedPermissions[permission] = dontAskAgain;
                }
            activity.OnRequestPermissionsResult(requestCode, permissions, Array.ConvertAll(permissions, p => GrantedPermissions.Contains(p) ? Permission.Granted : Permission.Denied));
        }

        // Neither granted nor denied with "don't ask again": a request prompts for it.
        internal static bool Asks(string permission) => !GrantedPermissions.Contains(permission) && !(DeniedPermissions.TryGetValue(permission, out bool never) && never);
    }
}
