/*
 * Keeps the device template list in memory, backed by the data service. Initialize must run first:
 * it loads the stored list, or an empty one when nothing can be read. Add, update and delete all
 * go through ModifyAndSaveDeviceTemplates, which edits a copy, swaps it in, saves the whole list
 * and then publishes DeviceTemplatesDataUpdatedMessage. Readers get deep copies, so they cannot
 * change the cached templates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;

namespace EvroDex.Core
{
	public class DeviceTemplateProcessService : IDeviceTemplateProcessService
	{
		private readonly IDeviceTemplateDataService _deviceTemplateDataService;
		private readonly IMvxMessenger _messenger;

		private IList<DeviceTemplate> _deviceTemplates;

		public DeviceTemplateProcessService(IDeviceTemplateDataService deviceTemplateDataService, IMvxMessenger messenger)
		{
			_deviceTemplateDataService = deviceTemplateDataService;
			_messenger = messenger;
		}

		public async Task Initialize()
		{
			IList<DeviceTemplate> deviceTemplates = await _deviceTemplateDataService.ReadDeviceTemplates().ConfigureAwait(false);
			if (deviceTemplates != null)
			{
				_deviceTemplates = deviceTemplates;
			}
			else
			{
				_deviceTemplates = new List<DeviceTemplate>();
			}
		}

		public async Task AddDeviceTemplate(DeviceTemplate deviceTemplate)
		{
			await ModifyAndSaveDeviceTemplates(AddDeviceTemplateToList, deviceTemplate).ConfigureAwait(false);
		}

		public async Task UpdateDeviceTemplate(DeviceTemplate deviceTemplate)
		{
			await ModifyAndSaveDeviceTemplates(UpdateDeviceTemplateInList, deviceTemplate).ConfigureAwait(false);
		}

		public async Task DeleteDeviceTemplate(DeviceTemplate deviceTemplate)
		{
			await ModifyAndSaveDeviceTemplates(DeleteDeviceTemplateFromList, deviceTemplate).ConfigureAwait(false);
		}

		public IList<DeviceTemplate> GetAllDeviceTemplates()
		{
			if (_deviceTemplates != null)
			{
				// Before Initialize this returns an empty list instead of failing.
				return _deviceTemplates.Select(x => x.DeepCopy()).ToList();
			}

			return new List<DeviceTemplate>();
		}

		public DeviceTemplate GetDeviceTemplateById(string id)
		{
			// Returns a deep copy of the first template with this id, or null when none matches.
			return _deviceTemplates.Where(deviceTemplate => string.Equals(deviceTemplate.Id, id)).Select(deviceTemplate => deviceTemplate.DeepCopy()).FirstOrDefault();
		}

		private async Task ModifyAndSaveDeviceTemplates(System.Func<IList<DeviceTemplate>, DeviceTemplate, IList<DeviceTemplate>> modifyCallback, DeviceTemplate deviceTemplate)
		{
			// The callback edits a fresh list, so the previous list object is left unchanged. The
			// message is sent only after the save completes.
			var copyOfTemplates = new List<DeviceTemplate>(_deviceTemplates);
			_deviceTemplates = modifyCallback(copyOfTemplates, deviceTemplate);
			await SaveDeviceTemplates(_deviceTemplates);
			UpdateDeviceTemplatesData();
		}

		private async Task SaveDeviceTemplates(IList<DeviceTemplate> deviceTemplates)
		{
			await _deviceTemplateDataService.SaveDeviceTemplates(deviceTemplates).ConfigureAwait(false);
		}

		private void UpdateDeviceTemplatesData()
		{
			_messenger.Publish(new DeviceTemplatesDataUpdatedMessage(this));
		}

		private IList<DeviceTemplate> DeleteDeviceTemplateFromList(IList<DeviceTemplate> list, DeviceTemplate deviceTemplate)
		{
			// Removes only the last template with a matching id. An unknown id changes nothing,
			// but the list is still saved and the message published.
			for (int i = list.Count - 1; i >= 0; i--)
			{
				if (string.Equals(list[i].Id, deviceTemplate.Id))
				{
					list.RemoveAt(i);
					break;
				}
			}
			return list;
		}

		private IList<DeviceTemplate> AddDeviceTemplateToList(IList<DeviceTemplate> list, DeviceTemplate deviceTemplate)
		{
			// The passed instance is stored as is, not copied.
			list.Add(deviceTemplate);
			return list;
		}

		private IList<DeviceTemplate> UpdateDeviceTemplateInList(IList<DeviceTemplate> list, DeviceTemplate deviceTemplate)
		{
			// Every entry with the template's id is replaced.
			for (int i = 0; i < list.Count; i++)
			{
				if (string.Equals(list[i].Id, deviceTemplate.Id))
				{
					list[i] = deviceTemplate;
				}
			}
			return list;
		}
	}
}
