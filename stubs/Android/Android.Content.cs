// Stand-in for Mono.Android (Android.Content, Android.Content.PM, Android.Content.Res): only the members EvroDex calls.
// The package (name, version name, assets, resources, data directory) is the one Android.StandIn.Os names. Resources
// are the app's res folder: the ids are the designer's (the app's Resource class), a name it lacks gets the next free
// id of its type, as aapt would give; values come from values/*.xml (and values-<language>/ over them for the UI
// culture).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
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
            if (name == LayoutInflaterService) return inflater ?? (inflater = LayoutInflater.Create(this));
            if (name == InputMethodService) return InputMethodManager.Instance;
            return null;
        }

        // The same name gives the same preferences, kept in Os.Preferences.
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(Os.Preferences.GetOrAdd(name, _ => new ConcurrentDictionary<string, object>()));

        // Android starts the activity; here the request is kept for the host, which runs activities.
        public virtual void StartActivity(Intent intent) => Os.StartActivity(this, intent, -1);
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
        internal const string ActionChooser = "android.intent.action.CHOOSER";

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
        // apps are the host's, which opens http, https, tel and mailto views, sends, choosers and the system settings:
        // for those Android's answer is its resolver, where the user picks the app. (The app's own intent filters are
        // not matched.)
        public ComponentName ResolveActivity(PackageManager pm)
        {
            if (ComponentType != null)
                return ComponentType.IsSubclassOf(typeof(Android.App.Activity)) && ComponentType.IsDefined(typeof(Android.App.ActivityAttribute), false) ? new ComponentName(Os.PackageName, ComponentType.FullName) : null;
            bool hostOpens = Action == ActionView ? Data?.Scheme is "http" or "https" or "tel" or "mailto" : Action == ActionSend || Action == ActionChooser || Action?.StartsWith("android.settings.") == true;
            return hostOpens ? new ComponentName("android", "com.android.internal.app.ResolverActivity") : null;
        }

        public override string ToString() => "Intent { act=" + Action + " dat=" + Data + " typ=" + Type + " }";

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

    public class ActivityNotFoundException : Util.AndroidRuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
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

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != Os.PackageName) throw new NameNotFoundException(packageName);
            return new PackageInfo { VersionName = Os.VersionName };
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

        readonly object sync = new object();
        Dictionary<string, int> ids;   // by "type/name"
        readonly Dictionary<int, string> names = new Dictionary<int, string>();
        readonly Dictionary<int, (string Type, string Text)> texts = new Dictionary<int, (string, string)>();   // as values/ writes them
        readonly Dictionary<int, object> values = new Dictionary<int, object>();
        readonly Dictionary<string, XElement> styles = new Dictionary<string, XElement>();
        readonly Dictionary<int, string> files = new Dictionary<int, string>();   // of the unqualified folders (layout/, menu/ ...)

        Resources() { }

        public Configuration Configuration => Os.Configuration;

        public int GetDimensionPixelSize(int id)
        {
            float size = Convert.ToSingle(Value(id));   // pixels
            int pixels = (int)(size >= 0 ? size + 0.5f : size - 0.5f);
            return pixels != 0 || size == 0 ? pixels : Math.Sign(size);
        }

        // 0 when there is no such resource. The name may be "type/name" (and "package:type/name").
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            name = name.Substring(name.IndexOf(':') + 1);
            lock (sync) return Ids().TryGetValue(name.Contains('/') ? name : defType + "/" + name, out var id) ? id : 0;
        }

        public int GetInteger(int id) => Convert.ToInt32(Value(id));

        public string GetString(int id) => Value(id) as string ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));

        // A value of values/, references (@type/name) followed: colours as ARGB ints, dimensions in pixels (the
        // phone is mdpi: a dp is a pixel), strings as aapt reads them.
        internal object Value(int id)
        {
            lock (sync)
            {
                Ids();
                if (values.TryGetValue(id, out var value)) return value;
                if (!texts.TryGetValue(id, out var text)) throw new NotFoundException("Resource ID #0x" + id.ToString("x") + (names.TryGetValue(id, out var name) ? " (" + name + ")" : ""));
                var trimmed = text.Text.Trim();
                if (trimmed.StartsWith("@")) value = Value(IdOf(trimmed));
                else if (text.Type == "color")
                {
                    var hex = trimmed.TrimStart('#');
                    if (hex.Length <= 4) hex = string.Concat(hex.Select(c => new string(c, 2)));   // #RGB, #ARGB
                    value = (int)(uint.Parse(hex, NumberStyles.HexNumber) | (hex.Length == 6 ? 0xff000000 : 0));
                }
                else if (text.Type == "dimen")
                {
                    var match = Regex.Match(trimmed, @"^(-?[\d.]+)\s*(dp|dip|sp|px|pt|in|mm)$");
                    value = float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) * match.Groups[2].Value switch { "pt" => 160f / 72, "in" => 160f, "mm" => 160f / 25.4f, _ => 1f };
                }
                else if (text.Type == "integer") value = int.Parse(trimmed, CultureInfo.InvariantCulture);
                else if (text.Type == "bool") value = bool.Parse(trimmed);
                else value = text.Type == "string" ? Text(text.Text) : trimmed;
                return values[id] = value;
            }
        }

        // As aapt reads a string: quoted it is kept as it is, else runs of white space become one space, trimmed;
        // then the escapes (\n, \t, \uXXXX, \c for any other c).
        internal static string Text(string raw)
        {
            var text = raw.Length > 1 && raw.StartsWith("\"") && raw.EndsWith("\"") ? raw.Substring(1, raw.Length - 2) : Regex.Replace(raw, @"\s+", " ").Trim();
            return Regex.Replace(text, @"\\(u[0-9a-fA-F]{4}|.)", m => m.Groups[1].Value switch
            {
                "n" => "\n",
                "t" => "\t",
                var escape when escape.Length == 5 => ((char)Convert.ToInt32(escape.Substring(1), 16)).ToString(),
                var escape => escape
            });
        }

        // An attribute's text: a @string reference, or the text as written.
        internal string ResolveText(string value) => value == null ? null : value.StartsWith("@") ? GetString(IdOf(value)) : Text(value);

        internal bool ResolveBool(string value) => value.StartsWith("@") ? (bool)Value(IdOf(value)) : bool.Parse(value);

        // "@+id/name", "@layout/name" ...: its id, a new one for a name the designer lacks; of Android's own
        // resources only "@android:id/home".
        internal int IdOf(string reference)
        {
            var match = Regex.Match(reference, @"^@\+?(android:)?(\w+)/([\w.]+)$");
            if (!match.Success || match.Groups[1].Success && reference != "@android:id/home") throw new NotFoundException(reference);
            if (match.Groups[1].Success) return Android.Resource.Id.Home;
            lock (sync)
            {
                Ids();
                return Id(match.Groups[2].Value + "/" + match.Groups[3].Value);
            }
        }

        // "type/name", or null.
        internal string NameOf(int id)
        {
            lock (sync)
            {
                Ids();
                return names.TryGetValue(id, out var name) ? name : null;
            }
        }

        // The file of a resource that is a file (res/layout/<name>.xml ...), found by name whatever its case.
        internal string FileOf(int id, string type)
        {
            var name = NameOf(id);
            string file = null;
            if (name != null && name.StartsWith(type + "/"))
                lock (sync) files.TryGetValue(id, out file);
            return file ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x") + (name == null ? "" : " (" + name + "): no file " + name + ".xml"));
        }

        // A theme's windowIsFloating and windowIsTranslucent: set by its items or inherited (from parent= or the
        // style named before its last dot); Android's own themes float when they are dialog themes.
        internal (bool Floating, bool Translucent) WindowFlags(string theme) => (Flag(theme, "windowIsFloating"), Flag(theme, "windowIsTranslucent"));

        bool Flag(string style, string item)
        {
            if (string.IsNullOrEmpty(style)) return false;
            style = style.Replace("@style/", "").Replace("@android:style/", "android:");
            XElement element;
            lock (sync)
            {
                Ids();
                if (!styles.TryGetValue(style, out element)) return item == "windowIsFloating" && style.Contains("Dialog");
            }
            var set = element.Elements("item").FirstOrDefault(i => ((string)i.Attribute("name")).Split(':').Last() == item);
            if (set != null) return ResolveBool(set.Value.Trim());
            return Flag((string)element.Attribute("parent") ?? (style.Contains('.') ? style.Substring(0, style.LastIndexOf('.')) : null), item);
        }

        // Loaded once: the designer's ids (the nested classes of the app's Resource class), then the res folder:
        // each file names a resource of its folder's type (the files of unqualified folders are kept by id), "@+id/"
        // in any XML names an id, values/ files (and values-<qualifiers>/ that suit the phone: the UI language,
        // Android 9) name theirs, in that order.
        Dictionary<string, int> Ids()
        {
            if (ids != null) return ids;
            ids = new Dictionary<string, int>();
            var resource = Os.App.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            foreach (var kind in resource.GetNestedTypes().Where(k => k.Name != "Styleable"))
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)))
                    Add(kind.Name switch { "Attribute" => "attr", "Dimension" => "dimen", "Boolean" => "bool", "Animation" => "anim", _ => kind.Name.ToLowerInvariant() } + "/" + field.Name, (int)field.GetRawConstantValue());
            var language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            foreach (var folder in Directory.GetDirectories(Os.ResourcesDirectory).OrderBy(f => f, StringComparer.Ordinal))
            {
                var qualifiers = Path.GetFileName(folder).Split('-');
                string type = qualifiers[0];
                foreach (var file in Directory.GetFiles(folder))
                {
                    if (type != "values")
                    {
                        int id = Id(type + "/" + Path.GetFileNameWithoutExtension(file), true);
                        if (qualifiers.Length == 1) files[id] = file;
                    }
                    if (Path.GetExtension(file) != ".xml") continue;
                    var document = XDocument.Load(file);
                    foreach (Match match in Regex.Matches(document.ToString(), @"@\+id/([\w.]+)")) Id("id/" + match.Groups[1].Value);
                    if (type != "values" || !qualifiers.Skip(1).All(q => q == language || Regex.IsMatch(q, "^v([1-9]|1[0-9]|2[0-8])$"))) continue;
                    foreach (var element in document.Root.Elements())
                    {
                        string kind = element.Name.LocalName == "item" ? (string)element.Attribute("type") : element.Name.LocalName;
                        if (kind == "style") styles[(string)element.Attribute("name")] = element;
                        else if (kind != "declare-styleable") texts[Id(kind + "/" + (string)element.Attribute("name"))] = (kind, element.Value);
                    }
                }
            }
            return ids;
        }

        // The designer's id, else the next free one of the type (of a new type after the others).
        int Id(string key, bool anyCase = false)
        {
            if (ids.TryGetValue(key, out int id)) return id;
            if (anyCase && ids.Keys.FirstOrDefault(k => string.Equals(k, key, StringComparison.OrdinalIgnoreCase)) is string known) return ids[known];
            var type = key.Substring(0, key.IndexOf('/') + 1);
            var same = ids.Where(e => e.Key.StartsWith(type)).Select(e => e.Value).DefaultIfEmpty(0).Max();
            id = same != 0 ? same + 1 : 0x7f000000 | (ids.Values.Select(v => v >> 16 & 0xff).DefaultIfEmpty(0).Max() + 1) << 16;
            Add(key, id);
            return id;
        }

        void Add(string key, int id)
        {
            ids[key] = id;
            names.TryAdd(id, key);
        }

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
