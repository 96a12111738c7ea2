using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QuasaDex.Bluetooth.Core
{
    /// <summary>
    /// A GATT service of a connected device.
    /// </summary>
    public interface IService
    {
        Guid Id { get; }

        IDevice Device { get; }

        Task<IList<ICharacteristic>> GetCharacteristicsAsync();
    }

    /// <summary>
    /// A GATT characteristic: written to, or sending its value as notifications.
    /// </summary>
    public interface ICharacteristic
    {
        Guid Id { get; }

        IService Service { get; }

        bool CanWrite { get; }

        /// <summary>
        /// True when the characteristic can notify changes of its value.
        /// </summary>
        bool CanUpdate { get; }

        /// <summary>
        /// The last value read or notified.
        /// </summary>
        byte[] Value { get; }

        /// <summary>
        /// Raised for each notification once StartUpdatesAsync has completed.
        /// </summary>
        event EventHandler<CharacteristicUpdatedEventArgs> ValueUpdated;

        Task StartUpdatesAsync();

        Task StopUpdatesAsync();

        /// <summary>
        /// Writes the data; completes with true once the device has acknowledged the write.
        /// </summary>
        Task<bool> WriteAsync(byte[] data);
    }

    public class CharacteristicUpdatedEventArgs : EventArgs
    {
        public CharacteristicUpdatedEventArgs(ICharacteristic characteristic)
        {
            Characteristic = characteristic;
        }

        public ICharacteristic Characteristic { get; }
    }
}
