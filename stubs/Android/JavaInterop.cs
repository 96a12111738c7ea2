// Stand-in for Java.Interop and Android.Runtime (the JNI glue of Mono.Android): only the members EvroDex and the
// generated binding in Bindings call. No Java VM runs here: JNI references are entries in a managed table, and
// calls into a bound Java class (its fields, methods and constructors) throw NotSupportedException, as its
// bytecode is not here.
using System;
using System.Collections.Generic;
using System.Threading;
using Java.Interop;

namespace Java.Interop
{
    public struct JniArgumentValue
    {
        readonly long value;
        public JniArgumentValue(IntPtr value) { this.value = (long)value; }
        public JniArgumentValue(bool value) { this.value = value ? 1 : 0; }
    }

    // The stand-in's own: the argument list of a call, from the generated code's JniArgumentValue* (or null, also
    // in code that is not unsafe); the values are not kept, as no call reaches Java.
    public sealed unsafe class JniArguments
    {
        JniArguments() { }
        public static implicit operator JniArguments(JniArgumentValue* values) => new JniArguments();
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
    }

    public sealed class JniType
    {
        internal JniType(string name) { Name = name; PeerReference = new JniObjectReference(Android.Runtime.JNIEnv.NewRef(this)); }
        public string Name { get; }
        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerType = new JniType(jniPeerTypeName);
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
            StaticFields = new JniStaticFields(this);
            StaticMethods = new JniStaticMethods(this);
        }

        public JniType JniPeerType { get; }
        public Type ManagedPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticFields StaticFields { get; }
        public JniStaticMethods StaticMethods { get; }

        NotSupportedException NoJava(string member) => new NotSupportedException("No Java VM here: " + JniPeerType.Name + "." + member + " cannot run.");

        public sealed class JniInstanceMethods
        {
            readonly JniPeerMembers members;
            internal JniInstanceMethods(JniPeerMembers members) { this.members = members; }
            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArguments parameters) => throw members.NoJava("<init>" + constructorSignature);
            public void FinishCreateInstance(string constructorSignature, Java.Lang.Object self, JniArguments parameters) => throw members.NoJava("<init>" + constructorSignature);
        }

        public sealed class JniStaticFields
        {
            readonly JniPeerMembers members;
            internal JniStaticFields(JniPeerMembers members) { this.members = members; }
            public JniObjectReference GetObjectValue(string encodedMember) => throw members.NoJava(encodedMember);
        }

        public sealed class JniStaticMethods
        {
            readonly JniPeerMembers members;
            internal JniStaticMethods(JniPeerMembers members) { this.members = members; }
            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArguments parameters) => throw members.NoJava(encodedMember);
            public void InvokeVoidMethod(string encodedMember, JniArguments parameters) => throw members.NoJava(encodedMember);
        }
    }

    public static class TypeManager
    {
        // Package lookups serve a Java VM that asks for the managed peers of Java types: none runs here.
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups) { }

        // mappings holds "java/type:Managed.Type" entries; null when the Java type has none.
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var mapping in mappings)
                if (mapping.StartsWith(javaType + ":", StringComparison.Ordinal)) return mapping.Substring(javaType.Length + 1);
            return null;
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1 }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }

    public static class JNIEnv
    {
        static long last;
        static readonly Dictionary<IntPtr, object> refs = new Dictionary<IntPtr, object>();

        internal static IntPtr NewRef(object value)
        {
            var handle = (IntPtr)Interlocked.Add(ref last, -1);   // below zero, apart from the handles of managed-made objects
            lock (refs) refs[handle] = value;
            return handle;
        }

        internal static object Resolve(IntPtr handle, JniHandleOwnership transfer)
        {
            object value;
            lock (refs) value = refs[handle];
            if (transfer == JniHandleOwnership.TransferLocalRef) DeleteLocalRef(handle);
            return value;
        }

        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : NewRef(text);

        public static void DeleteLocalRef(IntPtr handle)
        {
            lock (refs) refs.Remove(handle);
        }

        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            if (array_ptr == IntPtr.Zero) return null;
            var source = (Array)Resolve(array_ptr, transfer);
            var result = Array.CreateInstance(element_type, source.Length);
            Array.Copy(source, result, source.Length);
            return result;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) : this(name) { Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    public static class ResourceIdManager
    {
        // The app's designer ids are final here: no library resources are renumbered at start.
        public static void UpdateIdValues() { }
    }
}
