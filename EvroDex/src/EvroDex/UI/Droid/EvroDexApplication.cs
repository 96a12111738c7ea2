/*
 * Application class registered with Android through the attribute; it adds nothing beyond
 * NMApplication.
 */
using System;
using Android.App;
using QuasaDex.Core.Droid;

namespace EvroDex.UI.Droid
{
	[Application]
	public class EvroDexApplication : NMApplication
	{
		/// <summary>
		/// Constructor with the JNI handle and ownership, needed for the runtime to create the
		/// managed wrapper for the Java application object.
		/// </summary>
		public EvroDexApplication(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {

		}
	}
}
