/*
 * View model for a contact screen. On Start it builds a single list section with an image header
 * and two rows, one for phone and one for mail contact. The item builders come from the base
 * class, and this class only arranges them into the section.
 */
using QuasaDex.Core.Core;
using System.Collections.Generic;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Url;
using QuasaDex.Resources.Core;
using MvvmCross.Plugins.Messenger;

namespace EvroDex.Core
{
    public class ContactViewModel : AbstractContactViewModel
    {

        private IList<NMListSectionViewItem<ViewItem>> _items;

        public ContactViewModel(INMAlertService alertService, INMUrlHelperService urlHelperService, ISharingService sharingService,
                                IMvxMessenger messenger, INMDeviceInfoService deviceInfoService)
            : base(alertService, urlHelperService, sharingService, messenger, deviceInfoService)
        {

        }


        public override void Start()
        {
            base.Start();

            // Set through the property so bound lists refresh; Items stays null until Start has
            // run.
            Items = CreateContactViewItems();
        }
        

        public IList<NMListSectionViewItem<ViewItem>> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                this.RaisePropertyChanged("Items");
            }
        }


        /// <summary>
        /// Returns a one-element list: one section whose header is the image item and whose rows
        /// are the phone item followed by the mail item.
        /// </summary>
        private IList<NMListSectionViewItem<ViewItem>> CreateContactViewItems()
        {
            var contactViewItems = new List<NMListSectionViewItem<ViewItem>>
            {
                new NMListSectionViewItem<ViewItem>
                {
                    Header = CreateImageHeaderViewItem(),
                    Items = new List<ViewItem>
                    {
                        CreatePhoneContactViewItemForPhone(), CreateMailContactViewItemForPhone()
                    }
                }
            
            };

            return contactViewItems;
        }
    }
}
