/*
 * Wraps a nested Java class that has no bound methods or fields, so managed code can only hold
 * references to it. There is no public constructor, so instances come only from existing Java
 * handles.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Bindings.WelteNex.Fennobex
{
	public partial class FennobexSegmentedControl
	{
		// Metadata.xml XPath class reference: path="/api/package[@name='Bindings.WelteNex.Fennobex']/class[@name='FennobexSegmentedControl.CacheForControl']"
		[global::Android.Runtime.Register ("Bindings/WelteNex/Fennobex/FennobexSegmentedControl$CacheForControl", DoNotGenerateAcw=true)]
		public class CacheForControl : global::Java.Lang.Object
		{
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("Bindings/WelteNex/Fennobex/FennobexSegmentedControl$CacheForControl", typeof (CacheForControl));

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

			/// <summary>
			/// Wraps an existing Java reference. transfer decides whether this peer takes ownership
			/// of it.
			/// </summary>
			protected CacheForControl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
	}
}
