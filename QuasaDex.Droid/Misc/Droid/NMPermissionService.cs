using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Droid;
using QuasaDex.Misc.Core;

namespace QuasaDex.Misc.Droid
{
    /// <summary>
    /// Android runtime permissions. A permission that is not granted counts as NotDetermined as
    /// long as asking shows the system prompt, and as Denied once Android no longer prompts (the
    /// user chose "don't ask again"). Android has no way to the settings page from this flow.
    /// </summary>
    public class NMPermissionService : INMPermissionService
    {
        private const int RequestPermissionsRequestCode = 4242;
        private const string PreferencesName = "QuasaDex.Misc.Permissions";

        private readonly IMvxMessenger _messenger;

        private TaskCompletionSource<NMPermissionStatus> _taskCompletionSource;
        private NMPermission _requestedPermission;
        private MvxSubscriptionToken _resultMessageSubscriptionToken;

        public NMPermissionService(IMvxMessenger messenger)
        {
            _messenger = messenger;
        }

        public Task<NMPermissionStatus> GetPermissionStatus(NMPermission permission)
        {
            return Task.FromResult(GetStatus(permission));
        }

        /// <summary>
        /// Completes when the top activity receives the answer; a request made while another one
        /// waits gets the same answer.
        /// </summary>
        public Task<NMPermissionStatus> RequestPermission(NMPermission permission)
        {
            if (_taskCompletionSource != null)
            {
                return _taskCompletionSource.Task;
            }

            _taskCompletionSource = new TaskCompletionSource<NMPermissionStatus>();
            _requestedPermission = permission;
            _resultMessageSubscriptionToken = _messenger.Subscribe<NMRequestPermissionsResultMessage>(OnRequestPermissionsResult);

            // Recorded first: afterwards a missing prompt means the user chose "don't ask again".
            Preferences.Edit().PutBoolean(permission.ToString(), true).Apply();
            ActivityCompat.RequestPermissions(CurrentActivity, new[] { AndroidPermissionFor(permission) }, RequestPermissionsRequestCode);

            return _taskCompletionSource.Task;
        }

        public bool CanOpenSystemSettings()
        {
            return false;
        }

        public void OpenSystemSettings()
        {
            throw new NotSupportedException("The permission flow on Android does not open the system settings.");
        }

        private void OnRequestPermissionsResult(NMRequestPermissionsResultMessage message)
        {
            if (message.RequestCode != RequestPermissionsRequestCode)
            {
                return;
            }

            var taskCompletionSource = _taskCompletionSource;
            _messenger.Unsubscribe<NMRequestPermissionsResultMessage>(_resultMessageSubscriptionToken);
            _resultMessageSubscriptionToken = null;
            _taskCompletionSource = null;

            taskCompletionSource.SetResult(GetStatus(_requestedPermission));
        }

        private NMPermissionStatus GetStatus(NMPermission permission)
        {
            string androidPermission = AndroidPermissionFor(permission);

            if (ContextCompat.CheckSelfPermission(Application.Context, androidPermission) == Permission.Granted)
            {
                return NMPermissionStatus.Granted;
            }

            // Once asked, Android wants a rationale shown for as long as it still prompts.
            bool wasRequested = Preferences.GetBoolean(permission.ToString(), false);
            return !wasRequested || ActivityCompat.ShouldShowRequestPermissionRationale(CurrentActivity, androidPermission)
                ? NMPermissionStatus.NotDetermined
                : NMPermissionStatus.Denied;
        }

        /// <summary>
        /// A Bluetooth LE scan finds the devices around, so Android asks for the location.
        /// </summary>
        private static string AndroidPermissionFor(NMPermission permission)
        {
            return Android.Manifest.Permission.AccessCoarseLocation;
        }

        private static ISharedPreferences Preferences => Application.Context.GetSharedPreferences(PreferencesName, FileCreationMode.Private);

        private static Activity CurrentActivity => Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
    }
}
