using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Url;
using QuasaDex.Misc.Core.Version;
using QuasaDex.Resources.Core;

namespace EvroDex.Core
{
    public class MoreViewModel : AbstractContactViewModel
    {
        private readonly IViewStructureService _viewStructureService;
        private readonly INMVersionService _versionService;
        /// <summary>
        /// Makes sure the first item is run on the first appearance only and not every time the
        /// view comes back.
        /// </summary>
        private bool _didShowContactViewModelOnFirstAppearance;
        private IList<NMListSectionViewItem<ViewItem>> _items;

        public MoreViewModel(IViewStructureService viewStructureService, 
            INMVersionService versionService, ISharingService sharingService, INMAlertService alertService, 
            INMUrlHelperService urlHelperService, IMvxMessenger messenger, 
            INMDeviceInfoService deviceInfoService)
            : base(alertService, urlHelperService, sharingService, messenger, deviceInfoService)
        {
            _viewStructureService = viewStructureService;
            // A missing version service fails at construction and not later when the version item
            // is built.
            _versionService = versionService ??    throw new ArgumentNullException(nameof(versionService));
        }


        public override void Start()
        {
            base.Start();

            // Built once here. After this, OnViewModelWillAppear expects _items to be set.
            Items = CreateMoreViewItemsList();
        }

        public override async void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            // async void, so anything after the await runs after this method has returned to the
            // caller.
            if (_viewStructureService.UseSplitViewForMoreTab && !_didShowContactViewModelOnFirstAppearance)
            {
                _didShowContactViewModelOnFirstAppearance = true;
                // The short delay puts the command after the appearance step has finished, not in
                // the middle of it.
                await Task.Delay(100);

                InvokeFirstViewItemCommand();
            }
        }

        public IList<NMListSectionViewItem<ViewItem>> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        /**
         * Create the more view item lists depending on the
         * the form factor.
         */ 
        private IList<NMListSectionViewItem<ViewItem>> CreateMoreViewItemsList()
        {
            IList<NMListSectionViewItem<ViewItem>> items;
            // Only iOS looks at the form factor. Every other platform gets the phone layout, even
            // on a tablet-sized device.
            if (_deviceInfoService.Platform == NMPlatform.Ios)
            {
                if (_deviceInfoService.FormFactor == NMFormFactor.Phone)
                {
                    items = CreateItemsListForFormfactor(NMFormFactor.Phone);
                }
                else
                {
                    items = CreateItemsListForFormfactor(NMFormFactor.Tablet);
                }
            }
            else
            {
                items = CreateItemsListForFormfactor(NMFormFactor.Phone);
            }

            return items;
        }

        private IList<NMListSectionViewItem<ViewItem>> CreateItemsListForFormfactor(NMFormFactor formFactor)
        {
            IList<NMListSectionViewItem<ViewItem>> items;
            if (formFactor == NMFormFactor.Phone)
            {
                items = CreateViewItemsListForFormFactorPhone();
            }
            else
            {
                items = CreateViewItemsListForFormFactorTablet();
            }
            return items;
        }

        private List<NMListSectionViewItem<ViewItem>> CreateViewItemsListForFormFactorPhone()
        {
            var viewItems = new List<NMListSectionViewItem<ViewItem>>
            {
                new NMListSectionViewItem<ViewItem>
                {
                    Header = CreateImageHeaderViewItem(),
                    Items = new List<ViewItem>
                    {
                        CreatePhoneContactViewItemForPhone(),
                        CreateMailContactViewItemForPhone()
                    }
                },
                new NMListSectionViewItem<ViewItem>
                {
                    Items = new List<ViewItem>
                    {
                        CreateImprintViewItem(),
                        CreateVersionViewItem()
                    },
                    Footer = CreateCopyrightViewItem()
                }
            };

            return viewItems;
        }

        private List<NMListSectionViewItem<ViewItem>> CreateViewItemsListForFormFactorTablet()
        {
            var viewItems = new List<NMListSectionViewItem<ViewItem>>
            {
                new NMListSectionViewItem<ViewItem>
                {
                    Items = new List<ViewItem>
                    {
                        CreateContactViewItemForTablet(),
                        CreateImprintViewItem(),
                        CreateVersionViewItem()
                    },
                    Footer = CreateCopyrightViewItem()
                }
            };

            return viewItems;
        }

        /// <summary>
        /// On tablets the phone and mail entries are replaced by one item that opens
        /// ContactViewModel. As the first item on a tablet, this is the one
        /// InvokeFirstViewItemCommand runs.
        /// </summary>
        private ViewItem CreateContactViewItemForTablet()
        {
            return new MoreViewModelViewItem
            {
                Title = NMResources.GetString("MoreViewModelContactTitle"),
                SubTitle = string.Empty,
                IsSelectionEnabled = true,
                Command = new MvxCommand(() =>
                {
                    ShowViewModel<ContactViewModel>();
                })
            };
        }

        private ViewItem CreateImprintViewItem()
        {
            return new MoreViewModelViewItem
            {
                Title = NMResources.GetString("MoreViewModelImprintTitle"),
                SubTitle = string.Empty,
                IsSelectionEnabled = true,
                Command = new MvxCommand(() =>
                {
                    ShowViewModel<ImprintViewModel>();
                })
            };
        }

        /// <summary>
        /// Selection is off and there is no command, so this row only shows the version string.
        /// </summary>
        private ViewItem CreateVersionViewItem()
        {
            return new MoreViewModelViewItem
            {
                Title = NMResources.GetString("MoreViewModelVersionTitle"),
                SubTitle = _versionService.CurrentVersionString,
                IsSelectionEnabled = false
            };
        }

        private ViewItem CreateCopyrightViewItem()
        {
            return new MoreViewModelCopyrightViewItem
            {
                Copyright = NMResources.GetString("MoreViewModelCopyrightTitle")
            };
        }

        private void InvokeFirstViewItemCommand()
        {
            // Both checks are needed: the outer list and the first section can each be empty.
            if (_items.Count > 0 && _items[0].Items.Count > 0)
            {
                // The as cast gives null for an item that is not a MoreViewModelViewItem. The ?.
                // only covers a null Command.
                var viewItem = _items[0].Items[0] as MoreViewModelViewItem;
                viewItem.Command?.Execute(null);
            }
        }
    }
}
