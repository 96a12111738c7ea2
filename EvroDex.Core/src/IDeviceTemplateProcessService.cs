/*
 * Declares template management: awaited initialization, add, update and delete, plus synchronous
 * lookup by id and a full listing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvroDex.Core;

namespace EvroDex.Core
{
    public interface IDeviceTemplateProcessService
    {
        Task Initialize();

        Task AddDeviceTemplate(DeviceTemplate deviceTemplate);

        Task UpdateDeviceTemplate(DeviceTemplate deviceTemplate);

        Task DeleteDeviceTemplate(DeviceTemplate deviceTemplate);

        /// <summary>
        /// Returns one template for a string id without awaiting, unlike the mutating calls.
        /// </summary>
        DeviceTemplate GetDeviceTemplateById(string id);

        IList<DeviceTemplate> GetAllDeviceTemplates();
    }
}
