// Stands in for MvvmCross 5's Android activity tracking and main-thread dispatcher (MvvmCross.Platform.Droid.Platform,
// MvvmCross.Droid.Views): the MvvmCross activities report their lifecycle, which gives the current top activity.
using System;
using System.Threading;
using Android.App;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace MvvmCross.Platform.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        /// <summary>The activity created or resumed last, until it is destroyed; null when there is none.</summary>
        Activity Activity { get; }
    }

    public interface IMvxAndroidActivityLifetimeListener
    {
        void OnCreate(Activity activity);
        void OnResume(Activity activity);
        void OnDestroy(Activity activity);
    }

    public class MvxAndroidLifetimeMonitor : IMvxAndroidActivityLifetimeListener, IMvxAndroidCurrentTopActivity
    {
        private volatile Activity _activity;

        public Activity Activity => _activity;

        public void OnCreate(Activity activity) => _activity = activity;

        public void OnResume(Activity activity) => _activity = activity;

        public void OnDestroy(Activity activity)
        {
            if (_activity == activity)
                _activity = null;
        }
    }
}

namespace MvvmCross.Droid.Views
{
    /// <summary>
    /// The main thread is the one that built the setup. An action requested on it runs at once; one requested on
    /// another thread is posted to the main thread's SynchronizationContext (the host's main loop, as Android's main
    /// looper), or, when the main thread has none, runs at once on the calling thread.
    /// </summary>
    public class MvxAndroidMainThreadDispatcher : IMvxMainThreadDispatcher
    {
        private readonly Thread _mainThread = Thread.CurrentThread;
        private readonly SynchronizationContext _mainContext = SynchronizationContext.Current;

        public bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            if (_mainContext == null || Thread.CurrentThread == _mainThread)
                Run(action, maskExceptions);
            else
                _mainContext.Post(_ => Run(action, maskExceptions), null);
            return true;
        }

        private static void Run(Action action, bool maskExceptions)
        {
            if (!maskExceptions)
            {
                action();
                return;
            }
            try
            {
                action();
            }
            catch (Exception exception)
            {
                Mvx.TaggedError("MvxMainThreadDispatcher", "Exception masked: {0}", exception);
            }
        }
    }
}
