// The phone's part (stands in for the device and its OS shell, not an Android API): it sets up the Android
// stand-in's OS (the package and version name of EvroDex/AndroidManifest.xml, the app's assets and resources,
// a data folder, an en-US phone, the Bluetooth devices of stubs/Android/devices around it), starts the app as a tap
// on its icon does, runs the main thread's queue until the app's work settles, shows the screen on top as text and
// hands a person's actions to the app as touches and keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.StandIn;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Host
{
    public sealed class Phone
    {
        int busyBaseline;
        long timerBaseline;
        DateTime waitUntil;

        Phone() { }

        // How long the phone waits at most for the app's work to settle after an action.
        public TimeSpan MaxWait { get; set; } = TimeSpan.FromSeconds(10);

        // The folder of the Bluetooth devices the phone puts around it at start.
        public static string DevicesDirectory { get; private set; }

        // Sets up the phone (the app's data in the given folder, else the one of an earlier start in this process,
        // else a new one in the temp folder) and starts the app; in a process where the app runs already (its setup
        // and services stay), its task is finished and the launcher starts again. With a file, the app starts as when
        // another app opens that file (a VIEW intent on its file: URI); with an http: or https: link, as when a browser opens it.
        public static Phone Start(string dataDirectory = null, string viewFile = null)
        {
            var root = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "EvroDex"))) root = Path.GetDirectoryName(root.TrimEnd('/')) ?? throw new DirectoryNotFoundException("EvroDex");
            var app = Path.Combine(root, "EvroDex");
            var manifest = Path.Combine(app, "AndroidManifest.xml");
            var manifestRoot = File.Exists(manifest) ? XDocument.Load(manifest).Root : null;
            XNamespace android = "http://schemas.android.com/apk/res/android";
            Os.PackageName = manifestRoot == null ? "evrodex" : (string)manifestRoot.Attribute("package");
            Os.VersionName = (string)manifestRoot?.Attribute(android + "versionName");
            Os.AssetsDirectory = Path.Combine(app, "Assets");
            Os.ResourcesDirectory = Path.Combine(app, "Resources");
            Os.DataDirectory = dataDirectory ?? Os.DataDirectory ?? Path.Combine(Path.GetTempPath(), "evrodex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Os.DataDirectory);
            Os.Configuration.SmallestScreenWidthDp = 360;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            var phone = new Phone { busyBaseline = Busy(), timerBaseline = Timer.ActiveCount };
            Os.LoadBluetoothDevices(DevicesDirectory = Path.Combine(root, "stubs", "Android", "devices"));
            var view = viewFile == null ? null : Android.Net.Uri.Parse((viewFile.StartsWith("http://") || viewFile.StartsWith("https://")) ? viewFile : "file://" + Android.Net.Uri.Encode(Path.GetFullPath(viewFile), "/"));
            Os.Post(() => Os.Start(Assembly.Load("EvroDex"), view));
            phone.Settle();
            return phone;
        }

        // One action, as a person does it; then the screen once the app's work has settled. Actions:
        //   tap <id-or-text>           the view with that id (or label, as printed) or text, or the first clickable
        //                              view holding it
        //   type <id> <text>           into a text field: its text cleared, then the text typed key by key
        //   row <list-id> <n> [<id-or-text>]   row n of a list, or a view in it
        //   back | up                  the back key; the toolbar's up button
        //   menu <item-id-or-title>    an options-menu item
        //   button <text>              a button of the dialog in front; item <n>: an item of its list
        //   date <yyyy-mm-dd> | time <hh:mm>   sets the picker on screen (then: button OK)
        //   tab [<id>] <n>             a tab (of the tab layout, else the pager, with that id or the first shown)
        //   permission grant|deny [never]      answers the permission prompt ("never": don't ask again)
        //   bluetooth on|off           switches the phone's Bluetooth
        //   range <name> in|out        takes the Bluetooth device with that name into or out of range
        //   wait <seconds>             lets the app run that long (live values move on)
        //   link <url>                 taps a link to that URL on the web page on screen
        // An action that cannot be done on this screen throws ActionException; the app's own exceptions come through.
        public string Do(string action)
        {
            Os.Post(Parse(action.Trim()));
            Settle();
            return Screen();
        }

        Action Parse(string action)
        {
            var words = action.Split(' ', 2);
            string verb = words[0], rest = words.Length > 1 ? words[1].Trim() : "";
            switch (verb)
            {
                case "tap":
                    return Tap(Find(Window(), rest));
                case "type":
                {
                    var target = rest.Split(' ', 2);
                    var edit = Find(Window(), target[0]) as EditText ?? throw new ActionException(target[0] + " is no text field");
                    if (!edit.Enabled) throw new ActionException(target[0] + " is disabled");
                    string text = target.Length > 1 ? target[1] : "";
                    return () =>
                    {
                        edit.Replace(0, edit.Text.Length, "");
                        foreach (var key in text) edit.Replace(edit.Text.Length, edit.Text.Length, key.ToString());
                    };
                }
                case "row":
                {
                    var target = rest.Split(' ', 3);
                    var list = Find(Window(), target[0]) as RecyclerView ?? throw new ActionException(target[0] + " is no list");
                    var row = target.Length > 1 && int.TryParse(target[1], out int n) && n >= 0 && n < list.holders.Count ? list.holders[n].ItemView : throw new ActionException("no such row in " + target[0]);
                    return Tap(target.Length > 2 ? Find(row, target[2]) : row);
                }
                case "back":
                    return Os.Back;
                case "up":
                {
                    var activity = Activity() as AppCompatActivity;
                    if (activity?.SupportActionBar?.homeAsUp != true) throw new ActionException("the screen shows no up button");
                    return () => activity.OnOptionsItemSelected(new Android.Views.MenuItem { ItemId = Android.Resource.Id.Home });
                }
                case "menu":
                {
                    var activity = Activity();
                    var item = activity.menu?.items.FirstOrDefault(i => i.visible && (Name(i.ItemId) == rest || string.Equals(i.title, rest, StringComparison.OrdinalIgnoreCase))) ?? throw new ActionException("no menu item " + rest);
                    if (!item.enabled) throw new ActionException(rest + " is disabled");
                    return () => activity.OnOptionsItemSelected(item);
                }
                case "button":
                    return Tap(Dialog()?.buttons.FirstOrDefault(b => b.IsShown && string.Equals(b.Text, rest, StringComparison.OrdinalIgnoreCase)) ?? throw new ActionException("no dialog button " + rest));
                case "item":
                    return Tap(int.TryParse(rest, out int index) ? Dialog()?.list?.GetChildAt(index) ?? throw new ActionException("no dialog item " + rest) : throw new ActionException("item <n>"));
                case "date":
                {
                    var picker = Shown(Window(), "").Select(s => s.View).OfType<DatePicker>().FirstOrDefault() ?? throw new ActionException("no date picker on the screen");
                    if (!DateTime.TryParseExact(rest, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)) throw new ActionException("date <yyyy-mm-dd>");
                    return () => (picker.year, picker.month, picker.dayOfMonth) = (date.Year, date.Month - 1, date.Day);
                }
                case "time":
                {
                    var picker = Shown(Window(), "").Select(s => s.View).OfType<TimePicker>().FirstOrDefault() ?? throw new ActionException("no time picker on the screen");
                    if (!TimeSpan.TryParseExact(rest, "h\\:mm", CultureInfo.InvariantCulture, out var time)) throw new ActionException("time <hh:mm>");
                    return () => (picker.hour, picker.minute) = (time.Hours, time.Minutes);
                }
                case "tab":
                {
                    var target = rest.Split(' ');
                    var shown = Shown(Window(), "").ToList();
                    var view = target.Length > 1 ? Find(Window(), target[0]) : shown.Select(s => s.View).FirstOrDefault(v => v is TabLayout) ?? shown.Select(s => s.View).FirstOrDefault(v => v is ViewPager);
                    if (!int.TryParse(target[target.Length - 1], out int tab)) throw new ActionException("tab [<id>] <n>");
                    if (view is TabLayout tabs && tab >= 0 && tab < tabs.TabCount) return () => tabs.Select(tab);
                    if (view is ViewPager pager && tab >= 0 && tab < (pager.Adapter?.Count ?? 0)) return () => pager.CurrentItem = tab;
                    throw new ActionException("no tab " + rest);
                }
                case "permission":
                    if (Os.PermissionRequest == null) throw new ActionException("no permission prompt shows");
                    if (rest != "grant" && !rest.StartsWith("deny")) throw new ActionException("permission grant|deny [never]");
                    return () => Os.AnswerPermissionRequest(rest == "grant", rest == "deny never");
                case "bluetooth":
                    if (rest != "on" && rest != "off") throw new ActionException("bluetooth on|off");
                    return () => Os.SetBluetoothOn(rest == "on");
                case "wait":
                    if (!int.TryParse(rest, out int seconds) || seconds < 0) throw new ActionException("wait <seconds>");
                    return () => waitUntil = DateTime.UtcNow.AddSeconds(seconds);
                case "range":
                {
                    int space = rest.LastIndexOf(' ');
                    var device = space > 0 ? Os.BluetoothDevices.FirstOrDefault(d => d.Name == rest[..space]) : null;
                    if (device == null || !(rest.EndsWith(" in") || rest.EndsWith(" out"))) throw new ActionException("range <name> in|out (" + string.Join(", ", Os.BluetoothDevices.Select(d => d.Name)) + ")");
                    return () => device.InRange = rest.EndsWith(" in");
                }
                case "link":
                {
                    var web = Shown(Window(), "").Select(s => s.View).OfType<WebView>().FirstOrDefault() ?? throw new ActionException("no web page on the screen");
                    return () => web.FollowLink(rest);
                }
                default:
                    throw new ActionException("unknown action " + verb + " (tap, type, row, back, up, menu, button, item, date, time, tab, permission, bluetooth, range, wait, link)");
            }
        }

        // Android gives the touch to the clickable view under the finger: the view or the nearest such ancestor.
        static Action Tap(View view)
        {
            var target = view;
            while (target != null && !target.Clickable) target = target.parent;
            if (target == null) throw new ActionException("nothing on the screen reacts to that tap");
            if (!target.Enabled) throw new ActionException("that is disabled");
            return () => target.PerformClick();
        }

        Activity Activity()
        {
            var top = Os.Top ?? throw new ActionException("the home screen shows: the app shows no activity");
            if (top.Activity == null) throw new ActionException(top.Permissions != null ? "the permission prompt is in front (permission grant|deny)" : "another app is in front (back returns)");
            if (Dialog() != null) throw new ActionException("a dialog is in front");
            return top.Activity;
        }

        static Dialog Dialog() => Os.Top is ActivityRecord top && top.Activity != null ? Os.DialogsOf(top).LastOrDefault() : null;

        // The window in front: the top dialog's, else the top activity's.
        View Window() => Dialog()?.Window.decor ?? (View)Activity().Window.decor;

        // The view that has that label (an id's name, or the printed path of a view without one), else the text.
        static View Find(View root, string target)
        {
            var shown = Shown(root, "").ToList();
            return shown.FirstOrDefault(s => s.Label == target).View
                ?? shown.FirstOrDefault(s => s.View is TextView text && text.Text == target).View
                ?? shown.FirstOrDefault(s => s.View is TextView text && string.Equals(text.Text, target, StringComparison.OrdinalIgnoreCase)).View
                ?? throw new ActionException("no " + target + " on the screen");
        }

        // The views on screen, with their labels: visible ones, of a pager only the current page.
        static IEnumerable<(string Label, View View)> Shown(View view, string label)
        {
            if (view.Visibility != ViewStates.Visible) yield break;
            yield return (label, view);
            var children = Children(view);
            for (int i = 0; i < children.Count; i++)
                foreach (var shown in Shown(children[i], Label(children[i], label, i))) yield return shown;
        }

        static List<View> Children(View view)
        {
            if (view is ViewPager pager) return pager.PageView(pager.CurrentItem) is View page ? new List<View> { page } : new List<View>();
            return view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).Select(group.GetChildAt).ToList() : new List<View>();
        }

        static string Label(View view, string parent, int index) => Name(view.Id) ?? parent + "/" + index;

        // A resource's name without its type; null for none.
        static string Name(int id) => id == -1 ? null : Resources.Package.NameOf(id)?.Split('/')[1];

        // Runs the main thread's messages until nothing more comes: the queue empty and no more thread-pool threads
        // busy than before the app started, for a short while, or for half a second while more timers run than
        // then (a Task.Delay of the app); at most MaxWait, at least until a wait has passed.
        void Settle()
        {
            var deadline = DateTime.UtcNow + MaxWait;
            for (var quietSince = DateTime.UtcNow; DateTime.UtcNow < deadline || DateTime.UtcNow < waitUntil; Os.Looper.Wait(10))
            {
                if (Os.Looper.RunPending() > 0 || Busy() > busyBaseline || ThreadPool.PendingWorkItemCount > 0) quietSince = DateTime.UtcNow;
                else if (DateTime.UtcNow >= waitUntil && DateTime.UtcNow - quietSince > TimeSpan.FromMilliseconds(Timer.ActiveCount > timerBaseline ? 500 : 30)) return;
            }
        }

        static int Busy()
        {
            ThreadPool.GetMaxThreads(out int max, out _);
            ThreadPool.GetAvailableThreads(out int available, out _);
            return max - available;
        }

        // The screen on top as text: the activity (its title, up button, options menu), its views, its dialogs.
        public string Screen()
        {
            var text = new StringBuilder();
            var top = Os.Top;
            if (top == null) return "== home screen: the app shows no activity\n";
            if (top.Permissions != null) return "== permission prompt: allow " + string.Join(", ", top.Permissions) + "? (permission grant|deny [never])\n";
            if (top.Activity == null) return "== another app: " + Describe(top.Intent) + " (back returns)\n";
            var activity = top.Activity;
            text.Append("== ").Append(activity.GetType().Name);
            if (activity.Title != null) text.Append(' ').Append(Quote(activity.Title));
            if ((activity as AppCompatActivity)?.SupportActionBar?.homeAsUp == true) text.Append("  [up]");
            if (top.translucent && Os.Task.Where(r => !r.finishing && r != top).LastOrDefault()?.Activity is Activity below) text.Append("  (over ").Append(below.GetType().Name).Append(')');
            text.Append('\n');
            var items = activity.menu?.items.Where(i => i.visible).ToList();
            if (items?.Count > 0) text.Append("menu: ").Append(string.Join(", ", items.Select(i => Name(i.ItemId) + " " + Quote(i.title) + (i.enabled ? "" : " (disabled)")))).Append('\n');
            Write(text, activity.Window.decor, "", 0, null);
            foreach (var dialog in Os.DialogsOf(top))
            {
                text.Append("-- dialog").Append(string.IsNullOrEmpty(dialog.title) ? "" : " " + Quote(dialog.title)).Append('\n');
                Write(text, dialog.Window.decor, "", 1, dialog);
            }
            return text.ToString();
        }

        static void Write(StringBuilder text, View view, string label, int depth, Dialog dialog)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                if (Name(view.Id) is string name) Line(text, depth, name + ": " + view.GetType().Name + " (" + view.Visibility.ToString().ToLowerInvariant() + ")");
                return;
            }
            if (view is RecyclerView list)
            {
                Line(text, depth, Describe(view, label, true) + ", " + list.holders.Count + " rows");
                for (int i = 0; i < list.holders.Count; i++) Line(text, depth + 1, "row " + i + ": " + Row(list.holders[i].ItemView));
                return;
            }
            if (dialog != null && view == dialog.list)
            {
                for (int i = 0; i < dialog.list.ChildCount; i++) Line(text, depth, "item " + i + ": " + Describe(dialog.list.GetChildAt(i), "", false));
                return;
            }
            if (view is TabLayout tabs)
            {
                Line(text, depth, Describe(view, label, true) + ": " + string.Join("  ", Enumerable.Range(0, tabs.TabCount).Select(i => i + " " + Name(tabs.GetTabAt(i).icon) + (i == tabs.SelectedTab ? " (selected)" : ""))));
                return;
            }
            bool plain = view is ViewGroup && view.Id == -1 && view.GetType().Assembly == typeof(View).Assembly && !(view is ViewPager);
            if (!plain) Line(text, depth, Describe(view, label, true) + (view is ViewPager pager ? ", page " + pager.CurrentItem + " of " + (pager.Adapter?.Count ?? 0) : ""));
            var children = Children(view);
            for (int i = 0; i < children.Count; i++) Write(text, children[i], Label(children[i], label, i), plain ? depth : depth + 1, dialog);
        }

        static void Line(StringBuilder text, int depth, string line) => text.Append(' ', depth * 2).Append(line).Append('\n');

        // A row on one line: what its views show.
        static string Row(View row) => string.Join("  ", Shown(row, "").Where(s => Name(s.View.Id) != null || s.View is TextView text && text.Text.Length > 0 || s.View is ICheckable || s.View is ImageView || Custom(s.View).Any())
            .Select(s => Describe(s.View, s.Label, false)));

        // Its id's name (or its label when it has neither id nor text but takes taps), kind, text or hint, check,
        // state, the image shown and the simple properties an app view declares.
        static string Describe(View view, string label, bool kind)
        {
            var parts = new List<string>();
            var text = (view as TextView)?.Text ?? "";
            if (Name(view.Id) is string name) parts.Add(name + ":");
            else if (view.Clickable && text.Length == 0 && label.Length > 0) parts.Add(label + ":");
            if (kind || !(view is TextView)) parts.Add(view.GetType().Name);
            if (view is ICheckable checkable) parts.Add(checkable.Checked ? "[x]" : "[ ]");
            if (view is TextView textView)
            {
                if (text.Length > 0 || Name(view.Id) != null) parts.Add(Quote(text));
                if (text.Length == 0 && textView.Hint != null) parts.Add("hint " + Quote(textView.Hint));
            }
            if (view is TextInputLayout layout && layout.Error != null) parts.Add("error " + Quote(layout.Error));
            if (view is DatePicker date) parts.Add($"{date.year:0000}-{date.month + 1:00}-{date.dayOfMonth:00}");
            if (view is TimePicker time) parts.Add($"{time.hour:00}:{time.minute:00}");
            if (view is WebView web) parts.Add("url " + web.url);
            if (view is ImageView image && image.resource != 0) parts.Add(Name(image.resource));
            if (!view.Enabled) parts.Add("(disabled)");
            parts.AddRange(Custom(view));
            return string.Join(" ", parts);
        }

        static IEnumerable<string> Custom(View view) => view.GetType().Assembly != Os.App ? Enumerable.Empty<string>()
            : view.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(p => p.CanRead && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string)))
                .Select(p => (p.Name, Value: p.GetValue(view))).Where(p => p.Value != null)
                .Select(p => p.Name + "=" + (p.Value is string s ? Quote(s) : p.Value));

        static string Quote(string text) => "\"" + text?.Replace("\n", "\\n") + "\"";

        // What Android opens for an intent another app handles.
        static string Describe(Intent intent)
        {
            var extras = intent.Extras?.values ?? new Dictionary<string, object>();
            if (intent.Action == Intent.ActionChooser)
                return "share sheet" + (extras.TryGetValue("android.intent.extra.TITLE", out var title) ? " " + Quote(title.ToString()) : "") + " for " + Describe((Intent)extras["android.intent.extra.INTENT"]);
            var what = intent.Action == Intent.ActionView ? (intent.Data.Scheme switch { "tel" => "dialer ", "mailto" => "e-mail ", _ => "browser " }) + intent.Data
                : intent.Action == Intent.ActionSend ? "send " + intent.Type
                : intent.Action.StartsWith("android.settings.") ? "system settings " + intent.Action : intent.ToString();
            foreach (var extra in extras)
                what += ", " + extra.Key.Replace("android.intent.extra.", "").ToLowerInvariant() + " " + Quote(extra.Value is string[] values ? string.Join(", ", values) : extra.Value?.ToString());
            return what;
        }

        public class ActionException : Exception
        {
            public ActionException(string message) : base(message) { }
        }
    }
}
