/*
 * Persists the device template list as JSON in one file, device-templates.json, through
 * IFileService. Each save passes the whole list, and a read returns whatever the file service
 * yields.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvroDex.Core
{
	public class DeviceTemplateDataService : IDeviceTemplateDataService
	{
		private const string _devicesDataFileName = "device-templates.json";

		private readonly IFileService _fileService;

		public DeviceTemplateDataService(IFileService fileService)
		{
			_fileService = fileService;
		}

		public async Task SaveDeviceTemplates(IList<DeviceTemplate> deviceTemplates)
		{
			await _fileService.SaveList(deviceTemplates, _devicesDataFileName).ConfigureAwait(false);
		}

		public async Task<IList<DeviceTemplate>> ReadDeviceTemplates()
		{
			return await _fileService.ReadList<DeviceTemplate>(_devicesDataFileName).ConfigureAwait(false);
		}
	}
}
