/*
 * Root view model that opens the products, devices and "More" view models when it starts, unless
 * its state was restored from a saved bundle.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core.Device;

namespace EvroDex.Core
{
    /**
     * This is the actual root view model that controls the entire app.
     */ 
    public class RootViewModel : FennobexViewModel
    {
        /// <summary>
        /// Set by ReloadFromBundle. It only has an effect if the reload happens before Start.
        /// </summary>
        private bool _isReloaded;

        public RootViewModel(IMvxMessenger messenger, INMDeviceInfoService deviceInfoService) 
            : base(messenger, deviceInfoService)
        {
            
        }

        public override void Start()
        {
            base.Start();

            // When state is restored, the three child view models are not opened again, so no
            // second copy of each is shown.
            if (!_isReloaded)
            {
                ShowViewModel<ProductsRootViewModel>();
                ShowViewModel<DevicesViewModel>();
                ShowViewModel<MoreViewModel>();
            }
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            _isReloaded = true;
        }
    }
}
