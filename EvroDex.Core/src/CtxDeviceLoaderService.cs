/*
 * Loads device descriptions from CSDD XML files and caches the most recent one. A request for the
 * loaded device's id returns the cache without reading files. Otherwise the product service maps
 * the id to a CSDD path and LoadDevice replaces the cache. Loading deserializes a base file and,
 * if one exists for the current language code, a second file whose text languages are appended to
 * the base device's. The file also defines two list item types; the event item derives its title,
 * icon name and severity from an EventDefinition.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using QuasaDex.Iodd;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Resources.Core.I18n;

namespace EvroDex.Core
{
	public class CtxDeviceLoaderService : ICtxDeviceLoaderService
	{
		private const string CsddPrototypeFileExtension = "xml";

		private readonly INMCsddFileStreamService _csddFileStreamService;
		private readonly INMCsddSerializationService _csddSerializationService;
		private readonly INMLocaleService _localeService;
        private readonly IProductProcessService _productProcessService;

		private ICtxDevice _loadedDevice;

        public CtxDeviceLoaderService(INMCsddFileStreamService csddFileStreamService, INMCsddSerializationService csddSerializationService,
		                              INMLocaleService localeService, IProductProcessService productProcessService)
		{
			_csddSerializationService = csddSerializationService;
			_csddFileStreamService = csddFileStreamService;
			_localeService = localeService;
            _productProcessService = productProcessService;
		}

		/// <summary>
		/// Delegates with the decimal text of the id, so both overloads share the same cache.
		/// </summary>
		public async Task<ICtxDevice> GetDeviceAsync(int id)
		{
			return await GetDeviceAsync(id.ToString());
		}

		public async Task<ICtxDevice> GetDeviceAsync(string id)
		{
			if (IsIdForLoadedDevice(id))
			{
				return _loadedDevice;
			}

            // When no product matches the id, nothing is loaded and null is returned.
            Product product = _productProcessService.GetByDeviceId(id, false);
                
			if (product != null)
			{
				await LoadDevice(product.CsddPath);
			}

			return product != null ? _loadedDevice : null;
		}

		public ICtxDevice GetCurrentlyLoadedDevice()
		{
			return _loadedDevice;
		}

		private bool IsIdForLoadedDevice(string id)
		{
			if (_loadedDevice != null)
			{
				// Compared as exact, case-sensitive strings against the text of the loaded
				// device's id.
				return string.Equals(id, _loadedDevice.ProfileBody.DeviceIdentity.deviceId.ToString());
			}

			return false;
		}

		/// <summary>
		/// The first stream is requested with a null locale and is the base description. The second
		/// is requested for the current language code and may be null.
		/// </summary>
		private async Task LoadDevice(string deviceFileName)
		{
			Stream stream = _csddFileStreamService.GetStreamForCsddFile(deviceFileName, CsddPrototypeFileExtension, null);
			ICtxDevice device = await _csddSerializationService.DeserializeIoDeviceFromCsddXml(stream);

			Stream streamForExtendedText = _csddFileStreamService.GetStreamForCsddFile(deviceFileName, CsddPrototypeFileExtension,
			                                                                           _localeService.LanguageCode);

			if (streamForExtendedText != null)
			{
				ICtxDevice deviceForExtendedText =
					await _csddSerializationService.DeserializeIoDeviceFromCsddXml(streamForExtendedText);

				ILanguageT[] originalLanguages = GetLanguages(device);
				ILanguageT[] extendedLanguages = GetLanguages(deviceForExtendedText);

				// Base languages come first, then the localized ones. For example, 2 base and 1
				// localized give a 3-element array. GetLanguages treats a null array as empty.
				var mergedLanguages = new ILanguageT[originalLanguages.Length + extendedLanguages.Length];
				Array.Copy(originalLanguages, 0, mergedLanguages, 0, originalLanguages.Length);
				Array.Copy(extendedLanguages, 0, mergedLanguages, originalLanguages.Length, extendedLanguages.Length);

				device.ExternalTextCollection.Language = mergedLanguages;
			}

			// Assigned only after deserializing and merging, so an exception during loading leaves
			// the previously loaded device in place.
			_loadedDevice = device;
		}

		private ILanguageT[] GetLanguages(ICtxDevice ctxDevice)
		{
			return ctxDevice.ExternalTextCollection.Language ?? new ILanguageT[0];
		}
	}

	public class CsddMenuViewModelTitleSubTitleViewItem : ViewItem, IClickableViewItem
	{
		public string Title { get; set; }
		public string SubTitle { get; set; }
		public System.Windows.Input.ICommand Command { get; set; }
	}


	public class DeviceViewBcpEventViewItem : ViewItem
	{
		private readonly EventDefinition _eventDefinition;

		public DeviceViewBcpEventViewItem(EventDefinition eventDefinition, System.Windows.Input.ICommand dismissEventCommand)
		{
			_eventDefinition = eventDefinition;
			Command = dismissEventCommand;
		}

		public ushort EventCode
		{
			get { return _eventDefinition.Code; }
		}

		public string Title
		{
			get { return _eventDefinition.Title; }
		}

		public string ErrorTitle
		{
			get
			{
				// Any severity other than Error or Warning gets the info hint. The hint and Title
				// are joined by one space.
				switch (SeverityLevel)
				{
					case EventSeverityLevel.Error:
						return QuasaDex.Resources.Core.NMResources.GetString("DeviceViewModelErrorNotificationHint") + " " + Title;
					case EventSeverityLevel.Warning:
						return QuasaDex.Resources.Core.NMResources.GetString("DeviceViewModelErrorWarningHint") + " " + Title;
					default:
						return QuasaDex.Resources.Core.NMResources.GetString("DeviceViewModelErrorInfoHint") + " " + Title;
				}
			}
		}

		public string Message
		{
			get { return _eventDefinition.Description; }
		}

		public string EventImageName
		{
			get
			{
				switch (SeverityLevel)
				{
					case EventSeverityLevel.Error:
						return "ic_error";
					case EventSeverityLevel.Warning:
						return "ic_warning";
					default:
						return "ic_notification";
				}
			}
		}

		public EventSeverityLevel SeverityLevel
		{
			// Recomputed from the definition's Type on every read. ErrorTitle and EventImageName
			// both switch on it.
			get { return _eventDefinition.Type.ToEventSeverityLevel(); }
		}

		public System.Windows.Input.ICommand Command { get; set; }
	}
}
