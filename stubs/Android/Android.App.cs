// Stand-in for Mono.Android (Android.App): only the members EvroDex calls. Activities, fragments and dialogs keep
// their state and have Android's overridable lifecycle methods; running that lifecycle (creating an activity from an
// intent, running fragment transactions, pressing a dialog's buttons) is not done here yet.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataHost { get; set; }
        public string DataMimeType { get; set; }
        public string DataPathPattern { get; set; }
        public string[] DataPathPatterns { get; set; }
        public string DataScheme { get; set; }
        public string[] DataSchemes { get; set; }
    }

    public enum Result { Canceled = 0, Ok = -1 }

    public class Application : Context
    {
        internal static Application current;

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { current = this; }

        public static Context Context => current;

        public virtual void OnCreate() { }
    }

    public class Activity : Context
    {
        Window window;
        MenuInflater menuInflater;
        FragmentManager fragmentManager;
        internal View content;

        public Application Application => Android.App.Application.current;
        public FragmentManager FragmentManager => fragmentManager ?? (fragmentManager = new FragmentManager(this));
        public Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }
        public MenuInflater MenuInflater => menuInflater ?? (menuInflater = new MenuInflater(this));
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public string Title { get; set; }
        public Window Window => window ?? (window = new Window());

        public View FindViewById(int id) => content?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public virtual void SetContentView(int layoutResID) => SetContentView(((LayoutInflater)GetSystemService(LayoutInflaterService)).Inflate(layoutResID, null));

        public virtual void SetContentView(View view)
        {
            if (content != null) content.window = null;
            content = view;
            view.window = Window;
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode) => Os.StartedActivities.Add((this, intent, requestCode));

        public virtual void Finish() => IsFinishing = true;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual void OnAttachFragment(Fragment fragment) { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
    }

    public class Fragment : Java.Lang.Object
    {
        internal FragmentManager manager;

        public Activity Activity { get; internal set; }
        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState) { }
    }

    // The fragments added to an activity.
    public class FragmentManager : Java.Lang.Object
    {
        internal readonly Activity activity;
        internal readonly List<Fragment> added = new List<Fragment>();
        internal FragmentManager(Activity activity) { this.activity = activity; }
    }

    public class DialogFragment : Fragment
    {
        Dialog dialog;
        bool dismissed;

        // Set when the fragment creates its dialog; the dialog's dismissal reaches OnDismiss.
        internal Dialog Dialog
        {
            get => dialog;
            set
            {
                dialog = value;
                value.dismissed += (sender, e) => OnDismiss(value);
            }
        }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public virtual void OnDismiss(IDialogInterface dialog) => Dismiss();

        public void Dismiss()
        {
            if (dismissed) return;
            dismissed = true;
            Dialog?.Dismiss();
            manager?.added.Remove(this);
        }

        public void Show(FragmentManager manager, string tag)
        {
            dismissed = false;
            Tag = tag;
            this.manager = manager;
            manager.added.Add(this);
        }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        bool created;
        internal View content;
        internal string title;
        internal bool cancelable = true;
        internal IDialogInterfaceOnCancelListener cancelListener;
        internal event EventHandler dismissed;

        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public bool IsShowing { get; private set; }
        public Window Window { get; } = new Window();

        public event EventHandler CancelEvent;

        public void SetTitle(string title) => this.title = title;

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public void Show()
        {
            if (IsShowing) return;
            if (!created)
            {
                created = true;
                OnCreate(null);
            }
            IsShowing = true;
            if (content != null) content.window = Window;
            Os.Dialogs.Add(this);
        }

        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            if (content != null) content.window = null;
            Os.Dialogs.Remove(this);
            dismissed?.Invoke(this, EventArgs.Empty);
        }

        public void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            cancelListener?.OnCancel(this);
            Dismiss();
        }
    }

    public class DatePickerDialog : Dialog
    {
        internal readonly IOnDateSetListener listener;

        // month is 0-based, as in Android.
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context)
        {
            this.listener = listener;
            content = new DatePicker(context) { year = year, month = month, dayOfMonth = dayOfMonth };
        }

        public interface IOnDateSetListener
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    public class TimePickerDialog : Dialog
    {
        internal readonly IOnTimeSetListener listener;
        internal readonly bool is24HourView;

        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            this.listener = listener;
            this.is24HourView = is24HourView;
            content = new TimePicker(context) { hour = hourOfDay, minute = minute };
        }

        public interface IOnTimeSetListener
        {
            void OnTimeSet(TimePicker view, int hourOfDay, int minute);
        }
    }
}
