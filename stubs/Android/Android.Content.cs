// Stand-in for Mono.Android (Android.Content, Android.Content.PM, Android.Content.Res): only the members EvroDex calls.
// The package (name, assets, data directory) is the one Android.StandIn.Os names; resource values are looked up in
// a table of the app's resources by id (not filled here yet: a lookup finds nothing).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.StandIn;
using Android.Views;
using Android.Views.InputMethods;
using Uri = Android.Net.Uri;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";

        LayoutInflater inflater;

        protected Context() { }
        protected Context(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public AssetManager Assets => AssetManager.Package;
        public ContentResolver ContentResolver => ContentResolver.Instance;
        public PackageManager PackageManager => PackageManager.Package;
        public string PackageName => Os.PackageName;
        public Resources Resources => Resources.Package;

        public Java.IO.File CacheDir
        {
            get
            {
                var cache = Path.Combine(Os.DataDirectory, "cache");
                Directory.CreateDirectory(cache);
                return new Java.IO.File(cache);
            }
        }

        // Null for a service this stand-in does not have, as Android answers for an unknown name.
        public Java.Lang.Object GetSystemService(string name)
        {
            if (name == LayoutInflaterService) return inflater ?? (inflater = new LayoutInflater(this));
            if (name == InputMethodService) return InputMethodManager.Instance;
            return null;
        }

        // The same name gives the same preferences, kept in Os.Preferences.
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(Os.Preferences.GetOrAdd(name, _ => new ConcurrentDictionary<string, object>()));

        // Android starts the activity; here the request is kept for the host, which runs activities.
        public virtual void StartActivity(Intent intent) => Os.StartedActivities.Add((this, intent, -1));
    }

    public enum FileCreationMode { Private = 0 }

    public interface ISharedPreferences
    {
        bool GetBoolean(string key, bool defValue);
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutString(string key, string value);
        void Apply();
    }

    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        readonly ConcurrentDictionary<string, object> values;
        internal SharedPreferences(ConcurrentDictionary<string, object> values) { this.values = values; }

        public bool GetBoolean(string key, bool defValue) => values.TryGetValue(key, out var value) ? (bool)value : defValue;
        public string GetString(string key, string defValue) => values.TryGetValue(key, out var value) ? (string)value : defValue;
        public ISharedPreferencesEditor Edit() => new Editor(values);

        // Edits wait for Apply; a null string removes the key, as in Android.
        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly ConcurrentDictionary<string, object> values;
            readonly Dictionary<string, object> edits = new Dictionary<string, object>();
            internal Editor(ConcurrentDictionary<string, object> values) { this.values = values; }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) { edits[key] = value; return this; }
            public ISharedPreferencesEditor PutString(string key, string value) { edits[key] = value; return this; }

            public void Apply()
            {
                foreach (var edit in edits)
                    if (edit.Value == null) values.TryRemove(edit.Key, out _);
                    else values[edit.Key] = edit.Value;
                edits.Clear();
            }
        }
    }

    [Flags]
    public enum ActivityFlags { ClearTop = 0x4000000, NewTask = 0x10000000 }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public string PackageName { get; }
        public string ClassName { get; }
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        const string ActionChooser = "android.intent.action.CHOOSER";

        Bundle extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Uri uri) : this(action) { Data = uri; }
        public Intent(Context packageContext, System.Type type) { ComponentType = type; }

        public string Action { get; set; }
        public Uri Data { get; set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; set; }

        // The activity class this intent names (Android keeps it as a ComponentName); null for an implicit intent.
        public System.Type ComponentType { get; }

        // A copy, or null when the intent has no extras.
        public Bundle Extras
        {
            get
            {
                if (extras == null) return null;
                var copy = new Bundle();
                copy.PutAll(extras);
                return copy;
            }
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser).Put("android.intent.extra.INTENT", target);
            return title == null ? chooser : chooser.Put("android.intent.extra.TITLE", title);
        }

        // The activity that would run the intent; null when nothing installed handles it. An explicit intent names an
        // activity of the app (a class with [Activity]; its managed name stands for the Java class). The phone's other
        // apps are the host's, which opens http, https, tel and mailto views, sends and choosers: for those Android's
        // answer is its resolver, where the user picks the app. (The app's own intent filters are not matched.)
        public ComponentName ResolveActivity(PackageManager pm)
        {
            if (ComponentType != null)
                return ComponentType.IsSubclassOf(typeof(Android.App.Activity)) && ComponentType.IsDefined(typeof(Android.App.ActivityAttribute), false) ? new ComponentName(Os.PackageName, ComponentType.FullName) : null;
            bool hostOpens = Action == ActionView ? Data?.Scheme is "http" or "https" or "tel" or "mailto" : Action == ActionSend || Action == ActionChooser;
            return hostOpens ? new ComponentName("android", "com.android.internal.app.ResolverActivity") : null;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        // Clears the data, as Android's setType does.
        public Intent SetType(string type)
        {
            Data = null;
            Type = type;
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, Java.Lang.ICharSequence value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);

        Intent Put(string name, object value)
        {
            (extras ?? (extras = new Bundle())).values[name] = value;
            return this;
        }
    }

    public class ContentResolver : Java.Lang.Object
    {
        public const string SchemeContent = "content";
        internal static readonly ContentResolver Instance = new ContentResolver();
        ContentResolver() { }

        // A file URI opens the file; content URIs need a provider, and no other app's provider is installed here.
        public ParcelFileDescriptor OpenFileDescriptor(Uri uri, string mode)
        {
            if (uri.Scheme != "file") throw new FileNotFoundException("No content provider: " + uri);
            var stream = File.Open(uri.Path, FileMode.Open, mode == "r" ? FileAccess.Read : FileAccess.ReadWrite);
            return new ParcelFileDescriptor(new Java.IO.FileDescriptor(stream));
        }
    }

    public enum DialogButtonType { Negative = -2, Positive = -1 }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public interface IDialogInterface
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnCancelListener
    {
        void OnCancel(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { KeyboardHidden = 0x20, Orientation = 0x80, ScreenSize = 0x400 }

    public enum LaunchMode { Multiple = 0, SingleTop = 1 }

    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum PackageInfoFlags { }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
    }

    // Only the app's package is installed here.
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Package = new PackageManager();
        PackageManager() { }

        // The version name is the manifest's (AndroidManifest.xml beside the assets, as 002_EvroDex holds them), or
        // Os.VersionName while there is no manifest.
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != Os.PackageName) throw new NameNotFoundException(packageName);
            var manifest = Path.Combine(Os.AssetsDirectory, "..", "AndroidManifest.xml");
            XNamespace android = "http://schemas.android.com/apk/res/android";
            return new PackageInfo { VersionName = File.Exists(manifest) ? (string)XDocument.Load(manifest).Root.Attribute(android + "versionName") : Os.VersionName };
        }

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }

    public enum ScreenOrientation { Unspecified = -1, Portrait = 1, SensorLandscape = 6 }
}

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Package = new AssetManager();
        AssetManager() { }

        public Stream Open(string fileName) => File.OpenRead(Path.Combine(Os.AssetsDirectory, fileName));
    }

    public class Configuration : Java.Lang.Object
    {
        public int SmallestScreenWidthDp { get; set; }
    }

    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Package = new Resources();

        // Values by id, and ids by "type/name", of the app's resources.
        internal readonly Dictionary<int, object> values = new Dictionary<int, object>();
        internal readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        Resources() { }

        public Configuration Configuration => Os.Configuration;

        public int GetDimensionPixelSize(int id)
        {
            float size = Convert.ToSingle(Value(id));   // pixels
            int pixels = (int)(size >= 0 ? size + 0.5f : size - 0.5f);
            return pixels != 0 || size == 0 ? pixels : Math.Sign(size);
        }

        // 0 when there is no such resource.
        public int GetIdentifier(string name, string defType, string defPackage) => ids.TryGetValue(defType + "/" + name, out var id) ? id : 0;

        public int GetInteger(int id) => Convert.ToInt32(Value(id));

        public string GetString(int id) => Value(id) as string ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));

        internal object Value(int id) => values.TryGetValue(id, out var value) ? value : throw new NotFoundException("Resource ID #0x" + id.ToString("x"));

        public class NotFoundException : Exception
        {
            public NotFoundException(string name) : base(name) { }
        }
    }

    // Attribute values by index; an attribute the style does not set answers the default.
    public class TypedArray : Java.Lang.Object
    {
        internal readonly Dictionary<int, object> values = new Dictionary<int, object>();
        public bool GetBoolean(int index, bool defValue) => values.TryGetValue(index, out var value) ? (bool)value : defValue;
    }
}
