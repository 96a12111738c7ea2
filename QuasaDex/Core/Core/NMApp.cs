using MvvmCross.Core.ViewModels;

namespace QuasaDex.Core.Core
{
    /// <summary>
    /// Base of the app's MvvmCross application: Initialize registers the start the app creates.
    /// </summary>
    public abstract class NMApp : MvxApplication
    {
        /// <summary>
        /// Creates the start the platform runs once its setup is done.
        /// </summary>
        protected abstract IMvxAppStart CreateAppStart();

        public override void Initialize()
        {
            base.Initialize();
            RegisterAppStart(CreateAppStart());
        }
    }
}
