// Stand-in for Mono.Android (Android.OS, Android.Net, the framework's Android.Manifest permission names
// and Android.Resource ids): only the members EvroDex calls.
using System;
using System.Collections.Generic;
using System.Text;

namespace Android.OS
{
    /// <summary>
    /// Imitates Android's OS and Net types in memory: a Bundle keeps its values in a dictionary,
    /// and a getter gives its default (0 or null) when the key is missing or holds another type; a
    /// Uri keeps the string it was given and works out its scheme and decoded path from that string
    /// on each read.
    /// </summary>
    public enum BuildVersionCodes { N = 24, P = 28 }

    public static class Build
    {
        // The stand-in behaves as Android 9.
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public interface IParcelable { }

    public interface IBinder { }

    public class Binder : Java.Lang.Object, IBinder { }

    public sealed class Bundle : Java.Lang.Object, IParcelable
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public int GetInt(string key) => GetInt(key, 0);
        public int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public string GetString(string key) => values.TryGetValue(key, out var v) ? v as string : null;
        public string[] GetStringArray(string key) => values.TryGetValue(key, out var v) ? v as string[] : null;

        public void PutAll(Bundle bundle)
        {
            foreach (var entry in bundle.values) values[entry.Key] = entry.Value;
        }

        public void PutInt(string key, int value) => values[key] = value;
        public void PutString(string key, string value) => values[key] = value;
        public void PutStringArray(string key, string[] value) => values[key] = value;
    }

    public class ParcelFileDescriptor : Java.Lang.Object
    {
        internal ParcelFileDescriptor(Java.IO.FileDescriptor fileDescriptor) { FileDescriptor = fileDescriptor; }
        public Java.IO.FileDescriptor FileDescriptor { get; }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, OS.IParcelable
    {
        readonly string uri;
        Uri(string uri) { this.uri = uri; }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static Uri FromParts(string scheme, string ssp, string fragment) => new Uri(scheme + ":" + Encode(ssp, "") + (fragment == null ? "" : "#" + Encode(fragment, "")));

        // The scheme is what comes before a ':' that comes before any '/', '?' or '#'.
        public string Scheme
        {
            get
            {
                int colon = uri.IndexOf(':');
                return colon > 0 && uri.IndexOfAny(new[] { '/', '?', '#' }, 0, colon) < 0 ? uri.Substring(0, colon) : null;
            }
        }

        // Decoded; null for an opaque URI such as "mailto:a@b.c".
        public string Path
        {
            get
            {
                var part = Scheme == null ? uri : uri.Substring(Scheme.Length + 1);
                if (Scheme != null && !part.StartsWith("/")) return null;
                int end = part.IndexOfAny(new[] { '?', '#' });
                if (end >= 0) part = part.Substring(0, end);
                if (part.StartsWith("//")) part = part.IndexOf('/', 2) is int slash && slash >= 0 ? part.Substring(slash) : "";
                return System.Uri.UnescapeDataString(part);
            }
        }

        public override string ToString() => uri;

        // Android's Uri.encode: letters, digits, "_-!.~'()*" and the allowed characters stay, the rest is %-encoded UTF-8.
        internal static string Encode(string text, string allow)
        {
            var encoded = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(text))
            {
                char c = (char)b;
                if (char.IsAsciiLetterOrDigit(c) || "_-!.~'()*".IndexOf(c) >= 0 || allow.IndexOf(c) >= 0) encoded.Append(c);
                else encoded.Append('%').Append(b.ToString("X2"));
            }
            return encoded.ToString();
        }
    }
}

namespace Android
{
    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
        }
    }

    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Home = 16908332;
        }
    }
}
