// Stand-in for Mono.Android (Android.App): only the members EvroDex calls. An activity's lifecycle is run by
// Android.StandIn.Os (the activity manager) through the Perform* steps below, which also move the activity's
// fragments; a dialog builds its window (message, list, custom view, buttons) when first shown.
using System;
using System.Collections.Generic;
using System.Linq;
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
        internal const int Created = 1, Started = 2, Resumed = 3, Destroyed = 4;   // paused is started, stopped is created
        internal int state;
        internal ActivityRecord record;
        internal Views.Menu menu;   // the options menu, made when the activity first shows
        bool shown;

        public Activity()
        {
            Window = new Window(this);
            FragmentManager = new FragmentManager(this);
        }

        public Application Application => Android.App.Application.current;
        public FragmentManager FragmentManager { get; }
        public Intent Intent { get; set; }
        public bool IsFinishing { get; internal set; }
        public LayoutInflater LayoutInflater => (LayoutInflater)GetSystemService(LayoutInflaterService);
        public MenuInflater MenuInflater => new MenuInflater(this);
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public string Title { get; set; }
        public Window Window { get; }

        public View FindViewById(int id) => Window.decor.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));
        public virtual void SetContentView(View view) => Window.SetContent(view);

        public override void StartActivity(Intent intent) => StartActivityForResult(intent, -1);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => Os.StartActivity(this, intent, requestCode);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        public void SetResult(Result resultCode, Intent data)
        {
            // Before Attach has given the activity a record, the result is dropped here; Android
            // stores it on the activity at any time.
            if (record == null) return;
            record.resultCode = resultCode;
            record.resultData = data;
        }

        public virtual void Finish()
        {
            if (record != null) Os.Finish(record);
            else IsFinishing = true;
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual void OnAttachFragment(Fragment fragment) { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        // Android's ActivityThread: the activity attached to its task record, its window styled by its theme.
        internal void Attach(ActivityRecord record)
        {
            this.record = record;
            Intent = record.Intent;
            var (floating, translucent) = record.windowFlags;
            Window.WindowStyle.values[4] = floating;      // R.styleable.Window_windowIsFloating
            Window.WindowStyle.values[5] = translucent;   // R.styleable.Window_windowIsTranslucent
        }

        // The framework's fragments follow: created with it, started, resumed; and back down.
        internal void PerformCreate()
        {
            state = Created;
            // The saved state is always null here, even for a re-created activity, where Android
            // passes the bundle it saved.
            OnCreate(null);
            FragmentManager.Dispatch(2);
        }

        internal void PerformStart()
        {
            if (state >= Started) return;
            state = Started;
            OnStart();
            FragmentManager.Dispatch(3);
        }

        // The first time, Android's makeVisible: the window is attached and the options menu made.
        internal void PerformResume()
        {
            state = Resumed;
            OnResume();
            OnPostResume();
            FragmentManager.Dispatch(4);
            if (shown) return;
            shown = true;
            Window.Attach();
            menu = new Views.Menu();
            if (!OnCreateOptionsMenu(menu)) menu.items.Clear();
        }

        internal void PerformPause()
        {
            if (state != Resumed) return;
            FragmentManager.Dispatch(3);
            state = Started;
            OnPause();
        }

        internal void PerformStop()
        {
            PerformPause();
            if (state != Started) return;
            FragmentManager.Dispatch(2);
            state = Created;
            OnStop();
        }

        // Its window and dialogs go (Android removes the windows a destroyed activity leaves).
        internal void PerformDestroy()
        {
            PerformStop();
            FragmentManager.Dispatch(0);
            state = Destroyed;
            OnDestroy();
            Window.Detach();
            foreach (var dialog in Os.DialogsOf(record)) dialog.Remove();
        }

        internal void DispatchActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
        internal void DispatchNewIntent(Intent intent) => OnNewIntent(intent);
    }

    public class Fragment : Java.Lang.Object
    {
        internal int state;   // 0 initializing, 1 created, 2 activity created, 3 started, 4 resumed

        public Activity Activity { get; internal set; }
        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        // The view step; a framework fragment here has no container (only dialog fragments are shown).
        internal virtual void CreateView() => OnCreateView(Activity.LayoutInflater, null, null);
        internal virtual void Started() { }
        internal virtual void ViewDestroyed() { }
    }

    // The framework fragments of an activity, moved with it through the states (Android's FragmentManager).
    public class FragmentManager : Java.Lang.Object
    {
        readonly Activity activity;
        readonly List<Fragment> added = new List<Fragment>();
        int state;
        internal FragmentManager(Activity activity) { this.activity = activity; }

        internal void Dispatch(int newState)
        {
            state = newState;
            foreach (var fragment in added.ToList()) Move(fragment, newState);
        }

        internal void Add(Fragment fragment)
        {
            added.Add(fragment);
            Move(fragment, state);
        }

        internal void Remove(Fragment fragment)
        {
            if (added.Remove(fragment)) Move(fragment, 0);
        }

        void Move(Fragment fragment, int target)
        {
            while (fragment.state < target)
                switch (fragment.state++)
                {
                    case 0:
                        fragment.Activity = activity;
                        activity.OnAttachFragment(fragment);
                        fragment.OnCreate(null);
                        break;
                    case 1: fragment.CreateView(); break;
                    case 2: fragment.Started(); break;
                }
            while (fragment.state > target)
                switch (fragment.state--)
                {
                    case 2: fragment.ViewDestroyed(); break;
                    case 1: fragment.Activity = null; break;
                }
        }
    }

    // Its dialog (OnCreateDialog, its view the content if OnCreateView gives one) shows while the fragment is
    // started; dismissing the dialog removes the fragment, as Android's DialogFragment does.
    public class DialogFragment : Fragment
    {
        FragmentManager manager;
        bool dismissed, viewDestroyed;

        internal Dialog Dialog { get; private set; }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            if (!viewDestroyed) Dismiss();
        }

        // Added with the next message, as a committed transaction is.
        public void Show(FragmentManager manager, string tag)
        {
            dismissed = viewDestroyed = false;
            Tag = tag;
            this.manager = manager;
            Os.Post(() => manager.Add(this));
        }

        public void Dismiss()
        {
            if (dismissed) return;
            dismissed = viewDestroyed = true;
            Dialog?.Dismiss();
            Os.Post(() => manager?.Remove(this));
        }

        internal override void CreateView()
        {
            var dialog = Dialog = OnCreateDialog(null);
            if (OnCreateView(Activity.LayoutInflater, null, null) is View view) dialog.content = view;
            dialog.dismissed += () => OnDismiss(dialog);
        }

        internal override void Started() => Dialog.Show();

        internal override void ViewDestroyed()
        {
            viewDestroyed = true;
            Dialog.Dismiss();
            Dialog = null;
        }
    }

    // A dialog window: title, message, a list of items (tapped: the handler, then dismissed; single-choice: the
    // item checked, the dialog stays), a custom view and the buttons (tapped: the handler, then dismissed; a
    // button with no text is gone).
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        bool created;
        internal string title, message;
        internal View content;
        internal string[] items;
        internal int checkedItem = -1;
        internal bool singleChoice;
        internal Action<int> itemClick;
        internal ViewGroup list;
        internal readonly string[] buttonTexts = new string[2];   // positive, negative
        internal readonly Action[] buttonClicks = new Action[2];
        internal readonly Button[] buttons = new Button[2];
        internal bool cancelable = true, canceled;
        internal IDialogInterfaceOnCancelListener cancelListener;
        internal event Action dismissed;

        public Dialog(Context context)
        {
            Context = context;
            Window = new Window(context);
        }

        public Context Context { get; }
        public bool IsShowing { get; private set; }
        public Window Window { get; }

        public event EventHandler CancelEvent;

        /// <summary>
        /// The title is stored, but Show never adds it to the panel, so it is not displayed;
        /// Android's dialog shows its title.
        /// </summary>
        public void SetTitle(string title) => this.title = title;

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public void Show()
        {
            if (IsShowing) return;
            if (!created)
            {
                created = true;
                OnCreate(null);
                var panel = new LinearLayout(Context);
                if (message != null) panel.AddView(new TextView(Context) { Text = message });
                if (items != null)
                {
                    panel.AddView(list = new LinearLayout(Context));
                    for (int i = 0; i < items.Length; i++)
                    {
                        int which = i;
                        var row = singleChoice ? new CheckedTextView(Context) { Checked = i == checkedItem } : new TextView(Context);
                        row.Text = items[i];
                        row.Click += (sender, e) =>
                        {
                            for (int r = 0; singleChoice && r < list.ChildCount; r++) ((CheckedTextView)list.GetChildAt(r)).Checked = r == which;
                            itemClick?.Invoke(which);
                            if (!singleChoice) Dismiss();
                        };
                        list.AddView(row);
                    }
                }
                if (content != null) panel.AddView(content);
                for (int i = buttons.Length - 1; i >= 0; i--)
                {
                    var click = buttonClicks[i];
                    var button = buttons[i] = new Button(Context) { Text = buttonTexts[i], Visibility = string.IsNullOrEmpty(buttonTexts[i]) ? ViewStates.Gone : ViewStates.Visible };
                    button.Click += (sender, e) =>
                    {
                        click?.Invoke();
                        Dismiss();
                    };
                    panel.AddView(button);
                }
                Window.SetContent(panel);
            }
            IsShowing = true;
            Window.Attach();
            Os.Dialogs.Add(this);
        }

        public void Dismiss()
        {
            if (!IsShowing) return;
            Remove();
            dismissed?.Invoke();
        }

        // Its cancel listeners once, then dismissed.
        public void Cancel()
        {
            if (!canceled)
            {
                canceled = true;
                CancelEvent?.Invoke(this, EventArgs.Empty);
                cancelListener?.OnCancel(this);
            }
            Dismiss();
        }

        internal void Remove()
        {
            IsShowing = false;
            Window.Detach();
            Os.Dialogs.Remove(this);
        }
    }

    // OK reports the picker's date to the listener; Cancel cancels.
    public class DatePickerDialog : Dialog
    {
        // month is 0-based, as in Android.
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context)
        {
            var picker = new DatePicker(context) { year = year, month = month, dayOfMonth = dayOfMonth };
            content = picker;
            // The button texts are fixed English strings here; Android takes them from its
            // localized resources.
            buttonTexts[0] = "OK";
            buttonClicks[0] = () => listener?.OnDateSet(picker, picker.year, picker.month, picker.dayOfMonth);
            buttonTexts[1] = "Cancel";
            buttonClicks[1] = Cancel;
        }

        public interface IOnDateSetListener
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    public class TimePickerDialog : Dialog
    {
        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            // is24HourView is ignored here; Android uses it to choose between a 12-hour and a
            // 24-hour picker.
            var picker = new TimePicker(context) { hour = hourOfDay, minute = minute };
            content = picker;
            buttonTexts[0] = "OK";
            buttonClicks[0] = () => listener?.OnTimeSet(picker, picker.hour, picker.minute);
            buttonTexts[1] = "Cancel";
            buttonClicks[1] = Cancel;
        }

        public interface IOnTimeSetListener
        {
            void OnTimeSet(TimePicker view, int hourOfDay, int minute);
        }
    }
}
