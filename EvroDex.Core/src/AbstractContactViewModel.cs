/*
 * Base for contact screens. Subclasses call the Create methods to build a header image item and
 * two clickable icon-and-title items, and bind their list to ItemClickCommand, which runs the
 * command of whichever item is clicked. The phone item turns a localized string into a tel: URL
 * and opens it, directly on Wp8 and after a confirmation alert elsewhere. The mail item always
 * asks for confirmation before passing the localized address to the sharing service. Titles, the
 * dialed number and the mail address all come from NMResources.
 */
using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Url;
using QuasaDex.Resources.Core;

namespace EvroDex.Core
{
	public abstract class AbstractContactViewModel : FennobexViewModel
	{
		private const string UrlHelperServicePhoneString = "tel:";

		private const string ContactPhoneCallViewItemIconResourceName = "ic_call_blue";
		private const string ContactMailAdressViewItemIconResourceName = "ic_email_blue";

		private readonly INMAlertService _alertService;
		private readonly INMUrlHelperService _urlHelperService;
		private readonly ISharingService _sharingService;

		protected AbstractContactViewModel(INMAlertService alertService, INMUrlHelperService urlHelperService,
		                                   ISharingService sharingService, IMvxMessenger messenger, INMDeviceInfoService deviceInfoService) : base(messenger, deviceInfoService)
		{
			_alertService = alertService;
			_urlHelperService = urlHelperService;
			_sharingService = sharingService;
		}

		/// <summary>
		/// Each read builds a new command. Items that are not IClickableViewItem, or whose Command
		/// is null, are ignored. Otherwise the item's command runs with a null parameter.
		/// </summary>
		public IMvxCommand ItemClickCommand {
			get {
				return new MvxCommand<ViewItem>((ViewItem item) => {
					IClickableViewItem viewItem = item as IClickableViewItem;

					if (viewItem != null && viewItem.Command != null)
					{
						viewItem.Command.Execute(null);
					}
				}); }
		}

		protected ViewItem CreateImageHeaderViewItem()
		{
			return new AbstractContactViewModelImageViewItem
			{
				ResourceName = "img_logo_fennobex"
			};
		}

		/// <summary>
		/// The title shown comes from the same resource string that PerformPhoneCall dials, so the
		/// displayed number and the called number cannot differ.
		/// </summary>
		protected ViewItem CreatePhoneContactViewItemForPhone()
		{
			return new AbstractContactViewModelIconAndTitleViewItem()
			{
				ResourceName = ContactPhoneCallViewItemIconResourceName,
				Title = NMResources.GetString("AbstractContactViewModelPhoneContactPhoneNumber"),
				IsMiddleDivider = false,
				Command = new MvxCommand(() => PerformPhoneCall())
			};
		}

		protected ViewItem CreateMailContactViewItemForPhone()
		{
			return new AbstractContactViewModelIconAndTitleViewItem()
			{
				ResourceName = ContactMailAdressViewItemIconResourceName,
				Title = NMResources.GetString("AbstractContactViewModelMailContactMailAddress"),
				IsMiddleDivider = true,
				Command = new MvxCommand(() => SendEmail())
			};
		}

		private void PerformPhoneCall()
		{
			// The number is escaped before the prefix is added, so "0123 45" becomes
			// "tel:0123%2045". If CanOpenUrl rejects the URL, nothing happens and no message is
			// shown.
			var phoneNumberUrl = (UrlHelperServicePhoneString + Uri.EscapeDataString(NMResources.GetString("AbstractContactViewModelPhoneContactPhoneNumber")));
			if (_urlHelperService.CanOpenUrl(phoneNumberUrl))
			{
				if (_deviceInfoService.Platform == NMPlatform.Wp8)
				{
					//// Warning: On WP calling the function OpenUrl invokes the native call dialog, calling it on Android invokes the native call app and crashes!
					_urlHelperService.OpenUrl(phoneNumberUrl);
				}
				else
				{
					// Off Wp8 the URL is opened only from the confirm callback, so declining does
					// nothing.
					_alertService.ShowConfirmationAlert(NMResources.GetString("AbstractContactViewModelPhoneContactPhoneAlertTitle"),
					                                    NMResources.GetString("AbstractContactViewModelPhoneContactPhoneAlertMessage"),
					                                    NMResources.GetString("AbstractContactViewModelPhoneContactPhoneAlertOkButtonTitle"),
					                                    NMResources.GetString("AbstractContactViewModelPhoneContactPhoneAlertDeclineButtonTitle"),
					                                    () => _urlHelperService.OpenUrl(phoneNumberUrl));
				}
			}
		}

		private void SendEmail()
		{
			// The address comes from a resource string, and the two further arguments are empty
			// strings.
			_alertService.ShowConfirmationAlert(NMResources.GetString("AbstractContactViewModelMailContactMailAlertTitle"),
			                                    NMResources.GetString("AbstractContactViewModelMailContactMailAlertMessage"),
			                                    NMResources.GetString("AbstractContactViewModelMailContactMailAlertOkButtonTitle"),
			                                    NMResources.GetString("AbstractContactViewModelMailContactMailAlertDeclineButtonTitle"),
			                                    () => _sharingService.SendEmail(NMResources.GetString("AbstractContactViewModelMailContactMailAddress"), "", ""));
		}
	}

	public class AbstractContactViewModelIconAndTitleViewItem : ViewItem, IClickableViewItem
	{
		public string ResourceName { get; set; }

		public string Title { get; set; }

		public bool IsMiddleDivider { get; set; }

		/// <summary>
		/// Mirrors IsMiddleDivider, so the mail item reports true and the phone item false.
		/// </summary>
		public bool ShouldHaveBothDivider
		{
			get { return IsMiddleDivider; }
		}

		public ICommand Command { get; set; }
	}

	public class AbstractContactViewModelImageViewItem : ViewItem
	{
		public string ResourceName { get; set; }
	}

}
