using System.Collections.Generic;
using System.Threading.Tasks;
using EvroDex.Core;

namespace EvroDex.Core
{
    /// <summary>
    /// Service to handle <see cref="DeviceTemplate" />-related data access.
    /// </summary>
    public interface IDeviceTemplateDataService
    {
        /// <summary>
        /// Saves the specified device templates to a persistence storage (e.g. file).
        /// </summary>
        /// <returns>The device templates.</returns>
        /// <param name="deviceTemplates">Device templates.</param>
        Task SaveDeviceTemplates(IList<DeviceTemplate> deviceTemplates);

        /// <summary>
        /// Reads the device templates from the persistence storage (e.g. file).
        /// </summary>
        /// <returns>The device templates.</returns>
        Task<IList<DeviceTemplate>> ReadDeviceTemplates();
    }
}
