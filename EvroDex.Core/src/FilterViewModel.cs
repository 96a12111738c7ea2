/*
 * Drives a screen of per-category switches. Init loads the filtered categories from preferences
 * and builds one item per category, and each item's toggle edits an in-memory list.
 * SaveFilterCommand writes that list back, either at once or, in popover mode, when the view model
 * disappears. Closing without saving leaves stored preferences untouched.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace EvroDex.Core
{
    public class FilterViewModel : FennobexViewModel
    {
        /// <summary>
        /// Categories whose switch is off, meaning the ones filtered out. The update command
        /// replaces this list rather than editing it in place.
        /// </summary>
        IList<string> _activeFilters = new List<string>();

        readonly IUserPreferencesService _userPreferencesService;
        readonly IProductProcessService _productProcessService;
        readonly IViewStructureService _viewStructureService;

        /// <summary>
        /// Only SaveFilters sets this, and only in popover mode, so closing without going through
        /// Save writes nothing.
        /// </summary>
        bool _shouldSaveFiltersWhenDisappearing;

        public FilterViewModel(
            IProductProcessService productProcessService, 
            IUserPreferencesService userPreferencesService, 
            IViewStructureService viewStructureService,
            IMvxMessenger messenger,
            INMDeviceInfoService deviceInfoService)
            : base(messenger, deviceInfoService)
        {
            _userPreferencesService = userPreferencesService;
            _productProcessService = productProcessService;
            _viewStructureService = viewStructureService;
        }

        public void Init()
        {
            // This must run before the list is built, because CreateFilterItemsList derives each
            // switch state from _activeFilters.
            _activeFilters = _userPreferencesService.FilteredCategories;
            FilterViewItems = CreateFilterItemsList();
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();
            SaveFiltersOnDisappearingIfNecessary();
        }

        public string Title
        {
            get { return NMResources.GetString("FilterViewModelTitle"); }
        }

        public string CloseButtonTitle
        {
            get { return NMResources.GetString("AbstractWebViewViewModelAlertDeclineButtonText"); }
        }

        public string DoneButtonTitle
        {
            get { return NMResources.GetString("ConfiguredProductViewModelDoneBarButtonItemTitle"); }
        }

        IList<ViewItem> _filterViewItems;
        public IList<ViewItem> FilterViewItems
        {
            get
            {
                return _filterViewItems;
            }
            set
            {
                _filterViewItems = value;
                RaisePropertyChanged(() => FilterViewItems);
            }
        }

        IMvxCommand UpdateFilterCommand
        {
            get
            {
                return new MvxCommand<FilterViewModelFilterViewItem>(item =>
                {
                    // Removing every copy first and then adding at most one keeps each category
                    // listed once. ToList also makes a fresh list, so the Add below never changes
                    // the list Init read from preferences. Example: with [B], turning C off gives
                    // [B, C], and then turning B on gives [C].
                    _activeFilters = _activeFilters.Where(x => !string.Equals(x, item.Category)).ToList();

                    // Value false means the switch is off, and this adds the category to the active
                    // filters, as CreateFilterItemsList sets Value true when the category is not
                    // filtered.
                    if (!item.Value)
                    {
                        _activeFilters.Add(item.Category);
                    }
                });
            }
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(() => Close(this));
            }
        }

        public IMvxCommand SaveFilterCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    SaveFilters();
                    // This runs after SaveFilters, so in popover mode the flag is already set by
                    // the time the view model disappears.
                    CloseCommand.Execute();
                });
            }
        }

        IList<ViewItem> CreateFilterItemsList()
        {
            // Example: categories A, B, C with filters [B] give switches A on, B off, C on. Each
            // item gets its own command from the getter, but all of them edit this view model's
            // _activeFilters.
            var filterViewItems = _productProcessService.GetCategories(false).Select(x => new FilterViewModelFilterViewItem
            {
                Category = x,
                Value = !_activeFilters.Contains(x),
                UpdateFilterCommand = UpdateFilterCommand
            });

            return filterViewItems.ToList<ViewItem>();
        }

        void SaveFilters()
        {
            // When a popover is used, save the filters when the view disappears, otherwise save them right away.
            if (_viewStructureService.UsePopoverForFilters)
            {
                _shouldSaveFiltersWhenDisappearing = true;
                return;
            }

            // Outside popover mode the list is written immediately and the flag is not set, so
            // disappearing does not write it again.
            _userPreferencesService.FilteredCategories = _activeFilters;
        }

        void SaveFiltersOnDisappearingIfNecessary()
        {
            if (_shouldSaveFiltersWhenDisappearing)
            {
                _userPreferencesService.FilteredCategories = _activeFilters;
            }
        }
    }
}
