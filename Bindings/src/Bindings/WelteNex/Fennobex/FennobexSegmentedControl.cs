/*
 * Binds a Java class whose static methods draw a segmented control onto an Android Canvas and
 * apply a ResizingBehavior to rectangles. Each static method packs its arguments into a
 * stack-allocated JNI argument array, in the exact order of the Java signature. It then invokes
 * the Java method, found by name plus signature, through the shared _members. Managed strings
 * become Java local references that are freed in finally blocks, while wrapped objects pass their
 * existing handles through HandleOf.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Bindings.WelteNex.Fennobex
{
	// Metadata.xml XPath class reference: path="/api/package[@name='Bindings.WelteNex.Fennobex']/class[@name='FennobexSegmentedControl']"
	[global::Android.Runtime.Register ("Bindings/WelteNex/Fennobex/FennobexSegmentedControl", DoNotGenerateAcw=true)]
	public partial class FennobexSegmentedControl : global::Java.Lang.Object
	{
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("Bindings/WelteNex/Fennobex/FennobexSegmentedControl", typeof (FennobexSegmentedControl));

		internal static IntPtr class_ref {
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

		protected FennobexSegmentedControl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public FennobexSegmentedControl () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string id = "()V";
			// Creation is skipped when a handle is already set, so an attached Java object is
			// never replaced.
			if (Handle != IntPtr.Zero)
				return;
			var reference = _members.InstanceMethods.StartCreateInstance (id, GetType (), null);
			// The peer takes ownership of the new local reference before FinishCreateInstance
			// completes construction for this same peer.
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (id, this, null);
		}

		/// <summary>
		/// A null wrapper maps to a zero handle, which JNI treats as a Java null instead of a
		/// managed NullReferenceException.
		/// </summary>
		static IntPtr HandleOf (global::Java.Lang.Object value)
		{
			return value == null ? IntPtr.Zero : value.Handle;
		}

		[Register ("drawControl", "(Landroid/graphics/Canvas;Landroid/content/Context;Landroid/graphics/RectF;LBindings/WelteNex/Fennobex/FennobexSegmentedControl$ResizingBehavior;Ljava/lang/String;Ljava/lang/String;Z)V", "")]
		public static unsafe void DrawControl (global::Android.Graphics.Canvas p0, global::Android.Content.Context p1, global::Android.Graphics.RectF p2, ResizingBehavior p3, string p4, string p5, bool p6)
		{
			// Both Java strings are made before try, so finally frees each local reference whether
			// or not the Java call throws.
			IntPtr first = JNIEnv.NewString (p4);
			IntPtr second = JNIEnv.NewString (p5);
			try {
				// Slot order must match the signature: canvas, context, rect, behavior, two
				// strings, then the boolean. That makes seven slots for seven parameters.
				JniArgumentValue* args = stackalloc JniArgumentValue [7];
				args [0] = new JniArgumentValue (HandleOf (p0));
				args [1] = new JniArgumentValue (HandleOf (p1));
				args [2] = new JniArgumentValue (HandleOf (p2));
				args [3] = new JniArgumentValue (HandleOf (p3));
				args [4] = new JniArgumentValue (first);
				args [5] = new JniArgumentValue (second);
				args [6] = new JniArgumentValue (p6);
				_members.StaticMethods.InvokeVoidMethod ("drawControl.(Landroid/graphics/Canvas;Landroid/content/Context;Landroid/graphics/RectF;LBindings/WelteNex/Fennobex/FennobexSegmentedControl$ResizingBehavior;Ljava/lang/String;Ljava/lang/String;Z)V", args);
			} finally {
				JNIEnv.DeleteLocalRef (first);
				JNIEnv.DeleteLocalRef (second);
			}
		}

		/// <summary>
		/// This overload drops the rectangle and resizing behavior and targets a separate
		/// five-parameter Java overload.
		/// </summary>
		[Register ("drawControl", "(Landroid/graphics/Canvas;Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Z)V", "")]
		public static unsafe void DrawControl (global::Android.Graphics.Canvas p0, global::Android.Content.Context p1, string p2, string p3, bool p4)
		{
			IntPtr first = JNIEnv.NewString (p2);
			IntPtr second = JNIEnv.NewString (p3);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [5];
				args [0] = new JniArgumentValue (HandleOf (p0));
				args [1] = new JniArgumentValue (HandleOf (p1));
				args [2] = new JniArgumentValue (first);
				args [3] = new JniArgumentValue (second);
				args [4] = new JniArgumentValue (p4);
				_members.StaticMethods.InvokeVoidMethod ("drawControl.(Landroid/graphics/Canvas;Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Z)V", args);
			} finally {
				JNIEnv.DeleteLocalRef (first);
				JNIEnv.DeleteLocalRef (second);
			}
		}

		[Register ("resizingBehaviorApply", "(LBindings/WelteNex/Fennobex/FennobexSegmentedControl$ResizingBehavior;Landroid/graphics/RectF;Landroid/graphics/RectF;Landroid/graphics/RectF;)V", "")]
		public static unsafe void ResizingBehaviorApply (ResizingBehavior p0, global::Android.Graphics.RectF p1, global::Android.Graphics.RectF p2, global::Android.Graphics.RectF p3)
		{
			// All four arguments are existing handles, and no local references are created, so
			// this needs no try/finally cleanup.
			JniArgumentValue* args = stackalloc JniArgumentValue [4];
			args [0] = new JniArgumentValue (HandleOf (p0));
			args [1] = new JniArgumentValue (HandleOf (p1));
			args [2] = new JniArgumentValue (HandleOf (p2));
			args [3] = new JniArgumentValue (HandleOf (p3));
			_members.StaticMethods.InvokeVoidMethod ("resizingBehaviorApply.(LBindings/WelteNex/Fennobex/FennobexSegmentedControl$ResizingBehavior;Landroid/graphics/RectF;Landroid/graphics/RectF;Landroid/graphics/RectF;)V", args);
		}
	}
}
