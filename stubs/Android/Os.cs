// The stand-in's own (not an Android API): the phone's side of the Android stand-in. It names the installed
// package and its folders, runs the main thread's message queue, keeps the task (the app's activities, another
// app's screen or the permission prompt over them) and runs the activities' lifecycles as Android's activity
// manager does, and keeps what the system holds for the app (preferences, permissions, the configuration, the
// dialogs on screen). The host (stubs/Host) sets it up, pumps the queue and acts on it as the person does.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;

[assembly: InternalsVisibleTo("Host")]

namespace Android.StandIn
{
    public static partial class Os
    {
        public static string PackageName { get; set; }
        public static string AssetsDirectory { get; set; }
        public static string DataDirectory { get; set; }

        // The app's res folder (layout/, menu/, values/, drawable/ ...), as EvroDex/Resources holds it.
        public static string ResourcesDirectory { get; set; }

        // The package's version name (the manifest's android:versionName, as the host reads it).
        public static string VersionName { get; set; }

        // The phone's configuration; SmallestScreenWidthDp is 0 (undefined, as in Android) until the host sets it.
        public static Configuration Configuration { get; } = new Configuration();

        // The main thread's queue: lifecycle steps, posted work and await continuations run from it.
        public static MainLooper Looper { get; } = new MainLooper();

        // The app's assembly once started: its [Application] and [Activity] classes and its Resource ids.
        internal static Assembly App;

        static readonly List<ActivityRecord> task = new List<ActivityRecord>();
        static bool updatePosted;

        // The task, the top screen last (finishing ones included until they are destroyed).
        public static IReadOnlyList<ActivityRecord> Task => task;

        public static ActivityRecord Top => task.LastOrDefault(r => !r.finishing);

        // Dialogs on screen, the top one last (each belongs to the activity it was made with).
        public static readonly List<Dialog> Dialogs = new List<Dialog>();

        // Shared preferences by name, values by key; in memory, for the phone's life.
        public static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, object>> Preferences = new ConcurrentDictionary<string, ConcurrentDictionary<string, object>>();

        // Runtime permissions granted, and those the user denied (true when with "don't ask again").
        public static readonly HashSet<string> GrantedPermissions = new HashSet<string>();
        public static readonly Dictionary<string, bool> DeniedPermissions = new Dictionary<string, bool>();

        // The permission prompt waiting for the user (Android shows one request at a time); null when none.
        public static (Activity Activity, string[] Permissions, int RequestCode)? PermissionRequest =>
            PermissionPrompt is ActivityRecord r ? (r.resultTo?.Activity, r.Permissions, r.requestCode) : null;

        static ActivityRecord PermissionPrompt => task.LastOrDefault(r => r.Permissions != null && !r.finishing);

        // A tap on the app's icon: Android starts the app's process if it does not run (its [Application] class is
        // created and its OnCreate runs), then the launcher activity ([Activity(MainLauncher = true)]) in a new task.
        // A task left by an earlier start is finished first. Runs on the main thread. With a URI, another app opens
        // it: a VIEW intent on it starts the activity whose intent filter takes VIEW instead.
        public static void Start(Assembly app, Net.Uri view = null)
        {
            App = app;
            if (Application.current == null)
                ((Application)Create(app.GetTypes().Single(t => t.IsDefined(typeof(ApplicationAttribute), false)))).OnCreate();
            foreach (var record in task) Finish(record);
            var launcher = app.GetTypes().Single(t => view == null ? t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true : t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(Intent.ActionView)));
            StartActivity(Application.Context, new Intent(Application.Context, launcher) { Action = view == null ? "android.intent.action.MAIN" : Intent.ActionView, Data = view, Flags = ActivityFlags.NewTask }, -1);
        }

        // Through the parameterless constructor, else the one Android's runtime uses, (IntPtr, JniHandleOwnership).
        internal static object Create(Type type)
        {
            var constructor = type.GetConstructor(Type.EmptyTypes);
            return constructor != null ? constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, null, null)
                : type.GetConstructor(new[] { typeof(IntPtr), typeof(JniHandleOwnership) }).Invoke(BindingFlags.DoNotWrapExceptions, null, new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
        }

        // An explicit intent starts the app's activity: FLAG_ACTIVITY_CLEAR_TOP finishes those above an instance of
        // it (and that instance too unless it is singleTop, which gets the intent in OnNewIntent), a singleTop
        // activity on top gets the intent likewise. An implicit intent that another app handles shows that app's
        // screen (the host prints what it opens). From a context that is no activity FLAG_ACTIVITY_NEW_TASK is needed.
        internal static void StartActivity(Context from, Intent intent, int requestCode)
        {
            if (!(from is Activity) && (intent.Flags & ActivityFlags.NewTask) == 0)
                throw new Util.AndroidRuntimeException("Calling startActivity() from outside of an Activity context requires the FLAG_ACTIVITY_NEW_TASK flag. Is this really what you want?");
            var type = intent.ComponentType;
            ActivityRecord record;
            if (type != null)
            {
                var attribute = type.IsSubclassOf(typeof(Activity)) ? type.GetCustomAttribute<ActivityAttribute>(false) : null;
                if (attribute == null)
                    throw new ActivityNotFoundException("Unable to find explicit activity class {" + type.FullName + "}; have you declared this activity in your AndroidManifest.xml?");
                bool singleTop = attribute.LaunchMode == LaunchMode.SingleTop;
                int existing = task.FindLastIndex(r => !r.finishing && r.type == type);
                if ((intent.Flags & ActivityFlags.ClearTop) != 0 && existing >= 0)
                {
                    foreach (var above in task.Skip(existing + 1).ToList()) Finish(above);
                    if (singleTop)
                    {
                        NewIntent(task[existing], intent);
                        return;
                    }
                    Finish(task[existing]);
                }
                else if (singleTop && Top?.type == type)
                {
                    NewIntent(Top, intent);
                    return;
                }
                var windowFlags = Resources.Package.WindowFlags(attribute.Theme);
                record = new ActivityRecord(type, intent) { noHistory = attribute.NoHistory, windowFlags = windowFlags, translucent = windowFlags.Floating || windowFlags.Translucent };
            }
            else if (intent.ResolveActivity(from.PackageManager) != null)
                record = new ActivityRecord(null, intent) { translucent = intent.Action == Intent.ActionChooser };
            else
                throw new ActivityNotFoundException("No Activity found to handle " + intent);
            if (requestCode >= 0 && from is Activity activity && activity.record != null)
            {
                record.resultTo = activity.record;
                record.requestCode = requestCode;
                record.deliver = a => a.DispatchActivityResult(requestCode, record.resultCode, record.resultData);
            }
            task.Add(record);
            PostUpdate();
        }

        static void NewIntent(ActivityRecord record, Intent intent)
        {
            record.pending.Add(() => record.Activity?.DispatchNewIntent(intent));
            PostUpdate();
        }

        // Its result (if it was started for one) goes to the activity that asked, before that one resumes.
        internal static void Finish(ActivityRecord record)
        {
            if (record.finishing) return;
            record.finishing = true;
            if (record.Activity != null) record.Activity.IsFinishing = true;
            if (record.resultTo != null && record.deliver != null)
                record.resultTo.pending.Add(() => record.deliver(record.resultTo.Activity));
            PostUpdate();
        }

        // The prompt Android shows (a translucent screen over the activity, which pauses); with nothing to ask
        // the results come without it.
        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            task.Add(new ActivityRecord(null, null) { Permissions = permissions, requestCode = requestCode, resultTo = activity.record, translucent = true });
            if (!Array.Exists(permissions, Asks)) AnswerPermissionRequest(false);
            PostUpdate();
        }

        // The user's answer to the prompt, for each permission it asks; then the activity gets the results.
        public static void AnswerPermissionRequest(bool grant, bool dontAskAgain = false)
        {
            var record = PermissionPrompt ?? throw new InvalidOperationException("No permission prompt shows");
            foreach (var permission in record.Permissions)
                if (Asks(permission))
                {
                    if (grant) GrantedPermissions.Add(permission);
                    else DeniedPermissions[permission] = dontAskAgain;
                }
            var results = Array.ConvertAll(record.Permissions, p => GrantedPermissions.Contains(p) ? Permission.Granted : Permission.Denied);
            record.deliver = a => a.OnRequestPermissionsResult(record.requestCode, record.Permissions, results);
            Finish(record);
        }

        // Neither granted nor denied with "don't ask again": a request prompts for it.
        internal static bool Asks(string permission) => !GrantedPermissions.Contains(permission) && !(DeniedPermissions.TryGetValue(permission, out bool never) && never);

        // The back key goes to the dialog in front (cancelled when it is cancelable), else to the top screen: the
        // activity's OnBackPressed, another app's screen closes, the permission prompt is denied.
        public static void Back()
        {
            var top = Top;
            if (top == null) return;
            var dialog = DialogsOf(top).LastOrDefault();
            if (dialog != null)
            {
                if (dialog.cancelable) dialog.Cancel();
            }
            else if (top.Permissions != null) AnswerPermissionRequest(false);
            else if (top.Activity == null) Finish(top);
            else top.Activity.OnBackPressed();
        }

        public static IEnumerable<Dialog> DialogsOf(ActivityRecord record) => Dialogs.Where(d => d.Context == record.Activity).ToList();

        internal static void Post(Action action) => Looper.Post(_ => action(), null);

        static void PostUpdate()
        {
            if (updatePosted) return;
            updatePosted = true;
            Post(Update);
        }

        // Android's activity manager, one pass: the resumed activity that is no longer on top pauses, the top one
        // comes up (created the first time, then its results and new intents, then resumed), those below that a
        // full-screen one covers stop (a noHistory one then finishes), the finishing ones are destroyed.
        static void Update()
        {
            updatePosted = false;
            var top = Top;
            foreach (var record in task.ToList())
                if (record != top && record.Activity?.state == Activity.Resumed) record.Activity.PerformPause();
            if (top?.type != null) Bring(top);
            bool covered = false;
            foreach (var record in Enumerable.Reverse(task.ToList()))
            {
                if (record.finishing) continue;
                if (record != top && record.Activity != null)
                {
                    if (covered) record.Activity.PerformStop();
                    else record.Activity.PerformStart();
                    if (covered && record.noHistory) Finish(record);
                }
                covered |= !record.translucent;
            }
            foreach (var record in Enumerable.Reverse(task.Where(r => r.finishing).ToList()))
            {
                record.Activity?.PerformDestroy();
                task.Remove(record);
            }
        }

        static void Bring(ActivityRecord record)
        {
            var activity = record.Activity;
            if (activity == null)
            {
                record.Activity = activity = (Activity)Create(record.type);
                activity.Attach(record);
                activity.PerformCreate();
                if (activity.IsFinishing) return;
            }
            if (activity.state == Activity.Resumed)
            {
                if (record.pending.Count == 0) return;
                activity.PerformPause();
            }
            activity.PerformStart();
            while (record.pending.Count > 0)
            {
                var deliver = record.pending[0];
                record.pending.RemoveAt(0);
                deliver();
            }
            if (!activity.IsFinishing) activity.PerformResume();
        }
    }

    // One screen of the task: an activity of the app (created when it first comes to the top), another app's
    // screen (Activity null, Intent what Android opens) or the permission prompt (Permissions set).
    public sealed class ActivityRecord
    {
        internal readonly Type type;
        internal ActivityRecord resultTo;
        internal int requestCode = -1;
        internal Result resultCode = Result.Canceled;
        internal Intent resultData;
        internal Action<Activity> deliver;
        internal bool finishing, translucent, noHistory;
        internal (bool Floating, bool Translucent) windowFlags;   // of an app activity's theme
        internal readonly List<Action> pending = new List<Action>();   // results and new intents, given before it resumes

        internal ActivityRecord(Type type, Intent intent)
        {
            this.type = type;
            Intent = intent;
        }

        public Activity Activity { get; internal set; }
        public Intent Intent { get; }
        public string[] Permissions { get; internal set; }
    }

    // The main thread's message queue (Android's main Looper with the SynchronizationContext Xamarin installs on
    // it): Post queues from any thread; RunPending, on the thread that pumps it, runs what is queued in order.
    public sealed class MainLooper : SynchronizationContext
    {
        readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();
        readonly AutoResetEvent posted = new AutoResetEvent(false);

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (queue) queue.Enqueue((d, state));
            posted.Set();
        }

        // At once on the main thread; from another thread queued, and waited for.
        public override void Send(SendOrPostCallback d, object state)
        {
            if (Current == this)
            {
                d(state);
                return;
            }
            using var done = new ManualResetEventSlim();
            Exception error = null;
            Post(_ =>
            {
                try { d(state); }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            }, null);
            done.Wait();
            if (error != null) throw new TargetInvocationException(error);
        }

        public override SynchronizationContext CreateCopy() => this;

        // Runs the messages queued, and those they queue, with this as the current context; how many ran.
        public int RunPending()
        {
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                int count = 0;
                while (true)
                {
                    (SendOrPostCallback d, object state) message;
                    lock (queue)
                    {
                        if (queue.Count == 0) return count;
                        message = queue.Dequeue();
                    }
                    message.d(message.state);
                    count++;
                }
            }
            finally { SetSynchronizationContext(previous); }
        }

        // Until a message is posted, or the time is up.
        public void Wait(int milliseconds) => posted.WaitOne(milliseconds);
    }
}
