/*
 * Keeps track of which of two product sections is selected, and exposes commands that switch
 * between them, plus a command that opens the filter view and localized button titles. Init
 * selects AllProducts, and Start then shows the all-products and my-configured-products view
 * models in that order. The selection is written to the saved-state bundle under a fixed key and
 * read back on reload, falling back to AllProducts when the key is absent.
 */
namespace EvroDex.Core
{
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Plugins.Messenger;

    using QuasaDex.Misc.Core.Device;
    using QuasaDex.Resources.Core;

    public class ProductsRootViewModel : FennobexViewModel
    {        
        /// <summary>
        /// Changing this key makes earlier saved bundles restore as AllProducts, through the
        /// default in ReloadFromBundle.
        /// </summary>
        private const string SaveSelectedViewStateKey = "SaveSelectedViewStateKey";

        private ProductsViewModelViewState _viewModelViewState;

        public ProductsRootViewModel(
            IMvxMessenger messenger,
            INMDeviceInfoService deviceInfoService)
            : base(messenger, deviceInfoService)
        {
        }

        public void Init()
        {
            ViewModelViewState = ProductsViewModelViewState.AllProducts;
        }

        public override void Start()
        {
            base.Start();

            ShowViewModel<AllProductsViewModel>();
            ShowViewModel<MyConfiguredProductsViewModel>();
        }

        protected override void SaveStateToBundle(MvvmCross.Core.ViewModels.IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            bundle.SaveData(SaveSelectedViewStateKey, ViewModelViewState);
        }

        protected override void ReloadFromBundle(MvvmCross.Core.ViewModels.IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            // The second argument is the value used when the bundle holds nothing under the key.
            ViewModelViewState = state.GetEnumData(SaveSelectedViewStateKey, ProductsViewModelViewState.AllProducts);
        }

        /// <summary>
        /// The resource is looked up on each read, and no change notification is raised for these
        /// titles.
        /// </summary>
        public string AllProductsButtonTitle => NMResources.GetString("ProductsViewModelAllProductsButtonTitle");

        public string MyConfiguredProductsButtonTitle => NMResources.GetString("ProductsViewModelMyConfiguredProductsButtonTitle");

        public string FilterButtonTitle => NMResources.GetString("ProductsViewModelFilterButtonTitle");

        public ProductsViewModelViewState ViewModelViewState
        {
             get { return _viewModelViewState; }
             set
             {
                 _viewModelViewState = value;
                 // Raised on every set, even when the value is unchanged.
                 RaisePropertyChanged(() => ViewModelViewState);
            }
        }

        /// <summary>
        /// Each read returns a new command; switching only changes ViewModelViewState, and the view
        /// reacts through its change notification.
        /// </summary>
        public IMvxCommand ShowAllProductsCommand
        {
            get
            {
                return new MvxCommand(() => ViewModelViewState = ProductsViewModelViewState.AllProducts );
            }
        }

        public IMvxCommand ShowMyConfiguredProductsCommand
        {
            get
            {
                return new MvxCommand(() => ViewModelViewState = ProductsViewModelViewState.MyConfiguredProducts);
            }
        }

        public IMvxCommand FilterProductsCommand
        {
            get
            {
                return new MvxCommand(() => ShowViewModel<FilterViewModel>());
            }
        }
    }
}
