/*
 * Wraps one Android GATT characteristic behind ICharacteristic. Writes and update subscriptions go
 * through the owning device's RunGattOperation, each passed as a lambda that returns false at the
 * first step that fails, including a missing connection. Incoming values reach OnValueChanged,
 * which stores them in Value and raises ValueUpdated. The constructor registers the wrapper with
 * the device under its Android characteristic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Bluetooth;
using Java.Util;
using QuasaDex.Bluetooth.Core;

namespace QuasaDex.Bluetooth.Droid
{
    /// <summary>
    /// A GATT characteristic of a connected device.
    /// </summary>
    public class Characteristic : ICharacteristic
    {
        private static readonly UUID ClientCharacteristicConfigurationUuid = UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");

        private readonly Device _device;
        private readonly BluetoothGattCharacteristic _gattCharacteristic;

        public Characteristic(Service service, Device device, BluetoothGattCharacteristic gattCharacteristic)
        {
            Service = service;
            _device = device;
            _gattCharacteristic = gattCharacteristic;
            // Java's UUID string form parses as a Guid, so Id matches the characteristic's UUID.
            Id = Guid.Parse(gattCharacteristic.Uuid.ToString());
            device.Register(gattCharacteristic, this);
        }

        public event EventHandler<CharacteristicUpdatedEventArgs> ValueUpdated;

        public Guid Id { get; }

        public IService Service { get; }

        public bool CanWrite => (_gattCharacteristic.Properties & (GattProperty.Write | GattProperty.WriteNoResponse)) != 0;

        public bool CanUpdate => (_gattCharacteristic.Properties & (GattProperty.Notify | GattProperty.Indicate)) != 0;

        public byte[] Value { get; private set; }

        public async Task StartUpdatesAsync()
        {
            // Notification is chosen whenever the characteristic supports it; otherwise indication
            // is requested.
            var enableValue = (_gattCharacteristic.Properties & GattProperty.Notify) != 0 ? BluetoothGattDescriptor.EnableNotificationValue : BluetoothGattDescriptor.EnableIndicationValue;
            // A false result from the enable sequence becomes an exception here, whereas
            // StopUpdatesAsync hands its bool back to the caller.
            if (!await SetUpdatesAsync(true, enableValue).ConfigureAwait(false))
            {
                throw new InvalidOperationException("Failed to enable the updates of characteristic " + Id);
            }
        }

        /// <summary>
        /// Does nothing once the device is disconnected.
        /// </summary>
        public Task StopUpdatesAsync()
        {
            return SetUpdatesAsync(false, BluetoothGattDescriptor.DisableNotificationValue);
        }

        public Task<bool> WriteAsync(byte[] data)
        {
            // The connection is read once, before the operation runs. If it is null, the lambda
            // returns false without setting or writing anything.
            var gatt = _device.Gatt;
            return _device.RunGattOperation(() => gatt != null && _gattCharacteristic.SetValue(data) && gatt.WriteCharacteristic(_gattCharacteristic));
        }

        /// <summary>
        /// Each notification brings its own array.
        /// </summary>
        internal void OnValueChanged(byte[] value)
        {
            Value = value;
            ValueUpdated?.Invoke(this, new CharacteristicUpdatedEventArgs(this));
        }

        /// <summary>
        /// Updates arrive once both ends have them on: Android, and the device through the characteristic's client
        /// configuration descriptor.
        /// </summary>
        private Task<bool> SetUpdatesAsync(bool enable, IList<byte> descriptorValue)
        {
            var gatt = _device.Gatt;
            var descriptor = _gattCharacteristic.GetDescriptor(ClientCharacteristicConfigurationUuid);
            // The steps short-circuit in order: first Android's local notification flag, then the
            // descriptor value, then the descriptor write to the device. Any false result stops
            // the remaining steps.
            return _device.RunGattOperation(() => gatt != null && gatt.SetCharacteristicNotification(_gattCharacteristic, enable)
                && descriptor.SetValue(descriptorValue.ToArray()) && gatt.WriteDescriptor(descriptor));
        }
    }
}
