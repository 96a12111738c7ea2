/*
 * Exposes a localized button title and a command that opens a fixed specification search web page
 * through the URL helper service.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

using QuasaDex.Misc.Core.Url;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace EvroDex.Core
{
	public class SpecificationViewModel : FennobexViewModel
	{
		const string _fennobexWebsiteUrl = "http://www.productvendor.example/product-finder/safety/";

		readonly INMUrlHelperService _urlHelperService;

		public SpecificationViewModel(INMUrlHelperService urlHelperService, IMvxMessenger messenger, INMDeviceInfoService deviceInfoService) : base(messenger, deviceInfoService)
		{
			_urlHelperService = urlHelperService;
		}

		public string FindSpecificationButtonTitle
		{
			get
			{
				return NMResources.GetString("SpecificationViewModelFindSpecificationButtonTitle");
			}
		}

		public IMvxCommand FindSpecificationCommand
		{
			get
			{
				// A new command is created on each read; when the helper reports that the address
				// cannot be opened, the command does nothing and shows no message.
				return new MvxCommand(() => {
					if (_urlHelperService.CanOpenUrl(_fennobexWebsiteUrl))
					{
						_urlHelperService.OpenUrl(_fennobexWebsiteUrl);
					}
				});
			}
		}
	}
}
