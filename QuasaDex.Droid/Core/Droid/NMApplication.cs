using System;
using Android.Runtime;

namespace QuasaDex.Core.Droid
{
    /// <summary>
    /// Base of the app's Android application class.
    /// </summary>
    public abstract class NMApplication : Android.App.Application
    {
        protected NMApplication(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}
