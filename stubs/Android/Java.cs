// Stand-in for Mono.Android's Java.Lang and Java.IO: only the members EvroDex calls. No Java VM runs here:
// a Java object is its managed peer, and java.io works on the host's file system.
using System;
using System.IO;
using System.Text;
using System.Threading;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object
    {
        static long lastHandle;
        static readonly JniPeerMembers members = new XAPeerMembers("java/lang/Object", typeof(Object));

        // A managed-made object is its own Java instance: it gets a handle of its own.
        public Object() { Handle = (IntPtr)Interlocked.Increment(ref lastHandle); }
        /// <summary>
        /// The transfer argument is ignored, and the handle is kept as given. Mono.Android's
        /// constructor uses it to take or copy ownership of the JNI reference.
        /// </summary>
        public Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }

        public IntPtr Handle { get; private set; }
        public virtual JniPeerMembers JniPeerMembers => members;
        protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;
        protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;
        /// <summary>
        /// As in the constructor above, the transfer argument is ignored here.
        /// </summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { Handle = value; }

        // The object a JNI reference stands for (null for a null reference).
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : Object
        {
            return handle == IntPtr.Zero ? null : (T)JNIEnv.Resolve(handle, transfer);
        }
    }

    public abstract class Enum : Object
    {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public sealed class Class : Object { Class() { } }

    /// <summary>
    /// Derives straight from System.Exception. In Mono.Android, Java.Lang.Exception derives from
    /// Java.Lang.Throwable, which in turn derives from System.Exception.
    /// </summary>
    public class Exception : System.Exception
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class ClassNotFoundException : Exception
    {
        public ClassNotFoundException(string message) : base(message) { }
    }

    public interface ICharSequence
    {
        char CharAt(int index);
        int Length();
        ICharSequence SubSequenceFormatted(int start, int end);
        string ToString();
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value; }
        /// <summary>
        /// An index out of range throws IndexOutOfRangeException here. Java's charAt throws
        /// StringIndexOutOfBoundsException.
        /// </summary>
        public char CharAt(int index) => value[index];
        public int Length() => value.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(value.Substring(start, end - start));
        public override string ToString() => value;
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        readonly string path;
        public File(string pathname) { path = pathname; }

        public string AbsolutePath => System.IO.Path.GetFullPath(path);
        public string Name => System.IO.Path.GetFileName(path);

        // java.io.tmpdir is the app's cache directory on Android.
        public static File CreateTempFile(string prefix, string suffix)
        {
            if (prefix.Length < 3) throw new ArgumentException("Prefix string too short");
            var file = System.IO.Path.Combine(Android.App.Application.Context.CacheDir.AbsolutePath, prefix + Random.Shared.NextInt64(long.MaxValue) + (suffix ?? ".tmp"));
            System.IO.File.Create(file).Dispose();
            return new File(file);
        }

        public bool Delete()
        {
            // Only IOException is turned into false. An access failure escapes as
            // UnauthorizedAccessException, whereas Java's File.delete reports any failure by
            // returning false.
            try
            {
                if (System.IO.File.Exists(path)) System.IO.File.Delete(path);
                else if (Directory.Exists(path)) Directory.Delete(path);
                else return false;
                return true;
            }
            catch (IOException) { return false; }
        }

        // Null when this is not a directory, as in Java.
        public File[] ListFiles() => Directory.Exists(path) ? Array.ConvertAll(Directory.GetFileSystemEntries(path), p => new File(p)) : null;
    }

    // An open file: here the host's stream for it.
    public sealed class FileDescriptor : Java.Lang.Object
    {
        internal readonly Stream stream;
        internal FileDescriptor(Stream stream) { this.stream = stream; }
    }

    public abstract class Reader : Java.Lang.Object
    {
        internal TextReader text;
        public virtual void Close() => text.Dispose();
    }

    public class FileReader : Reader
    {
        public FileReader(File file) { text = new StreamReader(file.AbsolutePath, Encoding.UTF8); }
        public FileReader(FileDescriptor fd) { text = new StreamReader(fd.stream, Encoding.UTF8); }
    }

    public class InputStream : Java.Lang.Object
    {
        internal Stream stream;
    }

    public class ByteArrayInputStream : InputStream
    {
        public ByteArrayInputStream(byte[] buf) { stream = new MemoryStream(buf); }
    }

    public class InputStreamReader : Reader
    {
        public InputStreamReader(InputStream input) { text = new StreamReader(input.stream, Encoding.UTF8); }
    }

    public class BufferedReader : Reader
    {
        public BufferedReader(Reader reader) { text = reader.text; }
        public string ReadLine() => text.ReadLine();
    }

    public class FileWriter : Java.Lang.Object
    {
        readonly StreamWriter writer;
        public FileWriter(File file) { writer = new StreamWriter(file.AbsolutePath, false, new UTF8Encoding(false)); }
        public void Write(string str) => writer.Write(str);
        public void Close() => writer.Dispose();
    }
}
