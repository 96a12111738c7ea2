/*
 * Android side of the sharing service: it opens a mail chooser and reports completion through a
 * Task, and it shares text content as a temporary file through a chooser. SendEmail creates a
 * TaskCompletionSource and subscribes to NMActivityResultMessage. The task completes with true
 * once a message with request code 23 arrives; the subscription and the source are then cleared so
 * another mail can be sent. ShareFile returns nothing, and any exception it meets goes to the
 * exception reporting service instead of being thrown.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Text;
using EvroDex.Core;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using QuasaDex.Core.Droid;
using QuasaDex.Resources.Core;
using Java.IO;
using MvvmCross.Plugins.Messenger;

namespace EvroDex.UI.Droid
{
    public class SharingService : AbstractSharingService
    {
        /// <summary>
        /// Request code passed to StartActivityForResult and checked again in IsCorrectRequestCode.
        /// </summary>
        private const int ActivityResultCodeSendMail = 23;

        private readonly IMvxMessenger _messenger;
        private readonly IExceptionReportingService _exceptionReportingService;

        /// <summary>
        /// Non-null only while a mail is pending, so SendEmail also uses it as its busy flag.
        /// </summary>
        private TaskCompletionSource<bool> _taskCompletionSource;
        private MvxSubscriptionToken _activityResultMessageSubscriptionToken;

        public SharingService(IJsonConverterService jsonConverterService, IMvxMessenger messenger, IExceptionReportingService exceptionReportingService ) : base(jsonConverterService)
        {
            _messenger = messenger;
            _exceptionReportingService = exceptionReportingService;
        }

        private Activity CurrentActivity
        {
            // Resolved on each access, so each use gets the activity that is on top at that
            // moment.
            get { return Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity; }
        }

        public override Task<bool> SendEmail(string recipient, string subject, string body)
        {
            // Only one mail can be pending at a time; a second call before the first result
            // arrives throws.
            if (_taskCompletionSource != null)
            {
                throw new Exception("A TaskCompletionSource already exists.");
            }

            _taskCompletionSource = new TaskCompletionSource<bool>();

            _activityResultMessageSubscriptionToken = _messenger.Subscribe<NMActivityResultMessage>(OnActivityResult);

            var validRecipient = new[] { recipient };

            var email = new Intent(Intent.ActionSend, Android.Net.Uri.FromParts("mailto", recipient, null));

            email.SetType("text/html");
            email.PutExtra(Intent.ExtraEmail, validRecipient);
            email.PutExtra(Intent.ExtraSubject, subject);

            // API 24 and later use the FromHtml overload with explicit options; older versions use
            // the single-argument form.
            if ((int)Build.VERSION.SdkInt >= 24)
            {
                email.PutExtra(Intent.ExtraText, Html.FromHtml(body, Android.Text.FromHtmlOptions.ModeLegacy));
            }
            else
            {
                email.PutExtra(Intent.ExtraText, Html.FromHtml(body));
            }

            // The chooser is started for a result, so its return comes back with request code 23.
            CurrentActivity.StartActivityForResult(Intent.CreateChooser(email, NMResources.GetString("SharingServiceMailComposerTitleDroid")), ActivityResultCodeSendMail);

            return _taskCompletionSource.Task;
        }

        private void OnActivityResult(NMActivityResultMessage obj)
        {
            if (_taskCompletionSource == null)
            {
                throw new Exception("TaskCompletionSource is null!");
            }

            // Messages with other request codes are ignored and leave the subscription in place.
            // The matching message completes the task with true without checking the result code.
            if (IsCorrectRequestCode(obj.RequestCode))
            {
                _taskCompletionSource.SetResult(true);

                _messenger.Unsubscribe<NMActivityResultMessage>(_activityResultMessageSubscriptionToken);
                _activityResultMessageSubscriptionToken = null;
                _taskCompletionSource = null;
            }
        }

        private bool IsCorrectRequestCode(int requestCode)
        {
            return requestCode == ActivityResultCodeSendMail;
        }

        public override void ShareFile(string fileName, string content, string extension)
        {
            try
            {
                var tempDir = CurrentActivity.CacheDir;
                var tempFileList = tempDir.ListFiles();

                // Every file in the cache directory whose name ends with the extension, compared
                // without regard to case, is deleted first, which removes earlier shared files of
                // that kind.
                foreach (var tempFile in tempFileList)
                {
                    if (tempFile.Name.EndsWith(extension, StringComparison.CurrentCultureIgnoreCase))
                    {
                        tempFile.Delete();
                    }
                }

                // CreateTempFile uses fileName as the prefix and extension as the suffix, with
                // generated characters in between. Java requires a prefix of at least three
                // characters; a shorter one throws, and that exception is reported below.
                var file = Java.IO.File.CreateTempFile(fileName, extension);

                FileWriter writer = null;

                try
                {
                    writer = new FileWriter(file);
                    writer.Write(content);
                }
                finally
                {
                    if (writer != null)
                    {
                        // Errors while closing are ignored so they cannot hide an error from
                        // Write.
                        try { writer.Close(); } catch { }
                    }
                }

                // A content URI from the FileProvider lets the receiving app read the file; the
                // authority must match a provider declared for the app.
                var contentUri = FileProvider.GetUriForFile(CurrentActivity, "com.example.configurator", file);

                var emailIntent = new Intent(Intent.ActionSend);
                // Any text type is accepted, so the chooser offers apps that take text files and
                // not only mail apps.
                emailIntent.SetType("text/*");
                emailIntent.PutExtra(Intent.ExtraStream, contentUri);

                CurrentActivity.StartActivity(Intent.CreateChooser(emailIntent, NMResources.GetString("ConfiguredProductViewModelShareTitle")));
            }catch(Exception e)
            {
                _exceptionReportingService.ReportException(e);
            }
        }
    }
}
