// Stands in for MvvmCross 5: namespaces the app imports without using anything in them. Each holds one of its
// MvvmCross types, empty, so the imports resolve.
namespace MvvmCross.Core.Navigation { public interface IMvxNavigationService { } }
namespace MvvmCross.Droid.Support.V4 { public sealed class MvxSwipeRefreshLayout { MvxSwipeRefreshLayout() { } } }
namespace MvvmCross.Droid.Support.Fragment { public sealed class MvxDialogFragment { MvxDialogFragment() { } } }
namespace MvvmCross.Droid.Support.V7.AppCompat.Widget { public sealed class MvxAppCompatSpinner { MvxAppCompatSpinner() { } } }
