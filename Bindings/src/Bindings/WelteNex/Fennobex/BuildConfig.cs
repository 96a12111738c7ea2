/*
 * Gives managed code the Java build settings (application id, build type, debug flag, version code
 * and name) as C# constants, and binds the matching Java class. The shared _members entry finds
 * the class by its JNI name and backs every peer property. The public constructor creates a Java
 * instance only when this peer has no handle yet.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Bindings.WelteNex.Fennobex
{
	[Register ("Bindings/WelteNex/Fennobex/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : Java.Lang.Object
	{
		/// <summary>
		/// Each Register attribute names the Java field this constant mirrors. C# constants are
		/// copied into calling code at compile time, so changing one means rebuilding every caller.
		/// </summary>
		[Register ("APPLICATION_ID")]
		public const string ApplicationId = "Bindings.WelteNex.Fennobex";

		[Register ("BUILD_TYPE")]
		public const string BuildType = "release";

		[Register ("DEBUG")]
		public const bool Debug = false;

		[Register ("FLAVOR")]
		public const string Flavor = "";

		[Register ("VERSION_CODE")]
		public const int VersionCode = 1;

		[Register ("VERSION_NAME")]
		public const string VersionName = "1.0";

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("Bindings/WelteNex/Fennobex/BuildConfig", typeof (BuildConfig));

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

		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string id = "()V";
			// A nonzero Handle means a Java object is already attached, so no second instance is
			// created.
			if (Handle != IntPtr.Zero)
				return;
			var reference = _members.InstanceMethods.StartCreateInstance (id, GetType (), null);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (id, this, null);
		}
	}
}
