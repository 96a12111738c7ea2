/*
 * Wraps one Android GATT service, taking its Id from the service UUID, and lists its
 * characteristics as Characteristic wrappers bound to the same device.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Bluetooth;
using QuasaDex.Bluetooth.Core;

namespace QuasaDex.Bluetooth.Droid
{
    /// <summary>
    /// A GATT service of a connected device.
    /// </summary>
    public class Service : IService
    {
        private readonly Device _device;
        private readonly BluetoothGattService _gattService;

        public Service(Device device, BluetoothGattService gattService)
        {
            _device = device;
            _gattService = gattService;
            Id = Guid.Parse(gattService.Uuid.ToString());
        }

        public Guid Id { get; }

        public IDevice Device => _device;

        /// <summary>
        /// Android discovers the characteristics with the services.
        /// </summary>
        public Task<IList<ICharacteristic>> GetCharacteristicsAsync()
        {
            // Each call builds new wrappers, and each wrapper registers itself with the device in
            // its constructor.
            IList<ICharacteristic> characteristics = new List<ICharacteristic>();
            foreach (var gattCharacteristic in _gattService.Characteristics)
            {
                characteristics.Add(new Characteristic(this, _device, gattCharacteristic));
            }
            // Returns an already completed task; no GATT request is made here.
            return Task.FromResult(characteristics);
        }
    }
}
