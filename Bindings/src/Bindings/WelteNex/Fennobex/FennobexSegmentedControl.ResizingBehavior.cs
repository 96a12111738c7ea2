/*
 * Exposes a Java enum's four constants and its valueOf and values methods to managed code, all
 * through the shared _members. Each constant property reads its static field through GetField and
 * wraps the returned local reference. ValueOf converts the managed string to a Java string, calls
 * the static method, then frees that string. Values turns the returned Java array into a managed
 * array.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Bindings.WelteNex.Fennobex
{
	public partial class FennobexSegmentedControl
	{
		// Metadata.xml XPath class reference: path="/api/package[@name='Bindings.WelteNex.Fennobex']/class[@name='FennobexSegmentedControl.ResizingBehavior']"
		[global::Android.Runtime.Register ("Bindings/WelteNex/Fennobex/FennobexSegmentedControl$ResizingBehavior", DoNotGenerateAcw=true)]
		public sealed class ResizingBehavior : global::Java.Lang.Enum
		{
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("Bindings/WelteNex/Fennobex/FennobexSegmentedControl$ResizingBehavior", typeof (ResizingBehavior));

			[Register ("AspectFill")]
			public static ResizingBehavior AspectFill {
				// Each access does a new static field read, because nothing is cached on the
				// managed side.
				get { return GetField ("AspectFill"); }
			}

			[Register ("AspectFit")]
			public static ResizingBehavior AspectFit {
				get { return GetField ("AspectFit"); }
			}

			[Register ("Center")]
			public static ResizingBehavior Center {
				get { return GetField ("Center"); }
			}

			[Register ("Stretch")]
			public static ResizingBehavior Stretch {
				get { return GetField ("Stretch"); }
			}

			static ResizingBehavior GetField (string name)
			{
				// The lookup key is the field name, a dot, then the enum's JNI type descriptor.
				// For example, "AspectFit" becomes
				// "AspectFit.LBindings/WelteNex/Fennobex/FennobexSegmentedControl$ResizingBehavior;".
				var reference = _members.StaticFields.GetObjectValue (name + ".LBindings/WelteNex/Fennobex/FennobexSegmentedControl$ResizingBehavior;");
				// TransferLocalRef passes the local reference to the wrapper, which then releases
				// it.
				return global::Java.Lang.Object.GetObject<ResizingBehavior> (reference.Handle, JniHandleOwnership.TransferLocalRef);
			}

			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal ResizingBehavior (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[Register ("valueOf", "(Ljava/lang/String;)LBindings/WelteNex/Fennobex/FennobexSegmentedControl$ResizingBehavior;", "")]
			public static unsafe ResizingBehavior ValueOf (string p0)
			{
				// The Java string is created before try so that finally deletes its local
				// reference even when valueOf throws.
				IntPtr name = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* args = stackalloc JniArgumentValue [1];
					args [0] = new JniArgumentValue (name);
					var result = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)LBindings/WelteNex/Fennobex/FennobexSegmentedControl$ResizingBehavior;", args);
					return global::Java.Lang.Object.GetObject<ResizingBehavior> (result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (name);
				}
			}

			[Register ("values", "()[LBindings/WelteNex/Fennobex/FennobexSegmentedControl$ResizingBehavior;", "")]
			public static ResizingBehavior[] Values ()
			{
				var result = _members.StaticMethods.InvokeObjectMethod ("values.()[LBindings/WelteNex/Fennobex/FennobexSegmentedControl$ResizingBehavior;", null);
				// The cast holds because GetArray is told to build elements of type
				// ResizingBehavior.
				return (ResizingBehavior[]) JNIEnv.GetArray (result.Handle, JniHandleOwnership.TransferLocalRef, typeof (ResizingBehavior));
			}
		}
	}
}
